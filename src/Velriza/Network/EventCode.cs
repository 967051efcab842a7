namespace Velriza.Network
{
    /// <summary>
    /// Photon event codes of the frame-sync protocol.
    /// </summary>
    public enum EventCode : byte
    {
        ClientFrame = 1,
        ServerFrame = 2,
    }
}
