/*
 * Static wrappers over PlayerPrefs store the player's name, score, music and privacy settings,
 * remove-ads purchase, finished-game count, chosen skin and skin unlocks. Each getter supplies its
 * own default when the key is missing. After PlayerPrefs.DeleteAll, music reads as on, privacy as
 * not agreed, the chosen skin as 0 and skins 0 to 4 as owned. Name changes are also pushed to the
 * local Photon player.
 */
using UnityEngine;
using Photon.Pun;

public class UserDataManagement : MonoBehaviour {

    public static string GetNickName()
    {
        // A missing or empty name is replaced by "Player" plus a number from 1 to 999, since the
        // int form of Random.Range excludes its upper bound.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("NickName")))
        {
            SetNickName("Player" + Random.Range(1,1000));
        }
        return PlayerPrefs.GetString("NickName");
    }
    public static void SetNickName(string nickName)
    {
        PlayerPrefs.SetString("NickName", nickName);
        // Reads back through GetNickName, so saving an empty string stores and sends a random name
        // instead.
        PhotonNetwork.LocalPlayer.NickName = GetNickName();
    }

    public static bool GetHasBuyRemoveAds()
    {
        return PlayerPrefs.GetInt("HasBuyRemoveAds",0) > 0;
    }
    /// <summary>
    /// 购买去除广告
    /// </summary>
    public static void SetBuyRemoveAds()
    {
        PlayerPrefs.SetInt("HasBuyRemoveAds",1);
    }

    public static int GetPlayerScore()
    {
        return PlayerPrefs.GetInt("PlayerScore",0);
    }
    /// <summary>
    /// Additions are not clamped; subtractions floor at 0, so a score of 30 minus 50 stores 0.
    /// </summary>
    public static void PlayerScoreChange(bool isAdd,int changeScore)
    {
        if (isAdd)
        {
            PlayerPrefs.SetInt("PlayerScore", PlayerPrefs.GetInt("PlayerScore", 0) + changeScore);
        }
        else
        {
            int newScore = GetPlayerScore() - changeScore;
            if (newScore <= 0)
                newScore = 0;
            PlayerPrefs.SetInt("PlayerScore",newScore);
        }
    }

    public static bool GetHasOpenMusic()
    {
        // Defaults to 1, so music is on until the player turns it off.
        return PlayerPrefs.GetInt("HasOpenMusic",1) > 0;
    }

    public static void SetSwitchMusic(bool isOpen)
    {
        PlayerPrefs.SetInt("HasOpenMusic",isOpen ? 1 : 0);
    }

    public static bool GetHasAgreePrivacy()
    {
        return PlayerPrefs.GetInt("HasAgreePrivacy",0) > 0;
    }
    public static void SetAgreePrivacy(bool isAgree)
    {
        PlayerPrefs.SetInt("HasAgreePrivacy",isAgree ? 1 : 0);
    }

    public static int GetEndGameCount()
    {
        return PlayerPrefs.GetInt("EndGameCount", 0);
    }
    public static void SetEndGame()
    {
        // Counts up by one per call, starting from 0 when the key is missing.
        PlayerPrefs.SetInt("EndGameCount", GetEndGameCount()+1);
    }

    public static int GetPlayerBodyIndex()
    {
        return PlayerPrefs.GetInt("PlayerBodyIndex", 0);
    }
    public static void SetPlayerBodyIndex(int index)
    {
        PlayerPrefs.SetInt("PlayerBodyIndex", index);
    }

    public static bool GetSkinIsHave(int skinId)
    {
        // Ids up to 4 count as owned with no saved key; higher ids need SkinActivation_<id> set to
        // at least 1, which ActivateSkin does.
        if (skinId <= 4)
            return true;
        return PlayerPrefs.GetInt("SkinActivation_" + skinId, 0) >= 1;
    }
    public static void ActivateSkin(int skinId)
    {
        PlayerPrefs.SetInt("SkinActivation_" + skinId,1);
    }
}
