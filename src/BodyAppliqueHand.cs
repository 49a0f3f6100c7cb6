/*
 * Swaps the _MainTex texture on one material slot of a renderer for a texture loaded from
 * Resources, and does nothing if either the renderer or the texture is missing.
 */
using UnityEngine;

public class BodyAppliqueHand : MonoBehaviour
{
    [SerializeField] MeshRenderer appliqueRenderer;
    [SerializeField] int materialIndex = 0;

    public void ChangeApplique(string textureFullPath)
    {
        Texture2D texture = Resources.Load<Texture2D>(textureFullPath);
        if (appliqueRenderer && texture)
        {
            // Going through sharedMaterials changes the material itself, so every renderer using
            // it changes too.
            appliqueRenderer.sharedMaterials[materialIndex].SetTexture("_MainTex", texture);
        }
    }
}
