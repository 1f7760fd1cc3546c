/*
 * Shows the stored top score, or 0 when none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadingTopScore : MonoBehaviour
{
    void Start()
    {
        GetComponent<Text>().text = "Top Score:" + PlayerPrefs.GetFloat("TopScore");
    }
}
