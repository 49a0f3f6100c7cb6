/*
 * Drives the multiplayer room screen: fills the dropdown options from enum names, reflects the
 * shared room settings held by FightManager, and turns user actions into FightManager calls.
 * Handlers for room info, client ready, homeowner, ready complete and car selection messages are
 * bound in OnInitialize. Each one either deserializes its JSON bytes and hands the result to
 * FightManager or acts directly. UpdateFightSelData copies the current room model and the user's
 * selected car into bindable properties, and it runs both on reveal and whenever new room info
 * arrives.
 */
using System.Collections.Generic;
using System.Linq;
using uMVVM.Sources.Infrastructure;
using Assets.Sources.Core.Infrastructure;
using Assets.Project.Script.MVVM.View;
using Assets.uMVVM.Sources.Core.View;
using Assets.Project.Script.Fight;
using Assets.Project.Script.NetModel;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class RoomViewModel : ViewModelBase
    {
        public BindableProperty<List<string>> PeopNumDropDown = new BindableProperty<List<string>>();
        public BindableProperty<List<string>> SceneDropDown = new BindableProperty<List<string>>();
        public BindableProperty<List<string>> ModeDropDown = new BindableProperty<List<string>>();

        public BindableProperty<string> SelCar = new BindableProperty<string>();
        public BindableProperty<RoomPeopleNum> SelPeopNumDropDown = new BindableProperty<RoomPeopleNum>();
        public BindableProperty<SceneEnum> SelSceneDropDown = new BindableProperty<SceneEnum>();
        public BindableProperty<ModeEnum> SelModeDropDown = new BindableProperty<ModeEnum>();

        public BindableProperty<bool> IsConnecdRoom = new BindableProperty<bool>();
        public BindableProperty<string> InvitationName = new BindableProperty<string>();

        public BindableProperty<bool> PopupInvitation = new BindableProperty<bool>();
        public BindableProperty<string> ReadyStateInfo = new BindableProperty<string>();

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Option lists come from enum names in declaration order, so adding an enum member
            // adds a dropdown entry with no other change here.
            PeopNumDropDown.Value = System.Enum.GetNames(typeof(RoomPeopleNum)).ToList();
            SceneDropDown.Value = System.Enum.GetNames(typeof(SceneEnum)).ToList();
            ModeDropDown.Value = System.Enum.GetNames(typeof(ModeEnum)).ToList();

            // Every handler takes the same arguments: a reliability flag, the sender id, the
            // message code and the raw payload bytes.
            FightManager.Instance.BindEvent(NetCodeEnum.UpdateRoomInfo, OnUpdateRoomInfo);
            FightManager.Instance.BindEvent(NetCodeEnum.ClientReady, OnClientReady);
            FightManager.Instance.BindEvent(NetCodeEnum.Homeowner, OnUpdateHomeowner);
            FightManager.Instance.BindEvent(NetCodeEnum.ReadyComplete, OnReadyComplete);
            FightManager.Instance.BindEvent(NetCodeEnum.SelCarInfo, OnSelCarInfo);
        }

        private void OnSelCarInfo(bool isReliable, string senderId, NetCodeEnum netCode, byte[] bytes)
        {
            var msgModel = SerializerJson.Instance.DeserializeNet<SelCarInfoNetModel>(bytes);
            FightManager.Instance.SetSelCarInfo(senderId, msgModel);
        }


        private void OnReadyComplete(bool isReliable, string senderId, NetCodeEnum netCode, byte[] bytes)
        {
            // Ready-complete carries no payload that is read; it starts loading the fight scene
            // directly.
            FightManager.Instance.LoadGameFightScene();
        }

        private void OnUpdateHomeowner(bool isReliable, string senderId, NetCodeEnum netCode, byte[] bytes)
        {
            FightManager.Instance.SetHomeownerClient(senderId);
        }


        private void OnClientReady(bool isReliable, string senderId, NetCodeEnum netCode, byte[] bytes)
        {
            var msgModel = SerializerJson.Instance.DeserializeNet<ClientReadyNetModel>(bytes);
            FightManager.Instance.ClientReady(senderId, msgModel);
        }

        private void OnUpdateRoomInfo(bool isReliable, string senderId, NetCodeEnum netCode, byte[] bytes)
        {
            // Incoming room info replaces the whole shared room model, and the bound selections
            // are then refreshed from it.
            var roomInfoNetModel = SerializerJson.Instance.DeserializeNet<RoomInfoNetModel>(bytes);
            FightManager.Instance.CurrRoomInfoNetModel = roomInfoNetModel;
            UpdateFightSelData();
        }

        public void OnAcceptInvitation()
        {
            // The invitation popup is closed before answering, on both accept and decline.
            PopupInvitation.Value = false;
            FightManager.Instance.ConfirmConsentAcceptInvitation();
        }

        public void OnNoAcceptInvitation()
        {
            PopupInvitation.Value = false;
            FightManager.Instance.DeclineInvitation();
        }

        private void UpdateFightSelData()
        {
            // Reads CurrRoomInfoNetModel directly, so the room model must be set before the first
            // reveal or room-info message.
            SelCar.Value = DataManager.Instance.userModel.Data.GetSelConstCarModel().Name;
            SelSceneDropDown.Value = FightManager.Instance.CurrRoomInfoNetModel.SceneEnum;
            SelModeDropDown.Value = FightManager.Instance.CurrRoomInfoNetModel.ModeEnum;
            SelPeopNumDropDown.Value = FightManager.Instance.CurrRoomInfoNetModel.RoomPeopleNum;
        }

        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
            IsConnecdRoom.Value = FightManager.Instance.IsRoomConnected;

            // Both branches refresh the selections. When connected, the homeowner pushes its room
            // settings to the others, while other clients send their car choice to the homeowner.
            if (FightManager.Instance.IsRoomConnected)
            {
                UpdateFightSelData();
                if (FightManager.Instance.Homeowner)
                {
                    FightManager.Instance.SyncRoomInfo();
                }
                else
                {
                    FightManager.Instance.SyncSelCarInfoToHomeowner();
                }
            }
            else
            {
                UpdateFightSelData();
            }
        }


        public void OnDropDownPeopleNum(RoomPeopleNum roomPeopleNum)
        {
            // Each dropdown handler edits the shared room model first, then updates the bound
            // selection, then syncs, so the synced data already holds the new choice.
            FightManager.Instance.CurrRoomInfoNetModel.RoomPeopleNum = roomPeopleNum;
            SelPeopNumDropDown.Value = roomPeopleNum;
            FightManager.Instance.SyncRoomInfo();
        }

        public void StartMatch()
        {
            // The wait view opens before the match request, so it is already showing while
            // matching proceeds.
            ViewManager.Instance.OpenView<WaitView, WaitViewModel>();
            FightManager.Instance.StartMatch();
        }

        public void OnDropDownScene(SceneEnum sceneEnum)
        {
            FightManager.Instance.CurrRoomInfoNetModel.SceneEnum = sceneEnum;
            SelSceneDropDown.Value = sceneEnum;
            FightManager.Instance.SyncRoomInfo();
        }

        public void OnDropDownMode(ModeEnum modeEnum)
        {
            FightManager.Instance.CurrRoomInfoNetModel.ModeEnum = modeEnum;
            SelModeDropDown.Value = modeEnum;
            FightManager.Instance.SyncRoomInfo();
        }

        public void LevelRoom()
        {
            FightManager.Instance.LeaveRoom();
        }

        public void ReadyOrCancelReady()
        {
            // The label and the call both depend on the current ready state. When already ready,
            // the label is set to Ready and readiness is cancelled; otherwise the label becomes
            // CancelReady and readiness is sent.
            if (FightManager.Instance.OwnReadyState)
            {
                ReadyStateInfo.Value = "Ready";
                FightManager.Instance.CancelReady();
            }
            else
            {
                ReadyStateInfo.Value = "CancelReady";
                FightManager.Instance.Ready();
            }
        }
    }
}
