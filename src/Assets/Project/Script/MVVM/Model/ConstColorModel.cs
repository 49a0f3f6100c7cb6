using Assets.Sources.Core.Infrastructure;

/// <summary>
/// 车身颜色配置表
/// </summary>
public class ConstColorModel : BaseModel
{
    public string Name { get; set; }
    public int Price { get; set; }
    /// <summary>
    /// 免费颜色在解锁汽车时直接赠送
    /// </summary>
    public bool Free { get; set; }
    /// <summary>
    /// HTML 颜色字符串, 例如 #FF0000
    /// </summary>
    public string HexColor { get; set; }
}
