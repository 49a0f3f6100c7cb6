// Stand-in for the car-controller asset's on-screen pedal/button: pointer down starts pressing,
// pointer up stops it; input rises toward 1 while pressed and falls back to 0 once released, at the
// rates in RCC_Settings.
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
        RCC_Settings settings = RCC_Settings.Instance;
        input = pressing
            ? Mathf.Clamp01(input + Time.deltaTime * settings.UIButtonSensitivity)
            : Mathf.Clamp01(input - Time.deltaTime * settings.UIButtonGravity);
    }

    private void OnDisable()
    {
        input = 0f;
        pressing = false;
    }
}
