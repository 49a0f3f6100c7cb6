using Assets.Sources.Core.Infrastructure;

/// <summary>
/// 签到配置表: 安装后第 OnDay 天起可以领取 RewardCount 金币
/// </summary>
public class ConstSignInModel : BaseModel
{
    public string Name { get; set; }
    public int OnDay { get; set; }
    public int RewardCount { get; set; }
}
