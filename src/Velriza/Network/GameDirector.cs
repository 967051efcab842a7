/*
 * Runs a fixed-rate frame loop over Photon in which the master client hosts a GameServer. Clients
 * send ClientFrame messages, stamped with the latest frame index they know, to the master as
 * Protobuf bytes; the master passes its own straight to the server. ServerFrame events carry
 * per-actor status and actions, which OnServerFrame routes to the registered IGameActor instances
 * along with an estimate of how late the frame arrived. When the master role moves, the old host
 * drops its server and the new one starts a server from its current frame index.
 */
using ExitGames.Client.Photon;
using Google.Protobuf;
using Photon.Pun;
using Photon.Realtime;
using Velriza.Protocol.Photon.Client;
using System.Collections.Generic;
using UnityEngine;

namespace Velriza.Network
{
    /// <summary>
    /// 游戏场景里的服务器
    /// </summary>
    public class GameDirector : MonoBehaviourPunCallbacks, IOnEventCallback
    {
        /// <summary>
        /// The scene's single instance, used by the static methods, which log an error or return
        /// when it is null.
        /// </summary>
        private static GameDirector _instance;

        private uint frameIndex = 0;
        //帧率
        public uint FrameRate = 30;
        private bool isFrameZeroSet = false;
        private float frameZeroTime = 0;
        /// <summary>
        /// Seconds per frame, fixed in Awake from FrameRate; 30 gives about 0.0333.
        /// </summary>
        public static float FrameTime { get; private set; }

        private GameServer server;

        private Dictionary<uint, IGameActor> actors = new Dictionary<uint, IGameActor>();

        private static SendOptions sendOptions = new SendOptions()
        {
            Reliability = true
        };

        private void Awake()
        {
            _instance = this;
            FrameTime = 1.0f / FrameRate;
        }

        private void Start()
        {
            SetMasterServer();
            // Spawns this client's networked object.
            PhotonNetwork.Instantiate("demo/Cube", Vector3.zero, Quaternion.identity);
        }

        private void OnDestroy()
        {
            _instance = null;
        }

        public IEnumerable<KeyValuePair<uint,IGameActor>> GetAllGameActors()
        {
            return this.actors;
        }


        #region Photon Callbacks
        public override void OnMasterClientSwitched(Player newMasterClient)
        {
            if (newMasterClient != PhotonNetwork.LocalPlayer)
            {
                ClearMasterServer();
            }
            else
            {
                SetMasterServer();
            }
        }
        #endregion

        private void SetMasterServer()
        {
            if (PhotonNetwork.IsMasterClient)
            {
                // Starts from the last frame index seen, so frame numbering continues after a
                // master change.
                server = new GameServer(this, FrameRate, frameIndex);
                float tick = 1.0f / FrameRate;
                //每帧的执行返回确定结果
                InvokeRepeating("LogicProcess", tick, tick);
            }
        }

        private void ClearMasterServer()
        {
            if (server != null)
            {
                server = null;
                CancelInvoke("LogicProcess");
            }
        }

        private void LogicProcess()
        {
            server.LogicProcess();
        }

        public static void AddActor(uint id, IGameActor actor)
        {
            if (_instance != null)
            {
                _instance.actors[id] = actor;
            }
            else
            {
                Debug.LogError("director is null !!!");
            }
        }

        public static void RemoveActor(uint id)
        {
            if (_instance != null)
            {
                _instance.actors.Remove(id);
            }
            else
            {
                Debug.LogError("director is null !!!");
            }
        }

        public static void SendClientFrame(ClientFrame frame)
        {
            if (_instance == null)
            {
                return;
            }

            // Stamps the frame with the last server frame index this client has seen.
            frame.FrameIndex = _instance.frameIndex;
            if (_instance.server==null)
            {
                RaiseEventOptions options = new RaiseEventOptions()
                {
                    TargetActors = new[] { PhotonNetwork.MasterClient.ActorNumber }
                };
                PhotonNetwork.RaiseEvent((byte)EventCode.ClientFrame, frame.ToByteArray(), options, sendOptions);
            }
            else
            {
                // The master passes its own frame directly, with its actor number as the sender
                // id, just as remote frames carry theirs.
                _instance.server.OnClientFrame((uint)PhotonNetwork.LocalPlayer.ActorNumber, frame);
            }
        }

        public void OnServerFrame(ServerFrame frame)
        {
            //设置每帧的变化
            frameIndex = frame.FrameIndex;
            if (!isFrameZeroSet)
            {
                isFrameZeroSet = true;
                // The first frame fixes the local time of frame 0. At 30 fps, frame 60 arriving at
                // 10.0 s gives 8.0 s.
                frameZeroTime = Time.realtimeSinceStartup - frameIndex * FrameTime;
            }

            // How late this frame is. With frame zero at 8.0 s, frame 90 arriving at 11.1 s with a
            // deltaTime of 0.016 gives 11.1 - 11.0 - 0.016 = 0.084 s.
            float delayTime = Time.realtimeSinceStartup - (frameZeroTime + frameIndex * FrameTime) - Time.deltaTime;

            // Statuses are applied before the same frame's actions, and ids with no registered
            // actor are skipped.
            if (frame.Status != null)
            {
                //最终服务器计算出的每帧状态数据
                foreach (var statusPair in frame.Status)
                {
                    IGameActor actor = null;
                    if (actors.TryGetValue(statusPair.Key, out actor))
                    {
                        //设置当前时间运行到什么状态了
                        actor.OnStatus(statusPair.Value);
                    }
                }
            }
            
            foreach (var actionsPair in frame.Actions)
            {
                IGameActor actor = null;
                if (actors.TryGetValue(actionsPair.Key, out actor))
                {
                    actor.OnActions(delayTime, actionsPair.Value.Actions);
                }
            }
        }

        #region Photon Callbacks
        public void OnEvent(EventData photonEvent)
        {
            switch (photonEvent.Code)
            {
                case (byte)EventCode.ClientFrame:
                    {
                        // Only the client hosting the server parses client frames; the others
                        // ignore them.
                        if (server != null)
                        {
                            ClientFrame clientFrame = ClientFrame.Parser.ParseFrom((byte[])photonEvent.CustomData);
                            server.OnClientFrame((uint)photonEvent.Sender, clientFrame);
                        }
                        break;
                    }
                case (byte)EventCode.ServerFrame:
                    {
                        // Any client that receives a server frame applies it through
                        // OnServerFrame.
                        ServerFrame serverFrame = ServerFrame.Parser.ParseFrom((byte[])photonEvent.CustomData);
                        OnServerFrame(serverFrame);
                        break;
                    }
            }
        }
        #endregion
    }
}
