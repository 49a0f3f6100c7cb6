namespace Assets.Sources.Core.Infrastructure
{
    /// <summary>
    /// 所有表记录的基类, Id 由所在的表分配
    /// </summary>
    public class BaseModel
    {
        public int Id { get; set; }
    }
}
