/*
 * Runs one ragdoll character's side of a grab-and-throw interaction as a small state machine.
 * Assigning mState runs SetState, which dispatches to the step for the new state. As grabber, the
 * hands lift with body masses raised tenfold, then throw. As the grabbed one, the character turns
 * off its own movement, balance, gravity and colliders, and Update pulls it neck-first to the
 * other character's left hand, then leg to its right hand, pinning each with a locked joint.
 * BeThrow and Escape destroy those joints, push the body, and SetLimitedStatus later hands back
 * control and resets the state to None.
 */
using System.Collections.Generic;
using UnityEngine;

public enum State
{
    None,
    BeDrag,
    Lift,
    Throw,
    BeThrow,
    Down,
    Escape
}

public class ActionControl : MonoBehaviour
{
    /// <summary>
    /// Backing field for mState; SetLimitedStatus writes it directly to return to None without
    /// running SetState or the setter's logo update.
    /// </summary>
    public State _mState;
    public Rigidbody neck;
    public Rigidbody leg;
    public GameObject leftHand;
    public GameObject rightHand;
    private DragTest leftDrag;
    private DragTest rightDrag;
    private CharacterMaintainHeight leftLift;
    private CharacterMaintainHeight rightLift;
    private Collider[] mCo;
    private CharacterLegs mLeg;
    private CharacterUpright[] mCu;
    private CharacterMaintainHeight[] mCmh;
    private CharacterMovement mCm;
    private Rigidbody[] mRb;
    public Rigidbody mBody;
    /// <summary>
    /// The other character in the current interaction; Flip, BeThrow and Escape read its hands and
    /// add or destroy the joints on its DragTest components, so those steps do nothing while it is
    /// null.
    /// </summary>
    public ActionControl curInteractionObj;
    /// <summary>
    /// Each body's mass as found in Awake, kept at the same index as mRb so masses can be scaled
    /// and later restored from the original values.
    /// </summary>
    List<float> mRbDefaultMass = new List<float>();
    public PhysicMaterial unpin;
    public PhysicMaterial zero;
    [HideInInspector]
    public int blood = 100;
    public Vector3 beThrowPos = Vector3.zero;
    public Vector3 beThrowDir = Vector3.zero;

    /// <summary>
    /// Impulse applied per frame while pulling the neck; the leg pull uses twice this value.
    /// </summary>
    private float grabAdsorptionForce = 10;
    /// <summary>
    /// Distance under which a pulled body part counts as reached and is pinned by a joint.
    /// </summary>
    private float adsorptionDistance = 0.1f;
#pragma warning disable CS0414
    private bool leftHandLocked = false;
    private bool rightHandLocked = false;
    private bool isMine = false;
#pragma warning restore CS0414

    /// <summary>
    /// Whether this character has its own legs, movement, balance, gravity and colliders enabled;
    /// the parameterless SetLimitedStatus applies whatever this holds.
    /// </summary>
    bool isFree = true;
    public State mState
    {
        get
        {
            return _mState;
        }
        set
        {
            // Only a real change runs SetState, so assigning the current state again does nothing;
            // the break-free logo is shown only for the locally owned character, and only while it
            // is in BeDrag.
            if (value != _mState)
            {
                _mState = value;
                SetState(_mState);
                if(isMine)
                {
                    GameUIManage.mInstance.ActiveBreakFreeLogo(_mState == State.BeDrag);
                }
            }
        }
    }

    #region AwakeAndUpdate
    void Awake()
    {
        leftDrag = leftHand.AddComponent<DragTest>();
        leftDrag.leftHand = true;
        rightDrag = rightHand.AddComponent<DragTest>();
        rightDrag.rightHand = true;
        leftLift = leftHand.GetComponent<CharacterMaintainHeight>();
        rightLift = rightHand.GetComponent<CharacterMaintainHeight>();
        // Component lists are gathered once here, so children's components added later are not
        // controlled by this class.
        mCo = this.GetComponentsInChildren<Collider>();
        mLeg = this.GetComponent<CharacterLegs>();
        mCu = this.GetComponentsInChildren<CharacterUpright>();
        mCmh = this.GetComponentsInChildren<CharacterMaintainHeight>();
        mCm = this.GetComponent<CharacterMovement>();
        mRb = this.GetComponentsInChildren<Rigidbody>();
        // Recorded in mRb order so SetState and SetAllBodyPowerUp can restore each body by index.
        mRbDefaultMass.Clear();
        foreach (var item in mRb)
        {
            mRbDefaultMass.Add(item.mass);
        }
    }
    void Start()
    {
        isMine = GetComponent<DemoActor2>().IsMine;
        // The death trigger is parented to mBody so it follows the body, and its sphere radius is
        // set to 60 right after creation.
        GameObject trigger = Instantiate(Resources.Load("Prefabs/DeathTrigger") as GameObject, mBody.transform);
        trigger.GetComponent<SphereCollider>().radius = 60;
    }
    // Update is called once per frame
    void Update()
    {
        // While being dragged, Flip runs every frame and keeps applying impulses until both body
        // parts are pinned.
        if(mState == State.BeDrag)
        {
            Flip();
        }
    }

