using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause button; Escape also pauses.
/// </summary>
public class PauseMenuLoader : MonoBehaviour
{
    public GameObject pauseMenu;

    void Update()
    {
        // deltaTime is 0 in a frame that began paused, so the Escape that ResumeButtonLoader takes
        // does not pause again, whichever Update runs first.
        if (Input.GetKeyDown(KeyCode.Escape) && Time.deltaTime != 0)
        {
            OnMouseDown();
        }
    }

    public void OnMouseDown()
    {
        Time.timeScale = 0;
        // Depends on DestroyOnContactUFO.Start having run first to set this static.
        DestroyOnContactUFO._soundController.PlayMenuButton();
        pauseMenu.SetActive(true);
        GameObject.Find("PauseButton").GetComponent<Button>().enabled = false;
        GameObject.Find("JoystickContainer").GetComponent<VJHandler>().enabled = false;
        GameObject.Find("AttractButton").GetComponent<Button>().enabled = false;
    }
}
