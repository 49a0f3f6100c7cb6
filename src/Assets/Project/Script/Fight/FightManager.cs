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
        public RoomInfoNetModel CurrRoomInfoNetModel { get; set; }
        public List<ClientInfo> _ClientInfoList = new List<ClientInfo>();
        public bool IsRoomConnected { get { return ManagerAds.Instance.IsRoomConnected; } }
        public bool Homeowner { get; private set; }
        public bool OwnReadyState { get; private set; }

        private readonly Dictionary<NetCodeEnum, Action<bool, string, NetCodeEnum, byte[]>> netEvents = new Dictionary<NetCodeEnum, Action<bool, string, NetCodeEnum, byte[]>>();

        private ClientInfo Own { get { return _ClientInfoList.FirstOrDefault(c => c.IsOwn); } }
        private ClientInfo HomeownerClient { get { return _ClientInfoList.FirstOrDefault(c => c.IsHomeowner); } }
        #endregion

        public FightManager()
        {
            CurrRoomInfoNetModel = new RoomInfoNetModel();
            BindEvent(NetCodeEnum.Transform, (reliable, senderId, code, bytes) =>
                PlayerNetOpera.OnTransform(GetClient(senderId), SerializerJson.Instance.DeserializeNet<TransformNetModel>(bytes)));
        }

        #region 消息
        public void BindEvent(NetCodeEnum netCode, Action<bool, string, NetCodeEnum, byte[]> handler)
        {
            Action<bool, string, NetCodeEnum, byte[]> old;
            netEvents.TryGetValue(netCode, out old);
            netEvents[netCode] = old + handler;
        }

        /// <summary>
        /// A packet from the room, unpacked by ManagerAds.
        /// </summary>
        public void OnNetMessage(bool isReliable, string senderId, NetCodeEnum netCode, byte[] bytes)
        {
            Action<bool, string, NetCodeEnum, byte[]> handler;
            if (netEvents.TryGetValue(netCode, out handler) && handler != null)
                handler(isReliable, senderId, netCode, bytes);
        }

        private void SendToAll(Assets.Project.Script.NetModel.NetModel msg)
        {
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
            ViewManager.Instance.OpenView<WaitView, WaitViewModel>();
        }

        /// <summary>
        /// An invitation pops up on the lobby; during a race it stays in the inbox.
        /// </summary>
        public void OnPopupInvitation(string inviterName)
        {
            if (UnityEngine.Object.FindObjectOfType<GameSceneStart>() != null) return;
            UseFightMode = FightMode.Network;
            var roomView = ViewManager.Instance.GetView<RoomView>();
            if (roomView == null)
            {
                ViewManager.Instance.OpenView<TopBarView, TopBarViewModel>();
                ViewManager.Instance.OnlyShowOneViewByLayer<RoomView, RoomViewModel>();
                roomView = ViewManager.Instance.GetView<RoomView>();
            }
            roomView.BindingContext.InvitationName.Value = inviterName;
            roomView.BindingContext.PopupInvitation.Value = true;
        }
        #endregion

        #region 房间回调
        public void OnRoomConnected(bool success)
        {
            ViewManager.Instance.HideView<WaitView>();
            ClearRoom();
            if (success)
            {
                UseFightMode = FightMode.Network;
                var self = ManagerAds.Instance.GetSelf();
                foreach (var p in ManagerAds.Instance.GetConnectedParticipants())
                    _ClientInfoList.Add(new ClientInfo { UseParticipant = p, IsOwn = p.ParticipantId == self.ParticipantId });
                Own.SelConstCarId = DataManager.Instance.userModel.Data.SelConstCarId;
                PickHomeowner();
            }
            else
            {
                ViewManager.Instance.ShowTipMessage("Match failed!");
            }
            ShowRoom();
        }

        public void OnLeftRoom()
        {
            ClearRoom();
            ShowRoom();
        }

        public void OnPeersDisconnected(string[] participantIds)
        {
            _ClientInfoList.RemoveAll(c => participantIds.Contains(c.ParticipantId));
            if (_ClientInfoList.Count <= 1)
            {
                ViewManager.Instance.ShowTipMessage("The other players left the room!");
                LeaveRoom();
                return;
            }
            if (HomeownerClient == null) PickHomeowner();
        }

        /// <summary>
        /// 最小的 Id 做房主, 房主向大家宣布自己
        /// </summary>
        private void PickHomeowner()
        {
            var first = _ClientInfoList.OrderBy(c => c.ParticipantId, StringComparer.Ordinal).First();
            SetHomeownerClient(first.ParticipantId);
            if (Homeowner) SendToAll(new HomeownerNetModel());
        }

        private void ClearRoom()
        {
            _ClientInfoList = new List<ClientInfo>();
            Homeowner = false;
            OwnReadyState = false;
        }

        /// <summary>
        /// 大厅重新揭示 (先隐藏, 已显示的界面不会再揭示), 揭示时读取连接状态并同步
        /// </summary>
        private void ShowRoom()
        {
            if (UnityEngine.Object.FindObjectOfType<GameSceneStart>() != null) return;
            ViewManager.Instance.HideView<RoomView>();
            ViewManager.Instance.OnlyShowOneViewByLayer<RoomView, RoomViewModel>();
        }
        #endregion

        #region 房主 同步
        public void SetHomeownerClient(string participantId)
        {
            foreach (var c in _ClientInfoList) c.IsHomeowner = c.ParticipantId == participantId;
            Homeowner = Own != null && Own.IsHomeowner;
            ManagerAds.Instance.CallBack.Homeowner = Homeowner;
        }

        /// <summary>
        /// Only the homeowner's settings travel; the others get them.
        /// </summary>
        public void SyncRoomInfo()
        {
            if (Homeowner) SendToAll(CurrRoomInfoNetModel);
        }

        public void SyncSelCarInfoToHomeowner()
        {
            if (Own == null || HomeownerClient == null) return;
            Own.SelConstCarId = DataManager.Instance.userModel.Data.SelConstCarId;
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
            if (Homeowner) client.SendTcpMessage(CurrRoomInfoNetModel);
        }
        #endregion

        #region 准备
        public void Ready() { SetOwnReady(true); }

        public void CancelReady() { SetOwnReady(false); }

        private void SetOwnReady(bool state)
        {
            OwnReadyState = state;
            if (Own == null || HomeownerClient == null) return;
            var msg = new ClientReadyNetModel { ReadyState = state };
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
            if (Homeowner && _ClientInfoList.All(c => c.IsReady))
            {
                SendToAll(new ReadyCompleteNetModel());
                LoadGameFightScene();
            }
        }

        /// <summary>
        /// Everyone races the room's mode on the room's scene.
        /// </summary>
        public void LoadGameFightScene()
        {
            foreach (var c in _ClientInfoList) c.IsReady = false;
            OwnReadyState = false;
            var mode = DataManager.Instance.constModeModel.DataList.First(m => m.EnumName == CurrRoomInfoNetModel.ModeEnum);
            DataManager.Instance.userModel.Data.SelConstModeId = mode.Id;
            DataManager.Instance.userModel.SaveData();
            SingletonGetMono<GlobalStart>.Instance.LoadScene(CurrRoomInfoNetModel.SceneEnum.ToString());
        }
        #endregion
    }
}
