/*
 * Drives the car-selection screen. It copies SelectCarViewModel property values into named UI
 * widgets and forwards button clicks to view-model methods. It also keeps the car model spawned in
 * the scene matching the chosen color, wheel, applique and siren state. OnInitialize registers
 * property handlers and button handlers by string name. OnBindingContextChanged moves the
 * callbacks for three item lists (color, wheel, applique) from the old view model to the new one.
 * Replacing a list rebuilds its child item views from a cached template, a single-item update
 * refreshes the matching child, and the scene's SpawnerCar is shown or hidden as the view appears
 * or disappears.
 */
using System;
using System.Collections.Generic;
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using uMVVM.Sources.Infrastructure;
using UnityEngine;
using Debug = UnityEngine.Debug;

#region using

#endregion

namespace Assets.Project.Script.MVVM.View
{
    /// <summary>
    /// Car selection view bound to SelectCarViewModel; it owns three lists of child item views,
    /// which are rebuilt whenever the matching view-model list is replaced.
    /// </summary>
    public class SelectCarView : UnityGuiView<SelectCarViewModel>   //选车器
    {

        #region Constructors and Destructors

        /// <summary>
        /// Empty; all widget and binding setup happens in OnInitialize and InitWidgetAnim instead.
        /// </summary>
        public SelectCarView()
        {
            
        }
        #endregion
        #region Public Methods and Operators

        /// <summary>
        /// Moves list callbacks to the new context. Handlers are attached with += but removed by
        /// assigning null, so the old view model's lists lose every subscriber, not only this
        /// view's handlers.
        /// </summary>
        public override void OnBindingContextChanged(SelectCarViewModel oldValue, SelectCarViewModel newValue)
        {
            base.OnBindingContextChanged(oldValue, newValue);
            // oldValue is null on the first binding, when there is no previous context to detach
            // from.
            if (oldValue != null)
            {
                oldValue.ColorItemList.OnValueChanged = null;
                oldValue.ColorItemList.OnAdd = null;
                oldValue.ColorItemList.OnRemove = null;
                oldValue.ColorItemList.OnUpdate = null;

                oldValue.WheelItemList.OnValueChanged = null;
                oldValue.WheelItemList.OnAdd = null;
                oldValue.WheelItemList.OnRemove = null;
                oldValue.WheelItemList.OnUpdate = null;

                oldValue.AppliqueItemList.OnValueChanged = null;
                oldValue.AppliqueItemList.OnAdd = null;
                oldValue.AppliqueItemList.OnRemove = null;
                oldValue.AppliqueItemList.OnUpdate = null;
            }

            // A null newValue unbinds the view: the old lists are already cleared and nothing new
            // is attached.
            if (newValue != null)
            {
                // For each list, OnValueChanged (the whole list replaced) rebuilds all child
                // views, while OnUpdate refreshes one item in place.
                newValue.ColorItemList.OnValueChanged += OnColorItemListPropertyValueChanged;
                newValue.ColorItemList.OnAdd += ColorItemList_OnAdd;
                newValue.ColorItemList.OnRemove += ColorItemList_OnRemove;
                newValue.ColorItemList.OnUpdate += ColorItemList_OnUpdate;

                newValue.WheelItemList.OnValueChanged += OnWheelItemListPropertyValueChanged;
                newValue.WheelItemList.OnAdd += WheelItemList_OnAdd;
                newValue.WheelItemList.OnRemove += WheelItemList_OnRemove;
                newValue.WheelItemList.OnUpdate += WheelItemList_OnUpdate;

                newValue.AppliqueItemList.OnValueChanged += OnAppliqueItemListPropertyValueChanged;
                newValue.AppliqueItemList.OnAdd += AppliqueItemList_OnAdd;
                newValue.AppliqueItemList.OnRemove += AppliqueItemList_OnRemove;
                newValue.AppliqueItemList.OnUpdate += AppliqueItemList_OnUpdate;
            }
        }

