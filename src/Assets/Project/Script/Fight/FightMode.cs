/// <summary>
/// 战斗模式: 单机 或 网络对战 (global, as SelectCarView names it without a using)
/// </summary>
public enum FightMode
{
    StandAlone,
    Network
}
