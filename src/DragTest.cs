/*
 * Applies hand forces for a grabbing character: HandDragForce pushes the hand's rigidbody,
 * HandLiftForce switches on the hand's height-keeping component with a raised target, and
 * HandThrow turns that off again with a small forward push and a low target height. The components
 * are found on the same object in Awake.
 */
using UnityEngine;
public class DragTest : MonoBehaviour
{
    bool grabbed = false;
    public Rigidbody r;
    public Collider c;
    Collider otherCollider;
    public ConfigurableJoint joint;
    float nextGrabTime;
    const float massMlp = 5f;
    int grabLayer = 8;
    float dragTime = 0;
    public bool leftHand = false;
    public bool rightHand = false;
    CharacterMaintainHeight mLift;

    float dragPower = 1000;
    float liftPower = 1000;

    void Awake()
    {
        r = GetComponent<Rigidbody>();
        c = GetComponent<Collider>();
        mLift = GetComponent<CharacterMaintainHeight>();
    }
    public void HandDragForce()
    {
        if (r != null)
        {
            // With dragPower 1000 this is 1000 along the hand's forward minus 500 along its up.
            r.AddForce(r.transform.forward * dragPower - r.transform.up * 0.5f * dragPower);
        }
    }
    public void HandLiftForce()
    {
        mLift.enabled = true;
        mLift.desiredHeight = 2.8f;
        mLift.leadTime = .7f;
        mLift.pullUpForce = 400;
    }
    public void HandThrow()
    {
        mLift.enabled = false;
        otherCollider = null;
        r.AddForce(r.transform.forward * 30);
        CharacterMaintainHeight lift = GetComponent<CharacterMaintainHeight>();
        lift.desiredHeight = .2f;
        lift.enabled = false;
    }

}
