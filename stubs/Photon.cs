// Stand-in for Photon PUN (Photon.Pun, Photon.Realtime, ExitGames.Client.Photon) and its game server:
// the client and an in-process server for this one client. Nothing reaches other clients: there are none.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key] { get => TryGetValue(key, out var v) ? v : null; set => base[key] = value; }
    }

    public class SendOptions
    {
        public bool Reliability;
    }

    public class EventData
    {
        public byte Code;
        public object CustomData;
        public int Sender;
    }
}

namespace Photon.Realtime
{
    public class Player
    {
        public int ActorNumber { get; internal set; } = -1;
        public string NickName;
        public Hashtable CustomProperties { get; } = new Hashtable();
        /// <summary>
        /// Applied at once and with no callback here; in Photon the server takes the change and
        /// every client in the room, this one included, gets OnPlayerPropertiesUpdate.
        /// </summary>
        public void SetCustomProperties(Hashtable propertiesToSet)
        {
            foreach (var pair in propertiesToSet) CustomProperties[pair.Key] = pair.Value;
        }
    }

    public class Room
    {
        internal readonly List<Player> players = new List<Player>();
        internal string version;
        internal int lastActor, lastView;
        public string Name { get; internal set; }
        public int MaxPlayers { get; internal set; }
        public int PlayerCount => players.Count;
        public Hashtable CustomProperties { get; } = new Hashtable();
        /// <summary>
        /// Likewise applied at once here, where Photon sends the change through the server and
        /// calls OnRoomPropertiesUpdate on every client.
        /// </summary>
        public void SetCustomProperties(Hashtable propertiesToSet)
        {
            foreach (var pair in propertiesToSet) CustomProperties[pair.Key] = pair.Value;
        }
    }

    public class RoomOptions
    {
        public int MaxPlayers;
    }

    public class TypedLobby { }

    public enum ReceiverGroup { Others, All, MasterClient }

    public class RaiseEventOptions
    {
        public ReceiverGroup Receivers;
        public int[] TargetActors;
    }

    public enum DisconnectCause { None, DisconnectByClientLogic }

    public interface IOnEventCallback
    {
        void OnEvent(EventData photonEvent);
    }
}

namespace Photon.Pun
{
    public enum RpcTarget { All, Others, MasterClient }

    [AttributeUsage(AttributeTargets.Method)] public class PunRPC : Attribute { }

    public struct PhotonMessageInfo
    {
        public Player Sender;
        public double timestamp;
    }

    public class PhotonStream
    {
        readonly Queue<object> data = new Queue<object>();
        public bool IsWriting { get; }
        public PhotonStream(bool write) { IsWriting = write; }
        public void SendNext(object obj) => data.Enqueue(obj);
        public object ReceiveNext() => data.Dequeue();
    }

    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    public interface IPunInstantiateMagicCallback
    {
        void OnPhotonInstantiate(PhotonMessageInfo info);
    }

    public class PhotonView : MonoBehaviour
    {
        public int ViewID;
        /// <summary>0 for an object of the room, which the master client controls.</summary>
        public int OwnerActorNr;
        public object[] InstantiationData;
        public bool IsMine => OwnerActorNr == 0 ? PhotonNetwork.IsMasterClient : OwnerActorNr == PhotonNetwork.LocalPlayer.ActorNumber;

        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (target == RpcTarget.All || target == RpcTarget.MasterClient && PhotonNetwork.IsMasterClient) Run(methodName, parameters);
        }

        public void RPC(string methodName, Player targetPlayer, params object[] parameters)
        {
            if (targetPlayer == PhotonNetwork.LocalPlayer) Run(methodName, parameters);
        }

