/*
 * One row of the car decal config table: its name, price, free flag and texture path, with the Id
 * it inherits from BaseModel.
 */
using Assets.Sources.Core.Infrastructure;

/// <summary>
/// 车贴配置表
/// </summary>
public class ConstAppliqueModel : BaseModel
{
    public string Name { get; set; }
    public int Price { get; set; }
    public bool Free { get; set; }
    /// <summary>
    /// 车贴贴图全路径
    /// </summary>
    public string TextureFullPath { get; set; }
}
