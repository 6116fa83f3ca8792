// Replacement for the virtual joystick asset (global Joystick): a stick that takes the pointer down,
// drag and up events; its direction is the drag from where the press began over the handle's range,
// at most 1 long, and zero after release.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float handleRange = 100f;

    Vector2 pressPosition;
    Vector2 input = Vector2.zero;

    public Vector2 Direction { get { return input; } }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressPosition = eventData.position;
        input = Vector2.zero;
    }

    public void OnDrag(PointerEventData eventData)
    {
        input = Vector2.ClampMagnitude((eventData.position - pressPosition) / handleRange, 1f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
    }
}
