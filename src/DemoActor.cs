/*
 * Moves one networked actor by sending per-frame action frames to GameDirector and applying the
 * action batches that come back. It blends between a confirmed position and a predicted one. The
 * owner's Update turns W or S into a Move action, sends it, and advances predictedPosition at most
 * once per incoming batch. OnActions resets that allowance, moves confirmedPosition one frame
 * ahead for the first Move and sets how long the glide lasts. Update then eases the transform
 * toward predictedPosition over that time. The actor registers with GameDirector under its Photon
 * sender number and is removed on destroy.
 */
using Velriza.Protocol.Photon.Client;
using Photon.Pun;
using Velriza.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  这是使用RPC来实现最简单的同步玩家的移动行为demo
///  对单一角色采用保存位置方式来进行同步，目前只同步移动action
///  因为使用了位置固定，所以动画会有穿帮，并且没有做转向
///  对于动作的局部预测做了验证
/// </summary>
public class DemoActor : MonoBehaviour, IGameActor, IPunInstantiateMagicCallback
{
    /// <summary>
    /// Position agreed by the last action batch; ServerStatus reports it, and each batch with a
    /// Move advances it by one frame of movement.
    /// </summary>
    Vector3 confirmedPosition;
    Quaternion confirmedRotation;
    Vector3 predictedPosition;
    Quaternion predictedRotation;
    /// <summary>
    /// Seconds left to reach predictedPosition; Update spends it with Time.deltaTime and the
    /// owner's prediction adds one FrameTime.
    /// </summary>
    float timeToPredictStatus;
    /// <summary>
    /// True once the owner has predicted ahead since the last batch, which limits local prediction
    /// to one frame per batch.
    /// </summary>
    bool isLocalPredicted;
    int actorId = 0;
    bool isJump = false;
    // IActor Interface 部分
    public ClientStatus ServerStatus
    {
        // Reports the confirmed pose, not the on-screen transform, with rotation as Euler angles.
        get
        {
            //set server status and return
            return new ClientStatus
            {

                Position = confirmedPosition.ToNetworkVector3f(),
                Rotation = confirmedRotation.eulerAngles.ToNetworkVector3f(),
            };
        }
    }


    public void OnActions(float advancedTime, IEnumerable<Velriza.Protocol.Photon.Client.Action> actions)
    {
        isLocalPredicted = false;
        // advancedTime is how far into the frame the batch already is; the rest of FrameTime is
        // left for Update's glide.
        timeToPredictStatus = GameDirector.FrameTime - advancedTime;
        bool flagSyncPosition = false;
        foreach (var action in actions)
        {
            switch (action.TypeCase)
            {
                case Velriza.Protocol.Photon.Client.Action.TypeOneofCase.Move:
                    //为了解决动作不全的问题，同一次同步一个position
                    if(!flagSyncPosition)
                    {
                        flagSyncPosition = true;
                        predictedPosition = confirmedPosition + action.Move.Direction.ToVector3() * GameDirector.FrameTime;
                        // With FrameTime 0.2 and advancedTime 0.05, w is 0.25: the transform jumps
                        // a quarter of the way and 0.15 s remain to glide the rest.
                        float w = Mathf.Clamp01(advancedTime / GameDirector.FrameTime);
                        transform.position = Vector3.Lerp(confirmedPosition, predictedPosition, w);
                        // Only the first Move in a batch is applied, so the confirmed position
                        // moves at most one frame's step per batch.
                        confirmedPosition = predictedPosition;
                    }
                    break;
                case Velriza.Protocol.Photon.Client.Action.TypeOneofCase.Jump:
                    isJump = true;
                    break;
                default:
                    break;
            }
        }
    }

    public void OnStatus(ClientStatus status)
    {
    }

    public void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        Debug.Log("OnPhotonInstantiate:" + info.Sender.ActorNumber);
        // The sender's actor number serves as the id for registration, removal and the ownership
        // check in Update.
        actorId = info.Sender.ActorNumber;
        GameDirector.AddActor((uint)actorId, this);
    }

    // MonoBehaviour 部分
    void Start()
    {
        predictedPosition = transform.position;
        predictedRotation = transform.rotation;
        confirmedPosition = predictedPosition;
        confirmedRotation = predictedRotation;
    }
    void Update()
    {
        // Only the client whose actor number matches reads keys and sends frames for this actor.
        if (actorId == PhotonNetwork.LocalPlayer.ActorNumber)
        {

            Velriza.Protocol.Photon.Client.Action action = null;


            // W takes precedence when both keys are held; the 3-unit direction is scaled by
            // FrameTime wherever it is applied.
            if (Input.GetKey(KeyCode.W))
            {
                action = new Velriza.Protocol.Photon.Client.Action
                {
                    Move = new Velriza.Protocol.Photon.Client.Action.Types.Move
                    {

                        Direction = (3f * transform.forward).ToNetworkVector3Int(),
                    }
                };
            }
            else if (Input.GetKey(KeyCode.S))
            {
                action = new Velriza.Protocol.Photon.Client.Action
                {
                    Move = new Velriza.Protocol.Photon.Client.Action.Types.Move
                    {

                        Direction = (-3f * transform.forward).ToNetworkVector3Int(),
                    }
                };
            }


            if (action != null)
            {

                //ActionSet里的添加Actions，TargetActions，
                ClientFrame frame = new ClientFrame
                {
                    ActionSet = new ActionSet
                    {

                    }
                };
                frame.ActionSet.Actions.Add(action);

                GameDirector.SendClientFrame(frame);

                //To determine is use local prediction or not
                if (!isLocalPredicted)
                {
                    // Further key frames before the next batch are still sent but no longer move
                    // the local prediction.
                    isLocalPredicted = true;
                    switch (action.TypeCase)
                    {
                        case Velriza.Protocol.Photon.Client.Action.TypeOneofCase.Move:
                            predictedPosition += action.Move.Direction.ToVector3() * GameDirector.FrameTime;
                            break;
                        default:
                            break;
                    }
                    // Adding one FrameTime keeps the blend speed matched to the extra step just
                    // predicted.
                    timeToPredictStatus += GameDirector.FrameTime;
                }
            }
        }

        if (timeToPredictStatus > 0)
        {
            // w is this frame's share of the remaining time. With 0.15 s left and a 0.05 s frame,
            // the transform covers a third of the gap and arrives as the time runs out.
            float w = Mathf.Clamp01(Time.deltaTime / timeToPredictStatus);
            timeToPredictStatus -= Time.deltaTime;
            if (timeToPredictStatus < 0)
            {
                timeToPredictStatus = 0;
            }
            transform.position = Vector3.Lerp(transform.position, predictedPosition, w);
            transform.rotation = Quaternion.Lerp(transform.rotation, predictedRotation, w);
            // The jump force is applied only while a glide is pending; until then isJump stays
            // set.
            if (isJump)
            {
                //进行跳起的操作
                var rb = transform.GetComponent<Rigidbody>();
                //目前在前面跳，等人物稳定之后，再进行上下
                
                 rb.AddForce(transform.up * 10);
                isJump = false;
            }
        }
    }

    void OnDestroy()
    {
        // Uses the id from OnPhotonInstantiate, which stays 0 if that callback never ran.
        GameDirector.RemoveActor((uint)actorId);
    }

}
