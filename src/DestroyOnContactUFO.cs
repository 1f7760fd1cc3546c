/*
 * Resolves whatever touches the UFO's trigger. A rocket costs 30 hit points and brings a short
 * explosion and a bang. Anything else is deactivated and dropped from the beam's list, then by tag
 * either adds fuel (biomaterial) or costs hit points (garbage). The SoundController found at Start
 * is kept in a static field that the menu button scripts also play through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DestroyOnContactUFO : MonoBehaviour
{
    const float garbageDamage = 10;
    const float biomaterialGivesFuel = 5;
    public GameObject explosion;
    public static SoundController _soundController;

    private void Start()
    {
        _soundController = FindObjectOfType<SoundController>();
    }

    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("rocket"))
        {
            // Hit points are only lowered here; Gameplay's Update sees zero or below and ends the
            // round.
            GameObject.Find("Gameplay").GetComponent<Gameplay>().hitPoints -= 30;
            StartCoroutine(Explosion());
            other.gameObject.SetActive(false);

            if (null != _soundController)
            {
                _soundController.PlayBang();
            }
        }
        else
        {
            other.gameObject.SetActive(false);
            // Keeps the beam's list limited to objects still in play.
            GameObject.Find("Beam").GetComponent<CheckObjectsInside>().listObjectsInsideRedLight.Remove(other.gameObject);
            switch (other.gameObject.tag)
            {
                case "biomaterial":
                    if (null != _soundController)
                    {
                        _soundController.PlayGrabBio();
                    }
                    
                    // Caps fuel at 100: at 97 the sum of 102 becomes 100, while at 90 fuel becomes
                    // 95.
                    if (GameObject.Find("Gameplay").GetComponent<Gameplay>().fuel + biomaterialGivesFuel >= 100)
                    {
                        GameObject.Find("Gameplay").GetComponent<Gameplay>().fuel = 100;
                    }
                    else
                    {
                        GameObject.Find("Gameplay").GetComponent<Gameplay>().fuel += biomaterialGivesFuel;
                    }
                    break;
                case "garbage":
                    if (null != _soundController)
                    {
                        _soundController.PlayGrabGarbage();
                    }
                    GameObject.Find("Gameplay").GetComponent<Gameplay>().hitPoints -= garbageDamage;
                    break;
                default:
                    break;
            }
        }

    }


    IEnumerator Explosion()
    {
        // Spawns the explosion two units along the UFO's forward axis and parents it so it follows
        // the UFO. It is destroyed after half a second of scaled time.
        GameObject explosionClone = (GameObject)Instantiate(
                                                    explosion,
                                                    transform.position + transform.forward * 2,
                                                    transform.rotation);
        explosionClone.transform.parent = this.transform;
        yield return new WaitForSeconds(0.5f);
        Destroy(explosionClone);
    }

}
