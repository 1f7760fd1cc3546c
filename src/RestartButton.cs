/*
 * Plays the menu click and reloads the Main scene to start a new round.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RestartButton : MonoBehaviour
{
    public void OnMouseDown()
    {
        DestroyOnContactUFO._soundController.PlayMenuButton();
        SceneManager.LoadScene("Main");
    }
}
