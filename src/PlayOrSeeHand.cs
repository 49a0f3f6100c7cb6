/*
 * Switches a car between a drivable mode and a display mode by setting the controller's canControl
 * flag and the GuangYunLights objects to opposite states.
 */
using UnityEngine;

public class PlayOrSeeHand : MonoBehaviour {
    public GameObject[] GuangYunLights;

    public void SetPlayMode()
    {
        // The glow lights are off while driving and on in the display mode.
        SetGuangYunState(false);
        GetComponent<RCC_CarControllerV3>().canControl = true;
    }

    public void SetSeeMode()
    {
        SetGuangYunState(true);
        GetComponent<RCC_CarControllerV3>().canControl = false;
    }

    void SetGuangYunState(bool flag)
    {
        // A null array and null entries are skipped.
        if (GuangYunLights != null)
        {
            for (int i = 0; i < GuangYunLights.Length; i++)
            {
                if (GuangYunLights[i] != null)
                {
                    GuangYunLights[i].gameObject.SetActive(flag);
                }
            }
        }
    }
}
