using System;

/// <summary>
/// 游戏本身的状态
/// </summary>
public class GameModel
{
    /// <summary>
    /// 首次安装时间, 签到天数从这里算起
    /// </summary>
    public DateTime FirstInstallTime { get; set; }

    /// <summary>
    /// 是否已经弹出过评分界面
    /// </summary>
    public bool PopRateMe { get; set; }
}
