// Stand-in for the Standard Assets image effect UnityStandardAssets.ImageEffects.BloomOptimized: a camera effect that
// is only switched on and off (Behaviour.enabled); nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BloomOptimized : MonoBehaviour
    {
    }
}
