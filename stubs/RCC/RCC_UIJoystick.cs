// Stand-in for the car-controller asset's on-screen joystick: the pointer's offset from where it
// went down, clamped to radius pixels, gives inputHorizontal/inputVertical in -1..1; released, both
// are 0.
using UnityEngine;
using UnityEngine.EventSystems;

public class RCC_UIJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public float inputHorizontal;
    public float inputVertical;
    public float radius = 100f;

    private Vector2 pressPosition;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressPosition = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = eventData.position - pressPosition;
        if (offset.magnitude > radius) offset = offset.normalized * radius;
        inputHorizontal = offset.x / radius;
        inputVertical = offset.y / radius;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        inputHorizontal = inputVertical = 0f;
    }

    private void OnDisable()
    {
        inputHorizontal = inputVertical = 0f;
    }
}
