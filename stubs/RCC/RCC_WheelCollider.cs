// Stand-in for the car-controller asset's wheel: ties a UnityEngine.WheelCollider on the same object
// to the wheel's visual model (wheelModel) and turns that model with the car's speed.
using UnityEngine;

public class RCC_WheelCollider : MonoBehaviour
{
    /// <summary>The visual wheel; after InitPivot it is a pivot holding the model as its child.</summary>
    public Transform wheelModel;

    private WheelCollider _wheelCollider;
    private RCC_CarControllerV3 carController;
    private bool pivotMade;

    public WheelCollider wheelCollider
    {
        get
        {
            if (!_wheelCollider)
            {
                _wheelCollider = GetComponent<WheelCollider>();
                if (!_wheelCollider) _wheelCollider = gameObject.AddComponent<WheelCollider>();
            }
            return _wheelCollider;
        }
    }

    /// <summary>
    /// Puts the wheel model under a new pivot at the model's centre, so models put under the pivot
    /// turn about the wheel's centre; wheelModel then names the pivot. Runs once per wheel.
    /// </summary>
    public void InitPivot()
    {
        if (pivotMade || !wheelModel) return;
        pivotMade = true;
        GameObject pivot = new GameObject("Pivot_" + wheelModel.name);
        pivot.transform.SetParent(wheelModel.parent, false);
        pivot.transform.position = wheelModel.position;
        pivot.transform.rotation = wheelModel.rotation;
        wheelModel.SetParent(pivot.transform, true);
        wheelModel = pivot.transform;
    }

    private void Awake()
    {
        carController = GetComponentInParent<RCC_CarControllerV3>();
    }

    private void Update()
    {
        if (!wheelModel || !carController || wheelCollider.radius <= 0f) return;
        // Rolling without slip: degrees turned = distance / circumference * 360.
        float metres = carController.speed / 3.6f * Time.deltaTime;
        wheelModel.localRotation = wheelModel.localRotation * Quaternion.Euler(metres / (2f * Mathf.PI * wheelCollider.radius) * 360f, 0f, 0f);
    }
}
