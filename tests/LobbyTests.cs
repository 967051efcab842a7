using System;
using System.Globalization;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Purchasing;
using Velriza.Client.Photon.Extension;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void TheFlagIsTheRegionsCountryAndTheMatchCarriesIt()
    {
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // With the culture set to fr-FR, the lobby flag is expected to be the region's country
            // code. ClearCachedData drops cached culture data so that the new setting is read.
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            CultureInfo.CurrentCulture.ClearCachedData();
            var lobby = Play.Lobby();
            Assert.Equal("fr", lobby.countrySprite.spriteName);
            Play.Do("match");
            Program.Wait(0.5f);
            Assert.Equal("fr", Play.Me.Country);

            // Under the invariant culture the test expects "un", both from GetLocation and in the
            // local player's property "a".
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture.ClearCachedData();
            Location.GetLocation(country => Assert.Equal("un", country));
            Assert.Equal("un", PhotonNetwork.LocalPlayer.GetPlayerProperty<string>("a"));
        }
        finally
        {
            // Restoring the culture in finally keeps fr-FR from leaking into later tests when an
            // assert fails.
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentCulture.ClearCachedData();
        }
    }

    [Fact]
    public void MatchingLoadsTheMatchWithThePlayerAndNineBots()
    {
        var lobby = Play.Lobby();
        Play.Do("name Ann");
        Play.Do("match");
        // The label and the music change as soon as match is issued. The switch to the Game scene
        // only shows after half a second of program time.
        Assert.Equal("Matching.", lobby.matchingLabel.text);
        Assert.Equal("MatchingMusic", lobby.audioSource.clip.name);
        Program.Wait(0.5f);
        Assert.Equal("Game", EngineHost.ActiveSceneName);
        Assert.Equal(10, PhotonNetwork.CurrentRoom.MaxPlayers);
        Assert.Equal("Ann", Play.Me.NickName);
        Assert.Equal(9, Play.Bots.Length);
    }

    [Fact]
    public void PrivacyIsAcceptedOnlyOnceAgreed()
    {
        var lobby = Play.Lobby();
        Assert.True(lobby.privacyNode.activeSelf);
        // Program.Run returns the refusal text, because accept stays disabled until agree has been
        // issued.
        Assert.Equal("button \"accept\" is disabled", Program.Run("accept"));
        Play.Do("agree");
        Play.Do("accept");
        Assert.False(lobby.privacyNode.activeSelf);
    }

    [Fact]
    public void ThePolicyButtonOpensThePolicyPage()
    {
        Play.Lobby();
        Assert.Contains("[OpenURL] https://example.com/privacy-policy", Play.Output(() => Play.Do("policy")));
    }

    [Fact]
    public void BrowsingSkinsKeepsTheLastOwnedOneAndWraps()
    {
        var lobby = Play.Lobby();
        // Five steps right reach head 5, which is locked: it is shown along with the lock tips,
        // but the saved body index stays at 4.
        for (int i = 0; i < 5; i++) Play.Do("right");
        Assert.True(lobby.headList[5].activeSelf);
        Assert.True(lobby.lockTips.activeSelf);
        Assert.Equal(4, UserDataManagement.GetPlayerBodyIndex());
        // Six steps left from 5 run 4, 3, 2, 1, 0 and then wrap to 14. The saved index stays 0,
        // the last owned head passed.
        for (int i = 0; i < 6; i++) Play.Do("left");
        Assert.Equal(14, lobby.bodyIndex);
        Assert.Equal(0, UserDataManagement.GetPlayerBodyIndex());

        // A scene with fourteen heads wraps left from the first position to the fourteenth.
        Play.Do("right");
        // The right step above moves from 14 back to 0, so after the trim the left step starts
        // from the first position.
        lobby.headList.RemoveAt(14);
        lobby.nowSkinList.Remove(14);
        Play.Do("left");
        Assert.Equal(13, lobby.bodyIndex);
        Assert.True(lobby.headList[13].activeSelf);
    }

    [Fact]
    public void MusicButtonSwitchesTheMusicOffAndOn()
    {
        var lobby = Play.Lobby();
        // The first press stops the source and swaps the button sprite. The second press restarts
        // it with the lobby clip.
        Play.Do("music");
        Assert.False(lobby.audioSource.isPlaying);
        Assert.Equal("Logo_SoundOff", lobby.musicBtn.normalSprite);
        Play.Do("music");
        Assert.True(lobby.audioSource.isPlaying);
        Assert.Equal("LobbyMusic", lobby.audioSource.clip.name);
    }

    [Fact]
    public void RemoveAdsIsUnpaidUntilTheStorePays()
    {
        var lobby = Play.Lobby();
        // Buy fails because the stub declines every purchase. Restore reports nothing paid, so the
        // flag stays false, and after 1.2 seconds the tips panel has hidden itself.
        Play.Do("buy");
        Assert.Equal("Purchase Failed", lobby.purchaseTipsLabel.text);
        Assert.Equal(Color.red, lobby.purchaseTipsLabel.color);
        Play.Do("restore");
        Assert.False(UserDataManagement.GetHasBuyRemoveAds());
        Program.Wait(1.2f);
        Assert.False(lobby.purchaseTipsNode.activeSelf);

        // TestPay drives ProcessPurchase as if the store had charged. With ads removed,
        // ShowInterstitial prints no ironSource line.
        UnityPurchasing.TestPay(GameDataController.Iap_RemoveAds);
        Assert.True(UserDataManagement.GetHasBuyRemoveAds());
        Assert.Equal("Purchase Success", lobby.purchaseTipsLabel.text);
        Assert.DoesNotContain("[ironSource]", Play.Output(() => AdsController.mInstance.ShowInterstitial(1000)));
    }

    [Fact]
    public void DataPanelOpensThePrivacyPageAndClearsTheSavedGame()
    {
        var lobby = Play.Lobby();
        Play.Do("agree");
        Play.Do("data");
        // The variable is set after the data panel opens and is read when privacyurl is pressed;
        // finally clears it again.
        Environment.SetEnvironmentVariable("DATA_PRIVACY_URL", "http://localhost/privacy");
        try
        {
            Assert.Contains("[OpenURL] http://localhost/privacy", Play.Output(() => Play.Do("privacyurl")));
        }
        finally
        {
            Environment.SetEnvironmentVariable("DATA_PRIVACY_URL", null);
        }
        // A score and skin 7 are set first so that cleardata has something to reset, which the "
        // 0" label and the missing skin then show.
        UserDataManagement.PlayerScoreChange(true, 50);
        UserDataManagement.ActivateSkin(7);
        Play.Do("checkdata");
        Play.Do("cleardata");
        Assert.Equal(" 0", lobby.scoreLabel.text);
        Assert.False(UserDataManagement.GetSkinIsHave(7));
        Assert.False(lobby.confirmGameDataNode.activeSelf);
    }
}
