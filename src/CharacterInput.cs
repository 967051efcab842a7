/*
 * Each Update samples one frame of input. It copies the current flags into the was-fields, clears
 * them, then refills them: from the match buttons for the local human player, or from the actor's
 * m_NetworkPosition offset otherwise. Every query compares the last two samples, so an edge stays
 * true until the next Update.
 */
using UnityEngine;
using Photon.Pun;

/// <summary>
/// Turns flags into edge queries (Press/Release) and level queries (Hold). For bots and views not
/// owned here, the flags come from the gap between the synced network position and the current position.
/// </summary>
public class CharacterInput : MonoBehaviour
{
    private PhotonView photonView;
    DemoActor2 actor;

    private bool left, right, up, down;
    private bool fire, special;
    private bool jump;
    private bool bthrow;
    private bool crouch;

    private bool wasJump;
    private bool wasFire;
    private bool wasSpecial;
    private bool wasUp;
    private bool wasLeft;
    private bool wasRight;
    private bool wasThrow;
    private bool wasCrouch;

    public int controllerID;
    public bool isBot;

    void Start()
    {
        photonView = this.GetComponentInChildren<PhotonView>();
        actor = GetComponentInChildren<DemoActor2>();
    }

    void Update()
    {

        this.wasLeft = this.left;
        this.wasRight = this.right;
        this.wasFire = this.fire;
        this.wasSpecial = this.special;
        this.wasThrow = this.bthrow;
        this.wasJump = this.jump;
        this.wasUp = this.up;
        // Crouch is not cleared here; it changes only in the local branch.
        this.up = this.down = this.left = this.right = this.fire = this.jump = bthrow = false;
        this.wasCrouch = this.crouch;
        if (photonView.IsMine && !isBot)
        {
            // The local player's presses come from the match buttons.
            this.fire = InputReader.TakeFire();
            this.crouch = InputReader.TakeCrouch();
        }
        else {
            //网络消息的方向移动已经是2D平面了,不需要做额外处理
            var diff = actor.m_NetworkPosition - transform.position;
            //displacement to command
            up = diff.z > 0.1;
            down = diff.z < -0.1;
            left = diff.x < -0.1;
            right = diff.x > 0.1;
        }
    }

    public bool Jump()
    {
        //跳跃的条件---1. 键盘方式
        return (this.jump && !this.wasJump) || (this.up && !this.wasUp);
    }

    public bool PressFire()
    {
        return this.fire && !this.wasFire;
    }

    public bool PressCrouch()
    {
        return this.crouch && !this.wasCrouch;
    }

    public bool ReleaseFire()
    {
        return !this.fire && this.wasFire;
    }

    public bool PressSpecial()
    {
        return this.special && !this.wasSpecial;
    }

    public bool ReleaseSpecial()
    {
        return !this.special && this.wasSpecial;
    }

    public bool PressThrow()
    {
        return this.bthrow && !this.wasThrow;
    }

    public bool HoldFire()
    {
        return this.fire;
    }

    public bool PressLeft()
    {
        return this.left && !this.wasLeft;
    }

    public bool PressRight()
    {
        return this.right && !this.wasRight;
    }

    public bool HoldLeft()
    {
        // Opposing flags cancel: with both left and right set, neither Hold query is true.
        return this.left && !this.right;
    }

    public bool HoldRight()
    {
        return this.right && !this.left;
    }

    public bool HoldUp()
    {
        return this.up && !this.down;
    }

    public bool HoldDown()
    {
        return this.down && !this.up;
    }
}
