// Stand-in for the car-controller asset's on-screen joystick: the pointer's sideways offset from where
// it went down, clamped to 100 pixels, gives inputHorizontal in -1..1; released, it is 0.
using UnityEngine;
using UnityEngine.EventSystems;

public class RCC_UIJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public float inputHorizontal;

    private Vector2 pressPosition;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressPosition = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = eventData.position - pressPosition;
        if (offset.magnitude > 100f) offset = offset.normalized * 100f;
        inputHorizontal = offset.x / 100f;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        inputHorizontal = 0f;
    }

    private void OnDisable()
    {
        inputHorizontal = 0f;
    }
}
