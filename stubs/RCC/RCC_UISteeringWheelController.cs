// Stand-in for the car-controller asset's on-screen steering wheel: dragging sideways from where
// the pointer went down turns the wheel (one degree a pixel, up to 270 degrees either way);
// input is the turn as -1..1. Released, the wheel turns back to centre at 500 degrees a second.
using UnityEngine;
using UnityEngine.EventSystems;

public class RCC_UISteeringWheelController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public float input;
    private const float maximumSteeringAngle = 270f;

    private float angle;
    private float pressX;
    private bool pressing;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressing = true;
        pressX = eventData.position.x;
    }

    public void OnDrag(PointerEventData eventData)
    {
        angle = Mathf.Clamp(eventData.position.x - pressX, -maximumSteeringAngle, maximumSteeringAngle);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
    }

    private void Update()
    {
        if (!pressing) angle = Mathf.MoveTowards(angle, 0f, 500f * Time.deltaTime);
        input = angle / maximumSteeringAngle;
        transform.localRotation = Quaternion.Euler(0f, 0f, -angle);
    }

    private void OnDisable()
    {
        pressing = false;
        angle = input = 0f;
    }
}
