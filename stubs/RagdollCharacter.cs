// Stand-in for the ragdoll character controller components.
using UnityEngine;

public class CharacterMaintainHeight : MonoBehaviour
{
    public float desiredHeight;
    public float leadTime;
    public float pullUpForce;
}

public class CharacterUpright : MonoBehaviour
{
}

public class CharacterLegs : MonoBehaviour
{
}

public class CharacterMovement : MonoBehaviour
{
    public bool crouching;
    [SerializeField] float crouchTimeLeft;

    public void StartCrouchAnticipation()
    {
        crouching = true;
        crouchTimeLeft = 1f;
    }

    void Update()
    {
        if (!crouching) return;
        crouchTimeLeft -= Time.deltaTime;
        if (crouchTimeLeft <= 0f) crouching = false;
    }
}
