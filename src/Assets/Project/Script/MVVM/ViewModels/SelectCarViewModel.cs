/*
 * Drives a car-selection and garage screen: it exposes bindable properties and observable lists
 * that a view binds to, and rewrites them from the data tables held by the DataManager singleton.
 * The persisted selected car id is the shared state: every public action looks the selected car up
 * again, changes the user or ownership data, saves it, then calls UpdateBindValue or one of the
 * item-list builders so the bound values follow. Stat bars are ratios against maxima taken once
 * over the whole car table in OnInitialize, so initialisation has to run before any switch,
 * upgrade or refresh. The four customisation panels are mutually exclusive, and opening a colour,
 * wheel or applique panel rebuilds its item list. Buying a colour, wheel or applique relies on the
 * matching list having been built by opening its panel first.
 */
using Assets.Project.Script.Fight;
using Assets.Project.Script.UtilScript;
using Assets.Sources.Core.DataBinding;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using System.Collections.Generic;
using System.Linq;
using uMVVM.Sources.Infrastructure;
using UnityEngine;

namespace Assets.Project.Script.MVVM.ViewModels
{
    /// <summary>
    /// View model for the car selection screen; the view binds to the public properties below and
    /// calls the public methods in response to user input.
    /// </summary>
    public class SelectCarViewModel : ViewModelBase
    {
        #region 绑定属性
        public BindableProperty<string> CarPrefabFullPath = new BindableProperty<string>();//汽车模型全路径
        public BindableProperty<string> BodyColor = new BindableProperty<string>();//车身颜色
        public BindableProperty<string> BodyWheel = new BindableProperty<string>();//轮胎预设体全路径
        public BindableProperty<string> BodyApplique = new BindableProperty<string>();//贴花预设体全路径

        public BindableProperty<string> NowSpeedLevel = new BindableProperty<string>();//当前速度等级
        /// <summary>
        /// Each scale is a ratio against the largest value of that stat across all cars, so on the
        /// usual data a bar runs from 0 to 1 and bars for different cars can be compared.
        /// </summary>
        public BindableProperty<float> NowSpeedScale = new BindableProperty<float>();//当前速度值比例
        public BindableProperty<string> NowBrakeLevel = new BindableProperty<string>();//当前刹车等级
        public BindableProperty<float> NowBrakeScale = new BindableProperty<float>();//当前刹车值比例
        public BindableProperty<string> NowHandlingLevel = new BindableProperty<string>();//当前操控等级
        public BindableProperty<float> NowHandlingScale = new BindableProperty<float>();//当前操控值比例

        /// <summary>
        /// The maximum this car can reach after full upgrades, on the same cross-car scale as the
        /// Now*Scale values, so the view can show how much headroom is left.
        /// </summary>
        public BindableProperty<float> MaxSpeedScale = new BindableProperty<float>();//最大速度值比例
        public BindableProperty<float> MaxBrakeScale = new BindableProperty<float>();//最大刹车值比例
        public BindableProperty<float> MaxHandlingScale = new BindableProperty<float>();//最大操控值比例


        /// <summary>
        /// Prices are copied from the car's constant data on every refresh; whether each one is
        /// shown is decided by the Show* flags below.
        /// </summary>
        public BindableProperty<int> Price = new BindableProperty<int>();//价格
        public BindableProperty<int> UpgradeSpeedPrice = new BindableProperty<int>();//速度升级价格
        public BindableProperty<int> UpgradeBrakePrice = new BindableProperty<int>();//刹车升级价格
        public BindableProperty<int> UpgradeHandlingPrice = new BindableProperty<int>();//操控升级价格
        public BindableProperty<int> EnableNosPrice = new BindableProperty<int>();//启用氮气价格
        public BindableProperty<int> EnableSirenPrice = new BindableProperty<int>();//启用警笛价格
        public BindableProperty<int> EnableTurboPrice = new BindableProperty<int>();//启用涡轮价格


        /// <summary>
        /// True only while the matching upgrade or one-off purchase is still available, so the view
        /// can hide prices for maxed levels or features already bought.
        /// </summary>
        public BindableProperty<bool> ShowUpgradeSpeedPrice = new BindableProperty<bool>();//是否显示速度升级价格
        public BindableProperty<bool> ShowUpgradeBrakePrice = new BindableProperty<bool>();//是否显示刹车升级价格
        public BindableProperty<bool> ShowUpgradeHandlingPrice = new BindableProperty<bool>();//是否显示操控升级价格
        public BindableProperty<bool> ShowEnableNosPrice = new BindableProperty<bool>();//是否显示启用氮气价格
        public BindableProperty<bool> ShowEnableSirenPrice = new BindableProperty<bool>();//是否显示启用警笛价格
        public BindableProperty<bool> ShowEnableTurboPrice = new BindableProperty<bool>();//是否显示启用涡轮价格

        public BindableProperty<bool> UseNos = new BindableProperty<bool>();//是否使用氮气
        /// <summary>
        /// Starts as true; UpdateBindValue overwrites it with the owned car's setting, or with
        /// false when the selected car is locked.
        /// </summary>
        public BindableProperty<bool> UseSiren = new BindableProperty<bool>(true);//是否使用警笛
        public BindableProperty<bool> UseTurbo = new BindableProperty<bool>();//是否使用涡轮


        /// <summary>
        /// True when the user has no owned record for the selected car, so the view shows the buy
        /// option instead of upgrades.
        /// </summary>
        public BindableProperty<bool> LockState = new BindableProperty<bool>();//汽车锁定状态

        /// <summary>
        /// At most one of the four panel flags is true after any Negate*Widget call, because each
        /// of those methods clears the other three first.
        /// </summary>
        public BindableProperty<bool> UpgradeWidgetState = new BindableProperty<bool>();//升级面板状态
        public BindableProperty<bool> ColorWidgetState = new BindableProperty<bool>();//颜色面板状态
        public BindableProperty<bool> WheelWidgetState = new BindableProperty<bool>();//轮胎面板状态
        public BindableProperty<bool> AppliqueWidgetState = new BindableProperty<bool>();//贴花面板状态

        /// <summary>
        /// Rebuilt from scratch when a panel opens; single entries are refreshed in place by the
        /// Enable* and Buy* methods through Update.
        /// </summary>
        public ObservableList<ColorItem> ColorItemList = new ObservableList<ColorItem>();//颜色列表
        public ObservableList<WheelItem> WheelItemList = new ObservableList<WheelItem>();//轮胎列表
        public ObservableList<AppliqueItem> AppliqueItemList = new ObservableList<AppliqueItem>();//贴花列表

