/*
 * Wraps ads, Play Games screens, store links and the real-time room behind one object. Awake
 * builds a single RealTimeMultiplayerCallBack whose actions forward room events to FightManager,
 * registers its invitation handler with Play Games, and initializes ads. Outgoing messages go
 * through Pack, which wraps a NetModel in a NetTotalPackeg holding its code and JSON bytes.
 * Incoming bytes are unwrapped in OnRealTimeMessageReceived and dispatched through
 * FightManager.OnNetMessage. The callback's Homeowner flag is set here before a room is created or
 * joined, and FightManager.SetHomeownerClient overwrites it once the room is connected.
 */
using System;
using System.Collections.Generic;
using Assets.AdsManager.Promotion;
using Assets.AdsManager.Server;
using Assets.Project.Script.Fight;
using Assets.Project.Script.NetModel;
using Assets.Sources.Core.Infrastructure;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 广告与游戏服务: interstitials and the rewarded video, the Play Games screens, the store links, and the
/// real-time room of a network fight (its listener hands every packet to FightManager).
/// Made on first use and kept across scenes.
/// </summary>
public class ManagerAds : SingletonGetMono<ManagerAds>
{
    private const string InterstitialPlacementId = "video";
    private const string RewardedPlacementId = "rewardedVideo";

    public RealTimeMultiplayerCallBack CallBack { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        // The room stays open while FightManager.LoadGameFightScene loads the race scene, so this
        // object and its callbacks must outlive scene changes.
        DontDestroyOnLoad(gameObject);
        // 房间的回调都交给 FightManager, 在游戏线程上到达
        CallBack = new RealTimeMultiplayerCallBack
        {
            OnRoomSetupProgressAction = p => Debug.Log("房间准备: " + p + "%"),
            OnRoomConnectedSuccessAction = () => FightManager.Instance.OnRoomConnected(true),
            OnRoomConnectedFailAction = () => FightManager.Instance.OnRoomConnected(false),
            OnLeftRoomAction = () => FightManager.Instance.OnLeftRoom(),
            OnPeersDisconnectedAction = ids => FightManager.Instance.OnPeersDisconnected(ids),
            OnPopupInvitationAction = name => FightManager.Instance.OnPopupInvitation(name),
            OnConfirmConsentToInvitation = name => FightManager.Instance.OnAcceptInvitation(name),
            OnRealTimeMessageReceivedAction = OnRealTimeMessageReceived
        };
        // Play Games invitations arrive at the same CallBack object, whose popup and consent
        // actions above pass them to FightManager.
        PlayGamesPlatform.Instance.RegisterInvitationDelegate(CallBack.OnInvitationReceived);
        Advertisement.Initialize(AllAdsId.UnityAdsGameId);
    }

    #region 广告
    /// <summary>
    /// The action runs when the ad closes, whatever its result.
    /// </summary>
    public void ShowInterstitial(Action onClose)
    {
        // Every ShowResult, including skipped and failed ones, runs onClose; onClose is
        // null-checked, so callers may pass null.
        Advertisement.Show(InterstitialPlacementId, new ShowOptions
        {
            resultCallback = result => { if (onClose != null) onClose(); }
        });
    }

    /// <summary>
    /// The reward runs only when the video was watched to the end.
    /// </summary>
    public void ShowRewardBasedVideo(Action onRewarded)
    {
        Advertisement.Show(RewardedPlacementId, new ShowOptions
        {
            resultCallback = result =>
            {
                // Only ShowResult.Finished grants the reward; skipped or failed videos are only
                // logged.
                if (result == ShowResult.Finished) { if (onRewarded != null) onRewarded(); }
                else Debug.Log("激励视频没有看完: " + result);
            }
        });
    }
    #endregion

    #region 排行榜 成就
    public void ShowLeaderboardsUI() { PlayGamesPlatform.Instance.ShowLeaderboardUI(); }
    public void ShowLeaderboardsUI(string leaderboardId) { PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId); }
    public void ShowAchievementsUI() { PlayGamesPlatform.Instance.ShowAchievementsUI(); }
    #endregion

    #region 推广
    /// <summary>
    /// Each access goes through GetOrCreateComponent on this GameObject, so the promotion methods
    /// below share one component.
    /// </summary>
    private PromotionGame Promotion { get { return this.GetOrCreateComponent<PromotionGame>(); } }
    /// <summary>
    /// Rate and Share both open this game's details page.
    /// </summary>
    public void Rate() { Promotion.OpenGameDetails(); }
    public void Share() { Promotion.OpenGameDetails(); }
    public void OpenGameDev() { Promotion.OpenGameDev(); }
    public void OpenPrivacyPolicy() { Promotion.OpenPrivacyPolicy(); }
    public void PromotionGame(int index) { Promotion.OpenOtherGameDetails(false, index); }
    #endregion

    #region 房间
    /// <summary>
    /// The state is queried from Play Games on every read, never cached.
    /// </summary>
    public bool IsRoomConnected { get { return PlayGamesPlatform.Instance.RealTime.IsRoomConnected(); } }
    public List<Participant> GetConnectedParticipants() { return PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants(); }
    public Participant GetSelf() { return PlayGamesPlatform.Instance.RealTime.GetSelf(); }

    /// <summary>
    /// Quick match into a room with this many other players.
    /// </summary>
    public void CreateQuickGame(uint opponents)
    {
        // The creating side starts out as homeowner; FightManager later replaces this with the
        // lowest participant id.
        CallBack.Homeowner = true;
        // The same count is given as minimum and maximum opponents, so the match waits for exactly
        // that many; the variant is 0.
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(opponents, opponents, 0, CallBack);
    }

    public void AcceptFromInbox()
    {
        // Joining from the inbox means this side did not create the room.
        CallBack.Homeowner = false;
        PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(CallBack);
    }

    public void LeaveRoom() { PlayGamesPlatform.Instance.RealTime.LeaveRoom(); }

    public void SendTcpMessageToParticipant(string participantId, NetModel data)
    {
        // The first argument true makes the send reliable.
        PlayGamesPlatform.Instance.RealTime.SendMessage(true, participantId, Pack(data));
    }

    public void SendUdpMessageToParticipant(string participantId, NetModel data)
    {
        // false makes the send unreliable, which suits the frequent position updates.
        PlayGamesPlatform.Instance.RealTime.SendMessage(false, participantId, Pack(data));
    }

    public void SendTcpMessageToAll(NetModel data)
    {
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, Pack(data));
    }

    /// <summary>
    /// 消息打包: 编码 + 消息本身的 Json 字节
    /// </summary>
    public static byte[] Pack(NetModel data)
    {
        // The inner model is serialized first and its bytes are stored beside its code; then the
        // envelope is serialized again. The code lets the receiver pick the model type for the
        // inner bytes.
        var packeg = new NetTotalPackeg { UseNetCodeEnum = data.UseNetCodeEnum, ClassDataBytes = SerializerJson.Instance.SerializeNet<object>(data) };
        return SerializerJson.Instance.SerializeNet(packeg);
    }

    private void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
        // This only mirrors Pack's outer step; the inner bytes stay raw for whichever handler
        // FightManager has bound to the code.
        var packeg = SerializerJson.Instance.DeserializeNet<NetTotalPackeg>(data);
        FightManager.Instance.OnNetMessage(isReliable, senderId, packeg.UseNetCodeEnum, packeg.ClassDataBytes);
    }
    #endregion
}
