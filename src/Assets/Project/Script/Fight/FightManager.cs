/*
 * Holds one network fight room: the ClientInfo list, which member is homeowner, the room settings
 * and the ready flags. ManagerAds forwards room callbacks here and hands every packet to
 * OnNetMessage, which calls the handler bound to the packet's code through BindEvent. On
 * connection the member list is rebuilt, the lowest participant id becomes homeowner, and the
 * lobby is shown again. Each member sends its car and its ready state to the homeowner. When
 * ClientReady finds every member ready, the homeowner broadcasts ReadyComplete and loads the
 * room's scene. Any change of settings clears all ready states through ClearReadyOnChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Project.Script.MVVM.View;
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Project.Script.NetModel;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;

namespace Assets.Project.Script.Fight
{
    /// <summary>
    /// 网络对战: the room of a network fight (who is in it, who owns it, who is ready, its settings) and the
    /// message events the lobby binds. The homeowner is the participant with the lowest id (the first in
    /// the room); it keeps the settings and the ready states, and starts the race when everyone is ready.
    /// </summary>
    public class FightManager : Singleton<FightManager>
    {
        #region 属性
        public FightMode UseFightMode { get; set; }
        /// <summary>
        /// 房间设置; 换成收到的设置时若有变化, 准备状态都清掉
        /// </summary>
        public RoomInfoNetModel CurrRoomInfoNetModel
        {
            get { return currRoomInfoNetModel; }
            // The setter always runs ClearReadyOnChange, but that method compares
            // people/scene/mode, so assigning equal settings keeps the ready states.
            set { currRoomInfoNetModel = value; ClearReadyOnChange(); }
        }
        private RoomInfoNetModel currRoomInfoNetModel;
        /// <summary>
        /// ClearRoom replaces this list instead of emptying it, so a reference kept from before a
        /// reset does not see new members.
        /// </summary>
        public List<ClientInfo> _ClientInfoList = new List<ClientInfo>();
        public bool IsRoomConnected { get { return ManagerAds.Instance.IsRoomConnected; } }
        public bool Homeowner { get; private set; }
        public bool OwnReadyState { get; private set; }

        /// <summary>
        /// Each code holds one multicast delegate, which BindEvent edits.
        /// </summary>
        private readonly Dictionary<NetCodeEnum, Action<bool, string, NetCodeEnum, byte[]>> netEvents = new Dictionary<NetCodeEnum, Action<bool, string, NetCodeEnum, byte[]>>();

        /// <summary>
        /// This is null before a room connects and after ClearRoom.
        /// </summary>
        public ClientInfo Own { get { return _ClientInfoList.FirstOrDefault(c => c.IsOwn); } }
        private ClientInfo HomeownerClient { get { return _ClientInfoList.FirstOrDefault(c => c.IsHomeowner); } }

        /// <summary>
        /// 大厅 (隐藏时 ViewManager.GetView 取不到, 所以记住它)
        /// </summary>
        private RoomView roomView;

        /// <summary>
        /// 正在应用收到的房间设置: 大厅下拉框随之改变时不再发回去
        /// </summary>
        private bool applyingRoomInfo;

        /// <summary>
        /// 上次见到的房间设置 (人数/场景/模式)
        /// </summary>
        private string roomSettings;

        /// <summary>
        /// First throws when no mode row matches the room's ModeEnum.
        /// </summary>
        private ConstModeModel RoomMode { get { return DataManager.Instance.constModeModel.DataList.First(m => m.EnumName == CurrRoomInfoNetModel.ModeEnum); } }
        #endregion

        public FightManager()
        {
            // Assigning through the property records the first settings string, so the first real
            // change is detected later.
            CurrRoomInfoNetModel = new RoomInfoNetModel();
            // This binding is made once for the singleton. The sender is looked up by participant
            // id; an unknown sender gives null, which OnTransform ignores.
            BindEvent(NetCodeEnum.Transform, (reliable, senderId, code, bytes) =>
                PlayerNetOpera.OnTransform(GetClient(senderId), SerializerJson.Instance.DeserializeNet<TransformNetModel>(bytes)));
        }

        #region 消息
        public void BindEvent(NetCodeEnum netCode, Action<bool, string, NetCodeEnum, byte[]> handler)
        {
            Action<bool, string, NetCodeEnum, byte[]> old;
            // When the code has no binding yet, old stays null, and old + handler below is just
            // handler.
            netEvents.TryGetValue(netCode, out old);
            // 再次打开的大厅带着新的视图模型: 它的处理顶替旧视图模型的同一个方法, 不会叠加
            if (old != null)
                foreach (var same in old.GetInvocationList().Where(d => d.Method == handler.Method))
                    old -= (Action<bool, string, NetCodeEnum, byte[]>)same;
            // A reopened lobby binds the same method on a new view model. The old view model's
            // delegate for that method is removed first, so one packet runs the handler only once,
            // on the current view model.
            netEvents[netCode] = old + handler;
        }

        /// <summary>
        /// A packet from the room, unpacked by ManagerAds.
        /// </summary>
        public void OnNetMessage(bool isReliable, string senderId, NetCodeEnum netCode, byte[] bytes)
        {
            Action<bool, string, NetCodeEnum, byte[]> handler;
            // Packets whose code has no handler are dropped without notice.
            if (!netEvents.TryGetValue(netCode, out handler) || handler == null) return;
            // The flag is true only while an UpdateRoomInfo handler runs, so SyncRoomInfo called
            // from it does not echo the settings. The finally block resets the flag even if the
            // handler throws.
            applyingRoomInfo = netCode == NetCodeEnum.UpdateRoomInfo;
            try { handler(isReliable, senderId, netCode, bytes); }
            finally { applyingRoomInfo = false; }
        }

        private void SendToAll(Assets.Project.Script.NetModel.NetModel msg)
        {
            // Messages sent while no room is connected are dropped.
            if (IsRoomConnected) ManagerAds.Instance.SendTcpMessageToAll(msg);
        }

        private ClientInfo GetClient(string participantId)
        {
            return _ClientInfoList.FirstOrDefault(c => c.ParticipantId == participantId);
        }
        #endregion

        #region 匹配 邀请 离开
        public void StartMatch()
        {
            // Old members and ready state are cleared before matching starts.
            ClearRoom();
            // 房间人数选的是对手的个数: One 就是两人房间
            ManagerAds.Instance.CreateQuickGame((uint)CurrRoomInfoNetModel.RoomPeopleNum + 1);
        }

        public void ConfirmConsentAcceptInvitation()
        {
            ManagerAds.Instance.CallBack.ConfirmConsentAcceptInvitation();
        }

        public void DeclineInvitation()
        {
            ManagerAds.Instance.CallBack.DeclineInvitation();
        }

        public void LeaveRoom()
        {
            ManagerAds.Instance.LeaveRoom();
        }

        public void OnAcceptInvitation(string inviterName)
        {
            ClearRoom();
            // WaitView stays open until OnRoomConnected hides it.
            ViewManager.Instance.OpenView<WaitView, WaitViewModel>();
        }

        /// <summary>
        /// An invitation pops up on the lobby; during a race it stays in the inbox.
        /// </summary>
        public void OnPopupInvitation(string inviterName)
        {
            // During a race (GameSceneStart present) the invitation is ignored here.
            if (UnityEngine.Object.FindObjectOfType<GameSceneStart>() != null) return;
            UseFightMode = FightMode.Network;
            // The lobby already shown is reused; otherwise the top bar is opened and the lobby is
            // shown alone on its layer.
            roomView = ViewManager.Instance.GetView<RoomView>();
            if (roomView == null)
            {
                ViewManager.Instance.OpenView<TopBarView, TopBarViewModel>();
                roomView = ViewManager.Instance.OnlyShowOneViewByLayer<RoomView, RoomViewModel>();
            }
            roomView.BindingContext.InvitationName.Value = inviterName;
            // Setting PopupInvitation to true is what opens the invitation popup bound to it in
            // the lobby.
            roomView.BindingContext.PopupInvitation.Value = true;
        }
        #endregion

        #region 房间回调
        public void OnRoomConnected(bool success)
        {
            // WaitView is hidden whether the match succeeded or failed.
            ViewManager.Instance.HideView<WaitView>();
            // Clearing before rebuilding keeps a second connection from adding duplicate members.
            ClearRoom();
            if (success)
            {
                UseFightMode = FightMode.Network;
                var self = ManagerAds.Instance.GetSelf();
                foreach (var p in ManagerAds.Instance.GetConnectedParticipants())
                    _ClientInfoList.Add(new ClientInfo { UseParticipant = p, IsOwn = p.ParticipantId == self.ParticipantId });
                // The own car comes from the saved selection; the other members' cars arrive later
                // through SetSelCarInfo.
                Own.SelConstCarId = DataManager.Instance.userModel.Data.SelConstCarId;
                PickHomeowner();
                ShowRoom();
            }
            else
            {
                ViewManager.Instance.ShowTipMessage("Match failed!");
            }
        }

        public void OnLeftRoom()
        {
            // Clearing and showing the lobby again makes it read the disconnected state.
            ClearRoom();
            ShowRoom();
        }

        public void OnPeersDisconnected(string[] participantIds)
        {
            // Markers of remote cars that left are destroyed; the own car is never touched.
            foreach (var c in _ClientInfoList.Where(c => !c.IsOwn && c.PlayerNetOpera && participantIds.Contains(c.ParticipantId)))
                UnityEngine.Object.Destroy(c.PlayerNetOpera.gameObject);
            _ClientInfoList.RemoveAll(c => participantIds.Contains(c.ParticipantId));
            // One or no entries left means nobody else remains. For example, in a two-person room,
            // when the opponent leaves the count becomes 1, the tip is shown and this side leaves
            // the room.
            if (_ClientInfoList.Count <= 1)
            {
                ViewManager.Instance.ShowTipMessage("The other players left the room!");
                LeaveRoom();
                return;
            }
            // If the homeowner left, the lowest id among the members who remain takes over.
            if (HomeownerClient == null) PickHomeowner();
        }

        /// <summary>
        /// 最小的 Id 做房主, 房主向大家宣布自己
        /// </summary>
        private void PickHomeowner()
        {
            // Ordinal order lets every member pick the same homeowner without messages. For
            // example, "p_10" comes before "p_2" because '1' is less than '2'. Both callers call
            // this only with a non-empty list.
            var first = _ClientInfoList.OrderBy(c => c.ParticipantId, StringComparer.Ordinal).First();
            SetHomeownerClient(first.ParticipantId);
            // Only the chosen member announces itself.
            if (Homeowner) SendToAll(new HomeownerNetModel());
        }

        private void ClearRoom()
        {
            _ClientInfoList = new List<ClientInfo>();
            Homeowner = false;
            ResetOwnReady();
        }

        /// <summary>
        /// 准备状态清除, 大厅 (显示或隐藏) 的按钮也回到 Ready
        /// </summary>
        private void ResetOwnReady()
        {
            OwnReadyState = false;
            // Unity's null check skips a lobby that has been destroyed; a hidden lobby still gets
            // its button reset.
            if (roomView) roomView.BindingContext.ReadyStateInfo.Value = "Ready";
        }

        /// <summary>
        /// 大厅重新揭示 (先隐藏, 已显示的界面不会再揭示), 揭示时读取连接状态并同步
        /// </summary>
        private void ShowRoom()
        {
            if (UnityEngine.Object.FindObjectOfType<GameSceneStart>() != null) return;
            // The lobby is hidden first because a view already shown is not revealed again, and
            // revealing it is what syncs the connection state.
            ViewManager.Instance.HideView<RoomView>();
            roomView = ViewManager.Instance.OnlyShowOneViewByLayer<RoomView, RoomViewModel>();
        }
        #endregion

        #region 房主 同步
        public void SetHomeownerClient(string participantId)
        {
            // Every flag is rewritten; an id not in the list leaves nobody homeowner.
            foreach (var c in _ClientInfoList) c.IsHomeowner = c.ParticipantId == participantId;
            Homeowner = Own != null && Own.IsHomeowner;
            // Keeps the callback's flag in step with the chosen homeowner.
            ManagerAds.Instance.CallBack.Homeowner = Homeowner;
        }

        /// <summary>
        /// Any member's change of the settings travels to all; settings just received are not sent back.
        /// </summary>
        public void SyncRoomInfo()
        {
            ClearReadyOnChange();
            if (!applyingRoomInfo) SendToAll(CurrRoomInfoNetModel);
        }

        /// <summary>
        /// 房间设置 (本地改的或收到的) 变了: 每个人都要在新设置下重新准备 (重新检查是否拥有),
        /// 房主记的准备状态清掉, 自己已准备的向房主取消, 以免在途的准备算到新设置上
        /// </summary>
        private void ClearReadyOnChange()
        {
            var info = CurrRoomInfoNetModel;
            // The three values joined by slashes; a change in any one of them counts as new
            // settings.
            string now = info.RoomPeopleNum + "/" + info.SceneEnum + "/" + info.ModeEnum;
            if (now == roomSettings) return;
            roomSettings = now;
            foreach (var c in _ClientInfoList) c.IsReady = false;
            // A member that was ready sends a cancel to the homeowner (or records it, if it is the
            // homeowner) before the reset.
            if (OwnReadyState) SetOwnReady(false);
            ResetOwnReady();
        }

        public void SyncSelCarInfoToHomeowner()
        {
            if (Own == null || HomeownerClient == null) return;
            Own.SelConstCarId = DataManager.Instance.userModel.Data.SelConstCarId;
            // The car is sent reliably to the homeowner only; with no room or no homeowner nothing
            // is sent.
            HomeownerClient.SendTcpMessage(new SelCarInfoNetModel { SelCarConstId = Own.SelConstCarId });
        }

        /// <summary>
        /// The homeowner answers a player's car with the room settings, so a late lobby gets them too.
        /// </summary>
        public void SetSelCarInfo(string participantId, SelCarInfoNetModel msg)
        {
            var client = GetClient(participantId);
            if (client == null) return;
            client.SelConstCarId = msg.SelCarConstId;
            // The reply lets a member whose lobby opened late receive the current settings.
            if (Homeowner) client.SendTcpMessage(CurrRoomInfoNetModel);
        }
        #endregion

        #region 准备
        /// <summary>
        /// 和单人一样只能玩拥有的模式和场景: 没有的免费模式像模式界面那样送给玩家, 其余不准备
        /// </summary>
        public void Ready()
        {
            var mode = RoomMode;
            var haveMode = mode.GetSelHaveModeModel();
            // A free mode the player lacks is granted and saved, together with ownership of every
            // free scene under it, before the scene check.
            if (haveMode == null && mode.Price == 0)
            {
                haveMode = new HaveModeModel(mode);
                DataManager.Instance.haveModeModel.Insert(haveMode);
                DataManager.Instance.haveModeModel.SaveData();
                foreach (var s in DataManager.Instance.constSceneModel.DataList.Where(m => m.Free))
                    DataManager.Instance.haveSceneModel.Insert(new HaveSceneModel(s, haveMode));
                DataManager.Instance.haveSceneModel.SaveData();
            }
            if (GetRoomHaveScene(haveMode) == null)
            {
                ViewManager.Instance.ShowTipMessage("You don't own this mode/scene, buy it first!");
                // The ready button goes back to Ready, and nothing is sent to the homeowner.
                ResetOwnReady();
                return;
            }
            SetOwnReady(true);
        }

        /// <summary>
        /// 房间场景在这个拥有的模式下的拥有记录, 没有时为 null
        /// </summary>
        private HaveSceneModel GetRoomHaveScene(HaveModeModel haveMode)
        {
            // SingleOrDefault throws if two records match this mode and scene.
            return haveMode == null ? null : DataManager.Instance.haveSceneModel.DataList.SingleOrDefault(m =>
                m.HaveModeModelId == haveMode.Id && m.GetConstSceneModel().EnumName == CurrRoomInfoNetModel.SceneEnum);
        }

        public void CancelReady() { SetOwnReady(false); }

        private void SetOwnReady(bool state)
        {
            OwnReadyState = state;
            // The local state changes even with no room, but nothing is sent then.
            if (Own == null || HomeownerClient == null) return;
            var msg = new ClientReadyNetModel { ReadyState = state };
            // The homeowner records its own state directly instead of sending a message to itself.
            if (Homeowner) ClientReady(Own.ParticipantId, msg);
            else HomeownerClient.SendTcpMessage(msg);
        }

        /// <summary>
        /// 房主收集准备状态, 全部准备好就通知大家并一起进入比赛
        /// </summary>
        public void ClientReady(string participantId, ClientReadyNetModel msg)
        {
            var client = GetClient(participantId);
            if (client == null) return;
            client.IsReady = msg.ReadyState;
            // The check covers every member, the homeowner included.
            if (Homeowner && _ClientInfoList.All(c => c.IsReady))
            {
                // Everyone is told before the homeowner loads its own scene.
                SendToAll(new ReadyCompleteNetModel());
                LoadGameFightScene();
            }
        }

        /// <summary>
        /// Everyone races the room's mode on the room's scene, selected as the mode and scene screens do,
        /// so the end of the race keeps its scores on those records.
        /// </summary>
        public void LoadGameFightScene()
        {
            // Clearing the flags means a return to the lobby starts with everyone unready.
            foreach (var c in _ClientInfoList) c.IsReady = false;
            ResetOwnReady();
            var haveMode = RoomMode.GetSelHaveModeModel();
            var haveScene = GetRoomHaveScene(haveMode);
            // Only an owned scene record is written as the selection, so the race end stores
            // scores there; otherwise the player's previous selection stays.
            if (haveScene != null)
            {
                DataManager.Instance.userModel.Data.SelConstModeId = RoomMode.Id;
                DataManager.Instance.userModel.SaveData();
                haveMode.SelectHaveSceneModelId = haveScene.Id;
                DataManager.Instance.haveModeModel.SaveData();
            }
            else
            {
                UnityEngine.Debug.LogError("The room's mode/scene is not owned, the own selection stays");
            }
            // The scene is loaded by the name of the room's SceneEnum value.
            SingletonGetMono<GlobalStart>.Instance.LoadScene(CurrRoomInfoNetModel.SceneEnum.ToString());
        }
        #endregion
    }
}
