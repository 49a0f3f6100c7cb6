/*
 * Runs the multiplayer room screen. View-model properties fill texts, dropdown option lists and
 * selections, the invitation pop-up, and the start-match or ready buttons. Button clicks and
 * dropdown choices are forwarded to view-model methods. Dropdown traffic runs both ways: chosen
 * indices are cast to enums on the way in, and enum names are written back on the way out.
 * Choosing a car hands over to SelectCarView.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.uMVVM.Sources.Core.View;
using System.Collections.Generic;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class RoomView:UnityGuiView<RoomViewModel>
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            this.Binder.Add<string>("InvitationName", this.OnInvitationNamePropertyValueChanged);
            this.Binder.Add<bool>("PopupInvitation", this.OnPopupInvitationPropertyValueChanged);
            Binder.Add<bool>("IsConnecdRoom", this.OnIsConnecdRoomPropertyValueChanged);

            this.Binder.Add<string>("SelCar", this.OnSelCarPropertyValueChanged);
            this.Binder.Add<string>("ReadyStateInfo", this.OnReadyStateInfoPropertyValueChanged);


            // The List<string> properties supply each dropdown's option texts, and the matching
            // Sel* properties then pick the shown option.
            this.Binder.Add<List<string>>("PeopNumDropDown", this.OnPeopNumDropDownPropertyValueChanged);
            this.Binder.Add<RoomPeopleNum>("SelPeopNumDropDown", this.OnSelPeopNumDropDownPropertyValueChanged);

            
            this.Binder.Add<List<string>>("SceneDropDown", this.OnSceneDropDownPropertyValueChanged);
            this.Binder.Add<SceneEnum>("SelSceneDropDown", this.OnSelSceneDropDownPropertyValueChanged);

            this.Binder.Add<List<string>>("ModeDropDown", this.OnModeDropDownPropertyValueChanged);
            this.Binder.Add<ModeEnum>("SelModeDropDown", this.OnSelModeDropDownPropertyValueChanged);

            this.monoButtonEventComponent.BindEvent("btn_SelCar", this.OnClickSelCar);
            this.monoButtonEventComponent.BindEvent("btn_StartMatch", this.OnClickStartMatch);
            this.monoButtonEventComponent.BindEvent("btn_LevelRoom", this.OnClickLevelRoom);
            // Dropdown events deliver the chosen option index, which each handler casts straight
            // to its enum.
            this.monoDropdownEventComponent.BindEvent("ddn_PeopleNum", this.OnDropDownPeopleNum);
            this.monoDropdownEventComponent.BindEvent("ddn_Scene", this.OnDropDownScene);
            this.monoDropdownEventComponent.BindEvent("ddn_Mode", this.OnDropDownMode);
            

            monoButtonEventComponent.BindEvent("btn_AcceptInvitation", OnClickAcceptInvitation);
            monoButtonEventComponent.BindEvent("btn_NoAcceptInvitation", OnClickNoAcceptInvitation);

            monoButtonEventComponent.BindEvent("btn_Ready", OnClickReady);
        }

        private void OnReadyStateInfoPropertyValueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Ready",newvalue);
        }

        private void OnClickReady()
        {
            // The view model decides whether this click readies or cancels readiness. The view
            // only forwards the click and shows whatever ReadyStateInfo text follows.
            BindingContext.ReadyOrCancelReady();
        }

        private void OnIsConnecdRoomPropertyValueChanged(bool oldvalue, bool newvalue)
        {
            // Exactly one of the two buttons is active: when connected to a room Ready replaces
            // StartMatch, and otherwise StartMatch is shown and Ready is hidden.
            if (newvalue)
            {
                monoButtonEventComponent.SetButtonActive("btn_StartMatch", false);
                monoButtonEventComponent.SetButtonActive("btn_Ready", true);
            }
            else
            {
                monoButtonEventComponent.SetButtonActive("btn_StartMatch", true);
                monoButtonEventComponent.SetButtonActive("btn_Ready", false);
            }
        }

        private void OnDropDownMode(int obj)
        {
          // The cast relies on option order matching enum values, so index 2 becomes whichever
          // ModeEnum member has value 2. An index outside the enum still casts without error.
          BindingContext.OnDropDownMode((ModeEnum)obj);
        }
        private void OnDropDownScene(int obj)
        {
            BindingContext.OnDropDownScene((SceneEnum) obj);
        }

        private void OnSelModeDropDownPropertyValueChanged(ModeEnum oldvalue, ModeEnum newvalue)
        {
            // ToString passes the member name, so ModeEnum.Bomb reaches SetDropdownValue as
            // "Bomb". The scene and people-number selections work the same way.
            this.monoDropdownEventComponent.SetDropdownValue("ddn_Mode",newvalue.ToString());
        }

        private void OnModeDropDownPropertyValueChanged(List<string> oldvalue, List<string> newvalue)
        {
            this.monoDropdownEventComponent.SetDropdownSelectValue("ddn_Mode", newvalue);
        }

        private void OnSelSceneDropDownPropertyValueChanged(SceneEnum oldvalue, SceneEnum newvalue)
        {
            this.monoDropdownEventComponent.SetDropdownValue("ddn_Scene",newvalue.ToString());
        }

        private void OnSceneDropDownPropertyValueChanged(List<string> oldvalue, List<string> newvalue)
        {
            this.monoDropdownEventComponent.SetDropdownSelectValue("ddn_Scene",newvalue);
        }

        private void OnSelCarPropertyValueChanged(string oldvalue, string newvalue)
        {
            this.monoTextEventComponent.SetTextString("txt_SelCar",newvalue);
        }

        private void OnSelPeopNumDropDownPropertyValueChanged(RoomPeopleNum oldvalue, RoomPeopleNum newvalue)
        {
            this.monoDropdownEventComponent.SetDropdownValue("ddn_PeopleNum",newvalue.ToString());
        }

        private void OnClickNoAcceptInvitation()
        {
            BindingContext.OnNoAcceptInvitation();
        }
        private void OnClickAcceptInvitation()
        {
            BindingContext.OnAcceptInvitation();
        }

        private void OnPopupInvitationPropertyValueChanged(bool oldvalue, bool newvalue)
        {                 
             // The pop-up's active state follows PopupInvitation directly, so the view model both
             // opens and closes it.
             this.monoObjEventComponent.SetObjState("obj_PopupInvitation", newvalue);         
        }

        private void OnInvitationNamePropertyValueChanged(string oldvalue, string newvalue)
        {
            
            // For a name N, the text reads "N Invitation Fight !".
            this.monoTextEventComponent.SetTextString("txt_InvitationInfo",$"{newvalue} Invitation Fight !");
        }

        private void OnPeopNumDropDownPropertyValueChanged(List<string> oldvalue, List<string> newvalue)
        {
            this.monoDropdownEventComponent.SetDropdownSelectValue("ddn_PeopleNum",newvalue);
        }

        private void OnDropDownPeopleNum(int obj)
        {
            BindingContext.OnDropDownPeopleNum((RoomPeopleNum) obj);
        }
        
        private void OnClickLevelRoom()
        {
           BindingContext.LevelRoom();
        }

        private void OnClickStartMatch()
        {
            BindingContext.StartMatch();
        }

        private void OnClickSelCar()
        {      
            // The car shown in txt_SelCar comes only from the SelCar property, not from this call.
            ViewManager.Instance.OnlyShowOneViewByLayer<SelectCarView, SelectCarViewModel>();
        }

        private void OnClickClose()
        {
           ViewManager.Instance.HideView<RoomView>();
           ViewManager.Instance.OnlyShowOneViewByLayer<CoverView, CoverViewModel>();      
        }
    }
}
