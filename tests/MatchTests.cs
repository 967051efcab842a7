/*
 * Plays whole matches through the Play helpers. Each test opens a fresh offline match, which
 * clears saved data. It then types commands, advances time with Program.Wait or EngineHost.Step,
 * and checks actor states, UI nodes and saved player data. Scenes, PlayerPrefs and the Photon room
 * are shared by the whole process, so every test starts with Play.Match and runs one at a time.
 * Bots stay idle unless a test passes calm: false.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Velriza.Client.Photon.Extension;
using Xunit;

public class MatchTests
{
    [Fact]
    public void FireRaisesTheActorInFrontThenThrowsItAndItsFallIsAKill()
    {
        var game = Play.Match();
        var me = Play.Me;
        var victim = Play.Bots[0];
        // Places the victim in front of the local player, so the first fire lifts it.
        Play.Do("approach me " + victim.ViewId);
        Play.Do("fire");
        Assert.Equal(State.Lift, me.mActionControl.mState);
        Assert.Equal(State.BeDrag, victim.mActionControl.mState);
        Assert.Equal(ActorStatus.BeRaised, victim.actorStatus);
        Assert.True(game.tipLabel.gameObject.activeSelf);
        // The next fire comes a second later and throws the lifted victim instead of lifting
        // again.
        Program.Wait(1);
        Play.Do("fire");
        Assert.Equal(State.Throw, me.mActionControl.mState);
        Assert.Equal(ActorStatus.Flying, victim.actorStatus);
        // The victim's fall is credited to the thrower, so the local score goes from 0 to 1.
        Play.Do("fall " + victim.ViewId);
        Program.Wait(1);
        Assert.Equal(1, me.Score);
        Assert.Equal(": 1", game.killLabel.text);
        Assert.True(me.championSprite.gameObject.activeSelf);
    }

    [Fact]
    public void AFallNobodyCausedScoresNothingAndUnsetPropertiesReadDefault()
    {
        Play.Match();
        // Nobody raised or threw this bot, so its fall credits no one.
        Play.Do("fall " + Play.Bots[0].ViewId);
        Program.Wait(1);
        Assert.All(DemoActor2.GetAllActors(), actor => Assert.Equal(0, actor.Score));
        // A room key that was never set reads as default(int), 0, and a player key read as string
        // reads as null.
        Assert.Equal(0, PhotonNetwork.CurrentRoom.GetRoomProperty<int>("never set"));
        Assert.Null(PhotonNetwork.LocalPlayer.GetPlayerProperty<string>("never set"));
    }

    [Fact]
    public void CrouchStartsACrouchAndATenSecondCooldown()
    {
        var game = Play.Match();
        Play.Do("crouch");
        Assert.True(Play.Me.GetComponent<CharacterMovement>().crouching);
        // Program.Run returns a message when a command is refused, while Play.Do insists on null,
        // so Run is called directly here.
        Assert.Equal("button \"crouch\" is disabled", Program.Run("crouch"));
        // At 9.5 s the button is still disabled, and at 12.5 s it is enabled again, which brackets
        // the ten-second cooldown.
        Program.Wait(9.5f);
        Assert.False(game.crouchBtn.isEnabled);
        Program.Wait(3);
        Assert.True(game.crouchBtn.isEnabled);
    }

    [Fact]
    public void ABotNextToItsTargetRaisesIt()
    {
        Play.Match(calm: false);
        // Gives the now active bots time to choose targets.
        Program.Wait(1.5f);
        // The bot and its target must both be Normal, or the raise cannot start.
        var bot = Play.Bots.First(b => b.actorStatus == ActorStatus.Normal && b.GetComponent<BotAI>().target?.actorStatus == ActorStatus.Normal);
        var target = StepAsideAllBut(bot);
        Play.Do("approach " + bot.ViewId + " " + Play.Id(target));
        // The bot decides twice a second; look right after its first decision, before it can drop the target.
        for (int frame = 0; frame < 40 && bot.actorStatus == ActorStatus.Normal; frame++) Program.Wait(Program.Frame);
        Assert.Equal(ActorStatus.Raising, bot.actorStatus);
        Assert.Equal(ActorStatus.BeRaised, target.actorStatus);
    }

    /// <summary>Bots may spawn on one point: all but the bot and its target step far aside, so the bot's ray meets only its target.</summary>
    static DemoActor2 StepAsideAllBut(DemoActor2 bot)
    {
        // Reads the target before the others move, so it is the one spared.
        var target = bot.GetComponent<BotAI>().target;
        foreach (var other in DemoActor2.GetAllActors().Where(a => a != bot && a != target))
        {
            // Moving 40 units along z takes each other actor out of the bot's ray.
            other.bodyTransform.position += new Vector3(0, 0, 40);
            // Moved bots lose their AI so they cannot walk back or raise anyone.
            if (other.IsBot()) other.GetComponent<BotAI>().enabled = false;
        }
        return target;
    }

    [Fact]
    public void ABotHoldsTheDirectionTowardItsTarget()
    {
        Play.Match(calm: false);
        Program.Wait(1.5f);
        var bot = Play.Bots.First(b => b.actorStatus == ActorStatus.Normal && b.GetComponent<BotAI>().target != null);
        var target = StepAsideAllBut(bot);
        // The target sits 5 units along +x. After 0.6 s, which is past one half-second decision,
        // the bot should hold right only.
        target.bodyTransform.position = bot.bodyTransform.position + new Vector3(5, 0, 0);
        Program.Wait(0.6f);
        var input = bot.GetComponent<CharacterInput>();
        Assert.True(input.HoldRight());
        Assert.False(input.HoldLeft());
    }

    [Fact]
    public void TagsShowTheirActorsInViewAndMarkTheLocalPlayer()
    {
        Play.Match();
        DemoActor2 me = Play.Me, bot = Play.Bots[0], behind = Play.Bots[1];
        // The local player and the bot share z = 4, while the third actor is put at z = -4, so
        // only its tag hides.
        me.bodyTransform.position = new Vector3(1, 0, 4);
        bot.bodyTransform.position = new Vector3(2, 0, 4);
        behind.bodyTransform.position = new Vector3(2, 0, -4);
        Program.Wait(0.2f);
        var tag = bot.HUDBar.GetComponent<UIPlayerHUDTransform>();
        Assert.True(tag.gameObject.activeSelf);
        Assert.Equal(bot.NickName, tag.m_NameLabel.text);
        Assert.Equal(bot.Country, tag.m_Country_S.spriteName);
        Assert.False(behind.HUDBar.gameObject.activeSelf);
        var mine = me.HUDBar.GetComponent<UIPlayerHUDTransform>();
        Assert.True(mine.gameObject.activeSelf);
        // The local tag shows the self_tip sprite in place of a country and hides the name.
        Assert.Equal("self_tip", mine.m_Country_S.spriteName);
        Assert.False(mine.m_NameLabel.gameObject.activeSelf);
    }

    [Fact]
    public void ADroppedConnectionShowsThePanelUntilTheMatchIsWon()
    {
        var game = Play.Match();
        Play.Do("disconnect");
        Assert.True(game.disConnectNode.activeSelf);
        // Back leaves the panel and reaches the lobby within half a second.
        Play.Do("back");
        Program.Wait(0.5f);
        Assert.Equal("Lobby", EngineHost.ActiveSceneName);

        game = Play.Match();
        // Second half: with every bot fallen the match is won, and a later disconnect no longer
        // raises the panel.
        foreach (var bot in Play.Bots) Play.Do("fall " + bot.ViewId);
        Program.Wait(1.5f);
        Play.Do("disconnect");
        Assert.False(game.disConnectNode.activeSelf);
    }

    /// <summary>
    /// Each click is followed by two 0.001 s steps, so presses land about 0.002 s apart and have no
    /// time to drain.
    /// </summary>
    static void Press(int times)
    {
        for (int i = 0; i < times; i++)
        {
            InputReader.OnFireButtonClicked();
            EngineHost.Step(0.001f);
            EngineHost.Step(0.001f);
        }
    }

    [Fact]
    public void EightQuickPressesBreakARaisedPlayerFree()
    {
        var game = Play.Match();
        var me = Play.Me;
        var bot = Play.Bots[0];
        // The bot raises the local player through an RPC to all clients, which starts the
        // break-free meter.
        bot.GetComponent<PhotonView>().RPC("RaiseOne", RpcTarget.All, me.ViewId);
        EngineHost.Step(0.25f);
        Assert.True(game.breakFreeLogoNode.activeSelf);
        Press(7);
        // Seven presses of the eight needed fill 7/8 = 0.875.
        Assert.Equal(7 / 8f, game.breakFreeLogoFg.fillAmount);
        Press(1);
        Assert.Equal(ActorStatus.Normal, me.actorStatus);
        Assert.Equal(State.Escape, me.mActionControl.mState);
        Assert.Equal(ActorStatus.Normal, bot.actorStatus);
    }

    [Fact]
    public void SlowPressesDrainBeforeTheyBreakFree()
    {
        Play.Match();
        var me = Play.Me;
        Play.Bots[0].GetComponent<PhotonView>().RPC("RaiseOne", RpcTarget.All, me.ViewId);
        // Twelve presses 0.25 s apart outnumber the eight needed, yet the player stays raised, so
        // the meter must drain between presses.
        for (int i = 0; i < 12; i++)
        {
            InputReader.OnFireButtonClicked();
            EngineHost.Step(0.25f);
        }
        Assert.Equal(ActorStatus.BeRaised, me.actorStatus);
    }

    [Fact]
    public void TheLastOneStandingWinsAndCanUnlockASkinWithAnAd()
    {
        var game = Play.Match();
        // All bots fall, which leaves the local player last and the winner.
        foreach (var bot in Play.Bots) Play.Do("fall " + bot.ViewId);
        Program.Wait(1.5f);
        Assert.Equal("Logo_Victory", game.titleSprite.spriteName);
        Assert.Equal(" + 100", game.addLevel.text);
        // Saved data was cleared, so the 100 gained is the whole score.
        Assert.Equal(100, UserDataManagement.GetPlayerScore());
        Play.Do("continue");
        Assert.True(game.skinAdsNode.activeSelf);
        Play.Do("watchad");
        // Exactly one skin in 5 through 14 is owned after the ad.
        Assert.Single(Enumerable.Range(5, 10), UserDataManagement.GetSkinIsHave);
        Program.Wait(1.2f);
        Assert.Equal("Lobby", EngineHost.ActiveSceneName);
    }

    [Fact]
    public void AWinnerOwningEverySkinGoesBackToTheLobby()
    {
        var game = Play.Match();
        // With skins 5 through 14 all owned, continue offers no skin ad.
        for (int skin = 5; skin < 15; skin++) UserDataManagement.ActivateSkin(skin);
        foreach (var bot in Play.Bots) Play.Do("fall " + bot.ViewId);
        Program.Wait(1.5f);
        Play.Do("continue");
        Assert.Equal("Lobby", EngineHost.ActiveSceneName);
    }

    [Fact]
    public void ALossAtRankFourToSevenLosesPointsInRed()
    {
        var game = Play.Match();
        UserDataManagement.PlayerScoreChange(true, 100);
        // Four of the nine bots fall first. When the local player falls, five remain standing, so
        // the rank is 6.
        foreach (var bot in Play.Bots.Take(4)) Play.Do("fall " + bot.ViewId);
        Play.Do("fall me");
        Assert.Equal("6", game.rankLabel.text);
        Assert.Equal("Logo_Defeat", game.titleSprite.spriteName);
        // The 30-point loss takes the score from 100 to 70.
        Assert.Equal(" - 30", game.addLevel.text);
        Assert.Equal(Color.red, game.addLevel.color);
        Assert.Equal(70, UserDataManagement.GetPlayerScore());
    }

    [Fact]
    public void ALossBelowRankSevenLosesFortyButNotBelowZero()
    {
        var game = Play.Match();
        UserDataManagement.PlayerScoreChange(true, 30);
        // Falling first with nine still standing gives rank 10. The 40-point loss would take 30 to
        // -10, so the score stops at 0.
        Play.Do("fall me");
        Assert.Equal("10", game.rankLabel.text);
        Assert.Equal(" - 40", game.addLevel.text);
        Assert.Equal(0, UserDataManagement.GetPlayerScore());
    }

    [Fact]
    public void ALosersNinthGameAsksForAnInterstitial()
    {
        Play.Match();
        // Presets eight finished games, so this loss makes the count 9.
        PlayerPrefs.SetInt("EndGameCount", 8);
        Play.Do("fall me");
        Assert.Equal(9, UserDataManagement.GetEndGameCount());
        // Seeds Random so that whatever the continue step draws comes out the same on every run.
        UnityEngine.Random.InitState(1);
        Assert.Contains("[ironSource] interstitial", Play.Output(() => Play.Do("continue")));
        Assert.Equal("Lobby", EngineHost.ActiveSceneName);
    }
}
