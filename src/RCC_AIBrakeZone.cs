using UnityEngine;

/// <summary>
/// Defines brake zone for the RCC AI.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/RCC AI Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour {

    /// <summary>
    /// Target speed after AI reaches the brake zone.
    /// </summary>
    public float targetSpeed = 50f;

}