    public void SetState(State s)
    {
        switch (s)
        {
            case State.None:
                // Returning to None restores control, puts every mass back to its recorded default
                // and turns off height keeping on both hands.
                SetLimitedStatus(true);

                for (int i = 0; i < mRb.Length; i++)
                {
                    mRb[i].mass = mRbDefaultMass[i];
                }
                leftLift.enabled = false;
                rightLift.enabled = false;
                break;
            case State.BeDrag:
                // Clearing both lock flags makes Flip start over with the neck.
                SetLeftHandLockStatus(false);
                SetRightHandLockStatus(false);
                BeDraggedAndLifted();
                break;
            case State.Lift:
                Lift();
                break;
            case State.Throw:
                Throw();
                break;
            case State.BeThrow:
                BeThrow();
                break;
            case State.Down:
                break;
            case State.Escape:
                Escape();
                break;
            default:
                break;
        }
    }
    public void Flip()
    {
        if(curInteractionObj == null)
        {
            return;
        }
        // Neck first: the leg phase is reached only after the left hand is locked.
        if (!leftHandLocked)
        {
            float _tDistance = Vector3.Distance(curInteractionObj.leftHand.transform.position, neck.transform.position);
            // Example: a neck 0.5 away from the grabber's left hand gets an impulse of 10 along
            // the unit direction each frame until it is within 0.1.
            if (_tDistance >= adsorptionDistance)
            {
                Vector3 _tDirection = curInteractionObj.leftHand.transform.position - neck.transform.position;
                _tDirection.Normalize();
                Vector3 _tForce = grabAdsorptionForce * _tDirection;
                neck.AddForce(_tForce, ForceMode.Impulse);
            }
            else
            {
                if (curInteractionObj.leftDrag.joint == null)
                {
                    // The joint on the grabber's hand is reused if present and created otherwise,
                    // then all six axes are locked so the neck moves rigidly with that hand.
                    curInteractionObj.leftDrag.joint = curInteractionObj.leftDrag.gameObject.AddComponent<ConfigurableJoint>();
                }
                curInteractionObj.leftDrag.joint.connectedBody = neck;
                curInteractionObj.leftDrag.joint.xMotion = ConfigurableJointMotion.Locked;
                curInteractionObj.leftDrag.joint.yMotion = ConfigurableJointMotion.Locked;
                curInteractionObj.leftDrag.joint.zMotion = ConfigurableJointMotion.Locked;
                curInteractionObj.leftDrag.joint.angularXMotion = ConfigurableJointMotion.Locked;
                curInteractionObj.leftDrag.joint.angularYMotion = ConfigurableJointMotion.Locked;
                curInteractionObj.leftDrag.joint.angularZMotion = ConfigurableJointMotion.Locked;

                SetLeftHandLockStatus(true);
            }
        }
        else
        {
            if (!rightHandLocked)
            {
                float _tDistance = Vector3.Distance(curInteractionObj.rightHand.transform.position, leg.transform.position);

                if (_tDistance >= adsorptionDistance)
                {
                    // All body velocities are zeroed before each leg impulse, so the leg moves by
                    // this frame's impulse of 20 alone instead of by speed built up over earlier
                    // frames.
                    foreach (var item in mRb)
                    {
                        item.velocity = Vector3.zero;
                    }
                    Vector3 _tDirection = curInteractionObj.rightHand.transform.position - leg.transform.position;
                    _tDirection.Normalize();
                    Vector3 _tForce = grabAdsorptionForce * 2 * _tDirection;
                    leg.AddForce(_tForce, ForceMode.Impulse);
                }
                else
                {
                    foreach (var item in mRb)
                    {
                        item.velocity = Vector3.zero;
                    }
                    if (curInteractionObj.rightDrag.joint == null)
                    {
                        curInteractionObj.rightDrag.joint = curInteractionObj.rightDrag.gameObject.AddComponent<ConfigurableJoint>();
                    }
                    curInteractionObj.rightDrag.joint.connectedBody = leg;
                    curInteractionObj.rightDrag.joint.xMotion = ConfigurableJointMotion.Locked;
                    curInteractionObj.rightDrag.joint.yMotion = ConfigurableJointMotion.Locked;
                    curInteractionObj.rightDrag.joint.zMotion = ConfigurableJointMotion.Locked;
                    curInteractionObj.rightDrag.joint.angularXMotion = ConfigurableJointMotion.Locked;
                    curInteractionObj.rightDrag.joint.angularYMotion = ConfigurableJointMotion.Locked;
                    curInteractionObj.rightDrag.joint.angularZMotion = ConfigurableJointMotion.Locked;
                    SetRightHandLockStatus(true);
                    // Once both parts are pinned, the grabber's masses go back to their defaults,
                    // undoing the tenfold increase from its Lift.
                    curInteractionObj.SetAllBodyPowerUp(false);
                }
            }
        }
    }
    private void Lift()
    {
        leftDrag.HandLiftForce();
        rightDrag.HandLiftForce();
        // Raises every body mass tenfold, e.g. 2 becomes 20, until Throw or a pinned leg sets them
        // back.
        SetAllBodyPowerUp(true);

        if(isMine)
        {
            GameUIManage.mInstance.PopTip(GameUIManage.TipType.Raise);
        }
    }
    public void Drag()
    {
        leftDrag.HandDragForce();
        rightDrag.HandDragForce();
    }
    void BeDraggedAndLifted()
    {
        if(curInteractionObj == null)
        {
            return;
        }
        // Disables this character's own control only when another character is set as the one
        // dragging it.
        SetLimitedStatus(false);
    }
    void Throw()
    {
        leftDrag.HandThrow();
        rightDrag.HandThrow();
        // Masses return to their defaults after the throw.
        SetAllBodyPowerUp(false);
    }
    void BeThrow()
    {
        if (curInteractionObj != null)
        {
            // DestroyImmediate removes the joints before the force below is applied, so they
            // cannot hold the body back in this frame.
            DestroyImmediate(curInteractionObj.leftDrag.joint);
            DestroyImmediate(curInteractionObj.rightDrag.joint);
            // The force is the throw direction scaled to 1000 plus 160 upward; a zero beThrowDir
            // normalizes to zero, leaving only the upward part.
            mBody.AddForce(beThrowDir.normalized * 1000 + Vector3.up * 160);
            for (int i = 0; i < mRb.Length; i++)
            {
                // Gravity and colliders come back at once, while legs, movement and balance wait
                // for the delayed SetLimitedStatus three seconds later.
                mRb[i].useGravity = true;
            }
            foreach (var item in mCo)
            {
                item.enabled = true;
            }
            isFree = true;
            Invoke("SetLimitedStatus", 3.0f);
        }
    }
    void Escape()
    {
        if (curInteractionObj != null)
        {
            // isFree is set before the delayed call because the parameterless SetLimitedStatus
            // applies whatever isFree holds; control returns after 0.3 seconds.
            isFree = true;
            Invoke("SetLimitedStatus", .3f);
            Destroy(curInteractionObj.leftDrag.joint);
            Destroy(curInteractionObj.rightDrag.joint);
            // Pushes along the grabber's facing with 250 and upward with 2000.
            mBody.AddForce(curInteractionObj.transform.forward * 250 + Vector3.up * 2000);
        }

        // The break-free tip appears even when there was no curInteractionObj to escape from.
        if(isMine)
        {
            GameUIManage.mInstance.PopTip(GameUIManage.TipType.BreakFree);
        }
    }
    public void Crouch()
    {
        mCm.StartCrouchAnticipation();
    }
    void SetLimitedStatus(bool bFree)
    {
        isFree = bFree;
        SetLimitedStatus();
    }
    void SetLimitedStatus()
    {
        // Applies isFree to every controlled component in one pass.
        mLeg.enabled = isFree;
        mCm.enabled = isFree;
        // Freezing clears all velocities so the body stops where it is; freeing forces the state
        // to None directly, skipping SetState.
        if (!isFree)
        {
            foreach (var item in mRb)
            {
                item.velocity = Vector3.zero;
            }

        }
        else
        {
            _mState = State.None;
        }

        foreach (var item in mCu)
        {
            item.enabled = isFree;
        }
        foreach (var item in mCmh)
        {
            item.enabled = isFree;
        }
        for (int i = 0; i < mRb.Length; i++)
        {
            mRb[i].useGravity = isFree;
        }
        foreach (var item in mCo)
        {
            item.enabled = isFree;
        }
    }
    void SetAllBodyPowerUp(bool isPowerUp)
    {
        for (int i = 0; i < mRb.Length; i++)
        {
            // Always recomputed from the stored default, so repeated calls never compound: a
            // default of 1.5 becomes 15 when powered up and exactly 1.5 otherwise.
            mRb[i].mass = isPowerUp ? mRbDefaultMass[i] * 10 : mRbDefaultMass[i];
        }
    }
    private void SetLeftHandLockStatus(bool isLocked)
    {
        leftHandLocked = isLocked;
    }
    private void SetRightHandLockStatus(bool isLocked)
    {
        rightHandLocked = isLocked;
    }
    public void VictoryAction()
    {

    }
    #endregion
}
