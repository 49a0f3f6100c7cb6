using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Contains RCC_AIBrakeZone elements which will be using by AI traffic cars.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/RCC AI Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

    /// <summary>
    /// All zones.
    /// </summary>
    public List<Transform> brakeZones = new List<Transform>();

    /// <summary>
    /// Draws each zone's BoxCollider as a translucent red box in that zone's local space. A null
    /// entry or a zone without a BoxCollider throws here.
    /// </summary>
    private void OnDrawGizmos() {

        for (int i = 0; i < brakeZones.Count; i++) {

            Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
            Gizmos.color = new Color(1, 0, 0, .25f);
            Vector3 size = brakeZones[i].GetComponent<BoxCollider>().size;
            Gizmos.DrawCube(Vector3.zero, size);

        }

    }

}
