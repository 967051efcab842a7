using System;
using System.IO;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example program as a player would: scenes, typed commands and frames.</summary>
static class Play
{
    /// <summary>Opens the lobby afresh, offline and with no saved data.</summary>
    public static LobbyUIManage Lobby()
    {
        PhotonNetwork.Disconnect();
        PlayerPrefs.DeleteAll();
        Program.Start(false);
        return LobbyUIManage.mInstance;
    }

    /// <summary>Matches from a fresh lobby; with calm bots their AI is switched off.</summary>
    public static GameUIManage Match(bool calm = true)
    {
        Lobby();
        Do("match");
        Program.Wait(0.5f);
        foreach (var bot in Bots) bot.GetComponent<BotAI>().enabled = !calm;
        return GameUIManage.mInstance;
    }

    public static void Do(string command) => Assert.Null(Program.Run(command));

    public static DemoActor2 Me => Program.Actor("me");

    public static DemoActor2[] Bots => DemoActor2.GetAllActors().Where(a => a.IsBot()).OrderBy(a => a.ViewId).ToArray();

    public static string Id(DemoActor2 actor) => actor.IsMine ? "me" : actor.ViewId.ToString();

    public static string Output(Action action)
    {
        var screen = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(screen); }
        return output.ToString();
    }
}
