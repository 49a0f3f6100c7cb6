using System.Linq;
using Assets.Project.Script.NetModel;
using UnityEngine;

namespace Assets.Project.Script.Fight
{
    /// <summary>
    /// 网络对战中的一辆车: the own car sends its position and rotation to the other players ten times a
    /// second while the room is connected; another player's car is a marker object that follows what
    /// arrives from that player.
    /// </summary>
    public class PlayerNetOpera : MonoBehaviour
    {
        private const float SendInterval = 0.1f;

        private ClientInfo UseClientInfo;
        private float sendTimer;

        /// <summary>
        /// 自己的车绑定自己的 ClientInfo
        /// </summary>
        public void InitClientInfo()
        {
            InitClientInfo(FightManager.Instance.Own);
        }

        private void InitClientInfo(ClientInfo clientInfo)
        {
            UseClientInfo = clientInfo;
            if (clientInfo != null) clientInfo.PlayerNetOpera = this;
        }

        private void Update()
        {
            if (UseClientInfo == null || !UseClientInfo.IsOwn || !FightManager.Instance.IsRoomConnected) return;
            sendTimer += Time.deltaTime;
            if (sendTimer < SendInterval) return;
            sendTimer = 0;
            var msg = new TransformNetModel { CurrPosition = transform.position, CurrRotation = transform.rotation };
            foreach (var c in FightManager.Instance._ClientInfoList.Where(c => !c.IsOwn))
                c.SendUdpMessage(msg);
        }

        /// <summary>
        /// 收到其他玩家的位置; the marker is made at the first one, only while the own car races.
        /// </summary>
        public static void OnTransform(ClientInfo sender, TransformNetModel msg)
        {
            var own = FightManager.Instance.Own;
            if (sender == null || sender.IsOwn || own == null || own.PlayerNetOpera == null) return;
            if (sender.PlayerNetOpera == null)
                new GameObject("NetPlayer_" + sender.UseParticipant.DisplayName).AddComponent<PlayerNetOpera>().InitClientInfo(sender);
            sender.PlayerNetOpera.transform.position = msg.CurrPosition;
            sender.PlayerNetOpera.transform.rotation = msg.CurrRotation;
        }
    }
}
