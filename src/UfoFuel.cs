/*
 * Draws the fuel bar as a share of the empty bar's width and fades its colour from red at 0 to
 * green at 100. At fuel 50 with a width of 200, the bar is 100 wide.
 */
using UnityEngine;
using UnityEngine.UI;

public class UfoFuel : MonoBehaviour
{
    public Image fuel;
    public Image fuelNotFilled;

    float maxSize;

    void Start()
    {
        maxSize = fuelNotFilled.rectTransform.rect.width;
    }

    void Update()
    {
        fuel.rectTransform.sizeDelta = new Vector2(maxSize * GameObject.Find("Gameplay").GetComponent<Gameplay>().fuel / 100,
                                                       fuel.rectTransform.rect.height);
        fuel.color = Color.Lerp(new Color(1f, 0f, 0f, .5f), new Color(0f, 1f, 0f, .5f), GameObject.Find("Gameplay").GetComponent<Gameplay>().fuel / 100);
    }
}
