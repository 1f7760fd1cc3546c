/*
 * Returns to the main menu on tap or Escape and sets time scale back to 1, since pause and game
 * over leave it at 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuButtonScript : MonoBehaviour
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
        DestroyOnContactUFO._soundController.PlayMenuButton();
        SceneManager.LoadScene("MainMenu");
        Time.timeScale = 1;
    }
}
