/*
 * Drives one networked brawler character, human or bot, whose instantiation data carries its
 * nickname, country and body index. An owned character reads input each frame and asks for a
 * raise, drop, struggle or crouch through RPCs. The master client checks each request, applies it
 * with the matching Do method, then raises an event so GameDirector2 runs the same Do method on
 * the other clients. Characters owned elsewhere are smoothed toward the pose received in
 * OnPhotonSerializeView. A static registry keyed by PhotonView ID lets either side find the
 * partner named by relateId; an entry lives from Awake to OnDestroy.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using Velriza.Client.Photon.Extension;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// States of the carry interaction. DoRaise sets Raising and BeRaised as a pair, and Flying lasts
/// until the ground is hit or three seconds pass.
/// </summary>
public enum ActorStatus
{
    Normal,
    Raising,
    BeRaised,
    Flying
}

public class DemoActor2 : MonoBehaviour, IPunObservable
{
    /// <summary>
    /// Gap in world units between the body and the last received network position. It is recomputed
    /// on each receive and sets the per-frame step size in Update.
    /// </summary>
    private float m_Distance;
    /// <summary>
    /// Angle in degrees between the current and the received rotation, used like m_Distance for
    /// rotation smoothing.
    /// </summary>
    private float m_Angle;

    private PhotonView m_PhotonView;
    public ActionControl mActionControl;

    public Vector3 m_NetworkPosition;
    private Quaternion m_NetworkRotation;
    private Vector3 m_NetworkVelocity;
    private Vector3 m_NetworkAngularVelocity;
    public Transform bodyTransform;
    public Rigidbody m_Rigidbody;

    public ActorStatus actorStatus = ActorStatus.Normal;

    /// <summary>
    /// raise or throw target id
    /// </summary>
    public int relateId;
    /// <summary>
    /// View ID of the actor that last threw this one, or 0 for none. DoDrop sets it, and DoStruggle
    /// and Reset clear it. OnDestroy reports it so that actor gets the credit.
    /// </summary>
    public int lastDropId;

    /// <summary>
    /// Time.time of the last accepted fire press. It enforces a 0.2 s cooldown on raising and 0.8 s
    /// on dropping.
    /// </summary>
    private float actionTime;
    private CharacterInput input;

    /// <summary>
    /// Break-free counter. Each fire press while BeRaised adds one, Update takes one away every 0.2
    /// s, and reaching 8 sends Struggle.
    /// </summary>
    private int mStruggleCount = 0;
    private float mStruggleTime = 0;

    /// <summary>
    /// Live actors keyed by PhotonView ID, filled in Awake and emptied in OnDestroy. GameDirector2
    /// resolves event ids through it.
    /// </summary>
    private static Dictionary<int, DemoActor2> actors = new Dictionary<int, DemoActor2>();
    public Transform HUDBar;
    public Transform championSprite;
    /// <summary>
    /// The local human character, or null after it is destroyed. Bots never become Mine because
    /// IsMine excludes them.
    /// </summary>
    public static DemoActor2 Mine = null;

    public bool IsBot()
    {
        return this.input.isBot;
    }

    public bool IsMine
    {
        get
        {
            // A bot owned by this client still counts as not mine, so its Update takes the remote
            // branch.
            return m_PhotonView.OwnerActorNr == PhotonNetwork.LocalPlayer.ActorNumber&&!this.IsBot();
        }
    }

    public string Country
    {
        get
        {
            // Instantiation data is ordered nickname, country, body index, matching the array
            // built in GameDirector2.Start.
            return (string)m_PhotonView.InstantiationData[1];
        }
    }

    public string NickName
    {
        get
        {
            return (string)m_PhotonView.InstantiationData[0];
        }
    }

    public int ViewId
    {
        get
        {
            // Returns 0 before Awake has cached the view.
            return this.m_PhotonView == null ? 0 : this.m_PhotonView.ViewID;
        }
    }

    public int Score
    {
        get
        {
           // A room property keyed by the view id as text. The Life event adds one to it each time
           // an actor this one last threw is destroyed; it reads 0 when the property is absent.
           return PhotonNetwork.CurrentRoom.GetRoomProperty<int>(this.ViewId.ToString());
        }
    }

    public int BodyIndex
    {
        get
        {
            return (int)m_PhotonView.InstantiationData[2];
        }
    }

    /// <summary>
    /// Maps a body index to a pair: element 0 picks the Head prefab and element 1 the BodyMat
    /// material, so body index 2 loads Head_3 and Body_5. Keys 0 to 14 match the bots'
    /// Random.Range(0,15).
    /// </summary>
    private static readonly Dictionary<int, int[]> bodyIndexDict = new Dictionary<int, int[]>
    {
        { 0, new[] {1, 10} },
        { 1, new[] {2, 3} },
        { 2, new[] {3, 5} },
        { 3, new[] {4, 2} },
        { 4, new[] {5, 4} },
        { 5, new[] {6, 11} },
        { 6, new[] {7, 5} },
        { 7, new[] {8, 10} },
        { 8, new[] {9, 9} },
        { 9, new[] {10, 12} },
        { 10, new[] {11, 1} },
        { 11, new[] {12, 14} },
        { 12, new[] {13, 7} },
        { 13, new[] {14, 8} },
        { 14, new[] {15, 13} },
    };

    #region Photon Callbacks
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Reads below must follow this exact order: position, rotation, velocity, angular
        // velocity.
        if (stream.IsWriting)
        {
            stream.SendNext(bodyTransform.position);
            stream.SendNext(bodyTransform.rotation);
            stream.SendNext(m_Rigidbody.velocity);
            stream.SendNext(m_Rigidbody.angularVelocity);
        }
        else
        {
            m_NetworkPosition = (Vector3)stream.ReceiveNext();
            m_NetworkRotation = (Quaternion)stream.ReceiveNext();
            m_NetworkVelocity = (Vector3)stream.ReceiveNext();
            m_NetworkAngularVelocity = (Vector3)stream.ReceiveNext();

            // Seconds since the sender wrote the data, used to extrapolate. For example, velocity
            // (2,0,0) with a lag of 0.1 moves the target 0.2 units along x.
            float lag = Mathf.Abs((float)(PhotonNetwork.Time - info.timestamp));
            m_NetworkPosition += (this.m_NetworkVelocity * lag);
            this.m_Distance = Vector3.Distance(bodyTransform.position, m_NetworkPosition);
            m_NetworkRotation = Quaternion.Euler(m_NetworkAngularVelocity * lag) * m_NetworkRotation;

            this.m_Angle = Quaternion.Angle(bodyTransform.rotation, m_NetworkRotation);

        }
    }
    #endregion

    public void Awake()
    {
        this.m_PhotonView = this.GetComponent<PhotonView>();
        this.mActionControl = this.GetComponent<ActionControl>();
        bodyTransform = transform.GetChild(0);
        m_NetworkPosition = Vector3.zero;
        m_NetworkRotation = Quaternion.identity;
        // Registration comes first so other code can find this actor by ID as soon as it exists.
        actors[m_PhotonView.ViewID] = this;
        // A body index that is not a table key throws here.
        var indexs = bodyIndexDict[this.BodyIndex];
        var bodyRender=transform.GetComponentInChildren<SkinnedMeshRenderer>();
        bodyRender.material = Resources.Load<Material>($"BodyMat/Body_{indexs[1]}");
        // The model's head node is replaced by the loaded head prefab, placed at the same pose
        // under the same parent.
        var headPoint=transform.Find("Body/Body_01/Body_02/Body_03/Neck/modelling01");
        var head=Object.Instantiate(Resources.Load<GameObject>($"Head/Head_{indexs[0]}"),headPoint.position,headPoint.rotation,headPoint.parent);
        head.transform.localScale=Vector3.one;
        Destroy(headPoint.gameObject);
        m_Rigidbody = bodyTransform.GetComponent<Rigidbody>();
        // input must be cached before IsMine is read, because IsMine calls IsBot on it.
        this.input = this.GetComponent<CharacterInput>();
        if(this.IsMine)
        {
            Mine = this;
        }
    }

    public void OnDestroy()
    {
        // Credits the thrower: the master handles Life by adding one to the room property named
        // after lastDropId.
        if(this.lastDropId>0)
        {
            byte eventCode = (byte)GameDirector2.EventCode.Life;
            object content = this.lastDropId;
            PhotonNetwork.RaiseEvent(eventCode, content, new RaiseEventOptions { Receivers = ReceiverGroup.MasterClient }, new SendOptions { Reliability = true });
        }
        if(this.HUDBar!=null)
        {
            Destroy(this.HUDBar.gameObject);
        }
        if (this.IsMine)
        {

            // Runs before the removal at the end, so the count still includes this actor.
            GameUIManage.mInstance.ShowResult(GetAllActors().Count(), DemoActor2.Mine == null ? 0 : DemoActor2.Mine.Score);
            // Player property "b" marks this player as out, and CheckGameOver in GameDirector2
            // skips such players.
            PhotonNetwork.LocalPlayer.SetPlayerProperty("b",true);
            DemoActor2.Mine = null;
        }
        // A destroyed carrier or carried actor releases its partner so neither stays locked in the
        // pair states.
        switch (this.actorStatus)
        {
            case ActorStatus.Raising:
            case ActorStatus.BeRaised:
                Reset(DemoActor2.GetActor(this.relateId));
                break;
        }
        actors.Remove(this.m_PhotonView.ViewID);
    }


    public void Update()
    {
        if (this.IsMine == false)
        {
            switch (this.actorStatus)
            {
                case ActorStatus.Normal:
                case ActorStatus.Raising:
                    // On the master client bots are not moved from network data; every other
                    // remote actor is.
                    if (!PhotonNetwork.IsMasterClient || !this.IsBot())
                    {
                        // Each frame steps m_Distance divided by SerializationRate. With a rate of
                        // 10 and a 1-unit gap, each frame moves 0.1 units.
                        bodyTransform.position = Vector3.MoveTowards(bodyTransform.position, this.m_NetworkPosition, this.m_Distance * (1.0f / PhotonNetwork.SerializationRate));
                        bodyTransform.rotation = Quaternion.RotateTowards(bodyTransform.rotation, this.m_NetworkRotation, this.m_Angle * (1.0f / PhotonNetwork.SerializationRate));
                        // Velocities are copied so physics carries the motion on between updates.
                        m_Rigidbody.velocity = this.m_NetworkVelocity;
                        m_Rigidbody.angularVelocity = this.m_NetworkAngularVelocity;
                    }
                    break;
                case ActorStatus.BeRaised:
                    break;
                case ActorStatus.Flying:
                    // Flying also times out on remote copies, so the state cannot stick if a
                    // ground hit is missed.
                    flyTime += Time.deltaTime;
                    if (flyTime >= 3f)
                    {
                        flyTime = 0;
                        this.actorStatus = ActorStatus.Normal;
                    }
                    break;
            }
        }
        else
        {
            // The counter decays by one every 0.2 s, so reaching 8 takes more than five presses a
            // second.
            if (Time.time > this.mStruggleTime + 0.2f)
            {
                if (mStruggleCount > 0)
                {
                    mStruggleCount--;
                    this.mStruggleTime = Time.time;
                }
                else
                    this.mStruggleTime = Time.time;
            }
            switch (this.actorStatus)
            {
                case ActorStatus.Normal:
                    if (input.PressFire())
                    {
                        // Returning ends this Update early, so the break-free logo is not
                        // refreshed this frame.
                        if (Time.time - actionTime < 0.2f)
                            return;
                        actionTime = Time.time;
                        int victimId = 0;
                        RaycastHit tmpRayInfo;
                        // The ray starts 0.6 units ahead of the body and reaches 2 units further.
                        if (Physics.Raycast(bodyTransform.position + bodyTransform.forward * 0.6f, bodyTransform.forward, out tmpRayInfo, 2))
                        {
                            PhotonView victimView = tmpRayInfo.transform.root.GetComponent<PhotonView>();
                            if (victimView != null)
                            {
                                victimId = victimView.ViewID;
                            }
                        }
                        // Sent to every client so all of them play the drag animation; victimId 0
                        // means nothing was hit.
                        m_PhotonView.RPC("RaiseOne", RpcTarget.All, victimId);
                    }
                    else if(input.PressCrouch())
                    {
                        // The master decides the crouch and then broadcasts it.
                        m_PhotonView.RPC("Crouch", PhotonNetwork.MasterClient);
                    }
                    break;
                case ActorStatus.Raising:
                    if (input.PressFire())
                    {
                        if (Time.time - actionTime < 0.8f)
                            return;
                        actionTime = Time.time;
                        // The owner's current pose is sent so the master and the other clients
                        // place the dropper where the owner saw it.
                        m_PhotonView.RPC("DropOne", PhotonNetwork.MasterClient, bodyTransform.position, bodyTransform.rotation);
                    }
                    break;
                case ActorStatus.BeRaised:
                    if (input.PressFire())
                    {
                        mStruggleCount++;
                        if (mStruggleCount >= 8)
                        {
                            m_PhotonView.RPC("Struggle", PhotonNetwork.MasterClient);
                            // The counter restarts after each request, whatever the master
                            // decides.
                            mStruggleCount = 0;
                        }
                    }
                    break;
                case ActorStatus.Flying:
                    flyTime += Time.deltaTime;
                    if (flyTime >= 3f)
                    {
                        flyTime = 0;
                        this.actorStatus = ActorStatus.Normal;
                    }
                    break;
                default: break;
            }
            GameUIManage.mInstance.RefreshBreakFreeLogo(mStruggleCount);

        }




    }

    /// <summary>
    /// Returns null for an unknown id; callers check for this.
    /// </summary>
    public static DemoActor2 GetActor(int id)
    {
        DemoActor2 actor = null;
        actors.TryGetValue(id, out actor);
        return actor;
    }

    /// <summary>
    /// A live view of the registry that changes as actors come and go.
    /// </summary>
    public static IEnumerable<DemoActor2> GetAllActors()
    {
        return actors.Values;
    }
    /// <summary>
    /// Landing on a collider tagged Ground ends Flying before the three seconds are up.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        if (actorStatus == ActorStatus.Flying)
        {
            if (collision.gameObject.CompareTag("Ground"))
            {
                flyTime = 0;
                actorStatus = ActorStatus.Normal;
            }
        }
    }


    [PunRPC]
    public void RaiseOne(int beRaiseId)
    {
        // Every client animates; only the master goes on to change state.
        this.mActionControl.Drag();
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }
        // Rejects a miss (id 0), an actor raising itself, and a raiser that is already busy.
        if (beRaiseId != 0 && this.m_PhotonView.ViewID != beRaiseId && this.actorStatus == ActorStatus.Normal)
        {
            DemoActor2 victim = null;
            if (actors.TryGetValue(beRaiseId, out victim))
            {
                if(victim.actorStatus==ActorStatus.Normal)//拥抱时，被拥抱这可能是另外状态
                {
                    // The master applies the state first. The Raise event then repeats it on the
                    // other clients, carrying the raiser and then the victim.
                    DoRaise(victim);
                    byte eventCode = (byte)GameDirector2.EventCode.Raise;
                    int[] content = new[] { this.m_PhotonView.ViewID, beRaiseId };
                    PhotonNetwork.RaiseEvent(eventCode, content, new RaiseEventOptions { Receivers = ReceiverGroup.Others }, new SendOptions { Reliability = true });
                }
            }
        }
    }

    /// <summary>
    /// Links both actors: each one's relateId and curInteractionObj point at the other.
    /// </summary>
    public void DoRaise(DemoActor2 raised)
    {
        raised.actorStatus = ActorStatus.BeRaised;
        raised.relateId = this.ViewId;
        raised.mActionControl.curInteractionObj = this.mActionControl;
        raised.mActionControl.mState = State.BeDrag;

        this.actorStatus = ActorStatus.Raising;
        this.relateId = raised.ViewId;
        this.mActionControl.curInteractionObj = raised.mActionControl;
        this.mActionControl.mState = State.Lift;
    }

    [PunRPC]
    public void DropOne(Vector3 position, Quaternion rotation)
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }
        if (this.actorStatus == ActorStatus.Raising)
        {
            // relateId still names the target here, and the event reads it next; it is cleared
            // only afterward.
            DoDrop(DemoActor2.GetActor(this.relateId), position, rotation);
            byte eventCode = (byte)GameDirector2.EventCode.DropOne;
            object[] content = new object[] { this.m_PhotonView.ViewID, this.relateId, position, rotation };     // Array contains follow info: dropper id, drop target id, position, rotation
            PhotonNetwork.RaiseEvent(eventCode, content, new RaiseEventOptions { Receivers = ReceiverGroup.Others }, new SendOptions { Reliability = true });
            this.relateId = 0;
        }
    }

    /// <summary>
    /// Returns the dropper to Normal at the given pose. It sends the dropped actor Flying along the
    /// dropper's facing and records the dropper as its thrower. A null target still resets the
    /// dropper.
    /// </summary>
    public void DoDrop(DemoActor2 dropped, Vector3 position, Quaternion rotation)
    {
        this.actorStatus = ActorStatus.Normal;
        this.lastDropId = 0;
        this.mActionControl.mState = State.Throw;

        this.mActionControl.curInteractionObj = null;
        bodyTransform.position = position;
        bodyTransform.rotation = rotation;

        if (dropped != null)
        {
            dropped.actorStatus = ActorStatus.Flying;
            dropped.relateId = 0;
            dropped.lastDropId = this.ViewId;
            dropped.mActionControl.beThrowDir = bodyTransform.eulerAngles;
            dropped.mActionControl.mState = State.BeThrow;
            dropped.mActionControl.curInteractionObj = null;
        }

    }

    [PunRPC]
    public void Struggle()
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }
        // Only a carried actor can struggle; relateId names its carrier until it is cleared after
        // the event.
        if (this.actorStatus == ActorStatus.BeRaised)
        {
            DoStruggle(DemoActor2.GetActor(this.relateId));
            byte eventCode = (byte)GameDirector2.EventCode.Struggle;
            int[] content = new int[] { this.m_PhotonView.ViewID, this.relateId };     // Array contains follow info: struggler id, raiser id
            PhotonNetwork.RaiseEvent(eventCode, content, new RaiseEventOptions { Receivers = ReceiverGroup.Others }, new SendOptions { Reliability = true });
            this.relateId = 0;
        }
    }

    /// <summary>
    /// Frees the struggler into the escape state and returns the carrier, if found, to Normal with
    /// no interaction state.
    /// </summary>
    public void DoStruggle(DemoActor2 raising)
    {
        this.actorStatus = ActorStatus.Normal;
        this.lastDropId = 0;
        this.mActionControl.mState = State.Escape;

        this.mActionControl.curInteractionObj = null;

        if (raising != null)
        {
            raising.actorStatus = ActorStatus.Normal;
            raising.relateId = 0;
            raising.lastDropId = 0;
            raising.mActionControl.mState = State.None;
            raising.mActionControl.curInteractionObj = null;
        }

    }

    [PunRPC]
    public void Crouch()
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }
        // Only an actor in the Normal state may crouch.
        if (this.actorStatus == ActorStatus.Normal)
        {
            DoCrouch();
            byte eventCode = (byte)GameDirector2.EventCode.Crouch;
            object content = this.m_PhotonView.ViewID;
            PhotonNetwork.RaiseEvent(eventCode, content, new RaiseEventOptions { Receivers = ReceiverGroup.Others }, new SendOptions { Reliability = true });
        }
    }
    public void DoCrouch()
    {

        mActionControl.Crouch();
    }

    /// <summary>
    /// Clears this actor's pair state and, if the partner is found, the partner's too.
    /// </summary>
    private void Reset(DemoActor2 relater)
    {
        this.actorStatus = ActorStatus.Normal;
        this.lastDropId = 0;
        this.relateId = 0;
        if (relater != null)
        {
            relater.actorStatus = ActorStatus.Normal;
            relater.relateId = 0;
            relater.lastDropId = 0;
            relater.mActionControl.mState = State.None;
            relater.mActionControl.curInteractionObj = null;
        }
    }
    private float flyTime = 0;


}
