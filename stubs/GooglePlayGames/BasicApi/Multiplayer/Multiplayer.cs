// Stand-in for the Google Play Games plugin's real-time multiplayer types: Participant, Invitation and
// the listener interface the game implements.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Unlike the plugin's Participant, which also reports status, connection and player data, this
    /// one holds only a name and id.
    /// </summary>
    public class Participant
    {
        public Participant(string displayName, string participantId)
        {
            DisplayName = displayName;
            ParticipantId = participantId;
        }

        public string DisplayName { get; private set; }
        public string ParticipantId { get; private set; }
    }

    public class Invitation
    {
        public Invitation(string invitationId, Participant inviter)
        {
            InvitationId = invitationId;
            Inviter = inviter;
        }

        public string InvitationId { get; private set; }
        public Participant Inviter { get; private set; }
    }

    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnParticipantLeft(Participant participant);
        void OnPeersConnected(string[] participantIds);
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }
}
