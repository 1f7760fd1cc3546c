/*
 * Plays the game end to end by feeding text commands such as wait, click, drag, release and key to
 * Program.Run, then checks scene objects, PlayerPrefs and captured console output. The constructor
 * clears engine, sound, social and prefs state and reseeds Random, so each test starts from the
 * same point. Helpers build on one another: Start runs Program.Start and then the commands,
 * StartGame goes through the menu into play, and WaitFor steps single frames until a condition
 * holds. Test parallelization is turned off for the assembly because every test shares this static
 * engine state and the redirected Console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes through the program's own commands, each test from a fresh start with empty
/// PlayerPrefs and a seeded Random.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Holds everything the program prints during one test; assertions such as "play Bang" or
    /// "record" search this text.
    /// </summary>
    StringWriter output = new StringWriter();

    public GameTests()
    {
        // xUnit makes a new instance for each test, so this reset runs before every test and no
        // state leaks from the previous one.
        Engine.Reset();
        SoundController.i = null;
        Social.Active = null;
        PlayerPrefs.DeleteAll();
        // A fixed seed makes spawn order and timing repeat from run to run, so the frame limits in
        // WaitFor and Next hold steadily.
        UnityEngine.Random.InitState(7);
        Console.SetOut(output);
    }

    static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    static void Start(params string[] commands)
    {
        Program.Start();
        Play(commands);
    }

    static void StartGame()
    {
        // The 0.5 s wait lets the intro tweens finish before the click, and 3 s covers the exit
        // tweens plus the scene load, which the StartGame test shows takes about 0.7 s.
        Start("wait 0.5", "click StartGameButton", "wait 3");
    }

    /// <summary>
    /// Plays frame by frame until the condition holds, for at most the given seconds.
    /// </summary>
    static void WaitFor(Func<bool> condition, float seconds = 30)
    {
        // Each "wait 0" is counted as one frame at 60 per second, so the default 30 seconds allows
        // up to 1800 steps before the check below gives up.
        for (int frame = 0; frame < seconds * 60 && !condition(); frame++)
        {
            Play("wait 0");
        }
        // Asserting again makes a timed-out wait fail the test, instead of letting it go on with
        // the condition false.
        Assert.True(condition());
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Vector3 At(string name) => GameObject.Find(name).transform.localPosition;
    static Gameplay Gameplay => Find<Gameplay>("Gameplay");
    /// <summary>
    /// Unity's FindObjectsOfType returns only active objects by default, so deactivated spawns drop
    /// out of this list.
    /// </summary>
    static ObjectSpawned[] Spawned(string tag) => Object.FindObjectsOfType<ObjectSpawned>().Where(o => o.CompareTag(tag)).ToArray();

    static GameObject Next(string tag)
    {
        // An object of the tag with x above 8 is taken as newly spawned and not yet scrolled into
        // play; the wait fails the test if none appears in 30 s.
        WaitFor(() => Spawned(tag).Any(o => o.transform.position.x > 8));
        return Spawned(tag).First(o => o.transform.position.x > 8).gameObject;
    }

    [Fact]
    public void MainMenuIntroBringsItemsInShowsTopScoreAndPlaysMusic()
    {
        PlayerPrefs.SetFloat("TopScore", 500);
        PlayerPrefs.SetInt("audioToggle", 1);
        Start("wait 0.6");
        // After 0.6 s the intro tweens have brought each item to its resting position and the UFO
        // to full scale.
        Assert.Equal(-182, At("StartGameButton").x, 3);
        Assert.Equal(182, At("Leaderboards").x, 3);
        Assert.Equal(-250, At("TopScore").y, 3);
        Assert.Equal(140, At("UFO").y, 3);
        Assert.Equal(1, GameObject.Find("UFO").transform.localScale.x, 3);
        Assert.Equal("Top Score:500", Find<Text>("TopScore").text);
        Assert.True(SoundController.i.music.isPlaying);
    }

    [Fact]
    public void StartPlaysExitTweensThenLoadsMain()
    {
        // At 0.4 s the button has already tweened off to x = -800 but the main scene is not
        // loaded; by 0.7 s it is.
        Start("wait 0.5", "click StartGameButton", "wait 0.4");
        Assert.Equal(-800, At("StartGameButton").x, 3);
        Assert.Null(GameObject.Find("Gameplay"));
        Play("wait 0.3");
        Assert.NotNull(GameObject.Find("Gameplay"));
    }

    [Fact]
    public void AudioToggleStoresSettingAndEverySoundFollowsIt()
    {
        Start("click AudioToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("audioToggle"));
        Assert.True(SoundController.i.music.isPlaying);
        // Prefs start empty, so the first click switches sound on and stores 1; the toggle
        // background image is hidden while sound is on.
        Assert.False(Find<Image>("ToggleBackground").enabled);
        Play("click AudioToggle", "click Leaderboards");
        Assert.Equal(0, PlayerPrefs.GetInt("audioToggle"));
        Assert.False(SoundController.i.music.isPlaying);
        Assert.True(Find<Image>("ToggleBackground").enabled);
        // With sound off, clicking Leaderboards must print no menu-button sound.
        Assert.DoesNotContain("play MenuButton", output.ToString());
    }

    [Fact]
    public void LeaderboardSignsInReportsTopScoreAndShowsBoard()
    {
        PlayerPrefs.SetFloat("TopScore", 700);
        Start("click Leaderboards");
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: best 700", output.ToString());
    }

    [Fact]
    public void ExitButtonEndsTheProgram()
    {
        Console.SetIn(new StringReader("click ExitButton\nwait 1\n"));
        Program.Main();
        // Split gives one more piece than there are markers, so subtracting 1 counts them: "a---
        // b--- c" gives 3 pieces and 2 markers.
        Assert.Equal(2, output.ToString().Split("--- ").Length - 1);
    }

    [Fact]
    public void PlaySpawnsEveryKindScrollsThemIntoTheDeactivatorAndRampsThePace()
    {
        StartGame();
        foreach (string kind in new[] { "garbage", "biomaterial", "rocket" })
        {
            Next(kind);
        }
        GameObject garbage = Next("garbage");
        WaitFor(() => !garbage.activeSelf);
        // Garbage is only deactivated after it has scrolled past x = -10.
        Assert.True(garbage.transform.position.x < -10);
        Play("wait 3");
        Assert.True(Gameplay.gameSpeed > 0.2f);
        foreach (string layer in new[] { "City", "Tree", "Bush", "Road", "Fence", "BushFront" })
        {
            // Every background layer must have scrolled its texture away from offset zero.
            Assert.NotEqual(0, Find<Renderer>(layer).sharedMaterial.GetTextureOffset("_MainTex").x);
        }
    }

    [Fact]
    public void HudShowsScoreAndBarsFollowFuelAndHitPoints()
    {
        StartGame();
        Play("wait 2");
        // The score is whole hundredths of a second since the level loaded: 2.5 s gives
        // "Score:250".
        Assert.Equal("Score:" + Mathf.Floor(Time.timeSinceLevelLoad * 100), Find<Text>("Score").text);
        Assert.True(Gameplay.fuel < 99);
        // The fuel bar is twice the fuel value wide, so 100 fuel fills 200 units.
        Assert.Equal(Gameplay.fuel * 2, Find<Image>("Fuel").rectTransform.sizeDelta.x, 3);
        Gameplay.hitPoints = 50;
        Play("wait 0");
        // Health follows the same scale: 50 hit points give width 100, and the green channel is
        // hitPoints/100, here 0.5.
        Assert.Equal(100, Find<Image>("Health").rectTransform.sizeDelta.x, 3);
        Assert.Equal(0.5f, Find<Image>("Health").color.g, 3);
    }

    [Fact]
    public void JoystickSteersTheSaucerWithinItsLimitsAndTheBeamGrowsWithHeight()
    {
        StartGame();
        // Dragging high on the joystick brings the saucer to about 2.5 after 0.5 s, and after
        // release it holds that height.
        Play("drag 150 900", "wait 0.5");
        Assert.InRange(At("UFO").y, 2.5f, 2.6f);
        Play("release", "wait 1");
        Assert.InRange(At("UFO").y, 2.5f, 2.6f);
        Play("drag 150 100", "wait 1");
        Assert.InRange(At("UFO").y, 1f, 1.05f);
        Play("drag 150 -500", "wait 3");
        // Dragging far down clamps the saucer at y = -1.3, where the beam is scaled to 0.432; at
        // the top limit of 3.75 it reaches full scale 1.
        Assert.Equal(-1.3f, At("UFO").y, 3);
        Assert.Equal(0.432f, GameObject.Find("Beam").transform.localScale.x, 3);
        Play("drag 150 250", "wait 6");
        Assert.Equal(3.75f, At("UFO").y, 3);
        Assert.Equal(1, GameObject.Find("Beam").transform.localScale.x, 3);
    }

    [Fact]
    public void RocketReachingTheSaucerCostsThirtyHitPointsExplodesAndBangs()
    {
        PlayerPrefs.SetInt("audioToggle", 1);
        StartGame();
        GameObject rocket = Next("rocket");
        // Moving the rocket to y = 1 lines it up with the saucer, so the hit takes 100 hit points
        // down to 70.
        rocket.transform.position = new Vector3(rocket.transform.position.x, 1, 0);
        WaitFor(() => !rocket.activeSelf);
        Assert.Equal(70, Gameplay.hitPoints);
        Assert.Contains("play Bang", output.ToString());
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Play("wait 0.6");
        Assert.Null(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void PauseFreezesPlayIgnoresDisabledButtonsAndResumeGoesOn()
    {
        StartGame();
        // Clicking Attract while paused is refused with a printed message, and the score must stay
        // frozen through a further second.
        Play("click PauseButton", "wait 1", "click AttractButton");
        float score = Gameplay.score;
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Assert.Contains("AttractButton can't be clicked", output.ToString());
        Play("wait 1");
        Assert.Equal(score, Gameplay.score);
        Play("click ResumeButton", "wait 1");
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.True(Gameplay.score > score);
    }

    [Fact]
    public void EscapePausesResumesAndLeavesTheGameOverForTheMainMenu()
    {
        StartGame();
        Play("key escape");
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Assert.Equal(0, Time.timeScale);
        Play("key escape");
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
        Gameplay.hitPoints = 0;
        // Zero hit points ends the game; 4.1 s reaches the game-over menu, where Escape returns to
        // the main menu.
        Play("wait 4.1", "key escape", "wait 0.5");
        Assert.NotNull(GameObject.Find("StartGameButton"));
    }

    [Fact]
    public void GameOverCrashesShowsScoresAndStoresAndReportsABeatenTopScore()
    {
        StartGame();
        Gameplay.fuel = 0;
        Play("wait 1");
        float score = Gameplay.score;
        // One second after fuel runs out the saucer is still falling on screen, and the game-over
        // menu has not yet appeared.
        Assert.True(At("UFO").x > -5);
        Assert.Null(GameObject.Find("GameOverMenu"));
        Play("wait 3.1");
        Assert.Equal("Game over\nYour Score:" + score, Find<Text>("YourScoreText").text);
        Assert.Equal("Top Score:" + score, Find<Text>("TopScoreText").text);
        // Beating the stored top score saves it and prints a line containing "record".
        Assert.Equal(score, PlayerPrefs.GetFloat("TopScore"));
        Assert.Contains("record", output.ToString());
    }

    [Fact]
    public void GameOverKeepsAnUnbeatenTopScore()
    {
        PlayerPrefs.SetFloat("TopScore", 1000000);
        StartGame();
        Gameplay.fuel = 0;
        Play("wait 4.1");
        Assert.Equal("Top Score:1000000", Find<Text>("TopScoreText").text);
        Assert.DoesNotContain("record", output.ToString());
    }

    [Fact]
    public void RestartPlaysAfreshAndMainMenuShowsTheNewTopScore()
    {
        StartGame();
        Gameplay.fuel = 0;
        Play("wait 4.1", "click RestartButton", "wait 2.5");
        Assert.True(Gameplay.playing);
        // After a restart fuel is near full again, above 97 after 2.5 s.
        Assert.True(Gameplay.fuel > 97);
        Gameplay.fuel = 0;
        Play("wait 4.1", "click MainMenuButton", "wait 0.5", "click Leaderboards");
        Assert.Equal("Top Score:" + PlayerPrefs.GetFloat("TopScore"), Find<Text>("TopScore").text);
        Assert.Contains("best " + PlayerPrefs.GetFloat("TopScore"), output.ToString());
    }

    [Fact]
    public void AttractPullsWhatIsInTheBeamToTheSaucerWhereGarbageCostsTenHitPoints()
    {
        PlayerPrefs.SetInt("audioToggle", 1);
        StartGame();
        GameObject garbage = Next("garbage");
        WaitFor(() => garbage.GetComponent<ObjectSpawned>().inLightFlag);
        Play("click AttractButton");
        Assert.Contains("play Attract", output.ToString());
        Assert.True(garbage.GetComponent<ObjectSpawned>().isAttracted);
        // Only objects inside the beam's light may be attracted; every other spawn must stay
        // untouched.
        Assert.All(Object.FindObjectsOfType<ObjectSpawned>().Where(o => !o.inLightFlag), o => Assert.False(o.isAttracted));
        WaitFor(() => !garbage.activeSelf, 3);
        Assert.Equal(90, Gameplay.hitPoints);
        // Once collected, the garbage must also be gone from the beam's tracking list.
        Assert.DoesNotContain(garbage, Find<CheckObjectsInside>("Beam").listObjectsInsideRedLight.Cast<GameObject>());
    }

    [Fact]
    public void AttractedBiomaterialGivesFiveFuelButNeverLiftsItPastHundred()
    {
        StartGame();
        foreach (float start in new[] { 50f, 99f })
        {
            GameObject bio = Next("biomaterial");
            WaitFor(() => bio.GetComponent<ObjectSpawned>().inLightFlag);
            Play("click AttractButton");
            // Fuel is set after the click so the gain is measured from a known start while the
            // biomaterial flies up.
            Gameplay.fuel = start;
            WaitFor(() => !bio.activeSelf, 3);
            // The range allows up to 2 fuel burned during the flight: 50 gives 53 to 55, and 99 is
            // capped at 100, giving 98 to 100.
            Assert.InRange(Gameplay.fuel, Math.Min(start + 5, 100) - 2, Math.Min(start + 5, 100));
        }
    }

    [Fact]
    public void AttractedRocketKeepsFlying()
    {
        StartGame();
        GameObject rocket = Next("rocket");
        // At y = -3 the rocket passes through the beam and misses the saucer, so it can be
        // attracted instead.
        rocket.transform.position = new Vector3(rocket.transform.position.x, -3, 0);
        WaitFor(() => rocket.GetComponent<ObjectSpawned>().inLightFlag);
        Play("click AttractButton");
        Assert.True(rocket.GetComponent<ObjectSpawned>().isAttracted);
        float x = rocket.transform.position.x;
        Play("wait 1");
        // An attracted rocket keeps its height and goes on moving left, covering more than 2 units
        // in one second.
        Assert.Equal(-3, rocket.transform.position.y, 3);
        Assert.True(rocket.transform.position.x < x - 2);
    }
}
