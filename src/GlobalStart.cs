/*
 * Keeps one game-wide object alive across scenes, and all of its scene changes, mode setup and
 * pausing go through it. LoadMap and GotoMainScene both pass through LoadScene, which stores
 * NextLoadScene before it closes every view and opens the loading view. While the object is
 * enabled it listens for player cars being spawned, and it pauses by stopping both time and audio.
 */
using Assets.Project.Script.MVVM.View;
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using UnityEngine;

/// <summary>
/// 全局启动：跨场景常驻的对象。它带着界面根节点 UI（Bottom/Main/Top/Pop/Tip 各层与 CacheUIItem），
/// 启动时读入存档，承载视图模型开的协程，并负责切换场景（经过加载界面）与暂停。
/// </summary>
public class GlobalStart : SingletonGetMono<GlobalStart>
{
    #region 场景切换
    /// <summary>
    /// 加载界面下一个要加载的场景名；为空时加载 0 号场景（主菜单）。
    /// </summary>
    public string NextLoadScene { get; private set; }
    #endregion

    protected override void Awake()
    {
        // 再次进入主菜单场景时场景又带来一个 GlobalStart：留下先来的那个，新来的关掉并销毁自己，
        // 这样按路径查找 GlobalStart/UI 时只会找到一个。
        if (Instance != this)
        {
            // Turning the duplicate off at once stops it from reaching OnEnable and subscribing to
            // the spawn event, because Destroy only removes the object at the end of the frame.
            gameObject.SetActive(false);
            Destroy(gameObject);
            return;
        }
        base.Awake();
        // The survivor outlives scene loads, so NextLoadScene and its spawn subscription are still
        // there when the loaded scene starts.
        DontDestroyOnLoad(gameObject);

        // 第一次访问 DataManager 时读入存档
        var dataManager = DataManager.Instance;
        // 广告与游戏服务（房间、邀请）从启动起就在
        var managerAds = ManagerAds.Instance;
    }

    /// <summary>
    /// 加载当前选择的模式下选择的场景。
    /// </summary>
    public void LoadMap()
    {
        ConstSceneModel constSceneModel = DataManager.Instance.selHaveSceneModel.GetConstSceneModel();
        LoadScene(constSceneModel.EnumName.ToString());
    }

    /// <summary>
    /// 回到主菜单（0 号场景）。
    /// </summary>
    public void GotoMainScene()
    {
        LoadScene(null);
    }

    /// <summary>
    /// 只留加载界面，由它的视图模型异步加载 sceneName（为空时回主菜单）；多人对战也经这里进入房间的场景。
    /// </summary>
    public void LoadScene(string sceneName)
    {
        // This has to be set before the loading view opens, so that view finds the new target; the
        // null from GotoMainScene stands for scene 0.
        NextLoadScene = sceneName;
        ViewManager.Instance.HideAllView();
        ViewManager.Instance.OpenView<LoadingProgressView, LoadingProgressViewModel>();
    }

    #region 玩家车
    private void OnEnable()
    {
        // The event is static and keeps a reference to this handler, so it is paired with the
        // removal in OnDisable.
        HR_PlayerHandler.OnPlayerSpawned += HR_PlayerHandler_OnPlayerSpawned;
    }

    private void OnDisable()
    {
        HR_PlayerHandler.OnPlayerSpawned -= HR_PlayerHandler_OnPlayerSpawned;
    }

    /// <summary>
    /// 玩家车按当前选择的模式计分（限时、炸弹等规则由玩家车的 HR_PlayerHandler 执行）。
    /// </summary>
    private void HR_PlayerHandler_OnPlayerSpawned(HR_PlayerHandler player)
    {
        ModeEnum modeEnum = DataManager.Instance.userModel.Data.GetSelConstModeModel().EnumName;
        // The mode is matched by its member name, so each ModeEnum name must also exist in
        // HR_PlayerHandler.Mode with the same spelling, or Enum.Parse throws ArgumentException.
        player.mode = (HR_PlayerHandler.Mode)System.Enum.Parse(typeof(HR_PlayerHandler.Mode), modeEnum.ToString());
    }
    #endregion

    #region 暂停
    public void Pause()
    {
        // A time scale of 0 makes the scaled Time.deltaTime 0, so per-frame movement stops, and
        // pausing the AudioListener pauses the playing sounds; Resume sets the scale back to 1,
        // not to any earlier value.
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
    }
    #endregion
}
