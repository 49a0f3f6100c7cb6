// Stand-in for the car-controller asset's waypoint path.
using System.Collections.Generic;
using UnityEngine;

public class RCC_AIWaypointsContainer : MonoBehaviour
{
    /// <summary>The path in order; when none are set, the container's children are taken in order.</summary>
    public List<Transform> waypoints = new List<Transform>();

    private void Awake()
    {
        if (waypoints.Count == 0)
            for (int i = 0; i < transform.childCount; i++) waypoints.Add(transform.GetChild(i));
    }
}