        /// <summary>
        /// Copied from FightManager when the reveal finishes, not at initialisation.
        /// </summary>
        public BindableProperty<FightMode> UseFightMode = new BindableProperty<FightMode>();//是否启用战斗模式
        #endregion

        #region 实体类
        /// <summary>
        /// Pairs a constant colour definition with per-car flags; LockState is true when the
        /// selected car has no owned record of this colour, SelectState when it is the car's
        /// current colour.
        /// </summary>
        public class ColorItem
        {
            public bool SelectState { get; set; }
            public bool LockState { get; set; }
            public ConstColorModel ConstColorModel { get; set; }
        }

        /// <summary>
        /// Same pairing as ColorItem for a wheel definition and the selected car's ownership and
        /// choice of it.
        /// </summary>
        public class WheelItem
        {
            public bool SelectState { get; set; }
            public bool LockState { get; set; }
            public ConstWheelModel ConstWheelModel { get; set; }
        }

        /// <summary>
        /// Same pairing as ColorItem for an applique definition and the selected car's ownership
        /// and choice of it.
        /// </summary>
        public class AppliqueItem
        {
            public bool SelectState { get; set; }
            public bool LockState { get; set; }
            public ConstAppliqueModel ConstAppliqueModel { get; set; }
        }
        #endregion

        #region 全局变量
        /// <summary>
        /// Filled once in InitSelCarModel on first entry and used as the denominator of every stat
        /// scale, so a car table that changes later is not reflected.
        /// </summary>
        private float TotalMaxSpeed;//总体最大汽车速度
        private float TotalMaxBrake;//总体最大汽车刹车性能
        private float TotalMaxHandling;//总体最大汽车操控性能

        /// <summary>
        /// Hold the last list built for each panel; the Buy* methods search these instead of the
        /// bound lists, so they stay null until the matching panel has been opened once.
        /// </summary>
        private List<ColorItem> TmpColorItem;
        private List<WheelItem> TmpWheelItem;
        private List<AppliqueItem> TmpAppliqueItem;
        #endregion

        #region 标准方法
        /// <summary>
        /// Called after the view has finished appearing; it syncs the fight mode flag from
        /// FightManager at that point.
        /// </summary>
        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
            UseFightMode.Value = Singleton<FightManager>.Instance.UseFightMode;
        }

