/*
 * Runs a bot on the master client as a small state machine that steps every half second. The bot
 * picks a random other actor, walks to it and knocks it over through an RPC. It then carries it
 * toward a random respawn point, drops it and starts again. Movement is not applied here: the bot
 * writes a goal into the actor's m_NetworkPosition, and CharacterInput turns the gap between that
 * goal and the transform into directional flags. States advance only while the actor's status is
 * Normal or Raising.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Photon.Pun;

public enum BotAIState
{
    NoTarget = 1,
    WalkToTarget,
    LiftUpTarget,
    ThrowTarget
}

public class BotAI: MonoBehaviour
{
    System.Random rand = new System.Random((int)DateTime.Now.Ticks);
    /// <summary>
    /// Wall-clock deadline for carrying a target, set MaxLiftTime seconds ahead after a successful
    /// knock-down, so the carry ends even if throwPos is never reached.
    /// </summary>
    DateTime liftTime= DateTime.Now;
    public DemoActor2 target;
    ActionControl actionControl;
    /// <summary>
    /// Starts at 0, which names no member; the first tick falls to the default branch, and the
    /// validate step then sets NoTarget while target is null.
    /// </summary>
    BotAIState botAIState;
    PhotonView photonView;
    DemoActor2 actor;
    NavMeshAgent navMeshAgent;
    const int MaxLiftTime = 15;
    /// <summary>
    /// Carry destination taken from a respawn point; it keeps its last value, at first the zero
    /// vector, when no respawn is listed.
    /// </summary>
    Vector3 throwPos;
    float checkTargetInterval = 0.5f;
    float checkTargetTime = 0f;

    private void Awake()
    {
        actionControl = GetComponent<ActionControl>();
        photonView = GetComponent<PhotonView>();
        actor = GetComponent<DemoActor2>();
        navMeshAgent = GetComponent<NavMeshAgent>();
    }

    private void Update()
    {
        // Only the master client makes decisions, so the RaiseOne and DropOne RPCs come from one
        // client alone.
        if (!PhotonNetwork.IsMasterClient)
            return;
        checkTargetTime += Time.deltaTime;
        // Resetting to zero rather than subtracting drops the overshoot, so with 0.5 s and 60 fps
        // a tick lands about every 31 frames.
        if (checkTargetTime > checkTargetInterval)
        {
            checkTargetTime = 0f;
            if (actor.actorStatus == ActorStatus.Normal || actor.actorStatus == ActorStatus.Raising)
            {
                // Status Normal while still in LiftUpTarget is taken to mean the carry is over:
                // the bot forgets its target and picks a new one in this same tick.
                if (actor.actorStatus == ActorStatus.Normal && botAIState == BotAIState.LiftUpTarget)
                {
                    //retarget
                    botAIState = BotAIState.NoTarget;
                    target = null;
                }
                switch (botAIState)
                {
                    case BotAIState.NoTarget:
                        if (target == null)
                        {
                            //find a target
                            var otherActors = DemoActor2.GetAllActors().Where(e => e != actor);
                            var ct = otherActors.Count();
                            if (ct>0)
                            {
                                var rnd = rand.Next(0, ct);
                                target = otherActors.ElementAt(rnd);
                            }
                            // The state becomes WalkToTarget even when no other actor exists; the
                            // validate step below then puts it back to NoTarget because target is
                            // still null.
                            botAIState = BotAIState.WalkToTarget;
                        }

                        break;
                    case BotAIState.WalkToTarget:
                        if (target != null)
                        {
                            var dir = target.bodyTransform.position - actor.bodyTransform.position;
                            var dist = dir.sqrMagnitude;
                            // Squared distance avoids a square root; a value of 1 or less means
                            // within one unit of the target's body.
                            if (dist <= 1)
                            {
                                int viewid = 0;
                                // The ray starts 0.6 units ahead of the body and reaches 2 more;
                                // viewid stays 0 when nothing with a PhotonView on its root is
                                // hit, and the RPC is still sent with 0.
                                if (UnityEngine.Physics.Raycast(actor.bodyTransform.position + actor.bodyTransform.forward * 0.6f, actor.bodyTransform.forward, out RaycastHit hit, 2))
                                {
                                    var photonViewTarget = hit.transform.root.GetComponent<PhotonView>();
                                    if (photonViewTarget != null)
                                        viewid = photonViewTarget.ViewID;
                                }
                                //倒下目标
                                photonView.RPC("RaiseOne", RpcTarget.All, viewid);
                                if (viewid != 0)
                                {
                                    //一定要成功拉倒另一个玩家，才能进行下一个状态
                                    botAIState = BotAIState.LiftUpTarget;
                                    liftTime = DateTime.Now.AddSeconds(MaxLiftTime);

                                    //朝random region出生点
                                    if (GameDirector2.Instance.respawns.Count > 0)
                                    {
                                        var rs = rand.Next(0, GameDirector2.Instance.respawns.Count);
                                        if (rs < GameDirector2.Instance.respawns.Count)
                                            throwPos = GameDirector2.Instance.respawns[rs].position;
                                    }
                                }
                            }
                            else
                            {
                                // Body position plus dir equals the target's body position, so the
                                // goal is the target itself.
                                actor.m_NetworkPosition = actor.bodyTransform.position + dir;
                            }
                        }
                        break;
                    case BotAIState.LiftUpTarget:
                        var diff = throwPos - actor.bodyTransform.position;
                        // The carry ends within one unit of throwPos or when the deadline passes,
                        // whichever comes first.
                        if (diff.sqrMagnitude <= 1 || DateTime.Now > liftTime)
                        {
                            botAIState = BotAIState.ThrowTarget;
                            // The drop RPC goes to the master client, which is this client, with
                            // the bot's current pose.
                            photonView.RPC("DropOne", PhotonNetwork.MasterClient, actor.bodyTransform.position, actor.bodyTransform.rotation);
                        }
                        else
                        {
                            actor.m_NetworkPosition = actor.bodyTransform.position + diff;
                        }
                        break;
                    // ThrowTarget lasts a single tick, so a new target is chosen two ticks, about
                    // one second, after the drop.
                    case BotAIState.ThrowTarget:
                        target = null;
                        botAIState = BotAIState.NoTarget;
                        break;
                    default:
                        break;
                }
                //validate
                if (target == null)
                {
                    botAIState = BotAIState.NoTarget;
                }
            }
        }    
    }
}
