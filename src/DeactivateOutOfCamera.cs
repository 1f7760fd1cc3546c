/*
 * Deactivates whatever enters its trigger, which hands pooled objects back for Gameplay to reuse.
 */
using UnityEngine;

public class DeactivateOutOfCamera : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        other.gameObject.SetActive(false);
    }
}
