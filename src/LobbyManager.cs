using Photon.Realtime;

namespace Photon.Pun.GangBrawl.PunBasics
{
    /// <summary>
    /// Matchmaking from the lobby: connect, join a random room or create one for 10 players, then
    /// load the match scene (build index 1).
    /// </summary>
    public class LobbyManager : MonoBehaviourPunCallbacks
    {
        public static LobbyManager mInstance;

        private void Awake()
        {
            mInstance = this;
        }

        private void OnDestroy()
        {
            mInstance = null;
        }

        public void Match()
        {
            // Photon only matches clients of the same game version.
            PhotonNetwork.GameVersion = GameDataController.GameVersion;
            if (PhotonNetwork.IsConnected)
            {
                PhotonNetwork.JoinRandomRoom();
            }
            else
            {
                PhotonNetwork.ConnectUsingSettings();
            }
        }

        public override void OnConnectedToMaster()
        {
            PhotonNetwork.JoinRandomRoom();
        }

        public override void OnJoinRandomFailed(short returnCode, string message)
        {
            PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = 10 });
        }

        public override void OnJoinedRoom()
        {
            PhotonNetwork.LoadLevel(1);
        }
    }
}
