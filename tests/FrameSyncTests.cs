/*
 * Two xunit tests cover frame sync. One drives the running program by text commands and tracks the
 * demo cube's z position. The other serializes a ServerFrame with protobuf, parses it back and
 * checks both keyed maps and the vector conversions.
 */
using System.Linq;
using Google.Protobuf;
using Photon.Pun;
using UnityEngine;
using Velriza.Protocol.Photon.Client;
using Xunit;
using Action = Velriza.Protocol.Photon.Client.Action;

public class FrameSyncTests
{
    [Fact]
    public void HoldingWThenSMovesTheCubeForwardAndBack()
    {
        PhotonNetwork.Disconnect();
        Program.Start(true);
        Play.Do("play");
        Assert.Equal("FrameSync", EngineHost.ActiveSceneName);
        // Single fails the test if the scene holds no DemoActor or more than one.
        var cube = Object.FindObjectsOfType<DemoActor>().Single().transform;
        Play.Do("hold W 1");
        float z = cube.position.z;
        Assert.InRange(z, 2.7f, 3.4f);
        Program.Wait(0.5f);
        // An unchanged z after half a second shows that movement stops once the key is released.
        Assert.Equal(z, cube.position.z);
        Play.Do("hold S 1");
        Assert.InRange(cube.position.z, -0.3f, 0.3f);
    }

    [Fact]
    public void AServerFrameSurvivesTheWireWithBothMaps()
    {
        var set = new ActionSet();
        set.Actions.Add(new Action { Move = new Action.Types.Move { Direction = new Vector3(0, 1.2347f, -3).ToNetworkVector3Int() } });
        set.Actions.Add(new Action { Jump = true });
        var frame = new ServerFrame { FrameIndex = 7 };
        frame.Actions.Add(2, set);
        frame.Status.Add(2, new ClientStatus { Position = new Vector3(1.5f, 0, -2).ToNetworkVector3f(), Rotation = new Vector3(0, 90, 0).ToNetworkVector3f() });
        var copy = ServerFrame.Parser.ParseFrom(frame.ToByteArray());
        Assert.Equal(frame, copy);
        // 1.2347 becomes 1234, so the int vector keeps thousandths and cuts the rest (1234.7 is
        // truncated, not rounded), giving 1.234 back below.
        Assert.Equal(1234, copy.Actions[2].Actions[0].Move.Direction.Y);
        Assert.Equal(1.234f, copy.Actions[2].Actions[0].Move.Direction.ToVector3().y, 4);
        Assert.Equal(Action.TypeOneofCase.Jump, copy.Actions[2].Actions[1].TypeCase);
        Assert.Equal(1.5f, copy.Status[2].Position.ToVector3().x);
    }
}
