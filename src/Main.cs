using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
/// <summary>
/// 本代码分为三个部分
/// 1. 建立房间
/// 2. 同步角色移动
/// 3. 定时发送角色移动到其他客户端
///
/// 建立房间部分
/// 建立房间分为三个步骤，连接服务器、匹配房间、开始游戏
/// 其中连接服务器之前需要设置photonserversetting.asset的app，先去photon.com注册一下得到appid和
/// appversion填入asset里，如果appid没有appversion也没有，则填入1
/// 之后的匹配机制使用的是PhotonNetwork.JoinRandomRoom() 随机房间
/// 进入房间之后要加载场景2.0
/// 
/// 同步角色移动
/// 在2.0场景中要加入一个GameObject，添加以下组件：
/// 脚本GameDirector，Photon View，Photon Character Controller View，Simple Movement Controller ，Actor, Respawner
/// 在GameDirector脚本中有两个组件，需要把之前加入的Actor, Respawner分别拖拽赋值过去
/// Photon View组件需要点击Observed components，添加当前GameObject,让其他客户端检查到
/// Photon Character Controller View组件需要把刚才加入的Simple Movement Controller组件拖拽进CharacterController字段
/// Simple Movement Controller是一个使用Character Controller组件的2d，3d移动操作模拟脚本
/// Actor组件写了所有关于角色动作和Status的相关说明，将动作和状态保存入ActionSet中。
/// 程序调用的是GameDriector的SendClientFrame函数将一个角色的Action和Status设置发送出去。
/// Respawner组件是一个延时重生的操作，本例没有meta行为介入所以代码处于不可用状态
/// 
/// 定时发送角色移动部分
/// GameDirector里面包含一个FrameInterval变量，如果设置为0则一直发包不等待，如果设置为大于0的
/// 数字，比如0.2f就表示每0.2f秒发送一次包
/// 程序的Decoder类的Encoding函数里有IGameActor的ServerStatus可以获得当前角色的一些设定好的状态，
/// 这里是(position,rotation)
/// </summary>
public class Main : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// Flow: play button, connect, OnConnectedToMaster, join a random room, create a room if that
    /// fails, then OnJoinedRoom loads the level.
    /// </summary>
    private void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 50), "play"))
        {
            // Photon only matches clients that use the same game version, so this must be set
            // before connecting.
            PhotonNetwork.GameVersion = "1";
            PhotonNetwork.ConnectUsingSettings();
        }
    }
    public override void OnConnectedToMaster()
    {
        Debug.Log("OnConnectedToMaster");
        PhotonNetwork.JoinRandomRoom();
    }

    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        Debug.Log("OnJoinRandomFailed");
        RoomOptions options = new RoomOptions();
        options.MaxPlayers = 10;
        // A null name lets the server choose the room name. The room holds up to 10 players.
        PhotonNetwork.CreateRoom(null, options, null, null);
    }
    public override void OnJoinedRoom()
    {
        Debug.Log("OnJoinedRoom");
        // Loads the scene with build index 1.
        PhotonNetwork.LoadLevel(1);
    
    }
}
