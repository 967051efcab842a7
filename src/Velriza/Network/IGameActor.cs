using System.Collections.Generic;
using Velriza.Protocol.Photon.Client;

namespace Velriza.Network
{
    /// <summary>
    /// An actor of the frame-sync game: the server reads its status and hands it each frame's actions.
    /// </summary>
    public interface IGameActor
    {
        ClientStatus ServerStatus { get; }

        void OnActions(float advancedTime, IEnumerable<Action> actions);

        void OnStatus(ClientStatus status);
    }
}
