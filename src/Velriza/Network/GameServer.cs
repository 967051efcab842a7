using ExitGames.Client.Photon;
using Google.Protobuf;
using Photon.Pun;
using Photon.Realtime;
using Velriza.Protocol.Photon.Client;
using System.Collections.Generic;

namespace Velriza.Network
{
    /// <summary>
    /// The frame server of the master client: gathers the clients' actions and sends one ServerFrame to all each tick.
    /// </summary>
    public class GameServer
    {
        private readonly GameDirector director;
        private uint frameIndex;
        private readonly Dictionary<uint, ActionSet> actions = new Dictionary<uint, ActionSet>();

        public GameServer(GameDirector director, uint frameRate, uint frameIndex)
        {
            this.director = director;
            this.frameIndex = frameIndex;
        }

        /// <summary>
        /// Keeps a client's actions for the coming frame, after any it sent earlier in this tick.
        /// </summary>
        public void OnClientFrame(uint actorNumber, ClientFrame frame)
        {
            ActionSet set;
            if (!actions.TryGetValue(actorNumber, out set))
            {
                set = new ActionSet();
                actions[actorNumber] = set;
            }
            if (frame.ActionSet != null)
            {
                set.Actions.Add(frame.ActionSet.Actions);
            }
        }

        public void LogicProcess()
        {
            ServerFrame frame = new ServerFrame { FrameIndex = ++frameIndex };
            frame.Actions.Add(actions);
            foreach (var actor in director.GetAllGameActors())
            {
                frame.Status[actor.Key] = actor.Value.ServerStatus;
            }
            actions.Clear();
            RaiseEventOptions options = new RaiseEventOptions { Receivers = ReceiverGroup.All };
            PhotonNetwork.RaiseEvent((byte)EventCode.ServerFrame, frame.ToByteArray(), options, new SendOptions { Reliability = true });
        }
    }
}
