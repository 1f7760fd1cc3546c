using UnityEngine;

/// <summary>
/// Attract button: every object inside the beam is pulled up to the saucer.
/// </summary>
public class AttractButton : MonoBehaviour
{
    public void OnMouseDown()
    {
        DestroyOnContactUFO._soundController.PlayAttract();
        foreach (GameObject inside in GameObject.Find("Beam").GetComponent<CheckObjectsInside>().listObjectsInsideRedLight)
        {
            inside.GetComponent<ObjectSpawned>().isAttracted = true;
        }
    }
}
