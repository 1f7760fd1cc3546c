using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen joystick: InputDirection is the pointer's offset from the joystick's centre over its
/// radius, at most 1 long, and zero once the pointer is released.
/// </summary>
public class VJHandler : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float radius = 100f;
    public Vector3 InputDirection;

    public void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }

    public void OnDrag(PointerEventData ped)
    {
        InputDirection = new Vector3(ped.position.x - transform.position.x, ped.position.y - transform.position.y, 0) / radius;
        if (InputDirection.magnitude > 1)
        {
            InputDirection = InputDirection.normalized;
        }
    }

    public void OnPointerUp(PointerEventData ped)
    {
        InputDirection = Vector3.zero;
    }
}
