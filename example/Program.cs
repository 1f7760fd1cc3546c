/*
 * Runs the stub engine as a text game fed from standard input. Start builds the menu with one
 * frame, and each non-blank line goes to Run, which applies one command and advances frames.
 * Screen then prints what is active. Input.pressed is shared with the engine, which clears it at
 * the end of every frame, so a key is seen by one frame's Update.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The program: it does the engine's part, loading the scenes, playing frames and taking typed
/// input, and prints the screen after each command.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        // The loop ends at end of input or once a script calls Application.Quit. Blank lines run
        // no frame and print nothing, so Run never reads words[0] of an empty array.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Run(line);
                Console.Write(Screen());
            }
        }
    }

    public static void Start()
    {
        // LoadScene only records the name. The next Frame destroys the old objects, calls the
        // builder and runs Awake, Start and Update on the result.
        SceneManager.builders["MainMenu"] = Scenes.MainMenu;
        SceneManager.builders["Main"] = Scenes.Main;
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command, then one frame; wait plays that many seconds of frames instead.
    /// </summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so extra spaces are harmless. Each argument a command reads
        // must be present.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "click":
                Click(words[1]);
                break;
            case "key":
                // Case is ignored, so escape matches KeyCode.Escape. The key stays down only for
                // the frame run at the end of this method.
                Input.pressed = Enum.Parse<KeyCode>(words[1], true);
                break;
            case "drag":
                Pointer(new Vector2(float.Parse(words[1]), float.Parse(words[2])), true);
                break;
            case "release":
                Pointer(new Vector2(0, 0), false);
                break;
            case "wait":
                // With the closing frame, this plays round(seconds × 60) frames. For wait 0.5 that
                // is 29 here plus 1, or 30 frames at timeScale 1. Wait 0 still plays the closing
                // frame.
                for (int i = 1; i < Math.Round(float.Parse(words[1]) * 60) && !Application.quitRequested; i++)
                {
                    Engine.Frame();
                }
                break;
            default:
                // An unknown command returns before the closing frame, so no time passes.
                Console.WriteLine("commands: click NAME, key escape, drag X Y, release, wait SECONDS");
                return;
        }
        Engine.Frame();
    }

    /// <summary>
    /// There is one pointer, so a click lets go of the joystick first; a disabled button ignores
    /// the click.
    /// </summary>
    static void Click(string name)
    {
        Pointer(new Vector2(0, 0), false);
        GameObject target = GameObject.Find(name);
        Button button = target?.GetComponent<Button>();
        Toggle toggle = target?.GetComponent<Toggle>();
        // A button is tried before a toggle. Find sees only active objects, so controls in a
        // hidden menu can't be clicked.
        if (button != null && button.enabled)
        {
            button.onClick.Invoke();
        }
        else if (toggle != null && toggle.enabled)
        {
            toggle.isOn = !toggle.isOn;
        }
        else
        {
            Console.WriteLine(name + " can't be clicked");
        }
    }

    /// <summary>
    /// Touches the joystick at the screen point, or lets it go; a disabled joystick hears nothing.
    /// </summary>
    static void Pointer(Vector2 position, bool down)
    {
        VJHandler joystick = Object.FindObjectOfType<VJHandler>();
        if (joystick != null && joystick.enabled)
        {
            // Points are measured from the joystick's position. With it at (150, 150) and radius
            // 100, drag 250 150 gives (1, 0), and drag 400 150 gives (2.5, 0), cut back to (1, 0).
            PointerEventData pointer = new PointerEventData { position = position };
            if (down)
            {
                joystick.OnPointerDown(pointer);
                joystick.OnDrag(pointer);
            }
            else
            {
                // OnPointerUp zeroes the direction whatever the position.
                joystick.OnPointerUp(pointer);
            }
        }
    }

    /// <summary>
    /// The scene, its texts, buttons and toggles, shown images, the UFO and the spawned objects.
    /// </summary>
    public static string Screen()
    {
        // The time restarts at 0 with each scene load. Only active objects are listed, in the
        // order they were made.
        StringBuilder screen = new StringBuilder("--- " + Scenes.active + ", " + Time.timeSinceLevelLoad.ToString("0.00") + " s\n");
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            screen.Append(text.gameObject.name + ": " + text.text.Replace("\n", " / ") + " at " + At(text.transform.localPosition) + "\n");
        }
        foreach (Button button in Object.FindObjectsOfType<Button>())
        {
            screen.Append("button " + button.gameObject.name + (button.enabled ? "" : " (disabled)") + " at " + At(button.transform.localPosition) + "\n");
        }
        foreach (Toggle toggle in Object.FindObjectsOfType<Toggle>())
        {
            screen.Append("toggle " + toggle.gameObject.name + (toggle.isOn ? " on" : " off") + "\n");
        }
        foreach (Image image in Object.FindObjectsOfType<Image>())
        {
            if (image.enabled)
            {
                screen.Append("image " + image.gameObject.name + " width " + image.rectTransform.sizeDelta.x.ToString("0")
                    + " red " + image.color.r.ToString("0.00") + " green " + image.color.g.ToString("0.00") + "\n");
            }
        }
        GameObject ufo = GameObject.Find("UFO");
        if (ufo != null)
        {
            screen.Append("UFO at " + At(ufo.transform.localPosition) + " scale " + ufo.transform.localScale.x.ToString("0.00") + "\n");
        }
        foreach (ObjectSpawned spawned in Object.FindObjectsOfType<ObjectSpawned>())
        {
            screen.Append(spawned.gameObject.name + " at " + At(spawned.transform.position) + (spawned.inLightFlag ? " in beam" : "") + (spawned.isAttracted ? " attracted" : "") + "\n");
        }
        return screen.ToString();
    }

    static string At(Vector3 v)
    {
        // The 0.## format drops trailing zeros, so (1.50, 2.00) prints as (1.5, 2).
        return "(" + v.x.ToString("0.##") + ", " + v.y.ToString("0.##") + ")";
    }
}
