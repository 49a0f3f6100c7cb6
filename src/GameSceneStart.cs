/*
 * Sets up the play scene by spawning the player's selected car and applying its saved siren,
 * colour, wheel and boost options plus a forward start velocity. In network mode it also adds
 * network control to the local player's car. It then opens the play-state and operation views and
 * resumes the global state. Player events drive the round: a spawn locks control until a countdown
 * in the play-state view finishes, and a death shows an interstitial ad, then pauses and shows the
 * lose view. gameStarted stays false from spawn until the countdown callback runs.
 */
using Assets.Project.Script.Fight;
using Assets.Project.Script.MVVM.View;
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.Manager;
using Assets.uMVVM.Sources.Core.View;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneStart : AbsSceneStart<GameSceneStart>
{
    public GameObject currCar { get; private set; }

    /// <summary>
    /// Reads the enum name of the user's currently selected mode from the user data on every
    /// access.
    /// </summary>
    public ModeEnum SelModeEnum
    {
        get
        {
            return DataManager.Instance.userModel.Data.GetSelConstModeModel().EnumName;
        }
    }

    /// <summary>
    /// Follows the chain from the selected mode to its owned mode, then its selected scene, then
    /// that scene's catalogue entry, and returns the entry's enum name.
    /// </summary>
    public SceneEnum SelSceneEnum
    {
        get
        {
            return DataManager.Instance.userModel.Data.GetSelConstModeModel().GetSelHaveModeModel().GetSelectHaveSceneModel().GetConstSceneModel().EnumName;
        }
    }

    internal bool gameStarted;

    private void Start()
    {
        InitScene();

        // Must run after InitScene, because InitFightNet adds components to currCar, which
        // InitScene assigns.
        if (FightManager.Instance.UseFightMode == FightMode.Network)
        {
            InitFightNet();
        }

        //处理界面
        ViewManager.Instance.OpenView<PlayStateView, PlayStateViewModel>();
        ViewManager.Instance.OpenView<OperaView, OperaViewModel>();

        //确保过渡完成在游戏
        SingletonGetMono<GlobalStart>.Instance.Resume();
    }

    void InitFightNet()
    {
        var clientInfoList = FightManager.Instance._ClientInfoList;
        // Every client entry flagged IsOwn gets a PlayerNetOpera attached to the local car and
        // initialised.
        for (int i = 0; i < clientInfoList.Count; i++)
        {
            if (clientInfoList[i].IsOwn)
            {
                var net = currCar.AddComponent<PlayerNetOpera>();
                net.InitClientInfo();
            }
        }
    }

    void InitScene()
    {
        var constCarModel = DataManager.Instance.userModel.Data.GetSelConstCarModel();
        var haveCarModel = constCarModel.GetSelHaveCarModel();
        var spawnerCar = FindObjectOfType<SpawnerCar>();

        currCar = spawnerCar.SpawnerPlayerCar(constCarModel.PrefabFullPath, true);
        var playOrSeeHand = currCar.GetComponent<PlayOrSeeHand>();
        playOrSeeHand.SetPlayMode();

        if (haveCarModel != null)
        {
            var sirenModeHand = currCar.GetComponent<SirenModeHand>();
            if (haveCarModel.UseSiren) sirenModeHand.OpenSiren(); else sirenModeHand.CloseSiren();

            HaveColorModel haveColorModel = haveCarModel.GetSelectHaveColorModel();
            if (haveColorModel != null)
            {
                ConstColorModel constColorModel = haveColorModel.GetConstColorModel();
                if (constColorModel != null)
                {
                    BodyColorHand bodyColorHand = currCar.GetComponent<BodyColorHand>();
                    if (bodyColorHand != null)
                        bodyColorHand.ChangeColor(constColorModel.HexColor);
                }
            }

            HaveWheelModel haveWheelModel = haveCarModel.GetSelectHaveWheelModel();
            if (haveWheelModel != null)
            {
                ConstWheelModel constWheelModel = haveWheelModel.GetConstWheelModel();
                if (constWheelModel != null)
                {
                    BodyWheelHand bodyWheelHand = currCar.GetComponent<BodyWheelHand>();
                    if (bodyWheelHand != null)
                        bodyWheelHand.ChangeWheel(constWheelModel.ModelPrefabFullPath);
                }
            }

            currCar.SetActive(true);
            Rigidbody rigidbody = currCar.GetComponent<Rigidbody>();
            // Gives the car an initial speed of 20 units per second along world z when it appears.
            rigidbody.velocity = new Vector3(0, 0, 20f);
            RCC_CarControllerV3 carController = currCar.GetComponent<RCC_CarControllerV3>();
            carController.useNOS = haveCarModel.UseNos;
            carController.useTurbo = haveCarModel.UseTurbo;
            // Control is switched on here, but the player-spawned handler sets canControl to
            // false, and only the countdown callback turns it back on.
            carController.canControl = true;
        }
        else
        {
            Debug.LogError("没有车辆！");
        }
    }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        HR_PlayerHandler.OnPlayerSpawned += HR_PlayerHandler_OnPlayerSpawned;
        HR_PlayerHandler.OnNearMiss += HR_PlayerHandler_OnNearMiss;
        HR_PlayerHandler.OnPlayerDied += HR_PlayerHandler_OnPlayerDied;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        HR_PlayerHandler.OnPlayerSpawned -= HR_PlayerHandler_OnPlayerSpawned;
        HR_PlayerHandler.OnNearMiss -= HR_PlayerHandler_OnNearMiss;
        HR_PlayerHandler.OnPlayerDied -= HR_PlayerHandler_OnPlayerDied;
    }

    /// <summary>
    /// Resets the round: it clears gameStarted, blocks input on the spawned car and starts waiting
    /// for the views so the countdown can run.
    /// </summary>
    private void HR_PlayerHandler_OnPlayerSpawned(HR_PlayerHandler player)
    {
        gameStarted = false;

        player.GetComponent<RCC_CarControllerV3>().canControl = false;
        StartCoroutine(WaitForGameStart());
    }
    
    private void HR_PlayerHandler_OnNearMiss(HR_PlayerHandler player, int score, Side side)
    {

    }

    private void HR_PlayerHandler_OnPlayerDied(HR_PlayerHandler player)
    {
        // The game-over coroutine starts only from the ad's callback, then waits 1 second before
        // pausing.
        ManagerAds.Instance.ShowInterstitial(() => StartCoroutine(OnGameOver(1)));
    }

    IEnumerator OnGameOver(float t)
    {
        yield return new WaitForSeconds(t);
        SingletonGetMono<GlobalStart>.Instance.Pause();
        ViewManager.Instance.OnlyShowOneViewByLayer<LoseView, LoseViewModel>();
    }

    /// <summary>
    /// Any scene load while this component is enabled sets Time.timeScale back to 1 and unpauses
    /// audio.
    /// </summary>
    private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    /// <summary>
    /// Checks at the end of each frame until both views can be fetched, starts the countdown once
    /// and then exits. The countdown callback unlocks operation and car control, marks the game as
    /// started and starts the game music.
    /// </summary>
    IEnumerator WaitForGameStart()
    {
        yield return new WaitForEndOfFrame();
        while (true)
        {
            yield return new WaitForEndOfFrame();
            PlayStateView playStateView = ViewManager.Instance.GetView<PlayStateView>();
            OperaView operaView = ViewManager.Instance.GetView<OperaView>();
            if (playStateView == null || operaView == null) continue;
            playStateView.StartCountDownAnim(() =>
            {
                operaView.BindingContext.SetCanOperaState(true);
                // Unity's null check skips the car if it was destroyed before the countdown ended.
                if (currCar) currCar.GetComponent<RCC_CarControllerV3>().canControl = true;
                gameStarted = true;
                SingletonGetMono<SoundManager>.Instance.PlayBackgroundSound("GameBackgroundSound");
            });
            break;
        }
    }
}
