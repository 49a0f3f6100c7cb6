
/*
 * Network message carrying a ready flag; its constructor sets the code to NetCodeEnum.ClientReady.
 */
namespace Assets.Project.Script.NetModel
{
    public class ClientReadyNetModel : NetModel
    {
        public ClientReadyNetModel()
        {
            UseNetCodeEnum = NetCodeEnum.ClientReady;
        }

        public override sealed NetCodeEnum UseNetCodeEnum { get; set; }
        public bool ReadyState { get; set; }
    }
}
