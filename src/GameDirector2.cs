/*
 * Runs the match scene. At start each client spawns its own character at a random respawn point,
 * and the master fills the empty seats with bots at random path points. OnEvent replays the state
 * changes the master broadcasts from DemoActor2, resolving view IDs through DemoActor2.GetActor
 * and skipping any actor that is gone. Every second the master checks whether the match has ended
 * and announces the winner to everyone. isFinished then stops further checks and hides the
 * disconnect UI.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using Velriza.Client.Photon.Extension;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GameDirector2 : MonoBehaviourPunCallbacks, IOnEventCallback
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the Winner handler uses it to move the camera.
    /// </summary>
    public static GameDirector2 Instance = null;

    private RootMotion.CameraController cameraController;

    public List<Transform> respawns;
    public List<Transform> pathFindPoints;

    #region Photon Callbacks

    public override void OnDisconnected(DisconnectCause cause)
    {
        // A disconnect after the result shows no UI.
        if(!this.isFinished)
        {
            GameUIManage.mInstance.ShowDisconnectUI();
        }
        
    }
    #endregion

    bool isFinished = false;

    public void OnEvent(EventData photonEvent)
    {
        switch (photonEvent.Code)
        {
            case (byte)EventCode.Raise:
                {
                    int[] datas = ((int[])photonEvent.CustomData);
                    // The payload is the raiser's view ID, then the victim's, as sent by RaiseOne.
                    if (datas.Length != 2)
                        return;
                    DemoActor2 raiser = DemoActor2.GetActor(datas[0]);
                    DemoActor2 victim = DemoActor2.GetActor(datas[1]);
                    if (raiser != null && victim != null)
                    {
                        raiser.DoRaise(victim);
                    }
                }
                break;
            case (byte)EventCode.DropOne:
                {
                    object[] data = ((object[])photonEvent.CustomData);
                    // The payload is dropper, dropped, position and rotation, as sent by DropOne.
                    if (data.Length != 4)
                        return;
                    DemoActor2 dropper = DemoActor2.GetActor((int)data[0]);
                    DemoActor2 dropped = DemoActor2.GetActor((int)data[1]);
                    Vector3 position = (Vector3)data[2];
                    Quaternion rotation = (Quaternion)data[3];
                    if (dropper != null && dropped != null)
                    {
                        dropper.DoDrop(dropped, position, rotation);
                    }
                }
                break;
            case (byte)EventCode.Struggle:
                {
                    int[] datas = ((int[])photonEvent.CustomData);
                    if (datas.Length != 2)
                        return;
                    // The order here is struggler then carrier, the reverse of the Raise payload.
                    DemoActor2 victim = DemoActor2.GetActor(datas[0]);
                    DemoActor2 raiser = DemoActor2.GetActor(datas[1]);
                    if (victim != null && raiser != null)
                    {
                        victim.DoStruggle(raiser);
                    }
                }
                break;
            case (byte)EventCode.Winner:
                {
                    this.isFinished = true;
                    // An id of 0 means no actor was left; GetActor then returns null, and only
                    // isFinished changes.
                    int id = (int)photonEvent.CustomData;
                    DemoActor2 crownActor = DemoActor2.GetActor(id);
                    if (crownActor != null)
                    {
                        Instance.SetCameraTarget(crownActor.bodyTransform);
                        crownActor.mActionControl.VictoryAction();
                        if (crownActor.IsMine)
                            GameUIManage.mInstance.ShowResult(DemoActor2.GetAllActors().Count(), crownActor.Score);

                    }
                }
                break;
            case (byte)EventCode.Life:
                {
                    // Only the master receives this event. The property keyed by the id is read,
                    // counting 0 if absent, and raised by one, so 2 becomes 3; it is that actor's
                    // Score.
                    int toDead = (int)photonEvent.CustomData;
                    PhotonNetwork.CurrentRoom.SetRoomProperty(toDead.ToString(), PhotonNetwork.CurrentRoom.GetRoomProperty<int>(toDead.ToString()) + 1);
                }
                break;
            case (byte)EventCode.Crouch:
                {
                    int actorview = (int)photonEvent.CustomData;
                    DemoActor2 crouchActor = DemoActor2.GetActor(actorview);
                    if (crouchActor != null)
                    {
                        crouchActor.DoCrouch();
                    }
                }
                break;
        }
    }

    private void Awake()
    {
        Instance = this;
        this.cameraController = Camera.main.GetComponent<RootMotion.CameraController>();
        this.respawns = new List<Transform>();
        // Children of these scene objects become spawn points and bot start points.
        foreach (var p in GameObject.Find("Respewn").transform)
        {
            this.respawns.Add((Transform)p);
        }
        this.pathFindPoints = new List<Transform>();
        foreach (var p in GameObject.Find("NavPoint").transform)
        {
            this.pathFindPoints.Add((Transform)p);
        }
        // The first check runs after 1 s, then once every second.
        this.InvokeRepeating("CheckGameOver", 1f, 1f);
    }

    public void OnDestroy()
    {
        Instance = null;
        // Clears the out flag so the player counts as active again.
        PhotonNetwork.LocalPlayer.SetPlayerProperty<bool>("b", false);
    }

    void Start()
    {
        GameObject tmpNewObj;

        string prefabName = "Prefabs/SoftCharacter";
        Vector3 instantiatePos = respawns[UnityEngine.Random.Range(0, respawns.Count)].position;
        Quaternion instantiateRot = Quaternion.identity;
        // Must match the indexes DemoActor2 reads: nickname, country from player property "a",
        // then body index.
        object[] instantiationData=new object[] {
            UserDataManagement.GetNickName(),
            PhotonNetwork.LocalPlayer.GetPlayerProperty<string>("a"),
            UserDataManagement.GetPlayerBodyIndex()
        };

        tmpNewObj = PhotonNetwork.Instantiate(prefabName, instantiatePos, instantiateRot, 0,instantiationData);
        //如果生成了，则进行摄像机移动了
        if (tmpNewObj != null)
        {
            cameraController.target = tmpNewObj.transform.Find("Body");
        }

        if (PhotonNetwork.IsMasterClient&&PhotonNetwork.CurrentRoom.PlayerCount<PhotonNetwork.CurrentRoom.MaxPlayers)
        {
            // Bots fill the room up to its size; MaxPlayers 10 with 3 players spawns 7 bots. As
            // scene objects they belong to the room, not to this client.
            int botCount = PhotonNetwork.CurrentRoom.MaxPlayers - PhotonNetwork.CurrentRoom.PlayerCount;
            for (int i = 0; i < botCount; i++)
            {
                string botCountryCode= DataUtil.GetRandomCountryCode();
                string botName= DataUtil.GetRandomName();
                prefabName = "Prefabs/BotSoftCharacter";
                instantiatePos = pathFindPoints[UnityEngine.Random.Range(0, pathFindPoints.Count)].position;
                instantiateRot = Quaternion.identity;
                // The integer Random.Range excludes its upper bound, giving 0 to 14, the keys of
                // DemoActor2's body table.
                instantiationData = new object[]{
                    botName,
                    botCountryCode,
                    UnityEngine.Random.Range(0,15)
                };
                PhotonNetwork.InstantiateSceneObject(prefabName, instantiatePos, instantiateRot, 0, instantiationData);
            }
        }

    }

    public void SetCameraTarget(Transform t)
    {

        cameraController.target = t;
    }

    public void CheckGameOver()//游戏结束结算函数
    {
        if (!PhotonNetwork.IsMasterClient)
            return;
        if (this.isFinished)
            return;
        int checkPlayNum = 0;
        // Counts players without the out flag and stops at two, since only "one or none" matters.
        foreach (Player pl in PhotonNetwork.PlayerList)
        {
            if (pl.GetPlayerProperty<bool>("b"))
            {
                continue;
            }
            checkPlayNum++;
            if (checkPlayNum > 1)
            {
                break;
            }
        }
        if (checkPlayNum <= 1)
        {
            IEnumerable<DemoActor2> actorEnumerator = DemoActor2.GetAllActors();
            var allCount = actorEnumerator.Count();

            // The match ends only when at most one character, human or bot, is left in the
            // registry.
            if (allCount <= 1)
            {
                this.isFinished = true;
                // The Winner content is that actor's view ID, or 0 when no actor remains.
                var lastId = allCount == 1 ? actorEnumerator.ElementAt(0).ViewId : 0;
                byte eventCode = (byte)GameDirector2.EventCode.Winner;
                object content = lastId;
                PhotonNetwork.RaiseEvent(eventCode, content, new RaiseEventOptions { Receivers = ReceiverGroup.All }, new SendOptions { Reliability = true });
            }
        }
    }
}
