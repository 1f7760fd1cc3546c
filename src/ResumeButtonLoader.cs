/*
 * Ends the pause that PauseMenuLoader starts, on tap or Escape, and re-enables the controls it
 * disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResumeButtonLoader : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnMouseDown();
        }
    }

    public void OnMouseDown()
    {
        Time.timeScale = 1;
        DestroyOnContactUFO._soundController.PlayMenuButton();
        // GameObject.Find only finds active objects, so this needs PauseMenu to be showing.
        GameObject.Find("PauseMenu").gameObject.SetActive(false);
        GameObject.Find("PauseButton").GetComponent<Button>().enabled = true;
        GameObject.Find("JoystickContainer").GetComponent<VJHandler>().enabled = true;
        GameObject.Find("AttractButton").GetComponent<Button>().enabled = true;
    }
}
