/*
 * Plays the single-player game from the menu through a race on the engine's frame loop and checks
 * what the scenes, views and car prefabs do. Race takes the usual path: a fresh game on the car
 * screen, Next, a mode and a scene chosen by position, then eight seconds for loading and the
 * countdown. Player finds the car being driven by its enabled HR_PlayerHandler, since the menu's
 * preview car carries a disabled one. Tests then act through named UI objects, pads held with
 * PointerInput.Down, or direct calls such as Crash, and inspect the car, camera, views and saved
 * data.
 */
using System.Linq;
using Assets.Project.Script.MVVM.View;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start: GlobalStart, the scenes and the car prefabs, through the single-player game on the frame loop.</summary>
    public class StartTests
    {
        static HR_PlayerHandler Player()
        {
            // Single throws when no enabled handler or more than one exists, so a leftover car
            // from an earlier race would fail here.
            return Object.FindObjectsOfType<HR_PlayerHandler>().Single(p => p.enabled);
        }

        /// <summary>From a fresh menu: Play, Next, the mode and the scene (each bought when free or affordable), then the countdown.</summary>
        static void Race(int mode = 1, int scene = 1)
        {
            // Mode and scene are counted from 1 among the active buttons of that name; eight
            // seconds of frames cover the scene load and the countdown.
            GameFixture.CarScreen();
            GameFixture.Click("btn_Next");
            GameFixture.Click("btn_Mode", mode);
            GameFixture.Click("btn_Scene", scene);
            EngineLoop.Run(8f);
        }

        [Fact]
        public void Menu_StartsWithSavedDataTheCoverAndAHiddenPreviewCar()
        {
            // Just the menu: item templates must sit under GlobalStart's CacheUIItem, the data
            // must give a selected car, the cover view must be open and the preview car must be
            // inactive with its player handler off.
            GameFixture.Fresh();
            GameFixture.StartMenu();

            Assert.NotNull(GlobalStart.Instance.transform.Find("UI/CacheUIItem/SceneItemView"));
            Assert.NotNull(DataManager.Instance.userModel.Data.GetSelConstCarModel());
            Assert.NotNull(ViewManager.Instance.GetView<CoverView>());
            var car = Object.FindObjectOfType<SpawnerCar>().currCarObj;
            Assert.False(car.activeSelf);
            Assert.False(car.GetComponent<HR_PlayerHandler>().enabled);
        }

        [Fact]
        public void CarScreen_ShowsThePreviewCar_AndAWheelSwapResizesItsWheels()
        {
            // On the car screen the preview car shows but cannot be driven.
            GameFixture.CarScreen();
            var car = Object.FindObjectOfType<SpawnerCar>().currCarObj;
            Assert.True(car.activeSelf);
            Assert.False(car.GetComponent<RCC_CarControllerV3>().canControl);

            GameFixture.Click("btn_Wheels");
            // The expected collider radius, 0.33, is half the stock 0.66 m, checked on a front and
            // a rear wheel to three decimals.
            GameFixture.Click("btn_Wheel", 2);   // Classic (0.62 m): bought, fitted and scaled to the stock 0.66 m

            var controller = car.GetComponent<RCC_CarControllerV3>();
            Assert.Equal(0.33f, controller.FrontLeftWheelCollider.wheelCollider.radius, 3);
            Assert.Equal(0.33f, controller.RearRightWheelCollider.wheelCollider.radius, 3);
        }

        [Fact]
        public void Siren_BoughtOnTheCarScreen_LightsUpThePreviewCar_AndTheRaceCar()
        {
            GameFixture.CarScreen();

            // Buying the siren adds the front siren lights to the preview car and turns on the
            // rear ones; after the race loads, the front lights must be active on the race car
            // too.
            GameFixture.Click("btn_UseSiren");

            var car = Object.FindObjectOfType<SpawnerCar>().currCarObj;
            Assert.NotNull(car.transform.Find("Chassis/Front Siren Lights"));
            Assert.True(car.transform.Find("Chassis/Rear Siren Lights").gameObject.activeSelf);

            GameFixture.Click("btn_Next");
            GameFixture.Click("btn_Mode");
            GameFixture.Click("btn_Scene");
            EngineLoop.Run(8f);
            Assert.True(Player().transform.Find("Chassis/Front Siren Lights").gameObject.activeInHierarchy);
        }

        [Fact]
        public void SceneChoice_LoadsTheMapThroughTheLoadingScreen_AndTheCountdownHandsTheCarToThePlayer()
        {
            // The default Race plays mode 1 and scene 1, which loads Spring; the loading view must
            // be closed, the camera must follow the player's car, the input mask must be gone and
            // the car must take control.
            Race();
            Assert.Equal("Spring", SceneManager.GetActiveScene().name);
            Assert.Null(ViewManager.Instance.GetView<LoadingProgressView>());
            Assert.NotNull(ViewManager.Instance.GetView<PlayStateView>());
            var car = Player().GetComponent<RCC_CarControllerV3>();
            Assert.Equal(car, Object.FindObjectOfType<RCC_Camera>().playerCar);
            Assert.Null(GameFixture.Find("img_OperaMask"));
            Assert.True(car.canControl);
        }

        [Fact]
        public void Gas_SpeedsTheCarUp_PastTrafficForNearMisses_AndTheHudFollows()
        {
            Race();
            // The traffic car's position is kept so the test can show it has not moved while the
            // player passes.
            var traffic = GameObject.Find("Traffic/Car1").transform.position;
            // Down with no Up holds the gas through the six seconds that follow.
            PointerInput.Down(GameFixture.Find("obj_Gas"));
            EngineLoop.Run(6f);

            Assert.True(Player().speed > 100f);
            Assert.Equal(2, Player().nearMisses);   // the two close cars, not the one in the other lane
            // Right, then Left: the second pop rises from the same height as the first.
            Assert.Equal(10f, ViewManager.Instance.GetView<PlayStateView>().transform.Find("obj_SideScore").localPosition.y, 3);
            Assert.Equal(traffic, GameObject.Find("Traffic/Car1").transform.position);
            // The speed text begins with the number, then a space; over 100 there matches the
            // car's speed, and the high speed marker shows.
            Assert.True(int.Parse(GameFixture.Find("txt_Speed").GetComponent<Text>().text.Split(' ')[0]) > 100);
            Assert.NotNull(GameFixture.Find("txt_HightSpeed"));
        }

        [Fact]
        public void HeadlightsAndHorn_FollowTheirButtons_AndCameraChangeMovesTheView()
        {
            Race();
            var car = Player().GetComponent<RCC_CarControllerV3>();
            // Both pads are held for half a second, then released for another; the lights and horn
            // must follow each.
            PointerInput.Down(GameFixture.Find("obj_Headlights"));
            PointerInput.Down(GameFixture.Find("obj_Horn"));
            EngineLoop.Run(0.5f);
            Assert.True(car.highBeamHeadLightsOn);
            Assert.True(car.hornOn);

            PointerInput.Up(GameFixture.Find("obj_Headlights"));
            PointerInput.Up(GameFixture.Find("obj_Horn"));
            EngineLoop.Run(0.5f);
            Assert.False(car.highBeamHeadLightsOn);
            Assert.False(car.hornOn);

            var camera = Object.FindObjectOfType<RCC_Camera>().transform;
            // The distance is measured before the camera change; afterwards the camera must be
            // more than 3 units closer to the car.
            float behind = Vector3.Distance(camera.position, car.transform.position);
            GameFixture.Click("btn_ChangeCamera");   // third person → driver's seat
            Assert.True(Vector3.Distance(camera.position, car.transform.position) < behind - 3f);
        }

        [Fact]
        public void TimeMode_ShowsTimeLeft_AndTheClockRunsOnThePlayersCar()
        {
            // The third mode makes the handler run in Time mode, shows the time left image and
            // leaves less than 100 time left after the countdown.
            Race(3);   // Time Attack, bought from the starting money
            Assert.Equal(HR_PlayerHandler.Mode.Time, Player().mode);
            Assert.NotNull(GameFixture.Find("img_TimeLeft"));
            Assert.True(Player().timeLeft < 100f);
        }

        [Fact]
        public void Pause_FreezesTheGame_AndResumeGoesOn()
        {
            Race();
            // Pause stops time and audio; the distance driven must not change over a second of
            // frames, and Resume restores a time scale of 1 and closes the pause view.
            GameFixture.Click("btn_Pause");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(AudioListener.pause);
            float distance = Player().distance;
            EngineLoop.Run(1f);
            Assert.Equal(distance, Player().distance);

            GameFixture.Click("btn_Resume");
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(ViewManager.Instance.GetView<PauseView>());
        }

        [Fact]
        public void Crash_ShowsTheLoseScreen_CreditsTheRun_SavesTheBest_AndAsksForARatingOnce()
        {
            Race();
            int money = DataManager.Instance.userModel.Data.Money;
            // Crash is called directly; three seconds bring the lose view, whose positive
            // TotalMoney must already be in the player's money and whose TotalScore is saved as
            // the scene's best, and on this first loss the rate prompt opens while time stays at
            // 0.
            Player().Crash();
            EngineLoop.Run(3f);

            var lose = ViewManager.Instance.GetView<LoseView>();
            Assert.NotNull(lose);
            Assert.True(lose.BindingContext.TotalMoney.Value > 0);
            Assert.Equal(money + lose.BindingContext.TotalMoney.Value, DataManager.Instance.userModel.Data.Money);
            Assert.Equal(lose.BindingContext.TotalScore.Value, DataManager.Instance.selHaveSceneModel.BestScore);
            Assert.NotNull(ViewManager.Instance.GetView<RateMeView>());
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void PlayAgain_RestartsTheMap_MainMenuReturnsToTheCarScreen_AndModeAndSceneListsAreBuiltAnew()
        {
            // The second scene under the first mode is Winter.
            Race(1, 2);   // Winter, bought under One Way
            var firstRun = Player();
            firstRun.Crash();
            EngineLoop.Run(3f);
            // Answering No on the rate prompt means a later loss must not show it again.
            GameFixture.Click("btn_No");

            GameFixture.Click("btn_PlayAgain");
            EngineLoop.Run(8f);
            // A destroyed Unity object compares as false, so the first race's player must be gone
            // after Play Again reloads Winter at full speed.
            Assert.False(firstRun);
            Assert.Equal("Winter", SceneManager.GetActiveScene().name);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(ViewManager.Instance.GetView<LoseView>());
            Player().Crash();
            EngineLoop.Run(3f);
            Assert.NotNull(ViewManager.Instance.GetView<LoseView>());
            Assert.Null(ViewManager.Instance.GetView<RateMeView>());   // asked once

            var global = GlobalStart.Instance;
            // Main Menu must return to build index 0, keep the same single GlobalStart, reopen the
            // car screen and show the preview car.
            GameFixture.Click("btn_MainMenu");
            EngineLoop.Run(3f);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.Same(global, Object.FindObjectsOfType<GlobalStart>().Single());
            Assert.NotNull(ViewManager.Instance.GetView<SelectCarView>());
            Assert.True(Object.FindObjectOfType<SpawnerCar>().currCarObj.activeSelf);

            GameFixture.Click("btn_Next");
            // The best score is shown with two decimals; the 5000 added next pays for mode 2,
            // under which Winter is locked at 3000, and choosing it buys and loads Winter.
            Assert.Equal(DataManager.Instance.selHaveSceneModel.BestScore.ToString("F2"), GameFixture.Find("txt_BestScore").GetComponent<Text>().text);
            DataManager.Instance.userModel.Data.Money += 5000;
            GameFixture.Click("btn_Mode", 2);   // Two Way: bought; Winter is not owned under it yet
            Assert.True(GameFixture.Find("btn_Scene", 2).transform.parent.GetComponent<SceneItemView>().BindingContext.LockState.Value);
            Assert.Equal("3000", GameFixture.Find("txt_Price").GetComponent<Text>().text);
            GameFixture.Click("btn_Scene", 2);
            EngineLoop.Run(8f);
            Assert.Equal("Winter", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void Restart_TheSecondRaceSpeedsUpOnGasToo()
        {
            // Restart from the pause menu reloads the race; holding gas for three seconds must
            // pass 50, so the controls work in the second race too.
            Race();
            GameFixture.Click("btn_Pause");
            GameFixture.Click("btn_Restart");
            EngineLoop.Run(8f);

            PointerInput.Down(GameFixture.Find("obj_Gas"));
            EngineLoop.Run(3f);
            Assert.True(Player().speed > 50f);
        }
    }
}
