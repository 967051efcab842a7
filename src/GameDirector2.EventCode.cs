public partial class GameDirector2
{
    /// <summary>
    /// Photon event codes of the match, raised by DemoActor2 and CheckGameOver and read in OnEvent.
    /// </summary>
    public enum EventCode : byte
    {
        Raise = 1,
        DropOne,
        Struggle,
        Winner,
        Life,
        Crouch,
    }
}
