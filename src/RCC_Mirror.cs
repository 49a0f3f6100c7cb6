/*
 * Renders the camera's view flipped left to right, like a mirror, by negating the x axis of its
 * projection matrix. Mirroring reverses triangle winding, so culling is inverted just before this
 * camera renders and restored right after. The camera is set up lazily on the first Update. After
 * that, the camera is enabled only while the parent car controller's canControl is true.
 */
using UnityEngine;

/// <summary>
/// Mirror camera.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Misc/RCC Mirror")]
public class RCC_Mirror : MonoBehaviour {

    private Camera cam;
    private RCC_CarControllerV3 carController;

    private void InvertCamera() {
        cam = GetComponent<Camera>();
        cam.ResetWorldToCameraMatrix();
        cam.ResetProjectionMatrix();
        // A scale of -1 on x mirrors the image horizontally, while y and z are unchanged.
        cam.projectionMatrix = cam.projectionMatrix * Matrix4x4.Scale(new Vector3(-1, 1, 1));
        carController = GetComponentInParent<RCC_CarControllerV3>();
    }

    private void OnPreRender() {
        GL.invertCulling = true;
    }

    private void OnPostRender() {
        GL.invertCulling = false;
    }

    private void Update() {
        if (!cam) {
            InvertCamera();
            return;
        }

        cam.enabled = carController.canControl;
    }

}
