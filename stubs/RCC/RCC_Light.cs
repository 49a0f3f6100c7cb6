// Stand-in for the car-controller asset's car light: a child of the car whose Light follows the car
// every frame — a head light shines while the car's highBeamHeadLightsOn, a brake light while its
// brakeInput is above 0.1. Only the Light is switched, so the object stays active (SirenModeHand
// finds the lights among the car's active children).
using UnityEngine;

public class RCC_Light : MonoBehaviour
{
    public enum LightType { HeadLight, BrakeLight }

    public LightType lightType;

    private RCC_CarControllerV3 carController;
    private Light _light;

    private void Start()
    {
        carController = GetComponentInParent<RCC_CarControllerV3>();
        _light = GetComponent<Light>();
    }

    private void Update()
    {
        if (!carController || !_light) return;
        _light.enabled = lightType == LightType.HeadLight ? carController.highBeamHeadLightsOn : carController.brakeInput > 0.1f;
    }
}
