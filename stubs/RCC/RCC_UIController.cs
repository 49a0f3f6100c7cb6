// Stand-in for the car-controller asset's on-screen pedal/button: pointer down starts pressing,
// pointer up stops it; input rises toward 1 while pressed (3 a second) and falls back to 0 once
// released (5 a second).
using UnityEngine;
using UnityEngine.EventSystems;

public class RCC_UIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float input;
    public bool pressing;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressing = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
    }

    private void Update()
    {
        input = Mathf.Clamp01(input + Time.deltaTime * (pressing ? 3f : -5f));
    }

    private void OnDisable()
    {
        input = 0f;
        pressing = false;
    }
}
