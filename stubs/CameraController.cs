// Stand-in for the RootMotion (Final IK) camera controller.
using UnityEngine;

namespace RootMotion
{
    public class CameraController : MonoBehaviour
    {
        public Transform target;
    }
}
