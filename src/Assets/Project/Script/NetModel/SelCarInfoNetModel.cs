
/*
 * Network message carrying a selected car id; its constructor sets the code to
 * NetCodeEnum.SelCarInfo.
 */
namespace Assets.Project.Script.NetModel
{
    public class SelCarInfoNetModel : NetModel
    {
        public SelCarInfoNetModel()
        {
            UseNetCodeEnum = NetCodeEnum.SelCarInfo;
        }

        public int SelCarConstId { get; set; }

        public override sealed NetCodeEnum UseNetCodeEnum { get; set; }
    }
}
