/*
 * Tests the multiplayer lobby and race, the free coins paid for a video, the interstitial shown on
 * exit and the cover's service buttons. The second player is a Peer, a separate
 * LocalRealTimeClient in a quick game on the same local room service, which records every packet
 * it gets so tests can check what the game sent and answer with packets of their own. Menu
 * publishes a free loopback port through GAME_PLAY_PORT before the menu starts. Replies arrive
 * asynchronously, so Until steps the engine with short real-time sleeps until a condition holds or
 * its attempts run out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Assets.AdsManager.Server;
using Assets.Project.Script.Fight;
using Assets.Project.Script.MVVM.View;
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Project.Script.NetModel;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Lobby, room rules, a race of two, ads and service buttons; the second player is another client of the local room service.</summary>
    public class MultiplayerTests
    {
        /// <summary>Another phone in the room: records every packet it gets.</summary>
        class Peer
        {
            /// <summary>
            /// The peer's own client, separate from the game's, so the room holds two players.
            /// </summary>
            public readonly LocalRealTimeClient Client;
            public readonly List<NetTotalPackeg> Got = new List<NetTotalPackeg>();

            public Peer(string name)
            {
                Client = new LocalRealTimeClient(name);
                // The callback decodes each received byte array as a NetTotalPackeg and appends it
                // to Got in arrival order.
                Client.CreateQuickGame(1, 1, 0, new RealTimeMultiplayerCallBack
                {
                    OnRealTimeMessageReceivedAction = (r, s, d) => Got.Add(SerializerJson.Instance.DeserializeNet<NetTotalPackeg>(d))
                });
            }

            /// <summary>
            /// The model is packed with ManagerAds.Pack before it is sent to everyone in the room.
            /// </summary>
            public void Send(NetModel m) { Client.SendMessageToAll(true, ManagerAds.Pack(m)); }
            public bool Has(NetCodeEnum c) { return Got.Any(p => p.UseNetCodeEnum == c); }
            /// <summary>
            /// Decodes the ClassDataBytes of the latest packet with that code; Last throws when
            /// none has arrived, so callers first wait for it with Until or Has.
            /// </summary>
            public T Last<T>(NetCodeEnum c) { return SerializerJson.Instance.DeserializeNet<T>(Got.Last(p => p.UseNetCodeEnum == c).ClassDataBytes); }
        }

        /// <summary>
        /// Fetched on each use, so it returns the FightManager of the current test after Fresh has
        /// forgotten the singletons.
        /// </summary>
        static FightManager Fight { get { return FightManager.Instance; } }

        static void Until(Func<bool> done)
        {
            // At most 400 tries, each sleeping 5 ms of real time for the other client and stepping
            // 0.02 s of game time: at least 2 s of wall time and 8 s of game time before the final
            // assertion fails.
            for (int i = 0; i < 400 && !done(); i++) { Thread.Sleep(5); EngineLoop.Step(0.02f); }
            Assert.True(done());
        }

        static void Menu()
        {
            GameFixture.Fresh();
            // Port 0 lets the operating system choose a free loopback port; the listener is
            // stopped at once, so only its number is handed on through GAME_PLAY_PORT.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Environment.SetEnvironmentVariable("GAME_PLAY_PORT", ((IPEndPoint)l.LocalEndpoint).Port.ToString());
            l.Stop();
            GameFixture.StartMenu();
        }

        static RoomViewModel Lobby() { return ViewManager.Instance.GetView<RoomView>().BindingContext; }

        /// <summary>This player matches first, so it owns the room; Bob joins.</summary>
        static Peer MeetBob()
        {
            // This player starts matching before Bob's client exists, so it is first in the room;
            // the wait ends once the lobby shows connected and Bob has room info.
            Menu();
            GameFixture.Click("btn_Multiplayer");
            GameFixture.Click("btn_StartMatch");
            Assert.NotNull(ViewManager.Instance.GetView<WaitView>());
            var bob = new Peer("Bob");
            Until(() => Lobby().IsConnecdRoom.Value && bob.Has(NetCodeEnum.UpdateRoomInfo));
            return bob;
        }

        /// <summary>Bob is in the room first, so he owns it; this player joins as a guest.</summary>
        static Peer JoinBob()
        {
            Menu();
            // Bob's client is created before this player matches, so Bob is first in the room; his
            // receiving SelCarInfo shows the guest has sent its car.
            var bob = new Peer("Bob");
            GameFixture.Click("btn_Multiplayer");
            GameFixture.Click("btn_StartMatch");
            Until(() => bob.Has(NetCodeEnum.SelCarInfo));
            return bob;
        }

        /// <summary>The log lines written while the action runs.</summary>
        static List<string> Logged(Action act)
        {
            // Only each entry's message text is kept, and the handler is removed after the action.
            var log = new List<string>();
            Application.LogCallback keep = (t, s, k) => log.Add(t);
            Application.logMessageReceived += keep;
            act();
            Application.logMessageReceived -= keep;
            return log;
        }

        [Fact]
        public void StartMatch_MeetsASecondPlayer_AndTheFirstInOwnsTheRoom()
        {
            // After the match the wait view is closed, both players are listed, this player is
            // Homeowner and Bob was told so; the room's scene is Spring and the lobby shows Ready
            // instead of Start Match.
            var bob = MeetBob();
            Assert.Null(ViewManager.Instance.GetView<WaitView>());
            Assert.Equal(2, Fight._ClientInfoList.Count);
            Assert.True(Fight.Homeowner);
            Assert.True(bob.Has(NetCodeEnum.Homeowner));
            Assert.Equal(SceneEnum.Spring, bob.Last<RoomInfoNetModel>(NetCodeEnum.UpdateRoomInfo).SceneEnum);
            Assert.True(GameFixture.Find("btn_Ready") != null && GameFixture.Find("btn_StartMatch") == null);
        }

        [Fact]
        public void Guest_SendsItsCar_AndTakesTheHomeownersSettings()
        {
            var bob = JoinBob();
            Assert.False(Fight.Homeowner);
            // As guest, the car id Bob receives is the player's selected car.
            Assert.Equal(DataManager.Instance.userModel.Data.SelConstCarId, bob.Last<SelCarInfoNetModel>(NetCodeEnum.SelCarInfo).SelCarConstId);

            // A room info from Bob, the homeowner, carrying TwoWay is applied to the guest's mode
            // dropdown.
            bob.Send(new RoomInfoNetModel { ModeEnum = ModeEnum.TwoWay });
            Until(() => Lobby().SelModeDropDown.Value == ModeEnum.TwoWay);

            // the guest's own change reaches the homeowner, and what it received was not echoed
            var scene = GameFixture.Find("ddn_Scene").GetComponent<Dropdown>();
            // Setting the dropdown's value counts as the guest's own change: Bob must receive
            // Winter together with the TwoWay taken earlier, and exactly one UpdateRoomInfo, so
            // applying the received settings sent nothing back.
            scene.value = (int)SceneEnum.Winter;
            Until(() => bob.Has(NetCodeEnum.UpdateRoomInfo) && bob.Last<RoomInfoNetModel>(NetCodeEnum.UpdateRoomInfo).SceneEnum == SceneEnum.Winter);
            Assert.Equal(ModeEnum.TwoWay, bob.Last<RoomInfoNetModel>(NetCodeEnum.UpdateRoomInfo).ModeEnum);
            Assert.Single(bob.Got, p => p.UseNetCodeEnum == NetCodeEnum.UpdateRoomInfo);

            // the homeowner's Spring moves the guest's dropdown back
            bob.Send(new RoomInfoNetModel { ModeEnum = ModeEnum.TwoWay });
            Until(() => scene.value == (int)SceneEnum.Spring);
        }

        [Fact]
        public void Ready_GivesAFreeRoomMode_IsClearedByASettingsChange_AndRefusesAnUnownedMode()
        {
            // Ready as guest is expected to leave the first constant mode owned and exactly one
            // scene owned.
            var bob = JoinBob();
            GameFixture.Click("btn_Ready");
            Until(() => bob.Has(NetCodeEnum.ClientReady));
            Assert.NotNull(DataManager.Instance.constModeModel.DataList[0].GetSelHaveModeModel());
            Assert.Single(DataManager.Instance.haveSceneModel.DataList);

            // A settings change from the homeowner clears the guest's ready state: the latest
            // ClientReady Bob gets says false and the button text is Ready again.
            bob.Send(new RoomInfoNetModel { ModeEnum = ModeEnum.TwoWay });
            Until(() => !bob.Last<ClientReadyNetModel>(NetCodeEnum.ClientReady).ReadyState);
            Assert.Equal("Ready", GameFixture.Find("txt_Ready").GetComponent<Text>().text);
            // Readying again under TwoWay, which the player does not own, is refused: the own
            // ready state stays false and a tip message opens.
            GameFixture.Click("btn_Ready");
            Assert.False(Fight.OwnReadyState);
            Assert.NotNull(ViewManager.Instance.GetView<TipMessageView>());
        }

        [Fact]
        public void Homeowner_KeepsTheGuestsCar_PushesChangedSettings_AndStartsTheRaceWhenAllAreReadyUnderThem()
        {
            var bob = MeetBob();
            // Bob, the guest here, picks car 7 and readies; the homeowner must list him with both.
            bob.Send(new SelCarInfoNetModel { SelCarConstId = 7 });
            bob.Send(new ClientReadyNetModel { ReadyState = true });
            Until(() => Fight._ClientInfoList.Any(c => c.IsReady && c.SelConstCarId == 7));
            GameFixture.Find("ddn_Scene").GetComponent<Dropdown>().value = (int)SceneEnum.Winter;
            Until(() => bob.Last<RoomInfoNetModel>(NetCodeEnum.UpdateRoomInfo).SceneEnum == SceneEnum.Winter);
            GameFixture.Find("ddn_Scene").GetComponent<Dropdown>().value = (int)SceneEnum.Spring;
            // Bob readied before the scene changed, so the homeowner's Ready alone must not start
            // the race; ReadyComplete comes only after Bob readies again, and the scene to load is
            // Spring.
            GameFixture.Click("btn_Ready");
            Assert.True(Fight.OwnReadyState);
            Assert.False(bob.Has(NetCodeEnum.ReadyComplete));

            bob.Send(new ClientReadyNetModel { ReadyState = true });
            Until(() => bob.Has(NetCodeEnum.ReadyComplete));
            Assert.Equal("Spring", SingletonGetMono<GlobalStart>.Instance.NextLoadScene);
        }

        [Fact]
        public void InTheRace_TheOwnCarSendsItsTransform_AndTheOtherFollowsWhatArrives()
        {
            var bob = MeetBob();
            // With both ready the race loads; the wait needs the game scene and a Transform packet
            // sent from the own car.
            bob.Send(new ClientReadyNetModel { ReadyState = true });
            GameFixture.Click("btn_Ready");
            Until(() => UnityEngine.Object.FindObjectOfType<GameSceneStart>() != null && bob.Has(NetCodeEnum.Transform));

            // The own client's PlayerNetOpera must sit on the very car object the game scene
            // spawned.
            var own = Fight._ClientInfoList.Single(c => c.IsOwn).PlayerNetOpera;
            Assert.Same(GameSceneStart.Instance.currCar, own.gameObject);
            // A Transform from Bob creates an object named NetPlayer_Bob at the position that
            // arrived; z is compared to three decimals.
            bob.Send(new TransformNetModel { CurrPosition = new Vector3(3, 0, 50), CurrRotation = Quaternion.identity });
            Until(() => GameObject.Find("NetPlayer_Bob") != null);
            Assert.Equal(50f, GameObject.Find("NetPlayer_Bob").transform.position.z, 3);
        }

        [Fact]
        public void Invitation_PopsUpOnTheLobby_DeclineClosesIt_AndAcceptingJoinsTheInvitersRoom()
        {
            Menu();
            // Alice's client exists before the invitation, so there is a room to join; half a
            // second lets the lobby show the popup.
            var alice = new Peer("Alice");
            PlayGamesPlatform.DeliverInvitation("Alice");
            EngineLoop.Run(0.5f);
            Assert.True(Lobby().PopupInvitation.Value);
            Assert.Equal("Alice", Lobby().InvitationName.Value);
            // Declining hides the popup; a second invitation, accepted, joins Alice's room as
            // guest, so Homeowner is false.
            GameFixture.Click("btn_NoAcceptInvitation");
            Assert.Null(GameFixture.Find("obj_PopupInvitation"));

            PlayGamesPlatform.DeliverInvitation("Alice");
            EngineLoop.Run(0.5f);
            GameFixture.Click("btn_AcceptInvitation");
            Until(() => Lobby().IsConnecdRoom.Value && alice.Has(NetCodeEnum.SelCarInfo));
            Assert.False(Fight.Homeowner);
        }

        [Fact]
        public void LeavingTheRoom_ReturnsTheLobbyToUnconnected_AndAPeerLeavingDoesToo()
        {
            // Leaving must empty the client list; a new match with Carol then shows that a peer's
            // leaving also returns the lobby to unconnected.
            MeetBob();
            GameFixture.Click("btn_LevelRoom");
            Until(() => !Lobby().IsConnecdRoom.Value);
            Assert.Empty(Fight._ClientInfoList);

            GameFixture.Click("btn_StartMatch");
            var carol = new Peer("Carol");
            Until(() => Lobby().IsConnecdRoom.Value);
            carol.Client.LeaveRoom();
            Until(() => !Lobby().IsConnecdRoom.Value);
        }

        [Fact]
        public void FreeCoin_PaysOnlyForAWatchedVideo()
        {
            Menu();
            GameFixture.Click("btn_Play");
            int money = DataManager.Instance.userModel.Data.Money;
            // The first video ends skipped and pays nothing; the second click is expected to pay
            // 5000.
            Advertisement.NextResult = ShowResult.Skipped;
            GameFixture.Click("btn_FreeCoin");
            Assert.Equal(money, DataManager.Instance.userModel.Data.Money);
            GameFixture.Click("btn_FreeCoin");
            Assert.Equal(money + 5000, DataManager.Instance.userModel.Data.Money);
        }

        [Fact]
        public void Exit_ShowsAnInterstitialBeforeThePrompt()
        {
            Menu();
            // The click goes through PointerInput instead of GameFixture.Click, so no frame runs:
            // the ad is logged at once, and the exit view opens only after half a second of
            // frames.
            var log = Logged(() => UnityEngine.EventSystems.PointerInput.Click(GameFixture.Find("btn_Exit")));
            Assert.Contains(log, t => t.Contains("[Ads] showing"));
            Assert.Null(ViewManager.Instance.GetView<ExitView>());
            EngineLoop.Run(0.5f);
            Assert.NotNull(ViewManager.Instance.GetView<ExitView>());
        }

        [Fact]
        public void ServiceButtons_ReachTheirServices()
        {
            Menu();
            var cover = ViewManager.Instance.GetView<CoverView>().GetComponentsInChildren<Button>();
            // All six buttons are clicked with no frames between, while logs are collected; two
            // play-service screens show up in the log, and four URLs are opened in all, among them
            // the developer page with AllAdsId.DevId and the privacy policy.
            var log = Logged(() =>
            {
                foreach (var b in new[] { "btn_Leaderboard", "btn_Achievement", "btn_Rate", "btn_Share", "btn_Developer", "btn_PrivacyPolicy" })
                    UnityEngine.EventSystems.PointerInput.Click(cover.First(x => x.name == b).gameObject);
            });
            Assert.Contains(log, t => t.Contains("leaderboards screen"));
            Assert.Contains(log, t => t.Contains("achievements screen"));
            Assert.Equal(4, Application.openedUrls.Count);
            Assert.Contains(Application.openedUrls, u => u.Contains("dev?id=" + AllAdsId.DevId));
            Assert.Contains(AllAdsId.PrivacyPolicyUrl, Application.openedUrls);
        }
    }
}
