// Stand-in for the play-games service's room server: a relay on 127.0.0.1 that the first player who needs
// it starts inside its own process. Rules: a quick-game player joins the oldest unstarted room with the same
// key and size, else opens one; an invited player joins the unstarted room where the inviter waits (none:
// the join fails); a room connects when it holds its wanted number of players (ids P0001, P0002... in
// order of arrival); messages go only between members of a connected room; a member who drops is
// announced to the others as left.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    internal static class Wire
    {
        public const byte Join = 1, SendTo = 2, Hello = 10, Progress = 11, Connected = 12, Failed = 13, Left = 14, Message = 15;

        public static void Send(Stream s, object writeLock, Action<BinaryWriter> body)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            body(w);
            w.Flush();
            try
            {
                lock (writeLock)
                {
                    s.Write(BitConverter.GetBytes((int)ms.Length), 0, 4);
                    s.Write(ms.GetBuffer(), 0, (int)ms.Length);
                }
            }
            catch (Exception) { }
        }

        public static BinaryReader Read(Stream s)
        {
            var head = ReadExact(s, 4);
            var body = head == null ? null : ReadExact(s, BitConverter.ToInt32(head, 0));
            return body == null ? null : new BinaryReader(new MemoryStream(body));
        }

        private static byte[] ReadExact(Stream s, int count)
        {
            var buf = new byte[count];
            try
            {
                for (int got = 0, n; got < count; got += n)
                    if ((n = s.Read(buf, got, count - got)) <= 0) return null;
            }
            catch (Exception) { return null; }
            return buf;
        }
    }

    internal class LocalRelay
    {
        private class Member { public Stream Stream; public string Id, Name; public Room Room; public readonly object WriteLock = new object(); }
        private class Room { public string Key; public int Wanted; public bool Started; public readonly List<Member> Members = new List<Member>(); }

        private readonly List<Room> rooms = new List<Room>();
        private int nextId;

        /// <summary>Starts the relay on the port unless another process (or this one) already listens there.</summary>
        public static void TryStart(int port)
        {
            var server = new TcpListener(IPAddress.Loopback, port);
            try { server.Start(); }
            catch (SocketException) { return; }
            var relay = new LocalRelay();
            new Thread(() =>
            {
                while (true)
                {
                    var c = server.AcceptTcpClient();
                    c.NoDelay = true;
                    new Thread(() => relay.Serve(c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true, Name = "PlayGamesRelay" }.Start();
            UnityEngine.Debug.Log("[PlayGames] room service started on 127.0.0.1:" + port);
        }

        private void Serve(TcpClient c)
        {
            var m = new Member { Stream = c.GetStream() };
            lock (rooms) m.Id = "P" + (++nextId).ToString("D4");
            Wire.Send(m.Stream, m.WriteLock, w => { w.Write(Wire.Hello); w.Write(m.Id); });
            BinaryReader r;
            while ((r = Wire.Read(m.Stream)) != null)
            {
                lock (rooms)
                {
                    switch (r.ReadByte())
                    {
                        case Wire.Join: OnJoin(m, r.ReadString(), r.ReadString(), r.ReadInt32()); break;
                        case Wire.SendTo: OnSend(m, r.ReadBoolean(), r.ReadString(), r.ReadBytes(r.ReadInt32())); break;
                    }
                }
            }
            lock (rooms)
            {
                var room = m.Room;
                if (room == null) return;
                room.Members.Remove(m);
                if (room.Members.Count == 0) rooms.Remove(room);
                else if (room.Started)
                    foreach (var o in room.Members) Wire.Send(o.Stream, o.WriteLock, w => { w.Write(Wire.Left); w.Write(m.Id); });
            }
            c.Close();
        }

        private void OnJoin(Member m, string name, string key, int wanted)
        {
            m.Name = name;
            Room room;
            if (key.StartsWith("invite/"))
            {
                var inviter = key.Substring(7);
                room = rooms.FirstOrDefault(x => !x.Started && x.Members.Any(o => o.Name == inviter));
                if (room == null)
                {
                    Wire.Send(m.Stream, m.WriteLock, w => w.Write(Wire.Failed));
                    return;
                }
            }
            else
            {
                room = rooms.FirstOrDefault(x => !x.Started && x.Key == key && x.Wanted == wanted);
                if (room == null) rooms.Add(room = new Room { Key = key, Wanted = wanted });
            }
            m.Room = room;
            room.Members.Add(m);
            float percent = 100f * room.Members.Count / room.Wanted;
            foreach (var o in room.Members) Wire.Send(o.Stream, o.WriteLock, w => { w.Write(Wire.Progress); w.Write(percent); });
            if (room.Members.Count < room.Wanted) return;
            room.Started = true;
            foreach (var o in room.Members)
                Wire.Send(o.Stream, o.WriteLock, w =>
                {
                    w.Write(Wire.Connected);
                    w.Write(room.Members.Count);
                    foreach (var p in room.Members) { w.Write(p.Name); w.Write(p.Id); }
                });
        }

        private void OnSend(Member m, bool reliable, string to, byte[] data)
        {
            if (m.Room == null || !m.Room.Started) return;
            foreach (var o in m.Room.Members.Where(o => o != m && (to == "" || o.Id == to)))
                Wire.Send(o.Stream, o.WriteLock, w => { w.Write(Wire.Message); w.Write(m.Id); w.Write(reliable); w.Write(data.Length); w.Write(data); });
        }
    }
}
