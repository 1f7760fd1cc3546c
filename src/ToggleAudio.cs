/*
 * Binds the audio toggle to the saved "audioToggle" setting, with 1 for on and 0 for off. The
 * ToggleBackground image shows only while audio is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleAudio : MonoBehaviour
{
    private SoundController _soundController;

    void Start()
    {
        _soundController = FindObjectOfType<SoundController>();
        // On first run the setting is stored as 0, so audio starts off.
        if (!PlayerPrefs.HasKey("audioToggle"))
        {
            PlayerPrefs.SetInt("audioToggle", 0);
        }

        if (PlayerPrefs.GetInt("audioToggle") > 0)
        {
            GetComponent<Toggle>().isOn = true;
        }
        else
        {
            GetComponent<Toggle>().isOn = false;
        }

        if (GetComponent<Toggle>().isOn)
        {
            GameObject.Find("ToggleBackground").GetComponent<Image>().enabled = false;
        }
        else
        {
            GameObject.Find("ToggleBackground").GetComponent<Image>().enabled = true;            
        }
    }

    /// <summary>
    /// Reads the toggle's state after a change and stores it as the setting.
    /// </summary>
    public void ToggleAudioPrefs()
    {
        if (GetComponent<Toggle>().isOn)
        {
            PlayerPrefs.SetInt("audioToggle", 1);
        }
        else
        {
            PlayerPrefs.SetInt("audioToggle", 0);
        }

        // PlayMusic then starts or stops the music to match the new setting right away.
        if (null != _soundController)
        {
            _soundController.PlayMusic();
        }


        if (GetComponent<Toggle>().isOn)
        {
            GameObject.Find("ToggleBackground").GetComponent<Image>().enabled = false;
        }
        else
        {
            GameObject.Find("ToggleBackground").GetComponent<Image>().enabled = true;
        }
    }
}
