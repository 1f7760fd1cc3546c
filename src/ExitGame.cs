using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quit button; it also activates Play Games so Social calls route to that platform.
/// </summary>
public class ExitGame : MonoBehaviour
{
    public Text t;
    // Start is called before the first frame update
    void Start()
    {
        PlayGamesPlatform.Activate();
    }

    public void OnMouseDown()
    {
        Application.Quit();
    }
}
