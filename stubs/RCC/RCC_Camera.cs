// Stand-in for the car-controller asset's car camera: follows playerCar (the first car in the scene
// when none is set) from behind (TPS), from the driver's seat (FPS) or from above (TOP);
// ChangeCamera steps to the next of these views.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    private enum CameraMode { TPS, FPS, TOP }

    public RCC_CarControllerV3 playerCar;
    private CameraMode cameraMode = CameraMode.TPS;

    public void ChangeCamera()
    {
        cameraMode = (CameraMode)(((int)cameraMode + 1) % 3);
    }

    private void LateUpdate()
    {
        if (!playerCar) playerCar = FindObjectOfType<RCC_CarControllerV3>();
        if (!playerCar) return;
        Transform car = playerCar.transform;
        switch (cameraMode)
        {
            case CameraMode.TPS:
                transform.position = car.position - car.forward * 6f + Vector3.up * 2f;
                transform.rotation = Quaternion.LookRotation(car.position + Vector3.up - transform.position);
                break;
            case CameraMode.FPS:
                transform.position = car.TransformPoint(new Vector3(0f, 1.1f, 0.2f));
                transform.rotation = car.rotation;
                break;
            case CameraMode.TOP:
                transform.position = car.position + Vector3.up * 25f;
                transform.rotation = Quaternion.LookRotation(Vector3.down, car.forward);
                break;
        }
    }
}
