using System;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.Thread;

namespace Assets.AdsManager.Server
{
    /// <summary>
    /// Forwards each Play Games real-time event to an optional Action; an unset Action makes that
    /// event a no-op.
    /// </summary>
    public class RealTimeMultiplayerCallBack : RealTimeMultiplayerListener
    {
        public Action<float> OnRoomSetupProgressAction;
        public Action<string, string> OnRealTimeRoomStatusAction;
        public Action OnRoomConnectedSuccessAction;
        public Action OnRoomConnectedFailAction;
        public Action OnLeftRoomAction;
        public Action<Participant> OnParticipantLeftAction;
        public Action<string[]> OnPeersConnectedAction;
        public Action<string[]> OnPeersDisconnectedAction;
        public Action<string> OnConfirmConsentToInvitation;
        public Action<string> OnPrepareToAgreeToInviteAction;
        public Action<string> OnPopupInvitationAction;
        public Action OnDeclineInvitationAction;
        public Action<bool, string, byte[]> OnRealTimeMessageReceivedAction;

        public bool Homeowner { get; set; }

        private Invitation mIncomingInvitation;

        public void OnRoomSetupProgress(float percent)
        {
            if (OnRoomSetupProgressAction != null)
                OnRoomSetupProgressAction(percent);
        }

        public void OnRoomConnected(bool success)
        {
            if (success)
            {
                if (OnRoomConnectedSuccessAction != null)
                    OnRoomConnectedSuccessAction();
            }
            else
            {
                if (OnRoomConnectedFailAction != null)
                    OnRoomConnectedFailAction();
            }
            // The invitation is dropped whether or not the connection succeeded, so a later accept
            // or decline cannot act on it again.
            mIncomingInvitation = null;
        }

        /// <summary>
        /// Called when the room has been left.
        /// </summary>
        public void OnLeftRoom()
        {
            mIncomingInvitation = null;

            if (OnLeftRoomAction != null)
                OnLeftRoomAction();
        }

        /// <summary>
        /// Raises the participant left event.
        /// </summary>
        /// <param name="participant">Participant.</param>
        public void OnParticipantLeft(Participant participant)
        {
            if (OnParticipantLeftAction!=null)
              OnParticipantLeftAction(participant);
        }

        /// <summary>
        /// Called when other people connect to the room.
        /// </summary>
        public void OnPeersConnected(string[] participantIds)
        {
            if (OnPeersConnectedAction != null)
                OnPeersConnectedAction(participantIds);
        }

        /// <summary>
        /// Called when other people disconnect from the room.
        /// </summary>
        public void OnPeersDisconnected(string[] participantIds)
        {
            if (OnPeersDisconnectedAction != null)
                OnPeersDisconnectedAction(participantIds);
        }

        /// <summary>
        /// Raises the real time message received event.
        /// </summary>
        /// <param name="isReliable">If set to <c>true</c> is reliable.</param>
        /// <param name="senderId">Sender identifier.</param>
        /// <param name="data">Data.</param>
        public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
        {
            if (OnRealTimeMessageReceivedAction != null)
                OnRealTimeMessageReceivedAction(isReliable, senderId, data);
        }

        /// <summary>
        /// Does nothing unless an invitation was stored by OnInvitationReceived or
        /// OnGetAllInvitations and not yet cleared.
        /// </summary>
        public void ConfirmConsentAcceptInvitation()
        {
            if (mIncomingInvitation != null)
            {
                PlayGamesPlatform.Instance.RealTime.AcceptInvitation(mIncomingInvitation.InvitationId, this);
                if (OnConfirmConsentToInvitation != null)
                    OnConfirmConsentToInvitation(mIncomingInvitation.Inviter.DisplayName);

                // Cleared after the consent callback, because that callback still reads the
                // inviter's name from it.
                mIncomingInvitation = null;
                // Accepting someone else's invitation means this player did not create the room.
                Homeowner = false;
            }
        }

        public void OnInvitationReceived(Invitation invitation, bool shouldautoaccept)
        {
            // The same invitation object can arrive twice, for example from OnGetAllInvitations
            // and from the platform; the repeat is ignored so the popup is not raised again.
            if (mIncomingInvitation == invitation)
            {
                return;
            }
            mIncomingInvitation = invitation;
            if (shouldautoaccept)
            {
                if (OnPrepareToAgreeToInviteAction != null)
                    OnPrepareToAgreeToInviteAction(mIncomingInvitation.Inviter.DisplayName);
            }
            else
            {
                if (OnPopupInvitationAction != null)
                    OnPopupInvitationAction(mIncomingInvitation.Inviter.DisplayName);
            }
        }

        public void DeclineInvitation()
        {
            if (mIncomingInvitation != null)
                PlayGamesPlatform.Instance.RealTime.DeclineInvitation(mIncomingInvitation.InvitationId);
            // Raised even when no invitation is held, so the UI can close its prompt either way.
            if (OnDeclineInvitationAction != null)
                OnDeclineInvitationAction();

            mIncomingInvitation = null;
        }

        public void OnGetAllInvitations(Invitation[] invitations)
        {
            // Only the first pending invitation is taken, and only when none is already held, so a
            // live invitation is never replaced. OnInvitationReceived stores it; storing it here
            // first would make it look like a repeat there, and the popup would never show.
            if ((invitations.Length > 0) && (mIncomingInvitation == null))
            {
                Invitation invitation = invitations[0];
                // The inviter is shown on the game thread because the UI callbacks are not safe to
                // run on the thread that delivered the list.
                SingletonGetMono<ThreadHelperObject>.Instance.RunOnGameThread(() => OnInvitationReceived(invitation, false));
            }
        }
    }
}
