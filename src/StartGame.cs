/*
 * Animates the main menu. On load the buttons and top score slide in over 0.2 seconds, then the
 * UFO flies in. MoveItems slides them back out, sends the UFO away and loads the Main scene 0.6
 * seconds after the tap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using DG.Tweening;

public class StartGame : MonoBehaviour
{
    void Start()
    {
        DOTween.Init();
        GameObject.Find("StartGameButton").transform.DOLocalMoveX(-182, 0.2f, false);
        GameObject.Find("Leaderboards").transform.DOLocalMoveX(182, 0.2f, false);
        GameObject.Find("TopScore").transform.DOLocalMoveY(-250, 0.2f, false);

        // Starts the UFO as the 0.2 second slide-in ends.
        Invoke("UfoComing", 0.2f);
    }
    public void MoveItems()
    {
        SoundController.i.PlayMenuButton();
        GameObject.Find("StartGameButton").transform.DOLocalMoveX(-800, 0.2f, false);
        GameObject.Find("Leaderboards").transform.DOLocalMoveX(700, 0.2f, false);
        GameObject.Find("TopScore").transform.DOLocalMoveY(-650, 0.2f, false);
        Invoke("UfoLeaving", 0.2f);
        // The scene loads at 0.6 seconds, while the 0.6 second leave tween started at 0.2 seconds
        // would run to 0.8.
        Invoke("Loading", 0.6f);
    }

    void UfoComing()
    {
        GameObject.Find("UFO").transform.DOLocalMove(new Vector3(0f, 140, 0f), 0.3f, false);
        GameObject.Find("UFO").transform.DOScale(new Vector3(1, 1, 1), 0.3f);
    }

    void UfoLeaving()
    {
        GameObject.Find("UFO").transform.DOMove(new Vector3(-100f, 350, 0f), 0.6f, false);
        GameObject.Find("UFO").transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.6f);
    }

    private void Loading()
    {
        SceneManager.LoadScene("Main");
    }
}
