/*
 * Tracks which colliders are inside the beam's trigger. It keeps them in a list, sets each one's
 * ObjectSpawned inLightFlag on entry and clears it on exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckObjectsInside : MonoBehaviour
{

    public ArrayList listObjectsInsideRedLight = new ArrayList();

    void Start()
    {
        listObjectsInsideRedLight = new ArrayList();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        listObjectsInsideRedLight.Add(other.gameObject);
        // Assumes every collider that enters carries an ObjectSpawned component.
        other.gameObject.GetComponent<ObjectSpawned>().inLightFlag = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        listObjectsInsideRedLight.Remove(other.gameObject);
        other.gameObject.GetComponent<ObjectSpawned>().inLightFlag = false;
    }
}
