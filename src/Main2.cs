/*
 * When the play button is pressed, connects with the project settings and joins any open room, or
 * creates a 10-player room if none is found. Once in a room, it loads scene build index 1.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class Main2 : MonoBehaviourPunCallbacks
{
    
    #region start
    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 50), "play"))
        {
            PhotonNetwork.GameVersion = "1";
            PhotonNetwork.ConnectUsingSettings();
        }
    }
    #endregion

    #region Photon Callbacks
    public override void OnConnectedToMaster()
    {
        Debug.Log("OnConnectedToMaster");
        PhotonNetwork.JoinRandomRoom();
    }

    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        Debug.Log("OnJoinRandomFailed");
        PhotonNetwork.CreateRoom(null, new RoomOptions() { MaxPlayers = 10 }, null);
    }

    public override void OnJoinedRoom()
    {
        Debug.Log("OnJoinedRoom");
        PhotonNetwork.LoadLevel(1);
    }
    #endregion
}
