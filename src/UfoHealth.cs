/*
 * Draws the health bar from Gameplay's hitPoints the same way the fuel bar is drawn. Width is full
 * width times hitPoints/100, and colour runs from red at 0 to green at 100, both half transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UfoHealth : MonoBehaviour
{
    public Image health;
    public Image healthNotFilled;
    float maxSize;

    void Start()
    {
        maxSize = healthNotFilled.rectTransform.rect.width;
    }

    void Update()
    {
        health.rectTransform.sizeDelta = new Vector2(maxSize * GameObject.Find("Gameplay").GetComponent<Gameplay>().hitPoints / 100,
                                                       health.rectTransform.rect.height);
        health.color = Color.Lerp(new Color(1f, 0f, 0f, .5f), new Color(0f, 1f, 0f, .5f), GameObject.Find("Gameplay").GetComponent<Gameplay>().hitPoints / 100);
    }
}