        void Run(string methodName, object[] parameters)
        {
            foreach (var c in GetComponents<MonoBehaviour>())
                if (c.GetType().GetMethods().Any(m => m.Name == methodName && m.IsDefined(typeof(PunRPC), true)))
                    EngineHost.Send(c, methodName, parameters);
        }
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnDisconnected(DisconnectCause cause) { }
        public virtual void OnMasterClientSwitched(Player newMasterClient) { }
    }

    public static class PhotonNetwork
    {
        static readonly List<Room> rooms = new List<Room>();
        static List<Action> queued = new List<Action>();
        static float nextSerialize;

        static PhotonNetwork() { EngineHost.FrameEnd += Service; }

        public static string GameVersion;
        public static int SerializationRate = 10;
        public static Player LocalPlayer { get; } = new Player();
        public static Room CurrentRoom { get; private set; }
        public static bool IsConnected { get; private set; }
        public static Player MasterClient => CurrentRoom?.players.FirstOrDefault();
        public static bool IsMasterClient => CurrentRoom != null && MasterClient == LocalPlayer;
        public static Player[] PlayerList => CurrentRoom?.players.ToArray() ?? new Player[0];
        /// <summary>
        /// Local game time here; Photon's PhotonNetwork.Time is the server's clock, shared by all
        /// clients in the room.
        /// </summary>
        public static double Time => UnityEngine.Time.time;

        // Callbacks and events reach this client as the server's answer: on the frame's end.
        static void Service()
        {
            var now = queued;
            queued = new List<Action>();
            foreach (var a in now) a();
            if (CurrentRoom == null || UnityEngine.Time.time < nextSerialize) return;
            nextSerialize = UnityEngine.Time.time + 1f / SerializationRate;
            var info = new PhotonMessageInfo { Sender = LocalPlayer, timestamp = Time };
            foreach (var view in UnityEngine.Object.FindObjectsOfType<PhotonView>().Where(v => v.IsMine))
                foreach (var c in view.GetComponents<MonoBehaviour>().Where(c => c is IPunObservable))
                    EngineHost.Send(c, "OnPhotonSerializeView", new PhotonStream(true), info);
        }

        static void Callback(string name, params object[] args) => queued.Add(() =>
        {
            foreach (var cb in UnityEngine.Object.FindObjectsOfType<MonoBehaviourPunCallbacks>())
                if (cb.isActiveAndEnabled) EngineHost.Send(cb, name, args);
        });

        public static bool ConnectUsingSettings()
        {
            IsConnected = true;
            Callback("OnConnectedToMaster");
            return true;
        }

        public static bool JoinRandomRoom()
        {
            var room = rooms.FirstOrDefault(r => r.version == GameVersion && r.PlayerCount < r.MaxPlayers);
            if (room == null) Callback("OnJoinRandomFailed", (short)32760, "No match found");
            else Join(room);
            return true;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null, TypedLobby typedLobby = null, string[] expectedUsers = null)
        {
            // Photon reads MaxPlayers 0 as no limit, but here a room made with no options gets
            // MaxPlayers 0, and since PlayerCount is never below 0, JoinRandomRoom never picks it.
            var room = new Room { Name = roomName ?? Guid.NewGuid().ToString("N"), MaxPlayers = roomOptions?.MaxPlayers ?? 0, version = GameVersion };
            rooms.Add(room);
            Callback("OnCreatedRoom");
            Join(room);
            return true;
        }

        static void Join(Room room)
        {
            LocalPlayer.ActorNumber = ++room.lastActor;
            room.players.Add(LocalPlayer);
            CurrentRoom = room;
            Callback("OnJoinedRoom");
        }

        public static void Disconnect()
        {
            if (CurrentRoom != null)
            {
                CurrentRoom.players.Remove(LocalPlayer);
                if (CurrentRoom.PlayerCount == 0) rooms.Remove(CurrentRoom);
                CurrentRoom = null;
                LocalPlayer.ActorNumber = -1;
            }
            IsConnected = false;
            Callback("OnDisconnected", DisconnectCause.DisconnectByClientLogic);
        }

        public static void LoadLevel(int levelNumber) => SceneManager.LoadScene(levelNumber);

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null) =>
            Spawn(prefabName, position, rotation, data, LocalPlayer.ActorNumber);

        public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null) =>
            Spawn(prefabName, position, rotation, data, 0);

        // The object is set up inactive, so its scripts wake with their view id, owner and data in place.
        static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, object[] data, int owner)
        {
            var prefab = Resources.Load<GameObject>(prefabName);
            if (CurrentRoom == null || prefab == null)
            {
                Debug.LogError("PhotonNetwork.Instantiate failed: " + prefabName);
                return null;
            }
            prefab.SetActive(false);
            var go = UnityEngine.Object.Instantiate(prefab, position, rotation);
            prefab.SetActive(true);
            var view = go.GetComponent<PhotonView>();
            view.ViewID = ++CurrentRoom.lastView + (owner == 0 ? 0 : owner * 1000);
            view.OwnerActorNr = owner;
            view.InstantiationData = data;
            go.SetActive(true);
            var info = new PhotonMessageInfo { Sender = LocalPlayer, timestamp = Time };
            foreach (var c in go.GetComponents<MonoBehaviour>().Where(c => c is IPunInstantiateMagicCallback))
                EngineHost.Send(c, "OnPhotonInstantiate", info);
            return go;
        }

        /// <summary>
        /// Destroys only this local copy and checks no owner; Photon's version refuses unless this
        /// client owns the object or is the master client, and removes it on every client.
        /// </summary>
        public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);

        public static bool RaiseEvent(byte eventCode, object eventContent, RaiseEventOptions raiseEventOptions, SendOptions sendOptions)
        {
            if (CurrentRoom == null) return false;
            var o = raiseEventOptions ?? new RaiseEventOptions();
            bool toMe = o.TargetActors != null ? o.TargetActors.Contains(LocalPlayer.ActorNumber)
                : o.Receivers == ReceiverGroup.All || o.Receivers == ReceiverGroup.MasterClient && IsMasterClient;
            var ev = new EventData { Code = eventCode, CustomData = eventContent, Sender = LocalPlayer.ActorNumber };
            if (toMe) queued.Add(() =>
            {
                foreach (var cb in UnityEngine.Object.FindObjectsOfType<MonoBehaviourPunCallbacks>())
                    if (cb is IOnEventCallback && cb.isActiveAndEnabled) EngineHost.Send(cb, "OnEvent", ev);
            });
            return true;
        }
    }
}
