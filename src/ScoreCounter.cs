/*
 * Shows Gameplay's score each frame; the text reads "score" only until the first Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCounter : MonoBehaviour
{
    public Text score;

    void Start()
    {
        score.text = "score";
    }

    void Update()
    {
        score.text = "Score:" + Mathf.Floor(GameObject.Find("Gameplay").GetComponent<Gameplay>().score).ToString();
    }
}