        /// <summary>
        /// Runs the first-entry setup, which computes the cross-car maxima that every later scale
        /// calculation divides by.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            InitSelCarModel(true);
        }
        #endregion

        #region 切换汽车
        /// <summary>
        /// Moves the selection forward through the car table, wrapping from the last car to the
        /// first, persists the choice and refreshes all bindings.
        /// </summary>
        public void SwitchNextCar()
        {
            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            // If the selected car is not found, IndexOf gives -1, which the increment turns into
            // 0, so the first car is chosen.
            int index = Singleton<DataManager>.Instance.constCarModel.DataList.IndexOf(selConstCarModel);

            index++;
            // Wrap-around: with 4 cars and index 3, the increment gives 4, which is reset to 0.
            if (index >= Singleton<DataManager>.Instance.constCarModel.DataList.Count)
                index = 0;

            selConstCarModel = Singleton<DataManager>.Instance.constCarModel.DataList[index];

            // The selection is stored as an id in the user data and saved at once, so the next
            // GetSelConstCarModel call returns the new car.
            Singleton<DataManager>.Instance.userModel.Data.SelConstCarId = selConstCarModel.Id;
            Singleton<DataManager>.Instance.userModel.SaveData();

            // Called without the first-entry flag, so the prefab path is pushed to the view and
            // the maxima are not recomputed.
            InitSelCarModel();
        }

        /// <summary>
        /// Moves the selection backward, wrapping from the first car to the last, persists it and
        /// refreshes the bindings.
        /// </summary>
        public void SwitchPrevCar()
        {
            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            int index = Singleton<DataManager>.Instance.constCarModel.DataList.IndexOf(selConstCarModel);

            index--;
            // Wrap-around: from index 0 the decrement gives -1, which becomes Count - 1, the last
            // car. An unknown selection (-1) becomes -2 and lands on the last car the same way.
            if (index < 0)
                index = Singleton<DataManager>.Instance.constCarModel.DataList.Count - 1;

            selConstCarModel = Singleton<DataManager>.Instance.constCarModel.DataList[index];
            Singleton<DataManager>.Instance.userModel.Data.SelConstCarId = selConstCarModel.Id;
            Singleton<DataManager>.Instance.userModel.SaveData();

            InitSelCarModel();
        }
        #endregion

        #region 初始化汽车
        /// <summary>
        /// Loads the currently selected car into the bindings; firstEnter true is used only from
        /// OnInitialize.
        /// </summary>
        private void InitSelCarModel(bool firstEnter = false)
        {
            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            if (firstEnter)
            {
                // LINQ Max over the whole car table; the table must be non-empty here, since Max
                // on an empty sequence throws.
                TotalMaxSpeed = Singleton<DataManager>.Instance.constCarModel.DataList.Max(m => m.MaxSpeed);
                TotalMaxBrake = Singleton<DataManager>.Instance.constCarModel.DataList.Max(m => m.MaxBrake);
                TotalMaxHandling = Singleton<DataManager>.Instance.constCarModel.DataList.Max(m => m.MaxHandling);
            }

            // The prefab path is not set on first entry, only when the car changes later through a
            // switch or a purchase.
            if (!firstEnter)
                CarPrefabFullPath.Value = selConstCarModel.PrefabFullPath;

            // Passes closeWidget true so every customisation panel is closed whenever the car is
            // reloaded.
            UpdateBindValue(selConstCarModel, true);
        }

        /// <summary>
        /// 这里会关闭console面板
        /// </summary>
        /// <param name="selConstCarModel"></param>
        private void UpdateBindValue(ConstCarModel selConstCarModel, bool closeWidget = false)
        {
            // Fills every bound value from one car's constant data and its owned record, if any.
            // With closeWidget true it also closes all panels; the upgrade and feature methods
            // pass false so an open panel stays open. Returns nothing; all output goes through the
            // bindable properties.
            HaveCarModel selHaveCarModel = selConstCarModel.GetSelHaveCarModel();
            // A null owned record means the car has not been bought; LockState drives which branch
            // below runs and what the view shows.
            LockState.Value = selHaveCarModel == null;

            if (selHaveCarModel != null)
            {
                // Shows the level as "current/max", e.g. level 2 of 5 gives "2/5"; once the
                // current level reaches the maximum the text becomes "Max".
                if (selHaveCarModel.NowSpeedLevel < selConstCarModel.MaxSpeedLevel)
                    NowSpeedLevel.Value = string.Format("{0}/{1}", selHaveCarModel.NowSpeedLevel, selConstCarModel.MaxSpeedLevel);
                else
                    NowSpeedLevel.Value = "Max";

                // The upgrade price comes from the constant car data, so every upgrade step of
                // this car shows the same price.
                UpgradeSpeedPrice.Value = selConstCarModel.UpgradeSpeedPrice;

                if (selHaveCarModel.NowBrakeLevel < selConstCarModel.MaxBrakeLevel)
                    NowBrakeLevel.Value = string.Format("{0}/{1}", selHaveCarModel.NowBrakeLevel, selConstCarModel.MaxBrakeLevel);
                else
                    NowBrakeLevel.Value = "Max";

                UpgradeBrakePrice.Value = selConstCarModel.UpgradeBrakePrice;

                if (selHaveCarModel.NowHandlingLevel < selConstCarModel.MaxHandlingLevel)
                    NowHandlingLevel.Value = string.Format("{0}/{1}", selHaveCarModel.NowHandlingLevel, selConstCarModel.MaxHandlingLevel);
                else
                    NowHandlingLevel.Value = "Max";

                UpgradeHandlingPrice.Value = selConstCarModel.UpgradeHandlingPrice;

                UseNos.Value = selHaveCarModel.UseNos;
                UseSiren.Value = selHaveCarModel.UseSiren;
                UseTurbo.Value = selHaveCarModel.UseTurbo;

                EnableNosPrice.Value = selConstCarModel.EnableNosPrice;
                EnableSirenPrice.Value = selConstCarModel.EnableSirenPrice;
                EnableTurboPrice.Value = selConstCarModel.EnableTurboPrice;

                // Same comparison as the level text above: the price is hidden exactly when the
                // text reads "Max".
                ShowUpgradeSpeedPrice.Value = selHaveCarModel.NowSpeedLevel < selConstCarModel.MaxSpeedLevel;
                ShowUpgradeBrakePrice.Value = selHaveCarModel.NowBrakeLevel < selConstCarModel.MaxBrakeLevel;
                ShowUpgradeHandlingPrice.Value = selHaveCarModel.NowHandlingLevel < selConstCarModel.MaxHandlingLevel;
                // The three feature prices are shown only until the feature has been bought; after
                // that the Enable* methods toggle use for free.
                ShowEnableNosPrice.Value = !(selHaveCarModel.BuyedNos);
                ShowEnableSirenPrice.Value = !(selHaveCarModel.BuyedSiren);
                ShowEnableTurboPrice.Value = !(selHaveCarModel.BuyedTurbo);

                // Example: NowSpeed 150 with TotalMaxSpeed 300 gives a bar of 0.5.
                NowSpeedScale.Value = selHaveCarModel.NowSpeed / TotalMaxSpeed;
                NowBrakeScale.Value = selHaveCarModel.NowBrake / TotalMaxBrake;
                NowHandlingScale.Value = selHaveCarModel.NowHandling / TotalMaxHandling;

                // Body colour, wheel and applique are set only when both the owned selection and
                // its constant definition resolve; otherwise the previous value stays bound.
                HaveColorModel tmpHaveColorModel = selHaveCarModel.GetSelectHaveColorModel();
                if (tmpHaveColorModel != null)
                {
                    ConstColorModel tmpConstColorModel = tmpHaveColorModel.GetConstColorModel();
                    if (tmpConstColorModel != null)
                        BodyColor.Value = tmpConstColorModel.HexColor;
                }

                HaveWheelModel tmpHaveWheelModel = selHaveCarModel.GetSelectHaveWheelModel();
                if (tmpHaveWheelModel != null)
                {
                    ConstWheelModel tmpConstWheelModel = tmpHaveWheelModel.GetConstWheelModel();
                    if (tmpConstWheelModel != null)
                        BodyWheel.Value = tmpConstWheelModel.ModelPrefabFullPath;
                }

                HaveAppliqueModel tmpHaveAppliqueModel = selHaveCarModel.GetSelectHaveAppliqueModel();
                if (tmpHaveAppliqueModel != null)
                {
                    ConstAppliqueModel tmpConstAppliqueModel = tmpHaveAppliqueModel.GetConstAppliqueModel();
                    if (tmpConstAppliqueModel != null)
                        BodyApplique.Value = tmpConstAppliqueModel.TextureFullPath;
                }
            }
            else
            {
                // For a locked car the siren flag is forced off, while NowSpeedLevel, the upgrade
                // prices, the Show* flags and the appearance values are left as the previously
                // shown car set them.
                UseSiren.Value = false;//表示手动关闭
                // A locked car shows its base (minimum) stats, i.e. the values an unupgraded
                // purchase starts from.
                NowSpeedScale.Value = selConstCarModel.MinSpeed / TotalMaxSpeed;
                NowBrakeScale.Value = selConstCarModel.MinBrake / TotalMaxBrake;
                NowHandlingScale.Value = selConstCarModel.MinHandling / TotalMaxHandling;
            }

            // The purchase price and maximum scales are set for owned and locked cars alike.
            Price.Value = selConstCarModel.Price;
            MaxSpeedScale.Value = selConstCarModel.MaxSpeed / TotalMaxSpeed;
            MaxBrakeScale.Value = selConstCarModel.MaxBrake / TotalMaxBrake;
            MaxHandlingScale.Value = selConstCarModel.MaxHandling / TotalMaxHandling;


            // Panel flags are cleared only on request; UpdateBindValue itself does not rebuild the
            // item lists.
            if (closeWidget)
            {
                ColorWidgetState.Value = false;
                WheelWidgetState.Value = false;
                UpgradeWidgetState.Value = false;
                AppliqueWidgetState.Value = false;
            }
        }
        #endregion

        #region 购买汽车
        /// <summary>
        /// Buys the selected car with coins, makes it the selection, saves and reloads the
        /// bindings.
        /// </summary>
        public void BuySelCar()
        {
            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            HaveCarModel selHaveCarModel = selConstCarModel.GetSelHaveCarModel();
            // An owned record already existing means the car is unlocked, so nothing is charged.
            if (selHaveCarModel != null)
            {
                Singleton<ViewManager>.Instance.ShowTipMessage("已经解锁，无需购买！");
                return;
            }

            // Equivalent to Money >= Price: with 500 coins and a price of 500 the purchase goes
            // through and leaves 0.
            if (Singleton<DataManager>.Instance.userModel.Data.Money - selConstCarModel.Price >= 0)
            {
                Singleton<DataManager>.Instance.userModel.Data.Money -= selConstCarModel.Price;
                // Money is deducted before the unlock call, and both happen before the single
                // user-data save below.
                Singleton<GeneralLogic>.Instance.UnLockCar(selConstCarModel, true);
                // Re-stores the selection even though this car is already selected, so it stays
                // the saved choice.
                Singleton<DataManager>.Instance.userModel.Data.SelConstCarId = selConstCarModel.Id;//选择新购买到汽车
                Singleton<DataManager>.Instance.userModel.SaveData();

                Singleton<ViewManager>.Instance.ShowTipMessage("Successful vehicle purchase！");
                // Reloads the car, which reads the owned record again, recomputes LockState and
                // closes any open panel.
                InitSelCarModel();
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Insufficient gold coins, purchase failed！");
        }
        #endregion

        #region 升级汽车
        /// <summary>
        /// Raises the brake level by one, charging UpgradeBrakePrice, and recomputes the brake
        /// value from the new level. The selected car must be owned: the owned record is used
        /// without a null check.
        /// </summary>
        public void UpgradeBrake()
        {
            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            HaveCarModel selHaveCarModel = selConstCarModel.GetSelHaveCarModel();

            // At the maximum level the call stops before any coins are touched.
            if (selHaveCarModel.NowBrakeLevel >= selConstCarModel.MaxBrakeLevel)
            {
                Singleton<ViewManager>.Instance.ShowTipMessage("The brakes are already the biggest level!");
                return;
            }

            // Same affordability rule as the other purchases: coins must be at least the price, so
            // the balance never goes below zero.
            if (Singleton<DataManager>.Instance.userModel.Data.Money - selConstCarModel.UpgradeBrakePrice >= 0)
            {
                Singleton<DataManager>.Instance.userModel.Data.Money -= selConstCarModel.UpgradeBrakePrice;
                selHaveCarModel.NowBrakeLevel++;
                // The brake value is interpolated between the car's minimum and maximum by
                // level/maxLevel. Example: MinBrake 10, MaxBrake 30, MaxBrakeLevel 5, new level 2
                // gives t = 0.4 and a brake of 18. The 1f factor forces floating-point division,
                // so integer levels are not truncated to 0.
                selHaveCarModel.NowBrake = Mathf.Lerp(selConstCarModel.MinBrake, selConstCarModel.MaxBrake, 1f * selHaveCarModel.NowBrakeLevel / selConstCarModel.MaxBrakeLevel);

                // Two stores change here: the user data holds the coins and the owned-car data
                // holds the level, so both are saved.
                Singleton<DataManager>.Instance.userModel.SaveData();
                Singleton<DataManager>.Instance.haveCarModel.SaveData();

                // Refreshes without closing panels, so the upgrade panel stays open for the next
                // click.
                UpdateBindValue(selConstCarModel);
                Singleton<ViewManager>.Instance.ShowTipMessage("Upgrade the brake successfully, current level:" + selHaveCarModel.NowBrakeLevel);
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Insufficient gold coins, failed to upgrade the brakes!");
        }

        /// <summary>
        /// Handling counterpart of UpgradeBrake: same maximum check, price rule, interpolation and
        /// saves, using the handling fields.
        /// </summary>
        public void UpgradeHandling()
        {
            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            HaveCarModel selHaveCarModel = selConstCarModel.GetSelHaveCarModel();

            if (selHaveCarModel.NowHandlingLevel >= selConstCarModel.MaxHandlingLevel)
            {
                Singleton<ViewManager>.Instance.ShowTipMessage("Sensitivity is already the biggest level!");
                return;
            }

            if (Singleton<DataManager>.Instance.userModel.Data.Money - selConstCarModel.UpgradeHandlingPrice >= 0)
            {
                Singleton<DataManager>.Instance.userModel.Data.Money -= selConstCarModel.UpgradeHandlingPrice;
                selHaveCarModel.NowHandlingLevel++;
                // Example: MinHandling 2, MaxHandling 6, MaxHandlingLevel 4, new level 3 gives t =
                // 0.75 and a handling of 5.
                selHaveCarModel.NowHandling = Mathf.Lerp(selConstCarModel.MinHandling, selConstCarModel.MaxHandling, 1f * selHaveCarModel.NowHandlingLevel / selConstCarModel.MaxHandlingLevel);

                Singleton<DataManager>.Instance.userModel.SaveData();
                Singleton<DataManager>.Instance.haveCarModel.SaveData();

                UpdateBindValue(selConstCarModel);
                Singleton<ViewManager>.Instance.ShowTipMessage("Upgrade sensitivity is successful, current level:" + selHaveCarModel.NowHandlingLevel);
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Insufficient gold coins, upgrade sensitivity failed!");
        }

        /// <summary>
        /// Speed counterpart of UpgradeBrake, using the speed level, price and range.
        /// </summary>
        public void UpgradeSpeed()
        {
            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            HaveCarModel selHaveCarModel = selConstCarModel.GetSelHaveCarModel();

            if (selHaveCarModel.NowSpeedLevel >= selConstCarModel.MaxSpeedLevel)
            {
                Singleton<ViewManager>.Instance.ShowTipMessage("Speed is already the highest level！");
                return;
            }

            if (Singleton<DataManager>.Instance.userModel.Data.Money - selConstCarModel.UpgradeSpeedPrice >= 0)
            {
                Singleton<DataManager>.Instance.userModel.Data.Money -= selConstCarModel.UpgradeSpeedPrice;
                selHaveCarModel.NowSpeedLevel++;
                // At the final level t is 1, so NowSpeed equals MaxSpeed and the speed bar meets
                // MaxSpeedScale.
                selHaveCarModel.NowSpeed = Mathf.Lerp(selConstCarModel.MinSpeed, selConstCarModel.MaxSpeed, 1f * selHaveCarModel.NowSpeedLevel / selConstCarModel.MaxSpeedLevel);

                Singleton<DataManager>.Instance.userModel.SaveData();
                Singleton<DataManager>.Instance.haveCarModel.SaveData();

                UpdateBindValue(selConstCarModel);
                Singleton<ViewManager>.Instance.ShowTipMessage("The upgrade speed is successful, the current level:" + selHaveCarModel.NowSpeedLevel);
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Insufficient gold coins, upgrade speed failed!");
        }

        /// <summary>
        /// Buys turbo on the first call, then toggles it on and off on later calls without
        /// charging. The selected car must be owned.
        /// </summary>
        public void EnableTurbo()
        {
            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            HaveCarModel selHaveCarModel = selConstCarModel.GetSelHaveCarModel();

            // Once bought, each call only flips UseTurbo, so the coin balance is unaffected.
            if (selHaveCarModel.BuyedTurbo)
            {
                if (selHaveCarModel.UseTurbo)
                {
                    selHaveCarModel.UseTurbo = false;
                    Singleton<ViewManager>.Instance.ShowTipMessage("Turn off Turbo successfully!");
                }
                else
                {
                    selHaveCarModel.UseTurbo = true;
                    Singleton<ViewManager>.Instance.ShowTipMessage("Enable Turbo successfully!");
                }

                // Only the owned-car data changes when toggling, so the user data is not saved
                // here.
                Singleton<DataManager>.Instance.haveCarModel.SaveData();
                UpdateBindValue(selConstCarModel);
                return;
            }

            // On the first purchase the feature is marked bought and switched on in the same step.
            if (Singleton<DataManager>.Instance.userModel.Data.Money - selConstCarModel.EnableTurboPrice >= 0)
            {
                Singleton<DataManager>.Instance.userModel.Data.Money -= selConstCarModel.EnableTurboPrice;

                selHaveCarModel.BuyedTurbo = true;
                selHaveCarModel.UseTurbo = true;

                Singleton<DataManager>.Instance.userModel.SaveData();
                Singleton<DataManager>.Instance.haveCarModel.SaveData();

                UpdateBindValue(selConstCarModel);
                Singleton<ViewManager>.Instance.ShowTipMessage("Enable Turbo successfully!");
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Insufficient gold coins, failure to enable Turbo!");
        }

        /// <summary>
        /// Siren counterpart of EnableTurbo: buy once, then free toggling, with the same save
        /// pattern.
        /// </summary>
        public void EnableSiren()
        {
            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            HaveCarModel selHaveCarModel = selConstCarModel.GetSelHaveCarModel();

            if (selHaveCarModel.BuyedSiren)
            {
                if (selHaveCarModel.UseSiren)
                {
                    selHaveCarModel.UseSiren = false;
                    Singleton<ViewManager>.Instance.ShowTipMessage("Close Siren success!");
                }
                else
                {
                    selHaveCarModel.UseSiren = true;
                    Singleton<ViewManager>.Instance.ShowTipMessage("Enable Siren to succeed!");
                }

                // Saves the toggled flag, then refreshes UseSiren in the bindings through
                // UpdateBindValue.
                Singleton<DataManager>.Instance.haveCarModel.SaveData();
                UpdateBindValue(selConstCarModel);
                return;
            }

            if (Singleton<DataManager>.Instance.userModel.Data.Money - selConstCarModel.EnableSirenPrice >= 0)
            {
                Singleton<DataManager>.Instance.userModel.Data.Money -= selConstCarModel.EnableSirenPrice;

                selHaveCarModel.BuyedSiren = true;
                selHaveCarModel.UseSiren = true;

                Singleton<DataManager>.Instance.userModel.SaveData();
                Singleton<DataManager>.Instance.haveCarModel.SaveData();

                UpdateBindValue(selConstCarModel);
                Singleton<ViewManager>.Instance.ShowTipMessage("Enable Siren to succeed!");
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Insufficient gold coins, enabling Siren failed!");
        }

        /// <summary>
        /// Nos counterpart of EnableTurbo: buy once, then free toggling, with the same save
        /// pattern.
        /// </summary>
        public void EnableNos()
        {
            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            HaveCarModel selHaveCarModel = selConstCarModel.GetSelHaveCarModel();

            if (selHaveCarModel.BuyedNos)
            {
                if (selHaveCarModel.UseNos)
                {
                    selHaveCarModel.UseNos = false;
                    Singleton<ViewManager>.Instance.ShowTipMessage("Close Nos success!");
                }
                else
                {
                    selHaveCarModel.UseNos = true;
                    Singleton<ViewManager>.Instance.ShowTipMessage("Enable Nos success!");
                }

                Singleton<DataManager>.Instance.haveCarModel.SaveData();
                UpdateBindValue(selConstCarModel);
                return;
            }

            // The first purchase charges EnableNosPrice, sets BuyedNos and UseNos, and saves both
            // the coins and the owned-car record.
            if (Singleton<DataManager>.Instance.userModel.Data.Money - selConstCarModel.EnableNosPrice >= 0)
            {
                Singleton<DataManager>.Instance.userModel.Data.Money -= selConstCarModel.EnableNosPrice;

                selHaveCarModel.BuyedNos = true;
                selHaveCarModel.UseNos = true;

                Singleton<DataManager>.Instance.userModel.SaveData();
                Singleton<DataManager>.Instance.haveCarModel.SaveData();

                UpdateBindValue(selConstCarModel);
                Singleton<ViewManager>.Instance.ShowTipMessage("Enable Nos success!");
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Insufficient gold coins, failure to enable Nos!");
        }
        #endregion

        #region 自定义彩车
        /// <summary>
        /// Toggles the upgrade panel and closes the other three, keeping the panels mutually
        /// exclusive.
        /// </summary>
        public void NegateUpgradeWidget()
        {
            ColorWidgetState.Value = false;
            WheelWidgetState.Value = false;
            AppliqueWidgetState.Value = false;
            // Read-then-negate: a second call on an open panel closes it.
            UpgradeWidgetState.Value = !UpgradeWidgetState.Value;
        }

        /// <summary>
        /// Toggles the colour panel, closes the others and rebuilds the colour list only when the
        /// panel ends up open.
        /// </summary>
        public void NegateColorWidget()
        {
            UpgradeWidgetState.Value = false;
            WheelWidgetState.Value = false;
            AppliqueWidgetState.Value = false;
            ColorWidgetState.Value = !ColorWidgetState.Value;
            // Rebuilding on open gives the list the current car's ownership and selection, which
            // may have changed since it was last built.
            if (ColorWidgetState.Value)
                UpdateColorItem();
        }

        /// <summary>
        /// Wheel counterpart of NegateColorWidget.
        /// </summary>
        public void NegateWheelsWidget()
        {
            UpgradeWidgetState.Value = false;
            ColorWidgetState.Value = false;
            AppliqueWidgetState.Value = false;
            WheelWidgetState.Value = !WheelWidgetState.Value;
            if (WheelWidgetState.Value)
                UpdateWheelItem();
        }

        /// <summary>
        /// Applique counterpart of NegateColorWidget.
        /// </summary>
        public void NegateAppliquesWidget()
        {
            UpgradeWidgetState.Value = false;
            ColorWidgetState.Value = false;
            WheelWidgetState.Value = false;
            AppliqueWidgetState.Value = !AppliqueWidgetState.Value;
            if (AppliqueWidgetState.Value)
                UpdateAppliqueItem();
        }

        /// <summary>
        /// Builds one ColorItem for every colour definition, in the order of the constant table,
        /// marking each as locked, owned or selected for the current car.
        /// </summary>
        private void UpdateColorItem()
        {
            // Guarded by the panel flag, so a call while the panel is closed leaves both lists
            // untouched.
            if (ColorWidgetState.Value)
            {
                HaveCarModel selectHaveCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
                TmpColorItem = new List<ColorItem>();
                for (int i = 0; i < Singleton<DataManager>.Instance.constColorModel.DataList.Count; i++)
                {
                    ColorItem colorItem = new ColorItem();
                    colorItem.ConstColorModel = Singleton<DataManager>.Instance.constColorModel.DataList[i];
                    // Ownership is looked up by colour id and car id together. SingleOrDefault
                    // returns null when there is no match and throws if two records match, so each
                    // colour is owned at most once per car.
                    HaveColorModel tmpHaveColorModel = Singleton<DataManager>.Instance.haveColorModel.DataList.SingleOrDefault(m => m.ConstColorModelId == colorItem.ConstColorModel.Id &&
                                                                                                                                  m.HaveCarModelId == selectHaveCarModel.Id);
                    if (tmpHaveColorModel != null)
                    {
                        colorItem.LockState = false;
                        // Only the owned record whose id equals the car's selected colour record
                        // id is marked selected.
                        if (tmpHaveColorModel.Id == selectHaveCarModel.SelectHaveColorModelId)
                            colorItem.SelectState = true;
                        else
                            colorItem.SelectState = false;
                    }
                    else
                    {
                        // An unowned colour is always locked and never selected.
                        colorItem.LockState = true;
                        colorItem.SelectState = false;
                    }
                    TmpColorItem.Add(colorItem);
                }
                // The whole list is replaced in one assignment; TmpColorItem keeps a reference for
                // later use by BuyColor.
                ColorItemList.Value = TmpColorItem;
            }
        }

        /// <summary>
        /// Applique counterpart of UpdateColorItem: same per-definition loop, ownership lookup and
        /// selection test against SelectHaveAppliqueModelId.
        /// </summary>
        private void UpdateAppliqueItem()
        {
            if (AppliqueWidgetState.Value)
            {
                HaveCarModel selectHaveCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
                TmpAppliqueItem = new List<AppliqueItem>();
                for (int i = 0; i < Singleton<DataManager>.Instance.constAppliqueModel.DataList.Count; i++)
                {
                    AppliqueItem appliqueItem = new AppliqueItem();
                    appliqueItem.ConstAppliqueModel = Singleton<DataManager>.Instance.constAppliqueModel.DataList[i];
                    HaveAppliqueModel tmpHaveAppliqueModel = Singleton<DataManager>.Instance.haveAppliqueModel.DataList.SingleOrDefault(m => m.ConstAppliqueModelId == appliqueItem.ConstAppliqueModel.Id &&
                                                                                                                                  m.HaveCarModelId == selectHaveCarModel.Id);
                    if (tmpHaveAppliqueModel != null)
                    {
                        appliqueItem.LockState = false;
                        if (tmpHaveAppliqueModel.Id == selectHaveCarModel.SelectHaveAppliqueModelId)
                            appliqueItem.SelectState = true;
                        else
                            appliqueItem.SelectState = false;
                    }
                    else
                    {
                        appliqueItem.LockState = true;
                        appliqueItem.SelectState = false;
                    }
                    TmpAppliqueItem.Add(appliqueItem);
                }
                AppliqueItemList.Value = TmpAppliqueItem;
            }
        }

        /// <summary>
        /// Wheel counterpart of UpdateColorItem, using the wheel tables and SelectHaveWheelModelId.
        /// </summary>
        private void UpdateWheelItem()
        {
            if (WheelWidgetState.Value)
            {
                HaveCarModel selectHaveCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
                TmpWheelItem = new List<WheelItem>();
                for (int i = 0; i < Singleton<DataManager>.Instance.constWheelModel.DataList.Count; i++)
                {
                    WheelItem wheelItem = new WheelItem();
                    wheelItem.ConstWheelModel = Singleton<DataManager>.Instance.constWheelModel.DataList[i];
                    HaveWheelModel tmpHaveWheelModel = Singleton<DataManager>.Instance.haveWheelModel.DataList.SingleOrDefault(m => m.ConstWheelModelId == wheelItem.ConstWheelModel.Id &&
                                                                                                                                  m.HaveCarModelId == selectHaveCarModel.Id);
                    if (tmpHaveWheelModel != null)
                    {
                        wheelItem.LockState = false;
                        if (tmpHaveWheelModel.Id == selectHaveCarModel.SelectHaveWheelModelId)
                            wheelItem.SelectState = true;
                        else
                            wheelItem.SelectState = false;
                    }
                    else
                    {
                        wheelItem.LockState = true;
                        wheelItem.SelectState = false;
                    }
                    TmpWheelItem.Add(wheelItem);
                }
                WheelItemList.Value = TmpWheelItem;
            }
        }

        /// <summary>
        /// Applies an owned colour to the selected car: updates the bound body colour, stores the
        /// choice on the owned-car record and marks the list item selected.
        /// </summary>
        public void EnableColor(int constColorModelId)
        {
            HaveCarModel selectHaveCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
            // The argument is a constant colour id; it is turned into this car's owned record by
            // matching both ids.
            HaveColorModel tmpHaveColorModel = Singleton<DataManager>.Instance.haveColorModel.DataList.SingleOrDefault(m => m.ConstColorModelId ==
                 constColorModelId && m.HaveCarModelId == selectHaveCarModel.Id);

            if (tmpHaveColorModel != null)
            {
                // Unlike UpdateBindValue, the constant definition is dereferenced without a null
                // check, so an owned record must point to an existing colour.
                BodyColor.Value = tmpHaveColorModel.GetConstColorModel().HexColor;
                selectHaveCarModel.SelectHaveColorModelId = tmpHaveColorModel.Id;
                Singleton<DataManager>.Instance.haveCarModel.SaveData();

                // Searches the bound list; if it has not been built yet the item is not found and
                // only the list refresh is skipped.
                ColorItem tmpColorItem = ColorItemList.SingleOrDefault(m => m.ConstColorModel.Id == tmpHaveColorModel.ConstColorModelId);
                if (tmpColorItem != null)
                {
                    tmpColorItem.SelectState = true;
                    ColorItemList.Update(tmpColorItem);
                }
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Did not buy the current color");
        }

        /// <summary>
        /// Buys a colour for the selected car, charges for it, selects it and then applies it
        /// through EnableColor.
        /// </summary>
        public void BuyColor(int constColorModelId)
        {
            HaveCarModel selectHaveCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
            HaveColorModel tmpHaveColorModel = Singleton<DataManager>.Instance.haveColorModel.DataList.SingleOrDefault(m => m.ConstColorModelId ==
                 constColorModelId && m.HaveCarModelId == selectHaveCarModel.Id);
            // The constant definition supplies the price; an unknown id or an already owned colour
            // both lead to the "Can't buy" tip.
            ConstColorModel tmpConstColorModel = Singleton<DataManager>.Instance.constColorModel.DataList.SingleOrDefault(m => m.Id == constColorModelId);
            if (tmpConstColorModel != null && tmpHaveColorModel == null)
            {
                if (Singleton<DataManager>.Instance.userModel.Data.Money - tmpConstColorModel.Price >= 0)
                {
                    Singleton<DataManager>.Instance.userModel.Data.Money -= tmpConstColorModel.Price;
                    // Coins are saved before the new owned record is inserted and saved.
                    Singleton<DataManager>.Instance.userModel.SaveData();

                    // The new record is built from the colour definition and the owned car; its Id
                    // is read right after insertion to become the car's selection.
                    tmpHaveColorModel = new HaveColorModel(tmpConstColorModel, selectHaveCarModel);
                    Singleton<DataManager>.Instance.haveColorModel.Insert(tmpHaveColorModel);
                    Singleton<DataManager>.Instance.haveColorModel.SaveData();

                    selectHaveCarModel.SelectHaveColorModelId = tmpHaveColorModel.Id;
                    Singleton<DataManager>.Instance.haveCarModel.SaveData();
                    Singleton<ViewManager>.Instance.ShowTipMessage("Color purchase success");

                    // Searches TmpColorItem, which exists only after the colour panel has been
                    // opened, so this purchase depends on UpdateColorItem having run.
                    ColorItem tmpColorItem = TmpColorItem.SingleOrDefault(m => m.ConstColorModel.Id == tmpConstColorModel.Id);
                    tmpColorItem.LockState = false;
                    tmpColorItem.SelectState = true;
                    ColorItemList.Update(tmpColorItem);

                    // Re-runs the enable path, which sets the bound colour and saves the selection
                    // again.
                    EnableColor(constColorModelId);
                }
                else
                    Singleton<ViewManager>.Instance.ShowTipMessage("Insufficient gold coins, color purchase failed!");
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Can't buy color");
        }

        /// <summary>
        /// Wheel counterpart of EnableColor: sets BodyWheel from the owned wheel's prefab path,
        /// stores the selection and marks the list item selected.
        /// </summary>
        public void EnableWheel(int constWheelModelId)
        {
            HaveCarModel selectHaveCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
            HaveWheelModel tmpHaveWheelModel = Singleton<DataManager>.Instance.haveWheelModel.DataList.SingleOrDefault(m => m.ConstWheelModelId ==
                 constWheelModelId && m.HaveCarModelId == selectHaveCarModel.Id);

            if (tmpHaveWheelModel != null)
            {
                BodyWheel.Value = tmpHaveWheelModel.GetConstWheelModel().ModelPrefabFullPath;
                selectHaveCarModel.SelectHaveWheelModelId = tmpHaveWheelModel.Id;
                Singleton<DataManager>.Instance.haveCarModel.SaveData();

                WheelItem tmpWheelItem = WheelItemList.SingleOrDefault(m => m.ConstWheelModel.Id == tmpHaveWheelModel.ConstWheelModelId);
                if (tmpWheelItem != null)
                {
                    tmpWheelItem.SelectState = true;
                    WheelItemList.Update(tmpWheelItem);
                }
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Did not buy the current wheel！");
        }

        /// <summary>
        /// Applique counterpart of EnableColor: sets BodyApplique from the texture path, stores the
        /// selection and marks the list item selected.
        /// </summary>
        public void EnableApplique(int constAppliqueModelId)
        {
            HaveCarModel selectHaveCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
            HaveAppliqueModel tmpHaveAppliqueModel = Singleton<DataManager>.Instance.haveAppliqueModel.DataList.SingleOrDefault(m => m.ConstAppliqueModelId ==
                 constAppliqueModelId && m.HaveCarModelId == selectHaveCarModel.Id);

            if (tmpHaveAppliqueModel != null)
            {
                BodyApplique.Value = tmpHaveAppliqueModel.GetConstAppliqueModel().TextureFullPath;
                selectHaveCarModel.SelectHaveAppliqueModelId = tmpHaveAppliqueModel.Id;
                Singleton<DataManager>.Instance.haveCarModel.SaveData();

                AppliqueItem tmpAppliqueItem = AppliqueItemList.SingleOrDefault(m => m.ConstAppliqueModel.Id == tmpHaveAppliqueModel.ConstAppliqueModelId);
                if (tmpAppliqueItem != null)
                {
                    tmpAppliqueItem.SelectState = true;
                    AppliqueItemList.Update(tmpAppliqueItem);
                }
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Did not buy the current Applique！");
        }

        /// <summary>
        /// Applique counterpart of BuyColor; depends on TmpAppliqueItem from an earlier opening of
        /// the applique panel.
        /// </summary>
        public void BuyApplique(int constAppliqueModelId)
        {
            HaveCarModel selectHaveCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
            HaveAppliqueModel tmpHaveAppliqueModel = Singleton<DataManager>.Instance.haveAppliqueModel.DataList.SingleOrDefault(m => m.ConstAppliqueModelId ==
                 constAppliqueModelId && m.HaveCarModelId == selectHaveCarModel.Id);
            ConstAppliqueModel tmpConstAppliqueModel = Singleton<DataManager>.Instance.constAppliqueModel.DataList.SingleOrDefault(m => m.Id == constAppliqueModelId);
            if (tmpConstAppliqueModel != null && tmpHaveAppliqueModel == null)
            {
                if (Singleton<DataManager>.Instance.userModel.Data.Money - tmpConstAppliqueModel.Price >= 0)
                {
                    Singleton<DataManager>.Instance.userModel.Data.Money -= tmpConstAppliqueModel.Price;
                    Singleton<DataManager>.Instance.userModel.SaveData();

                    tmpHaveAppliqueModel = new HaveAppliqueModel(tmpConstAppliqueModel, selectHaveCarModel);
                    Singleton<DataManager>.Instance.haveAppliqueModel.Insert(tmpHaveAppliqueModel);
                    Singleton<DataManager>.Instance.haveAppliqueModel.SaveData();

                    selectHaveCarModel.SelectHaveAppliqueModelId = tmpHaveAppliqueModel.Id;
                    Singleton<DataManager>.Instance.haveCarModel.SaveData();
                    Singleton<ViewManager>.Instance.ShowTipMessage("Successful purchase of the Applique");

                    AppliqueItem tmpAppliqueItem = TmpAppliqueItem.SingleOrDefault(m => m.ConstAppliqueModel.Id == tmpConstAppliqueModel.Id);
                    // Only the lock flag is cleared here; the selected flag is set by
                    // EnableApplique below.
                    tmpAppliqueItem.LockState = false;
                    AppliqueItemList.Update(tmpAppliqueItem);

                    EnableApplique(constAppliqueModelId);
                }
                else
                    Singleton<ViewManager>.Instance.ShowTipMessage("Insufficient gold coins, Applique purchase failed！");
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Can't buy Appliques！");
        }

        /// <summary>
        /// Wheel counterpart of BuyColor; depends on TmpWheelItem from an earlier opening of the
        /// wheel panel.
        /// </summary>
        public void BuyWheel(int constWheelModelId)
        {
            HaveCarModel selectHaveCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
            HaveWheelModel tmpHaveWheelModel = Singleton<DataManager>.Instance.haveWheelModel.DataList.SingleOrDefault(m => m.ConstWheelModelId ==
                 constWheelModelId && m.HaveCarModelId == selectHaveCarModel.Id);
            ConstWheelModel tmpConstWheelModel = Singleton<DataManager>.Instance.constWheelModel.DataList.SingleOrDefault(m => m.Id == constWheelModelId);
            if (tmpConstWheelModel != null && tmpHaveWheelModel == null)
            {
                if (Singleton<DataManager>.Instance.userModel.Data.Money - tmpConstWheelModel.Price >= 0)
                {
                    Singleton<DataManager>.Instance.userModel.Data.Money -= tmpConstWheelModel.Price;
                    Singleton<DataManager>.Instance.userModel.SaveData();

                    tmpHaveWheelModel = new HaveWheelModel(tmpConstWheelModel, selectHaveCarModel);
                    Singleton<DataManager>.Instance.haveWheelModel.Insert(tmpHaveWheelModel);
                    Singleton<DataManager>.Instance.haveWheelModel.SaveData();

                    selectHaveCarModel.SelectHaveWheelModelId = tmpHaveWheelModel.Id;
                    Singleton<DataManager>.Instance.haveCarModel.SaveData();
                    Singleton<ViewManager>.Instance.ShowTipMessage("Successful purchase of the wheel");

                    // The item is unlocked here, and EnableWheel below marks it selected.
                    WheelItem tmpWheelItem = TmpWheelItem.SingleOrDefault(m => m.ConstWheelModel.Id == tmpConstWheelModel.Id);
                    tmpWheelItem.LockState = false;
                    WheelItemList.Update(tmpWheelItem);

                    EnableWheel(constWheelModelId);
                }
                else
                    Singleton<ViewManager>.Instance.ShowTipMessage("Insufficient gold coins, wheel purchase failed！");
            }
            else
                Singleton<ViewManager>.Instance.ShowTipMessage("Can't buy wheels！");
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// Prepares a freshly spawned display car: puts it in see mode and applies the selected
        /// car's saved colour and wheel before activating it.
        /// </summary>
        public void InitSpawnerCar(GameObject currCar)
        {
            // The spawned object must carry a PlayOrSeeHand component, since the result is used
            // without a null check.
            PlayOrSeeHand tmpPlayOrSeeHand = currCar.GetComponent<PlayOrSeeHand>();
            tmpPlayOrSeeHand.SetSeeMode();

            ConstCarModel selConstCarModel = Singleton<DataManager>.Instance.userModel.Data.GetSelConstCarModel();
            HaveCarModel selHaveCarModel = selConstCarModel.GetSelHaveCarModel();
            // A locked car has no owned record, so it is shown with its prefab's default look.
            if (selHaveCarModel != null)
            {
                HaveColorModel tmpHaveColorModel = selHaveCarModel.GetSelectHaveColorModel();
                if (tmpHaveColorModel != null)
                {
                    ConstColorModel tmpConstColorModel = tmpHaveColorModel.GetConstColorModel();
                    if (tmpConstColorModel != null)
                    {
                        // The colour and wheel components are optional: each change is applied
                        // only if the component is present.
                        BodyColorHand tmpBodyColorHand = currCar.GetComponent<BodyColorHand>();
                        if (tmpBodyColorHand != null)
                            tmpBodyColorHand.ChangeColor(tmpConstColorModel.HexColor);
                    }
                }

                HaveWheelModel tmpHaveWheelModel = selHaveCarModel.GetSelectHaveWheelModel();
                if (tmpHaveWheelModel != null)
                {
                    ConstWheelModel tmpConstWheelModel = tmpHaveWheelModel.GetConstWheelModel();
                    if (tmpConstWheelModel != null)
                    {
                        BodyWheelHand tmpBodyWheelHand = currCar.GetComponent<BodyWheelHand>();
                        if (tmpBodyWheelHand != null)
                            tmpBodyWheelHand.ChangeWheel(tmpConstWheelModel.ModelPrefabFullPath);
                    }
                }
            }

            // Activation comes last, after the see mode and the saved appearance have been set.
            currCar.SetActive(true);
        }

        #endregion
    }
}
