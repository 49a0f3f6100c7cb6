/*
 * Drives the menu's view models directly on a fresh game and checks the data they change: money,
 * owned cars and their colours, upgrades, extras, modes and scenes, sign-in rewards, the lucky
 * spin and options. Each test starts from GameFixture.Fresh, which gives a new data folder and
 * forgets every singleton, then loads the menu and opens the view it needs so it can call that
 * view's BindingContext. Tests that check saving call GameFixture.ResetStatics partway through, so
 * DataManager is built again and reads back what the earlier steps wrote to the same folder.
 */
using System;
using System.Linq;
using Assets.Project.Script.MVVM.View;
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's data through the menu's view models: shop, modes, sign-in, spin, options, saving.</summary>
    public class DataTests
    {
        /// <summary>
        /// Evaluated on each use, so after ResetStatics it returns the new DataManager; a cached
        /// field would keep the instance from before the restart.
        /// </summary>
        static DataManager Data => DataManager.Instance;

        static void Menu(int money)
        {
            GameFixture.Fresh();
            GameFixture.StartMenu();
            // Money is written only after StartMenu, into the user model the menu has already
            // loaded.
            Data.userModel.Data.Money = money;
        }

        static SelectCarViewModel Garage(int money)
        {
            Menu(money);
            ViewManager.Instance.OpenView<SelectCarView, SelectCarViewModel>();
            // Half a second of frames lets the opened view build and bind before its
            // BindingContext is read.
            EngineLoop.Run(0.5f);
            return ViewManager.Instance.GetView<SelectCarView>().BindingContext;
        }

        [Fact]
        public void FirstRunGivesTheFirstCarAndPurchasesSurviveARestart()
        {
            // With a new data folder this is a first run, so the first car in the constant list is
            // expected to be owned and selected, in a free colour.
            var vm = Garage(5000);
            var installed = Data.gameModel.Data.FirstInstallTime;
            var car = Data.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
            Assert.Equal(Data.constCarModel.DataList[0].Id, car.ConstCarModelId);
            Assert.True(car.GetSelectHaveColorModel().GetConstColorModel().Free);
            // The colour list is opened before BuyColor, as it would be on screen; colour 2 is
            // expected to cost 300, since 5000 becomes 4700.
            vm.NegateColorWidget();
            vm.BuyColor(2);

            // ResetStatics leaves GAME_DATA_PATH unchanged, so the reloaded data comes from the
            // same folder as a second launch would.
            GameFixture.ResetStatics();
            car = Data.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel();
            Assert.Equal("White", car.GetSelectHaveColorModel().GetConstColorModel().Name);
            Assert.Equal(4700, Data.userModel.Data.Money);
            // The install time must be read back unchanged rather than set again, and the restart
            // must not add a second owned car.
            Assert.Equal(installed, Data.gameModel.Data.FirstInstallTime);
            Assert.Single(Data.haveCarModel.DataList);
        }

        [Fact]
        public void LockedCarIsBoughtOnlyWithEnoughMoney()
        {
            // With 1000 the next car stays locked after BuySelCar.
            var vm = Garage(1000);
            vm.SwitchNextCar();
            Assert.True(vm.LockState.Value);
            vm.BuySelCar();
            Assert.True(vm.LockState.Value);
            // Money equal to vm.Price.Value is enough: the purchase goes through and leaves
            // exactly 0.
            Data.userModel.Data.Money = vm.Price.Value;
            vm.BuySelCar();
            Assert.False(vm.LockState.Value);
            Assert.Equal(0, Data.userModel.Data.Money);
            Assert.Equal(2, Data.haveCarModel.DataList.Count);
        }

        [Fact]
        public void UpgradeRaisesTheStatUntilMaxLevelAndNeedsMoney()
        {
            var vm = Garage(100000);
            var car = Data.userModel.Data.GetSelConstCarModel();
            // The loop runs MaxSpeedLevel + 1 times, and the last call is at max level and must
            // not charge; with a max level of 5 at 1000 a step, for example, 100000 would end at
            // 95000.
            for (int i = 0; i <= car.MaxSpeedLevel; i++) vm.UpgradeSpeed();
            Assert.Equal("Max", vm.NowSpeedLevel.Value);
            Assert.False(vm.ShowUpgradeSpeedPrice.Value);
            Assert.Equal(car.MaxSpeed, car.GetSelHaveCarModel().NowSpeed);
            Assert.Equal(100000 - car.MaxSpeedLevel * car.UpgradeSpeedPrice, Data.userModel.Data.Money);

            // With no money the brake upgrade is refused, and the label keeps showing level 0 over
            // MaxBrakeLevel.
            Data.userModel.Data.Money = 0;
            vm.UpgradeBrake();
            Assert.Equal("0/" + car.MaxBrakeLevel, vm.NowBrakeLevel.Value);
        }

        [Fact]
        public void ExtraIsBoughtOnceThenTogglesForFree()
        {
            var vm = Garage(5000);
            // The price is read before buying; the first EnableSiren pays it and turns the siren
            // on, the second only turns it off, so money falls by the price once.
            int price = vm.EnableSirenPrice.Value;
            vm.EnableSiren();
            Assert.True(vm.UseSiren.Value);
            Assert.False(vm.ShowEnableSirenPrice.Value);
            vm.EnableSiren();
            Assert.False(vm.UseSiren.Value);
            Assert.Equal(5000 - price, Data.userModel.Data.Money);
        }

        [Fact]
        public void ColourWheelAndDecalAreBoughtOnceAndApplied()
        {
            // Each widget is opened before its buy call; colour 3, wheel 2 and decal 2 are
            // expected to cost 500, 600 and 700, leaving 8200.
            var vm = Garage(10000);
            vm.NegateColorWidget();
            vm.BuyColor(3);
            vm.NegateWheelsWidget();
            vm.BuyWheel(2);
            vm.NegateAppliquesWidget();
            vm.BuyApplique(2);
            Assert.Equal("#1E50C8", vm.BodyColor.Value);
            Assert.Equal("Wheels/Classic", vm.BodyWheel.Value);
            Assert.Equal("Textures/Appliques/Flame", vm.BodyApplique.Value);
            Assert.Equal(10000 - 500 - 600 - 700, Data.userModel.Data.Money);

            // Buying colour 3 again must not charge, and EnableColor(1) switches back to colour 1
            // for free, as money stays at 8200.
            vm.BuyColor(3);
            vm.EnableColor(1);
            Assert.Equal("#C81E1E", vm.BodyColor.Value);
            Assert.Equal(8200, Data.userModel.Data.Money);
        }

        [Fact]
        public void ModeComesWithItsFreeScenesAndASceneIsBoughtForIt()
        {
            Menu(5000);
            ViewManager.Instance.OpenView<SelectModeView, SelectModeViewModel>();
            EngineLoop.Run(0.5f);
            var modes = ViewManager.Instance.GetView<SelectModeView>().BindingContext;
            // With 5000, BuyMode(1004) must not make mode 1004 owned; BuyMode(1001) selects that
            // mode.
            modes.BuyMode(1004);
            Assert.Null(Data.constModeModel.DataList.Single(m => m.Id == 1004).GetSelHaveModeModel());
            modes.BuyMode(1001);
            EngineLoop.Run(0.5f);
            Assert.Equal(1001, Data.userModel.Data.SelConstModeId);

            // Choosing the mode opens the scene view; its free scene is unlocked, and mode 1001
            // and scene 2 together take 3000, from 5000 to 2000.
            var scenes = ViewManager.Instance.GetView<SelectSceneView>().BindingContext;
            Assert.False(scenes.SceneItemList.Single(s => s.ConstSceneModel.Free).LockState);
            scenes.BuyScene(2);
            Assert.Equal(2, Data.selHaveSceneModel.ConstSceneModelId);
            Assert.Equal(2000, Data.userModel.Data.Money);
        }

        [Fact]
        public void SignInDaysOpenWithDaysSinceInstallAndPayOnce()
        {
            Menu(5000);
            // An install time 1.5 days ago is expected to open days 1 and 2 but not 3, so day n
            // opens once n - 1 whole days have passed.
            Data.gameModel.Data.FirstInstallTime = DateTime.Now.AddDays(-1.5);
            ViewManager.Instance.OpenView<SignInView, SignInViewModel>();
            EngineLoop.Run(0.5f);
            var vm = ViewManager.Instance.GetView<SignInView>().BindingContext;
            Assert.Equal(new[] { true, true, false }, vm.SignInItemList.Take(3).Select(i => i.CanClick));
            // Claiming day 2 pays 800 (5000 to 5800), makes that day unclickable and records one
            // claimed day.
            vm.ClickConstSignIn(2);
            Assert.Equal(5800, Data.userModel.Data.Money);
            Assert.False(vm.SignInItemList.Single(i => i.ConstSignInModel.Id == 2).CanClick);
            Assert.Single(Data.haveSignInModel.DataList);
        }

        [Fact]
        public void LuckySpinWedgesFillTheWheel_TheStoppedWheelPays_AndAnOwnedCarPaysHalfItsPrice()
        {
            Menu(5000);
            ViewManager.Instance.OpenView<LuckySpinView, LuckySpinViewModel>();
            EngineLoop.Run(0.5f);
            var vm = ViewManager.Instance.GetView<LuckySpinView>().BindingContext;
            var wedges = vm.LuckySpinItemList.ToList();
            // The wedges must tile the wheel: the first starts at 0, the last ends at 360 and each
            // starts where the one before it ends.
            Assert.Equal(0f, wedges[0].MinAngle);
            Assert.Equal(360f, wedges.Last().MaxAngle);
            for (int i = 1; i < wedges.Count; i++) Assert.Equal(wedges[i - 1].MaxAngle, wedges[i].MinAngle);

            // Nine seconds of frames let the wheel spin and stop; the prize is random, so the
            // money is checked only when the wedge pays money.
            GameFixture.Click("btn_LuckySpins");
            EngineLoop.Run(9f);
            var prize = vm.TargetGoods.ConstLuckySpinModel;   // a random wedge
            if (prize.LuckyGoodsType == GoodsTypeEnum.Money) Assert.Equal(5000 + prize.GoodsCount, Data.userModel.Data.Money);

            // The car wedge is set by hand so the car path runs every time; the first completion
            // gives the car, and the second, with the car owned, pays half its price instead, so a
            // 3000 car would pay 1500.
            vm.TargetGoods = wedges.Single(w => w.ConstLuckySpinModel.LuckyGoodsType == GoodsTypeEnum.Car);
            var car = Data.constCarModel.DataList.Single(c => c.Id == vm.TargetGoods.ConstLuckySpinModel.GoodsId);
            vm.CompleteTheLottery();
            Assert.NotNull(car.GetSelHaveCarModel());
            int money = Data.userModel.Data.Money;
            vm.CompleteTheLottery();
            Assert.Equal(money + car.Price / 2, Data.userModel.Data.Money);
        }

        [Fact]
        public void OptionsAreSavedAndReadBackAfterARestart()
        {
            Menu(5000);
            ViewManager.Instance.OpenView<OptionView, OptionViewModel>();
            EngineLoop.Run(0.5f);
            var vm = ViewManager.Instance.GetView<OptionView>().BindingContext;
            // Three options are set, then ResetStatics restarts the game; the reloaded options
            // model must hold all three, compared as one tuple.
            vm.SetQualityLevel(GraphicsLevelEnum.High);
            vm.SetControllerType(ControllerTypeEnum.Gyro);
            vm.SetBloom(false);

            GameFixture.ResetStatics();
            var o = Data.optionsModel.Data;
            Assert.Equal((GraphicsLevelEnum.High, ControllerTypeEnum.Gyro, false), (o.GraphicsLevelEnum, o.ControllerTypeEnum, o.Bloom));
        }
    }
}
