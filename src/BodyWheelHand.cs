/*
 * Swaps a car's wheel meshes for a prefab loaded from Resources and resizes the wheel colliders to
 * match. ChangeWheel loads the prefab and calls ChangeWheels. ChangeWheels destroys earlier
 * replacements, hides each stock model and adds a scaled copy under every wheel. ChangeWheel then
 * reads the scale of the first copy to size the colliders. useWheelList keeps the copies between
 * calls so the next swap can remove them.
 */
using UnityEngine;
using System.Collections.Generic;

public class BodyWheelHand : MonoBehaviour
{
    /// <summary>
    /// Replacement wheels made by the last ChangeWheels call, in allWheelColliders order.
    /// </summary>
    private readonly List<GameObject>  useWheelList = new List<GameObject>();

    public void ChangeWheel(string wheelModelPath)
    {
        RCC_CarControllerV3 carController = GetComponent<RCC_CarControllerV3>();
        if (carController.allWheelColliders == null)
            return;
        GameObject wheel = Resources.Load<GameObject>(wheelModelPath);
        ChangeWheels(carController , wheel);
        // Each collider radius becomes the largest bounds extent of the loaded prefab at the zoom
        // the fitted model got, measured once per wheel, so all four wheels share one radius.
        float zoom = useWheelList[0].transform.localScale.y;
        // The zoom is taken from the y scale of the first copy because its x may have been negated
        // by the mirroring in ChangeWheels.
        carController.FrontLeftWheelCollider.wheelCollider.radius = RCC_GetBounds.MaxBoundsExtent(wheel.transform) * zoom;
        carController.FrontRightWheelCollider.wheelCollider.radius = RCC_GetBounds.MaxBoundsExtent(wheel.transform) * zoom;
        carController.RearLeftWheelCollider.wheelCollider.radius = RCC_GetBounds.MaxBoundsExtent(wheel.transform) * zoom;
        carController.RearRightWheelCollider.wheelCollider.radius = RCC_GetBounds.MaxBoundsExtent(wheel.transform) * zoom;

    }

    public  void ChangeWheels(RCC_CarControllerV3 car,GameObject wheel)
    {
        for (int i = 0; i < useWheelList.Count; i++)
        {
            // Destroy takes effect at the end of the frame; the list is cleared right after so it
            // only ever holds the copies made below.
            Destroy(useWheelList[i]);
        }
        useWheelList.Clear();
        for (int i = 0; i < car.allWheelColliders.Length; i++)
        {
            car.allWheelColliders[i].InitPivot();
            Transform wheelSizeModel = car.allWheelColliders[i].wheelModel.GetChild(0);
            // The stock model is measured, then hidden but kept, because its size is the target
            // that every new model is scaled to.
            float tireDefMaxSize = GetWheelMaxSize(wheelSizeModel);
            wheelSizeModel.gameObject.SetActive(false);
           GameObject wheelGameObject = Instantiate(wheel, car.allWheelColliders[i].wheelModel.position, car.allWheelColliders[i].wheelModel.rotation,car.allWheelColliders[i].wheelModel);
            float custonTireMaxSize = GetWheelMaxSize(wheelGameObject.transform);
            // Example: a stock model 0.6 deep and a fresh copy 1.2 deep give zoom 0.5, so the copy
            // is shrunk to the stock depth.
            float zoom = tireDefMaxSize / custonTireMaxSize;
            wheelGameObject.transform.localScale = new Vector3(zoom , zoom , zoom);
            // Copies at indices 0 and 2 get a negative x scale, which mirrors them; the others
            // keep the positive scale.
            if(i == 0 || i == 2)
            {
                wheelGameObject.transform.localScale = new Vector3(-wheelGameObject.transform.localScale.x, wheelGameObject.transform.localScale.y, wheelGameObject.transform.localScale.z);
            }
            useWheelList.Add(wheelGameObject);
        }
        car.isSleeping = false;


    }
    private float GetWheelMaxSize(Transform widget)
    {
        float size = 0;
        // The size is the largest world-space bounds depth (z) of any MeshRenderer under the
        // transform, with inactive renderers included; it is 0 when there are none.
        MeshRenderer[] meshRenderers = widget.GetComponentsInChildren<MeshRenderer>(true);
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            if (meshRenderers[i].bounds.size.z > size)
            {
                size = meshRenderers[i].bounds.size.z;
            }
        }
        return size;
    }
}
