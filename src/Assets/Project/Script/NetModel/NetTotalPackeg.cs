/*
 * Pairs a NetCodeEnum code with a raw byte array payload.
 */
namespace Assets.Project.Script.NetModel
{
    public class NetTotalPackeg
    {
        public NetCodeEnum UseNetCodeEnum { get; set; }
        public byte[] ClassDataBytes { get; set; }
    }
}
