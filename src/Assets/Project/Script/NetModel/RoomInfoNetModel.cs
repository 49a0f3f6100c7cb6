/*
 * Network message for room settings, tagged NetCodeEnum.UpdateRoomInfo; a new instance defaults to
 * the Spring scene, OneWay mode and a room size of One.
 */
namespace Assets.Project.Script.NetModel
{
    public class RoomInfoNetModel : NetModel
    {
        public RoomInfoNetModel()
        {
            UseNetCodeEnum = NetCodeEnum.UpdateRoomInfo;
            SceneEnum = SceneEnum.Spring;
            ModeEnum = ModeEnum.OneWay;
            RoomPeopleNum = RoomPeopleNum.One;


        }

        public SceneEnum SceneEnum { get; set; }
        public ModeEnum ModeEnum { get; set; }
        public RoomPeopleNum RoomPeopleNum { get; set; }

        public override sealed NetCodeEnum UseNetCodeEnum { get; set; }

    }
}
