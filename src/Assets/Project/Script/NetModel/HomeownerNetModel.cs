
/*
 * Network message with no data fields; its constructor sets the code to NetCodeEnum.Homeowner.
 */
namespace Assets.Project.Script.NetModel
{
    public class HomeownerNetModel : NetModel
    {
        public HomeownerNetModel()
        {
            UseNetCodeEnum = NetCodeEnum.Homeowner;
        }



        public override sealed NetCodeEnum UseNetCodeEnum { get; set; }
    }
}
