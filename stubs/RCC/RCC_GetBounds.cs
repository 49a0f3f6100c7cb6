// Stand-in for the car-controller asset's bounds helper.
using UnityEngine;

public static class RCC_GetBounds
{
    /// <summary>Largest half-size (x, y or z) of the box holding every renderer under obj; 0 with none.</summary>
    public static float MaxBoundsExtent(Transform obj)
    {
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0) return 0f;
        Vector3 min = renderers[0].bounds.min, max = renderers[0].bounds.max;
        for (int i = 1; i < renderers.Length; i++)
        {
            Bounds b = renderers[i].bounds;
            min = new Vector3(Mathf.Min(min.x, b.min.x), Mathf.Min(min.y, b.min.y), Mathf.Min(min.z, b.min.z));
            max = new Vector3(Mathf.Max(max.x, b.max.x), Mathf.Max(max.y, b.max.y), Mathf.Max(max.z, b.max.z));
        }
        Vector3 extents = (max - min) * 0.5f;
        return Mathf.Max(extents.x, Mathf.Max(extents.y, extents.z));
    }
}