        /// <summary>
        /// Registers one handler per view-model property name and one click handler per button
        /// name. The string keys must match SelectCarViewModel property names and UI object names
        /// exactly, because the compiler does not check strings.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // LockState switches the screen between showing the Buy button and showing the modify
            // panel; see OnLockStatePropertyValueChanged.
            Binder.Add<bool>("LockState", OnLockStatePropertyValueChanged);
            Binder.Add<int>("Price", OnPricePropertyValueChanged);
            Binder.Add<string>("NowBrakeLevel", OnNowBrakeLevelPropertyValueChanged);
            Binder.Add<string>("NowHandlingLevel", OnNowHandlingLevelPropertyValueChanged);
            Binder.Add<string>("NowSpeedLevel", OnNowSpeedLevelPropertyValueChanged);
            Binder.Add<int>("UpgradeBrakePrice", OnUpgradeBrakePricePropertyValueChanged);
            Binder.Add<int>("UpgradeHandlingPrice", OnUpgradeHandlingPricePropertyValueChanged);
            Binder.Add<int>("UpgradeSpeedPrice", OnUpgradeSpeedPricePropertyValueChanged);
            Binder.Add<bool>("UseNos", OnUseNosPropertyValueChanged);
            Binder.Add<bool>("UseSiren", OnUseSirenPropertyValueChanged);
            Binder.Add<bool>("UseTurbo", OnUseTurboPropertyValueChanged);
            Binder.Add<int>("EnableNosPrice", OnEnableNosPricePropertyValueChanged);
            Binder.Add<int>("EnableSirenPrice", OnEnableSirenPricePropertyValueChanged);
            Binder.Add<int>("EnableTurboPrice", OnEnableTurboPricePropertyValueChanged);
            Binder.Add<bool>("ShowEnableNosPrice", OnShowEnableNosPricePropertyValueChanged);
            Binder.Add<bool>("ShowEnableSirenPrice", OnShowEnableSirenPricePropertyValueChanged);
            Binder.Add<bool>("ShowEnableTurboPrice", OnShowEnableTurboPricePropertyValueChanged);
            Binder.Add<bool>("ShowUpgradeBrakePrice", OnShowUpgradeBrakePricePropertyValueChanged);
            Binder.Add<bool>("ShowUpgradeHandlingPrice", OnShowUpgradeHandlingPricePropertyValueChanged);
            Binder.Add<bool>("ShowUpgradeSpeedPrice", OnShowUpgradeSpeedPricePropertyValueChanged);
            // A new prefab path spawns a new car object in the scene and hands it back to the view
            // model.
            Binder.Add<string>("CarPrefabFullPath", OnCarPrefabFullPathPropertyValueChanged);
            // The Max and Now scale values feed sliders whose range is always passed as 0 to 1.
            Binder.Add<float>("MaxBrakeScale", OnMaxBrakeScalePropertyValueChanged);
            Binder.Add<float>("MaxHandlingScale", OnMaxHandlingScalePropertyValueChanged);
            Binder.Add<float>("MaxSpeedScale", OnMaxSpeedScalePropertyValueChanged);
            Binder.Add<float>("NowBrakeScale", OnNowBrakeScalePropertyValueChanged);
            Binder.Add<float>("NowHandlingScale", OnNowHandlingScalePropertyValueChanged);
            Binder.Add<float>("NowSpeedScale", OnNowSpeedScalePropertyValueChanged);
            // Each widget state shows or hides one sub-panel; the Negate* calls behind the buttons
            // flip these values.
            Binder.Add<bool>("ColorWidgetState", OnColorWidgetStatePropertyValueChanged);
            Binder.Add<bool>("WheelWidgetState", OnWheelWidgetStatePropertyValueChanged);
            Binder.Add<bool>("AppliqueWidgetState", OnAppliqueWidgetStatePropertyValueChanged);
            Binder.Add<bool>("UpgradeWidgetState", OnUpgradeWidgetStatePropertyValueChanged);
            // Body* strings are passed to components on the spawned car; null or empty values are
            // ignored.
            Binder.Add<string>("BodyColor", OnBodyColorPropertyValueChanged);
            Binder.Add<string>("BodyWheel", OnBodyWheelPropertyValueChanged);
            Binder.Add<string>("BodyApplique", OnBodyAppliquePropertyValueChanged);
            // FightMode picks which navigation buttons are visible.
            Binder.Add<FightMode>("UseFightMode", OnUseFightModePropertyValueChanged);

