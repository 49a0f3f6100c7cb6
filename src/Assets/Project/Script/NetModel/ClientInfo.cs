/*
 * Holds a Participant with homeowner, own, ready and disconnect flags, a PlayerNetOpera and a
 * selected car id. Its two send methods pass NetModel data to ManagerAds over TCP or UDP,
 * addressed by this participant's id.
 */
using Assets.Project.Script.Fight;
using GooglePlayGames.BasicApi.Multiplayer;

namespace Assets.Project.Script.NetModel
{
    public class ClientInfo
    {
        public Participant UseParticipant { get; set; }
        public bool IsHomeowner { get; set; }
        public bool IsOwn { get; set; }

        /// <summary>
        /// Reads through UseParticipant, so that property must be set before this property or
        /// either send method is used.
        /// </summary>
        public string ParticipantId { get { return UseParticipant.ParticipantId; } }
        public bool IsReady { get; set; }

        public PlayerNetOpera PlayerNetOpera { get; set; }
        public bool IsDisconnect { get; set; }
        public int SelConstCarId { get; set; }


        public void SendTcpMessage<T>(T data) where T : NetModel,new()
        {
            ManagerAds.Instance.SendTcpMessageToParticipant(ParticipantId, data);
        }



        public void SendUdpMessage<T>(T data) where T : NetModel, new()
        {
            ManagerAds.Instance.SendUdpMessageToParticipant(ParticipantId, data);
        }
    }
}
