/*
 * Scrolls the renderer's texture sideways as a parallax layer. The scroll rate comes from the
 * object's name and Gameplay's current gameSpeed.
 */
using UnityEngine;

public class OffsetScroller : MonoBehaviour
{
    float scrollSpeed;
    Vector2 savedOffset;
    float gameSpeed;
    float x;

    void Start()
    {
        gameSpeed = GameObject.Find("Gameplay").GetComponent<Gameplay>().gameSpeed;
        savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
    }

    void Update()
    {
        gameSpeed = GameObject.Find("Gameplay").GetComponent<Gameplay>().gameSpeed;
        // At speed 0, as after game over, the offset is rewritten at its last x, so the layer
        // stands still.
        if (gameSpeed == 0)
        {
            SelectScrollSpeed();


            Vector2 offset = new Vector2(x, savedOffset.y);
            // Writes to sharedMaterial, so every renderer using this material shows the same
            // offset.
            GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);

        }
        else
        {
            SelectScrollSpeed();

            // The offset advances by frame time times speed, wrapped to 0 to 1; City scrolls at 1/20
            // and Tree at 1/4 of the speed.
            x = Mathf.Repeat(x + Time.deltaTime * scrollSpeed, 1);
            savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
            Vector2 offset = new Vector2(x, savedOffset.y);
            GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
        }
    }

    void SelectScrollSpeed()
    {
        // A name outside these cases leaves scrollSpeed at its last value, which is 0 if it was
        // never set.
        switch (gameObject.name)
        {
            case "City":
                scrollSpeed = gameSpeed / 20f;
                gameSpeed = scrollSpeed;
                break;
            case "Tree":
                scrollSpeed = gameSpeed / 4f;
                break;
            case "Bush":
                // At speed 0.2 these layers move 0.2 of the texture width per second and repeat
                // every 5 seconds.
                scrollSpeed = gameSpeed;
                break;
            case "Road":
                scrollSpeed = gameSpeed;
                break;
            case "Fence":
                scrollSpeed = gameSpeed;
                break;
            case "BushFront":
                scrollSpeed = gameSpeed;
                break;
        }
    }
}