            // Button names map to click handlers, and most of them forward straight to one
            // view-model method.
            monoButtonEventComponent.BindEvent("btn_Next", OnClickNext);
            monoButtonEventComponent.BindEvent("btn_PrevCar", OnClickPrevCar);
            monoButtonEventComponent.BindEvent("btn_NextCar", OnClickNextCar);
            monoButtonEventComponent.BindEvent("btn_Buy", OnClickBuy);
            monoButtonEventComponent.BindEvent("btn_Upgrade", OnClickUpgrade);
            monoButtonEventComponent.BindEvent("btn_UpgradeSpeed", OnClickUpgradeSpeed);
            monoButtonEventComponent.BindEvent("btn_UpgradeHandling", OnClickUpgradeHandling);
            monoButtonEventComponent.BindEvent("btn_UpgradeBrake", OnClickUpgradeBrake);
            monoButtonEventComponent.BindEvent("btn_UseNos", OnClickUseNos);
            monoButtonEventComponent.BindEvent("btn_UseSiren", OnClickUseSiren);
            monoButtonEventComponent.BindEvent("btn_UseTurbo", OnClickUseTurbo);
            monoButtonEventComponent.BindEvent("btn_Color", OnClickColor);
            monoButtonEventComponent.BindEvent("btn_Wheels", OnClickWheels);
            monoButtonEventComponent.BindEvent("btn_Appliques", OnClickAppliques);
            monoButtonEventComponent.BindEvent("btn_Back", OnClickBack);
            monoButtonEventComponent.BindEvent("btn_Return", OnClickReturn);
        }

