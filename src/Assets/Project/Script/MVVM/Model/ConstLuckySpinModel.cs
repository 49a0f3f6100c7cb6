using Assets.Sources.Core.Infrastructure;

/// <summary>
/// 幸运转盘配置表: 按 Index 排列, 每格占 Probability% 的圆周
/// </summary>
public class ConstLuckySpinModel : BaseModel
{
    public int Index { get; set; }
    public float Probability { get; set; }
    public GoodsTypeEnum LuckyGoodsType { get; set; }
    /// <summary>
    /// 奖品为汽车时是汽车配置 Id
    /// </summary>
    public int GoodsId { get; set; }
    public int GoodsCount { get; set; }
}
