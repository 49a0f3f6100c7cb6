// Stand-in for the car-controller asset's car light: marks a child of the car as one of its lights.
using UnityEngine;

public class RCC_Light : MonoBehaviour
{
    public enum LightType { HeadLight, BrakeLight, ReverseLight, Indicator }

    public LightType lightType;
}
