// Stand-in for the Easy Touch Controls (ETC) joystick kit.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public Vector2 anchorOffet;
}
