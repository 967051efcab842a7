/// <summary>
/// The match's fire and crouch buttons. Each click is one press, kept until the local player's
/// CharacterInput takes it on its next frame.
/// </summary>
public static class InputReader
{
    private static bool fire;
    private static bool crouch;

    public static void OnFireButtonClicked()
    {
        fire = true;
    }

    public static void OnCrouchButtonClicked()
    {
        crouch = true;
    }

    public static bool TakeFire()
    {
        bool pressed = fire;
        fire = false;
        return pressed;
    }

    public static bool TakeCrouch()
    {
        bool pressed = crouch;
        crouch = false;
        return pressed;
    }
}
