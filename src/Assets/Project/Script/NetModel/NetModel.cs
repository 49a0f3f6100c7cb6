/*
 * Base for network messages; each subclass reports its own NetCodeEnum code.
 */
namespace Assets.Project.Script.NetModel
{
    public abstract class NetModel
    {
        /// <summary>
        /// 编码
        /// </summary>
        public abstract NetCodeEnum UseNetCodeEnum { get; set; }
    }
}
