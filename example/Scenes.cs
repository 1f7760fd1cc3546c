/*
 * Builds the objects of each scene directly, with the names and field values the scripts expect.
 * The engine calls a builder at the start of the frame after LoadScene. Make creates and places
 * every object relative to its parent. Wire lets Program.Click press a script's method by name.
 * Menus are built complete and then deactivated, so their children exist but stay hidden until
 * shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes MainMenu and Main as the engine would load them: the objects the scripts
/// find by name, their field values and the wired buttons. UI positions are screen pixels, the
/// rest world units; art is absent.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Printed by Program.Screen in its header.
    /// </summary>
    public static string active;

    public static void MainMenu()
    {
        active = "MainMenu";
        Sounds();
        GameObject start = Make("StartGameButton", -800, 0);
        // Clicking StartGameButton calls MoveItems on the StartGame just added.
        Wire(start, start.AddComponent<StartGame>().MoveItems);
        GameObject leaderboards = Make("Leaderboards", 700, 0);
        Wire(leaderboards, leaderboards.AddComponent<Leaderboards>().OnMouseDown);
        GameObject topScore = Make("TopScore", 0, -650);
        topScore.AddComponent<Text>();
        topScore.AddComponent<ReadingTopScore>();
        Make("UFO", -100, 350).transform.localScale = new Vector3(0.2f, 0.2f, 1);
        GameObject exit = Make("ExitButton", 500, 300);
        Wire(exit, exit.AddComponent<ExitGame>().OnMouseDown);
        GameObject audioToggle = Make("AudioToggle", -500, 300);
        ToggleAudio toggleAudio = audioToggle.AddComponent<ToggleAudio>();
        // The listener ignores the new value and calls ToggleAudioPrefs on every change the setter
        // raises.
        audioToggle.AddComponent<Toggle>().onValueChanged.AddListener(on => toggleAudio.ToggleAudioPrefs());
        Make("ToggleBackground", 0, 0, audioToggle).AddComponent<Image>();
    }

    public static void Main()
    {
        active = "Main";
        Sounds();
        GameObject explosion = Make("Explosion", 0, 0);
        // Built inactive; MovePlayer and DestroyOnContactUFO below are given this same object.
        explosion.SetActive(false);

        Gameplay gameplay = Make("Gameplay", 0, 0).AddComponent<Gameplay>();
        gameplay.spawnPoolTypes = new[] { Prefab("Garbage", "garbage"), Prefab("Biomaterial", "biomaterial"), Prefab("Rocket", "rocket") };
        // Three weights, listed in the same order as the three prefabs in spawnPoolTypes.
        gameplay.probabilities = new[] { 3f, 2f, 1f };

        GameObject ufo = Make("UFO", -5, 1);
        MovePlayer movePlayer = ufo.AddComponent<MovePlayer>();
        movePlayer.moveSpeed = 0.05f;
        movePlayer.explosion = explosion;
        ufo.AddComponent<DestroyOnContactUFO>().explosion = explosion;
        ufo.AddComponent<Animator>();
        ufo.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        // The beam's box spans from just under the saucer's box to below the ground line at
        // every height and scale the saucer can take.
        GameObject beam = Make("Beam", 0, -4.6f, ufo);
        beam.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        beam.AddComponent<CheckObjectsInside>();
        beam.AddComponent<SpriteRenderer>().enabled = false;
        beam.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 8);
        Make("Circle", 0, -0.6f, ufo).AddComponent<SpriteRenderer>().enabled = false;

        // This is the VJHandler that Program.Pointer finds, and drag coordinates are measured from
        // (150, 150).
        movePlayer.jsMovement = Make("JoystickContainer", 150, 150).AddComponent<VJHandler>();
        GameObject attract = Make("AttractButton", 1130, 150);
        Wire(attract, attract.AddComponent<AttractButton>().OnMouseDown);
        GameObject pauseButton = Make("PauseButton", 1230, 670);
        PauseMenuLoader pauseMenuLoader = pauseButton.AddComponent<PauseMenuLoader>();
        Wire(pauseButton, pauseMenuLoader.OnMouseDown);
        pauseMenuLoader.pauseMenu = Make("PauseMenu", 640, 360);
        GameObject resume = Make("ResumeButton", 0, 60, pauseMenuLoader.pauseMenu);
        Wire(resume, resume.AddComponent<ResumeButtonLoader>().OnMouseDown);
        Restart(pauseMenuLoader.pauseMenu);
        // Deactivated after its children are made. Find then skips ResumeButton and RestartButton,
        // and their behaviours neither wake nor update while the menu is hidden.
        pauseMenuLoader.pauseMenu.SetActive(false);
        gameplay.gameOverMenu = Make("GameOverMenu", 640, 360);
        Make("YourScoreText", 0, 100, gameplay.gameOverMenu).AddComponent<Text>();
        Make("TopScoreText", 0, 40, gameplay.gameOverMenu).AddComponent<Text>();
        // If both menus are active, Find returns the pause menu's RestartButton, because it was
        // made first.
        Restart(gameplay.gameOverMenu);
        GameObject mainMenu = Make("MainMenuButton", 0, -120, gameplay.gameOverMenu);
        Wire(mainMenu, mainMenu.AddComponent<MainMenuButtonScript>().OnMouseDown);
        gameplay.gameOverMenu.SetActive(false);

        GameObject score = Make("Score", 640, 680);
        score.AddComponent<ScoreCounter>().score = score.AddComponent<Text>();
        UfoFuel fuel = Make("FuelBar", 150, 680).AddComponent<UfoFuel>();
        // Screen prints each bar image's width and its red and green.
        fuel.fuel = Bar("Fuel", fuel.gameObject);
        fuel.fuelNotFilled = Bar("FuelNotFilled", fuel.gameObject);
        UfoHealth health = Make("HealthBar", 150, 640).AddComponent<UfoHealth>();
        health.health = Bar("Health", health.gameObject);
        health.healthNotFilled = Bar("HealthNotFilled", health.gameObject);
        foreach (string layer in new[] { "City", "Tree", "Bush", "Road", "Fence", "BushFront" })
        {
            GameObject background = Make(layer, 0, 0);
            // Each layer gets its own Material, so a texture offset set on one layer leaves the
            // others unchanged.
            background.AddComponent<SpriteRenderer>().sharedMaterial = new Material();
            background.AddComponent<OffsetScroller>();
        }
        GameObject deactivator = Make("Deactivator", -11, 0);
        deactivator.AddComponent<DeactivateOutOfCamera>();
        // The box covers x -11.5 to -10.5 and y -10 to 10. A spawned 0.8 box begins to overlap it
        // once its centre is left of x -10.1.
        deactivator.AddComponent<BoxCollider2D>().size = new Vector2(1, 20);
    }

    /// <summary>
    /// The menu's SoundController survives the scene loads; the one each scene makes again
    /// destroys itself.
    /// </summary>
    static void Sounds()
    {
        // AudioSource.Play prints its object's name, so each source sits on a child named after
        // its sound.
        GameObject holder = Make("SoundController", 0, 0);
        SoundController sounds = holder.AddComponent<SoundController>();
        sounds.music = Make("Music", 0, 0, holder).AddComponent<AudioSource>();
        sounds.menuButton = Make("MenuButton", 0, 0, holder).AddComponent<AudioSource>();
        sounds.grabBio = Make("GrabBio", 0, 0, holder).AddComponent<AudioSource>();
        sounds.grabGarbage = Make("GrabGarbage", 0, 0, holder).AddComponent<AudioSource>();
        sounds.bang = Make("Bang", 0, 0, holder).AddComponent<AudioSource>();
        sounds.rocketFlare = Make("RocketFlare", 0, 0, holder).AddComponent<AudioSource>();
        sounds.attract = Make("Attract", 0, 0, holder).AddComponent<AudioSource>();
    }

    /// <summary>
    /// A prefab stays inactive outside play; Gameplay fills its pool with copies.
    /// </summary>
    static GameObject Prefab(string name, string tag)
    {
        // While inactive, the prefab is skipped by the frame loop, triggers and Find.
        // Instantiate's copies are active and keep this local position unless given another.
        GameObject prefab = Make(name, 9.21f, -4.35f);
        prefab.tag = tag;
        prefab.AddComponent<ObjectSpawned>();
        prefab.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        prefab.SetActive(false);
        return prefab;
    }

    static void Restart(GameObject menu)
    {
        GameObject restart = Make("RestartButton", 0, -40, menu);
        Wire(restart, restart.AddComponent<RestartButton>().OnMouseDown);
    }

    static Image Bar(string name, GameObject bar)
    {
        Image image = Make(name, 0, 0, bar).AddComponent<Image>();
        image.rectTransform.sizeDelta = new Vector2(200, 20);
        return image;
    }

    static void Wire(GameObject holder, Action onClick)
    {
        holder.AddComponent<Button>().onClick.AddListener(onClick);
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        // The parent is set before localPosition. The parent setter keeps the world origin, and
        // the next line overwrites that, so x and y end up relative to the parent. For example,
        // Beam under the UFO at (-5, 1) lands at world (-5, -3.6).
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }
}
