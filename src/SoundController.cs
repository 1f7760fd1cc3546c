/*
 * Plays the game's sound effects and music through one instance that persists across scenes. Other
 * scripts reach it through the static i or FindObjectOfType. Each method plays only when the saved
 * "audioToggle" setting is above 0.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioSource grabGarbage;
    public AudioSource grabBio;
    public AudioSource bang;
    public AudioSource rocketFlare;

    public AudioSource music;
    public AudioSource menuButton;
    public AudioSource attract;

    public static SoundController i;

    private void Awake()
    {
        // The first instance becomes i and survives scene loads; any later instance destroys
        // itself.
        if (null == i)
        {
            i = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        PlayMusic();
    }

    public void PlayGrabGarbage()
    {
        if (GetBoolProp("audioToggle"))
        {
            grabGarbage.Play();
        }
    } 

    public void PlayAttract()            
    {               
        if (GetBoolProp("audioToggle"))    
        {                                  
            attract.Play();               
        }                                 
    }                                     

    public void PlayGrabBio()
    {
        if (GetBoolProp("audioToggle"))
        {
            grabBio.Play();
        }
    }

    public void PlayBang()
    {
        if (GetBoolProp("audioToggle"))
        {
            bang.Play();
        }
    }

    /// <summary>
    /// Flare and music start only if they are not already playing, so calls every frame keep one
    /// loop going; with audio off they are stopped.
    /// </summary>
    public void PlayRocketFlare()
    {
        if (GetBoolProp("audioToggle"))
        {
            if (!rocketFlare.isPlaying)
            {
                rocketFlare.Play();
            }
        }
        else
        {
            rocketFlare.Stop();
        }
        
    }

    public void PlayMenuButton()
    {
        if (GetBoolProp("audioToggle"))
        {
            menuButton.Play();
        }
    }

    public void PlayMusic()
    {
        if (GetBoolProp("audioToggle"))
        {
            if(!music.isPlaying)
            {
                music.Play();
            }
        }
        else
        {
            music.Stop();
        }
    }

    private bool GetBoolProp(string name)
    {
        // A missing key reads as 0, so audio counts as off until it is set.
        if(PlayerPrefs.GetInt(name) > 0)
        {
            return true;
        }
        return false;
    }
}
