/// <summary>
/// 广告与商店的各种 Id: 发布前换成自己的
/// </summary>
public static class AllAdsId
{
    public const string DetailsId = "YOUR_GAME_PACKAGE_ID";
    public const string Details1Id = "YOUR_OTHER_GAME_1_PACKAGE_ID";
    public const string Details2Id = "YOUR_OTHER_GAME_2_PACKAGE_ID";
    public const string DevId = "YOUR_DEVELOPER_ID";
    /// <summary>
    /// ManagerAds.Awake reads this once and passes it to Advertisement.Initialize, before any
    /// interstitial or rewarded video can be shown.
    /// </summary>
    public const string UnityAdsGameId = "YOUR_UNITY_ADS_GAME_ID";
    public const string PrivacyPolicyUrl = "https://YOUR_PRIVACY_POLICY_URL";
}