        /// <summary>
        /// Applies the applique to the current car. A null or empty value is ignored, so the car
        /// keeps its current applique, and a car without a BodyAppliqueHand component is left
        /// unchanged.
        /// </summary>
        void OnBodyAppliquePropertyValueChanged(string oldvalue, string newvalue)
        {
            if (string.IsNullOrEmpty(newvalue))
                return;
            // Expects a SpawnerCar in the scene with currCarObj already set; the lookup is
            // repeated on every change.
            var body = GameObject.FindObjectOfType<SpawnerCar>().currCarObj.GetComponent<BodyAppliqueHand>();
            if (body != null)
                body.ChangeApplique(newvalue);
        }
        /// <summary>
        /// Shows or hides the applique panel to match the bound state.
        /// </summary>
        void OnAppliqueWidgetStatePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoObjEventComponent.SetObjState("obj_Appliques", newvalue);
        }
        /// <summary>
        /// Only asks the view model to flip the state; the panel itself changes when
        /// AppliqueWidgetState comes back through the binder.
        /// </summary>
        void OnClickAppliques() {
            BindingContext.NegateAppliquesWidget();
        }
        /// <summary>
        /// Return is visible only in Network mode and leaves for RoomView, leaving only that view
        /// shown in its layer.
        /// </summary>
        void OnClickReturn() {
            Singleton<ViewManager>.Instance.OnlyShowOneViewByLayer<RoomView, RoomViewModel>();
        }

        /// <summary>
        /// StandAlone shows Next and Back and hides Return; Network does the reverse. Any other
        /// enum value throws ArgumentOutOfRangeException, so each new FightMode member needs a case
        /// here.
        /// </summary>
        void OnUseFightModePropertyValueChanged(FightMode oldvalue, FightMode newvalue)
        {
            switch (newvalue)
            {
                case FightMode.StandAlone:
                    monoButtonEventComponent.SetButtonActive("btn_Next", true);
                    monoButtonEventComponent.SetButtonActive("btn_Return", false);
                    monoButtonEventComponent.SetButtonActive("btn_Back", true);
                    break;
                case FightMode.Network:
                    monoButtonEventComponent.SetButtonActive("btn_Next", false);
                    monoButtonEventComponent.SetButtonActive("btn_Return", true);
                    monoButtonEventComponent.SetButtonActive("btn_Back", false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("newvalue", newvalue, null);
            }
        }

        /// <summary>
        /// Back is visible in StandAlone mode; it hides the top bar first, then makes CoverView the
        /// only view in its layer.
        /// </summary>
        void OnClickBack()
        {
            Singleton<ViewManager>.Instance.HideView<TopBarView>();
            Singleton<ViewManager>.Instance.OnlyShowOneViewByLayer<CoverView, CoverViewModel>();
        }

        /// <summary>
        /// 初始化控件动画
        /// </summary>
        protected override void InitWidgetAnim() {
            // Adds a slide animation to the two car arrows and to the modify and upgrade panels.
            // The offsets are prev arrow x −500, next arrow x +500, modify panel y +500 and
            // upgrade panel y −500, each with the arguments 0.3f and 0.5f.
            var leftbtn = monoButtonEventComponent.GetButtonTransform("btn_PrevCar").gameObject.
                AddComponent<LocalRelativelyMoveAnim>();
            leftbtn.InitAnim(new Vector3(-500, 0, 0), 0.3f, 0.5f);
            var rightbtn = monoButtonEventComponent.GetButtonTransform("btn_NextCar").gameObject.
    AddComponent<LocalRelativelyMoveAnim>();
            rightbtn.InitAnim(new Vector3(500, 0, 0), 0.3f, 0.5f);

            var modifybtn = monoObjEventComponent.GetObjString("obj_Modify").gameObject.
    AddComponent<LocalRelativelyMoveAnim>();
            modifybtn.InitAnim(new Vector3(0, 500, 0), 0.3f, 0.5f);

            var upgradebtn = monoObjEventComponent.GetObjString("obj_UpgradePanel").gameObject.
    AddComponent<LocalRelativelyMoveAnim>();
            upgradebtn.InitAnim(new Vector3(0, -500, 0), 0.3f, 0.5f);

            // All four animations are placed in WidgetAnimList before the base call below, so the
            // base implementation runs with the list complete.
            WidgetAnimList.Add(leftbtn);
            WidgetAnimList.Add(rightbtn);
            WidgetAnimList.Add(modifybtn);
            WidgetAnimList.Add(upgradebtn);

            base.InitWidgetAnim();
        }

        /// <summary>
        /// Next is visible only in StandAlone mode and moves on to mode selection.
        /// </summary>
        void OnClickNext() {
            
            Singleton<ViewManager>.Instance.OnlyShowOneViewByLayer<SelectModeView,SelectModeViewModel>();
        }

        /// <summary>
        /// Applies the chosen wheel to the current car, following the same rules as the applique
        /// handler: empty values and a missing BodyWheelHand are skipped.
        /// </summary>
        void OnBodyWheelPropertyValueChanged(string oldvalue, string newvalue)
        {
            if (string.IsNullOrEmpty(newvalue))
                return;
            var body = GameObject.FindObjectOfType<SpawnerCar>().currCarObj.GetComponent<BodyWheelHand>();
            if (body != null)
                body.ChangeWheel(newvalue);
        }

        /// <summary>
        /// Applies the body color to the current car; empty values and a car without a
        /// BodyColorHand are skipped.
        /// </summary>
        void OnBodyColorPropertyValueChanged(string oldvalue, string newvalue)
        {
            if (string.IsNullOrEmpty(newvalue))
                return;
            var body = GameObject.FindObjectOfType<SpawnerCar>().currCarObj.GetComponent<BodyColorHand>();
            if (body != null)
                body.ChangeColor(newvalue);
        }

        /// <summary>
        /// Shows or hides the upgrade panel.
        /// </summary>
        void OnUpgradeWidgetStatePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoObjEventComponent.SetObjState("obj_Upgrade", newvalue);
        }

        /// <summary>
        /// Shows or hides the wheel panel.
        /// </summary>
        void OnWheelWidgetStatePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoObjEventComponent.SetObjState("obj_Wheels", newvalue);
        }

        /// <summary>
        /// Shows or hides the color panel.
        /// </summary>
        void OnColorWidgetStatePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoObjEventComponent.SetObjState("obj_Colors", newvalue);
        }

        /// <summary>
        /// The current and max sliders share the 0 to 1 range, so a now value of 0.4 against a max
        /// of 0.8 shows as 40% and 80% of the bar.
        /// </summary>
        void OnNowSpeedScalePropertyValueChanged(float oldvalue, float newvalue)
        {
            monoSliderEventComponent.SetSliderValue("sdr_NowSpeed",  newvalue, 0.0f, 1.0f);
        }

        void OnNowHandlingScalePropertyValueChanged(float oldvalue, float newvalue)
        {
            monoSliderEventComponent.SetSliderValue("sdr_NowHandling", newvalue, 0.0f, 1.0f);
        }

        void OnNowBrakeScalePropertyValueChanged(float oldvalue, float newvalue)
        {
            monoSliderEventComponent.SetSliderValue("sdr_NowBrake", newvalue, 0.0f, 1.0f);
        }

        void OnMaxSpeedScalePropertyValueChanged(float oldvalue, float newvalue)
        {
            monoSliderEventComponent.SetSliderValue("sdr_MaxSpeed", newvalue, 0.0f, 1.0f);
        }

        void OnMaxHandlingScalePropertyValueChanged(float oldvalue, float newvalue)
        {
            monoSliderEventComponent.SetSliderValue("sdr_MaxHandling", newvalue, 0.0f, 1.0f);
        }

        void OnMaxBrakeScalePropertyValueChanged(float oldvalue, float newvalue)
        {
            monoSliderEventComponent.SetSliderValue("sdr_MaxBrake", newvalue, 0.0f, 1.0f);
        }

        /// <summary>
        /// Writes the buy label on two lines; a price of 2500 becomes "BUY FOR\n2500".
        /// </summary>
        void OnPricePropertyValueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Price", string.Format("BUY FOR\n{0}", newvalue));
        }

        /// <summary>
        /// Only flips the color panel state in the view model; the panel follows ColorWidgetState.
        /// </summary>
        void OnClickColor()
        {
            BindingContext.NegateColorWidget();
        }

        void OnClickWheels()
        {
            BindingContext.NegateWheelsWidget();
        }

        /// <summary>
        /// Spawns a car for the new path through SpawnerPlayerCar, passing false as its second
        /// argument, then gives the spawned object to the view model via InitSpawnerCar.
        /// </summary>
        void OnCarPrefabFullPathPropertyValueChanged(string oldvalue, string newvalue)
        {
            var spawnercar = GameObject.FindObjectOfType<SpawnerCar>();
            var carobj = spawnercar.SpawnerPlayerCar(newvalue, false);
            BindingContext.InitSpawnerCar(carobj);
        }

        /// <summary>
        /// The Show*Price flags only toggle the price images; the price numbers themselves come
        /// from the matching *Price properties.
        /// </summary>
        void OnShowUpgradeSpeedPricePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_UpgradeSpeedPrice", newvalue);
        }

        void OnShowUpgradeHandlingPricePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_UpgradeHandlingPrice", newvalue);
        }

        void OnShowUpgradeBrakePricePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_UpgradeBrakePrice", newvalue);
        }

        void OnShowEnableTurboPricePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_EnableTurboPrice", newvalue);
        }

        void OnShowEnableSirenPricePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_EnableSirenPrice", newvalue);
        }

        void OnShowEnableNosPricePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_EnableNosPrice", newvalue);
        }

        /// <summary>
        /// The Use* buttons call the view model's Enable* methods; the ON/Off label changes only
        /// when the UseTurbo, UseSiren or UseNos property reports back.
        /// </summary>
        void OnClickUseTurbo()
        {
            BindingContext.EnableTurbo();
        }

        void OnClickUseSiren()
        {
            BindingContext.EnableSiren();
        }

        void OnClickUseNos()
        {
            BindingContext.EnableNos();
        }

        /// <summary>
        /// Prices are shown as plain integers with no formatting.
        /// </summary>
        void OnEnableTurboPricePropertyValueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_EnableTurboPrice", newvalue.ToString());
        }

        void OnEnableSirenPricePropertyValueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_EnableSirenPrice", newvalue.ToString());
        }

        void OnEnableNosPricePropertyValueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_EnableNosPrice", newvalue.ToString());
        }

        /// <summary>
        /// A true value shows "ON" and a false value shows "Off".
        /// </summary>
        void OnUseTurboPropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoTextEventComponent.SetTextString("txt_UseTurbo", newvalue ? "ON" : "Off");
        }

        /// <summary>
        /// Besides the label, the siren state is applied to the spawned car, whose current object
        /// is expected to carry a SirenModeHand: true opens the siren and false closes it.
        /// </summary>
        void OnUseSirenPropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoTextEventComponent.SetTextString("txt_UseSiren", newvalue ? "ON" : "Off");
            var spawnercar = GameObject.FindObjectOfType<SpawnerCar>();
            var sirenModeHand = spawnercar.currCarObj.GetComponent<SirenModeHand>();
            if (newvalue)
                sirenModeHand.OpenSiren();
            else
                sirenModeHand.CloseSiren();
        }

        void OnUseNosPropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoTextEventComponent.SetTextString("txt_UseNos", newvalue ? "ON" : "Off");
        }

        /// <summary>
        /// Upgrade prices are shown as plain integer text.
        /// </summary>
        void OnUpgradeSpeedPricePropertyValueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_UpgradeSpeedPrice", newvalue.ToString());
        }

        void OnUpgradeHandlingPricePropertyValueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_UpgradeHandlingPrice", newvalue.ToString());
        }

        void OnUpgradeBrakePricePropertyValueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_UpgradeBrakePrice", newvalue.ToString());
        }

        /// <summary>
        /// Level strings are shown exactly as the view model supplies them.
        /// </summary>
        void OnNowSpeedLevelPropertyValueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_NowSpeedLevel", newvalue);
        }

        void OnNowHandlingLevelPropertyValueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_NowHandlingLevel", newvalue);
        }

        void OnNowBrakeLevelPropertyValueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_NowBrakeLevel", newvalue);
        }

        /// <summary>
        /// The upgrade buttons forward to the view model; the levels, scales and prices then come
        /// back through their bound properties.
        /// </summary>
        void OnClickUpgradeBrake()
        {
            BindingContext.UpgradeBrake();
        }

        void OnClickUpgradeHandling()
        {
            BindingContext.UpgradeHandling();
        }

        void OnClickUpgradeSpeed()
        {
            BindingContext.UpgradeSpeed();
        }

        /// <summary>
        /// Flips the upgrade panel state in the view model.
        /// </summary>
        void OnClickUpgrade()
        {
            BindingContext.NegateUpgradeWidget();
        }

        /// <summary>
        /// Purchase is handled by the view model; a change in lock state comes back through
        /// LockState.
        /// </summary>
        void OnClickBuy()
        {
            BindingContext.BuySelCar();
        }

        /// <summary>
        /// Next and previous car only forward to the view model; the view updates through whichever
        /// bound properties the view model changes.
        /// </summary>
        void OnClickNextCar()
        {
            BindingContext.SwitchNextCar();
        }

        void OnClickPrevCar()
        {
            BindingContext.SwitchPrevCar();
        }

        /// <summary>
        /// True shows Buy and hides the modify panel and obj_Continue; false does the reverse. Each
        /// branch sets all three widgets, so Buy and the modify panel are never visible together.
        /// </summary>
        void OnLockStatePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            if (newvalue)
            {
                monoObjEventComponent.SetObjState("obj_Modify", false);
                monoButtonEventComponent.SetButtonActive("btn_Buy", true);
                monoObjEventComponent.SetObjState("obj_Continue", false);
            }
            else
            {
                monoObjEventComponent.SetObjState("obj_Modify", true);
                monoButtonEventComponent.SetButtonActive("btn_Buy", false);
                monoObjEventComponent.SetObjState("obj_Continue", true);
            }
        }

        /// <summary>
        /// The base disappear runs first, then the spawned car is deactivated so it does not stay
        /// visible behind other screens.
        /// </summary>
        public override void OnDisappear()
        {
            base.OnDisappear();
            var spawnercar = GameObject.FindObjectOfType<SpawnerCar>();
            spawnercar.SetCarActiveState(false);
        }

        /// <summary>
        /// The car is reactivated before base.OnAppear runs.
        /// </summary>
        public override void OnAppear()
        {
            var spawnercar = GameObject.FindObjectOfType<SpawnerCar>();
            spawnercar.SetCarActiveState(true);
            base.OnAppear();

        }

        #endregion
        #region 贴画的绑定数组以及相关的操作函数

        /// <summary>
        /// Applique child views, in the same order as the view-model list they were built from;
        /// only OnAppliqueItemListPropertyValueChanged adds to or clears this list.
        /// </summary>
        private readonly List<AppliqueItemView> AppliqueItemViewList = new List<AppliqueItemView>();

        /// <summary>
        /// Reloads the child whose constAppliqueModelId equals the updated item's model Id and
        /// deselects every other child. For example, with children 3, 5 and 7 and an update for 5,
        /// child 5 is reloaded from the item and children 3 and 7 get SetSelectState(false).
        /// </summary>
        private void AppliqueItemList_OnUpdate(SelectCarViewModel.AppliqueItem instance)
        {
            foreach (var item in AppliqueItemViewList)
            {
                if (item.BindingContext.constAppliqueModelId == instance.ConstAppliqueModel.Id)
                    item.BindingContext.InitializationFromData(instance.ConstAppliqueModel, instance.LockState, instance.SelectState);
                else
                    item.BindingContext.SetSelectState(false);
            }
        }

        private void AppliqueItemList_OnRemove(SelectCarViewModel.AppliqueItem instance)
        {

        }

        private void AppliqueItemList_OnAdd(SelectCarViewModel.AppliqueItem instance)
        {

        }
        /// <summary>
        /// Rebuilds all applique children. It destroys the existing children, clones the cached
        /// AppliqueItemView template, binds each clone to a new AppliqueItemViewModel whose parent
        /// is this view's model, initializes and reveals it, then places it under
        /// obj_AppliquesContent.
        /// </summary>
        private void OnAppliqueItemListPropertyValueChanged(List<SelectCarViewModel.AppliqueItem> oldvalue, List<SelectCarViewModel.AppliqueItem> newvalue)
        {
            for (int i = 0; i < AppliqueItemViewList.Count; i++)
            {
                // Unity destroys objects at the end of the frame; clearing the list right after
                // drops this view's references at once.
                Destroy(AppliqueItemViewList[i].gameObject);
            }
            AppliqueItemViewList.Clear();

            var appliquesContent = monoObjEventComponent.GetObjString("obj_AppliquesContent");
            // The template is an object that already exists in the scene, found by its hierarchy
            // path, and is cloned rather than loaded as a resource.
            var itemincache = GameObject.Find(string.Format("GlobalStart/UI/CacheUIItem/{0}", "AppliqueItemView"));
            // If the template is missing, the error is logged after the old children are already
            // destroyed, so the panel is left empty.
            if (itemincache == null)
            {
                Debug.LogError("没有找到贴画预制体！");
                return;
            }

            // An empty list leaves the panel empty; a null list would throw here, after the old
            // children were already destroyed.
            for (int i = 0; i < newvalue.Count; i++)
            {
                var item = Instantiate(itemincache);
                var appliqueItemView = item.GetComponent<AppliqueItemView>();
                AppliqueItemViewList.Add(appliqueItemView);
                // The binding context is set before InitializationFromData so the data goes into
                // the model this view is bound to, and Reveal runs only after that.
                appliqueItemView.BindingContext = new AppliqueItemViewModel { ParentViewModel = BindingContext };
                appliqueItemView.BindingContext.InitializationFromData(newvalue[i].ConstAppliqueModel, newvalue[i].LockState, newvalue[i].SelectState);
                appliqueItemView.Reveal();
                // SetParent with worldPositionStays false keeps the clone's local layout relative
                // to the content panel rather than its world position.
                item.transform.SetParent(appliquesContent, false);

            }
        }

        #endregion

        #region 车轮绑定数组的量相关的操作函数

        /// <summary>
        /// Wheel child views, kept in the same order as the view-model wheel list and changed only
        /// by the rebuild below.
        /// </summary>
        private readonly List<WheelItemView> WheelItemViewList = new List<WheelItemView>();

        /// <summary>
        /// Matches children by constWheelModelId: the matching child is reloaded from the item and
        /// every other child is deselected.
        /// </summary>
        private void WheelItemList_OnUpdate(SelectCarViewModel.WheelItem instance)
        {
            foreach (var item in WheelItemViewList)
            {
                if (item.BindingContext.constWheelModelId == instance.ConstWheelModel.Id)
                    item.BindingContext.InitializationFromData(instance.ConstWheelModel, instance.LockState, instance.SelectState);
                else
                    item.BindingContext.SetSelectState(false);
            }
        }

        private void WheelItemList_OnRemove(SelectCarViewModel.WheelItem instance)
        {

        }

        private void WheelItemList_OnAdd(SelectCarViewModel.WheelItem instance)
        {

        }
        /// <summary>
        /// Same rebuild as for appliques: destroy the old children, clone the cached WheelItemView,
        /// bind, initialize, reveal and parent each clone under obj_WheelsContent. A missing
        /// template leaves the panel empty after the error is logged.
        /// </summary>
        private void OnWheelItemListPropertyValueChanged(List<SelectCarViewModel.WheelItem> oldvalue, List<SelectCarViewModel.WheelItem> newvalue)
        {
            for (int i = 0; i < WheelItemViewList.Count; i++)
            {
                Destroy(WheelItemViewList[i].gameObject);
            }
            WheelItemViewList.Clear();

            var wheelsContent = monoObjEventComponent.GetObjString("obj_WheelsContent");
            var itemincache = GameObject.Find(string.Format("GlobalStart/UI/CacheUIItem/{0}", "WheelItemView"));
            if (itemincache == null)
            {
                Debug.LogError("没有找到车轮预制体！");
                return;
            }

            for (int i = 0; i < newvalue.Count; i++)
            {
                var item = Instantiate(itemincache);
                var wheelItemView = item.GetComponent<WheelItemView>();
                WheelItemViewList.Add(wheelItemView);
                wheelItemView.BindingContext = new WheelItemViewModel { ParentViewModel = BindingContext };
                // Each child copies the item's lock and select state once here; later changes
                // arrive only through WheelItemList_OnUpdate or another rebuild.
                wheelItemView.BindingContext.InitializationFromData(newvalue[i].ConstWheelModel, newvalue[i].LockState, newvalue[i].SelectState);
                wheelItemView.Reveal();
                item.transform.SetParent(wheelsContent, false);

            }
        }
        #endregion

        #region 车身颜色绑定数组量相关的操作函数
        /// <summary>
        /// Color child views, kept in the same order as the view-model color list and changed only
        /// by the rebuild below.
        /// </summary>
        private readonly List<ColorItemView> ColorItemViewList = new List<ColorItemView>();

        /// <summary>
        /// The matching child by constColorModelId is reloaded from the item and every other child
        /// is deselected.
        /// </summary>
        private void ColorItemList_OnUpdate(SelectCarViewModel.ColorItem instance)
        {
            foreach (var item in ColorItemViewList)
            {
                if (item.BindingContext.constColorModelId == instance.ConstColorModel.Id)
                    item.BindingContext.InitializationFromData(instance.ConstColorModel, instance.LockState, instance.SelectState);
                else
                    item.BindingContext.SetSelectState(false);
            }
        }

        private void ColorItemList_OnRemove(SelectCarViewModel.ColorItem instance)
        {

        }

        private void ColorItemList_OnAdd(SelectCarViewModel.ColorItem instance)
        {

        }
        /// <summary>
        /// Same rebuild as the other two lists, using the ColorItemView template and
        /// obj_ColorsContent as the parent.
        /// </summary>
        private void OnColorItemListPropertyValueChanged(List<SelectCarViewModel.ColorItem> oldvalue, List<SelectCarViewModel.ColorItem> newvalue)
        {
            for (int i = 0; i < ColorItemViewList.Count; i++)
            {
                Destroy(ColorItemViewList[i].gameObject);
            }
            ColorItemViewList.Clear();

            var colorContent = monoObjEventComponent.GetObjString("obj_ColorsContent");
            var itemincache = GameObject.Find(string.Format("GlobalStart/UI/CacheUIItem/{0}", "ColorItemView"));
            if (itemincache == null)
            {
                Debug.LogError("没有找到颜色预制体！");
                return;
            }

            for (int i = 0; i < newvalue.Count; i++)
            {
                var item = Instantiate(itemincache);
                var colorItemView = item.GetComponent<ColorItemView>();
                ColorItemViewList.Add(colorItemView);
                // The parent view model is set on each child model, the same as in the other two
                // lists.
                colorItemView.BindingContext = new ColorItemViewModel { ParentViewModel = BindingContext };
                colorItemView.BindingContext.InitializationFromData(newvalue[i].ConstColorModel, newvalue[i].LockState, newvalue[i].SelectState);
                colorItemView.Reveal();
                item.transform.SetParent(colorContent, false);
            }
        }
        #endregion


    }
}
