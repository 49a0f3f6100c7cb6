
/*
 * Network message with no fields besides its code, which the constructor sets to
 * NetCodeEnum.ReadyComplete.
 */
namespace Assets.Project.Script.NetModel
{
    public class ReadyCompleteNetModel : NetModel
    {
        public ReadyCompleteNetModel()
        {
            UseNetCodeEnum = NetCodeEnum.ReadyComplete;
        }

        public override sealed NetCodeEnum UseNetCodeEnum { get; set; }
    }
}
