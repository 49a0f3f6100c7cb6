/*
 * Holds a Unity helper that returns an existing component or adds one, and a router that opens a
 * leaderboard UI through ManagerAds, chosen by leaderboard type and data Id.
 */
using UnityEngine;

public static class SomeCode
{
    #region Unity扩展
    public static T GetOrCreateComponent<T>(this MonoBehaviour mono) where T : MonoBehaviour
    {
        // When the component exists, GetComponent is called twice; otherwise a new one is added to
        // the same GameObject.
        if (mono.GetComponent<T>() != null) return mono.GetComponent<T>();
        return mono.gameObject.AddComponent<T>();
    }
    #endregion

    public static void ShowLeaderboardsUI(LeaderboardsTypeEnum leaderboardsType, int dataId)
    {
        switch (leaderboardsType)
        {
            case LeaderboardsTypeEnum.Scene:
                ManagerAds.Instance.ShowLeaderboardsUI();
                break;
            case LeaderboardsTypeEnum.Mode:
                // Only the Mode type uses dataId. The values 1001 to 1004 each map to a named
                // leaderboard Id, and any other value, like the Scene type and unknown types,
                // opens the parameterless leaderboard UI.
                switch (dataId)
                {
                    case 1001:
                        ManagerAds.Instance.ShowLeaderboardsUI("YOUR_NORMAL_LEADERBOARD_ID");
                        break;
                    case 1002:
                        ManagerAds.Instance.ShowLeaderboardsUI("YOUR_HARD_LEADERBOARD_ID");
                        break;
                    case 1003:
                        ManagerAds.Instance.ShowLeaderboardsUI("YOUR_ENDURANCE_LEADERBOARD_ID");
                        break;
                    case 1004:
                        ManagerAds.Instance.ShowLeaderboardsUI("YOUR_NIGHT_LEADERBOARD_ID");
                        break;
                    default:
                        ManagerAds.Instance.ShowLeaderboardsUI();
                        break;
                }
                break;
            default:
                ManagerAds.Instance.ShowLeaderboardsUI();
                break;
        }
    }
}
