// Stand-in for the Google Play Games plugin's real-time multiplayer client (PlayGamesPlatform.Instance.RealTime).
// Players on this machine meet through a relay on 127.0.0.1, port from env GAME_PLAY_PORT (default 47777):
// the first player who needs a room and finds no relay starts one inside its own process (LocalRelay);
// every player, that one too, then talks to it over TCP. A quick game fills a room of minOpponents+1
// players; accepting an invitation joins the waiting room of the inviter. Reliable and unreliable
// messages both travel on the TCP pipe. Listener callbacks run on the game thread, on the frame loop's Tick.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class LocalRealTimeClient
    {
        private readonly string playerName;
        private readonly ConcurrentQueue<Action> mainQueue = new ConcurrentQueue<Action>();
        private readonly List<Invitation> inbox = new List<Invitation>();
        private readonly object writeLock = new object();
        private TcpClient tcp;
        private RealTimeMultiplayerListener listener;
        private string selfId;
        private List<Participant> participants = new List<Participant>();
        private bool connected;
        private int invitationCount;

        public LocalRealTimeClient(string playerName)
        {
            this.playerName = playerName;
        }

        private static int Port
        {
            get
            {
                int port;
                return int.TryParse(Environment.GetEnvironmentVariable("GAME_PLAY_PORT"), out port) ? port : 47777;
            }
        }

        #region 房间
        /// <summary>
        /// maxOpponents is ignored here, while the plugin's quick game can also take up to
        /// maxOpponents opponents.
        /// </summary>
        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
        {
            Join("quick/" + variant, (int)minOpponents + 1, listener);
        }

        public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener)
        {
            var inv = inbox.FirstOrDefault(i => i.InvitationId == invitationId);
            if (inv == null)
            {
                Post(() => listener.OnRoomConnected(false));
                return;
            }
            inbox.Remove(inv);
            Join("invite/" + inv.Inviter.DisplayName, 0, listener);
        }

        /// <summary>The inbox screen: the newest waiting invitation is accepted; an empty inbox is like closing the screen.</summary>
        public void AcceptFromInbox(RealTimeMultiplayerListener listener)
        {
            Debug.Log("[PlayGames] invitation inbox: " + inbox.Count + " waiting");
            if (inbox.Count == 0)
            {
                Post(() => listener.OnRoomConnected(false));
                return;
            }
            AcceptInvitation(inbox[inbox.Count - 1].InvitationId, listener);
        }

        public void DeclineInvitation(string invitationId)
        {
            inbox.RemoveAll(i => i.InvitationId == invitationId);
            Debug.Log("[PlayGames] invitation declined: " + invitationId);
        }

        public void LeaveRoom()
        {
            if (tcp == null) return;
            Close();
            var l = listener;
            Post(() => l.OnLeftRoom());
        }

        public bool IsRoomConnected() { return connected; }

        public List<Participant> GetConnectedParticipants() { return participants.OrderBy(p => p.ParticipantId, StringComparer.Ordinal).ToList(); }

        public Participant GetSelf() { return participants.FirstOrDefault(p => p.ParticipantId == selfId); }

        public void SendMessage(bool reliable, string participantId, byte[] data)
        {
            if (!connected) return;
            Wire.Send(tcp.GetStream(), writeLock, w => { w.Write(Wire.SendTo); w.Write(reliable); w.Write(participantId ?? ""); w.Write(data.Length); w.Write(data); });
        }

        public void SendMessageToAll(bool reliable, byte[] data) { SendMessage(reliable, "", data); }
        #endregion

        #region 内部
        internal Invitation AddInvitation(string fromName)
        {
            var inv = new Invitation("inv" + (++invitationCount), new Participant(fromName, ""));
            inbox.Add(inv);
            return inv;
        }

        /// <summary>Runs the action on the game thread at the next frame's Tick.</summary>
        internal void Post(Action action)
        {
            EngineLoop.Tick -= Pump;
            EngineLoop.Tick += Pump;
            mainQueue.Enqueue(action);
        }

        private void Pump()
        {
            Action a;
            while (mainQueue.TryDequeue(out a)) a();
        }

        private void Join(string roomKey, int wanted, RealTimeMultiplayerListener listener)
        {
            if (tcp != null) Close();
            this.listener = listener;
            tcp = Connect();
            if (tcp == null)
            {
                LocalRelay.TryStart(Port);
                tcp = Connect();
            }
            if (tcp == null)
            {
                Debug.LogError("[PlayGames] no room service on 127.0.0.1:" + Port);
                Post(() => listener.OnRoomConnected(false));
                return;
            }
            var myTcp = tcp;
            new Thread(() => ReadLoop(myTcp, listener)) { IsBackground = true, Name = "PlayGamesRoom" }.Start();
            Wire.Send(tcp.GetStream(), writeLock, w => { w.Write(Wire.Join); w.Write(playerName); w.Write(roomKey); w.Write(wanted); });
        }

        private static TcpClient Connect()
        {
            try { return new TcpClient("127.0.0.1", Port) { NoDelay = true }; }
            catch (SocketException) { return null; }
        }

        private void Close()
        {
            try { tcp.Close(); } catch (Exception) { }
            tcp = null;
            connected = false;
            participants = new List<Participant>();
        }

        /// <summary>Background reader: every frame from the relay becomes an action for the game thread,
        /// dropped there if this connection was closed meanwhile.</summary>
        private void ReadLoop(TcpClient myTcp, RealTimeMultiplayerListener l)
        {
            Stream s;
            try { s = myTcp.GetStream(); } catch (Exception) { return; }
            while (true)
            {
                var r = Wire.Read(s);
                if (r == null) break;
                Action handle = null;
                switch (r.ReadByte())
                {
                    case Wire.Hello:
                        var id = r.ReadString();
                        handle = () => selfId = id;
                        break;
                    case Wire.Progress:
                        var percent = r.ReadSingle();
                        handle = () => l.OnRoomSetupProgress(percent);
                        break;
                    case Wire.Connected:
                        var list = new List<Participant>();
                        for (int n = r.ReadInt32(); n > 0; n--) list.Add(new Participant(r.ReadString(), r.ReadString()));
                        handle = () =>
                        {
                            participants = list;
                            connected = true;
                            l.OnPeersConnected(list.Where(p => p.ParticipantId != selfId).Select(p => p.ParticipantId).ToArray());
                            l.OnRoomConnected(true);
                        };
                        break;
                    case Wire.Failed:
                        handle = () => { Close(); l.OnRoomConnected(false); };
                        break;
                    case Wire.Left:
                        var leftId = r.ReadString();
                        handle = () =>
                        {
                            var p = participants.FirstOrDefault(x => x.ParticipantId == leftId);
                            participants.Remove(p);
                            if (p != null) l.OnParticipantLeft(p);
                            l.OnPeersDisconnected(new[] { leftId });
                        };
                        break;
                    case Wire.Message:
                        var from = r.ReadString();
                        var reliable = r.ReadBoolean();
                        var data = r.ReadBytes(r.ReadInt32());
                        handle = () => l.OnRealTimeMessageReceived(reliable, from, data);
                        break;
                }
                if (handle != null) Post(() => { if (tcp == myTcp) handle(); });
            }
            // 连接断开(中继退出): 没连上算失败, 连上了算离开房间
            Post(() =>
            {
                if (tcp != myTcp) return;
                bool was = connected;
                Close();
                if (was) l.OnLeftRoom(); else l.OnRoomConnected(false);
            });
        }
        #endregion
    }
}
