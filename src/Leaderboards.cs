/*
 * Sets up Google Play Games and a Flurry analytics session at start. On tap it signs the player in
 * if needed, reports the stored top score and opens the leaderboard screen.
 */
using Analytics;
using UnityEngine;
using UnityEngine.UI;

public class Leaderboards : MonoBehaviour
{
    private IAnalytics service;

    [Header("Flurry Settings")]
    [SerializeField] private string _iosApiKey = string.Empty;
    [SerializeField] private string _androidApiKey = "FLURRY_ANDROID_API_KEY_PLACEHOLDER";
    // Start is called before the first frame update
    void Start()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
        
        service = MonoSingleton<Flurry>.Instance;

        service.SetLogLevel(LogLevel.All);
        service.StartSession(_iosApiKey, _androidApiKey);
    }

    public void OnMouseDown()
    {
        SoundController.i.PlayMenuButton();
        // Reporting and showing wait for authentication; a failed sign-in only logs and shows
        // nothing.
        if (Social.localUser.authenticated)
        {
            ReportAndShowLB();
        }
        else
        {
            Social.localUser.Authenticate((bool success) => 
            {
                if (success)
                {
                    Debug.Log("loginned");

                    ReportAndShowLB();
                }
                else
                {
                    Debug.Log("failed");
                }
            });
        }
    }

    private void ReportAndShowLB()
    {
        // The stored float is cast to long, so 1234.0 is sent as 1234. The cast of Social.Active
        // to PlayGamesPlatform below relies on Activate having run in Start.
        Social.ReportScore(
                (long)PlayerPrefs.GetFloat("TopScore"), "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
                 {
                     Debug.Log("record");
                 }
            );
        
        ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
    }

    void OnDisable()
    {
    }
}
