/*
 * Drives the lobby screen. It keeps a browse order of skins and shows and saves the chosen one. It
 * switches between lobby and matchmaking music, runs the privacy, data and purchase-tip panels,
 * and animates the matching label. Every setting is read from and written to UserDataManagement,
 * so the panels show saved prefs rather than local fields. Awake must run before Start, because
 * Start maps the saved skin to a position in nowSkinList, and bodyIndex is a position in that
 * list, not a skin id.
 */
using Photon.Pun;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun.GangBrawl.PunBasics;

public class LobbyUIManage : MonoBehaviour {

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null once this object is destroyed.
    /// </summary>
    public static LobbyUIManage mInstance;
    public UISprite countrySprite;
    public GameObject privacyNode;
    public GameObject dataNode;
    public GameObject dataPanelNode;
    public UIButton musicBtn;
    public UIButton restoreObj;
    public GameObject confirmGameDataNode;
    public UIInput nickNameInput;
    public UILabel scoreLabel;
    public GameObject adsBtnObj;

    public List<GameObject> headList;
    public SkinnedMeshRenderer skinnedMesh;
    public GameObject matchingNode;
    public GameObject lockTips;
    public Dictionary<int,int> realSkinIdDic = new Dictionary<int, int>();
    /// <summary>
    /// Skin ids in browse order, owned ones first and then locked ones; each id from 0 to
    /// headList.Count - 1 appears exactly once.
    /// </summary>
    public List<int> nowSkinList = new List<int>();

    /// <summary>
    /// Position in nowSkinList of the skin on show, not a skin id; the visible head is
    /// headList[nowSkinList[bodyIndex]].
    /// </summary>
    public int bodyIndex;
    public GameObject leftBodyBtn;
    public GameObject rightBodyBtn;


    public GameObject isChooseObj;
    public UIButton acceptBtn;
    public UIButton dataBtn;

    private void Awake()
    {
        mInstance = this;

        // Owned skins go first, in id order: with 8 heads where 0 to 4 and 6 are owned, this pass
        // gives [0,1,2,3,4,6].
        for (int i = 0; i < headList.Count; i++)
        {
            if (UserDataManagement.GetSkinIsHave(i))
            {
                nowSkinList.Add(i);
            }
        }
        // This second pass appends the remaining locked ids, giving [0,1,2,3,4,6,5,7], so the list
        // covers every headList index.
        for (int i = 0; i < headList.Count; i++)
        {
            if (!nowSkinList.Contains(i))
            {
                nowSkinList.Add(i);
            }
        }
    }

    private void OnDestroy()
    {
        mInstance = null;
    }

    // Use this for initialization
    void Start () {
        // Pushes the saved name to Photon; GetNickName first creates and saves a random name if
        // none is stored.
        PhotonNetwork.LocalPlayer.NickName = UserDataManagement.GetNickName();

        // The country sprite is set later, whenever Location calls back with a sprite name.
        Location.GetLocation((e) => { countrySprite.spriteName = e; });

        // On a first run the privacy panel opens with its accept and data buttons disabled until
        // the player ticks agreement.
        if (!UserDataManagement.GetHasAgreePrivacy())
        {
            PrivacyClick();
            InitPrivacyPanel();
        }
        scoreLabel.text = " " + UserDataManagement.GetPlayerScore();
        nickNameInput.label.text = UserDataManagement.GetNickName();

        InitMusicSetting();
        adsBtnObj.SetActive(!UserDataManagement.GetHasBuyRemoveAds());
        adsBtnObj.SetActive(false);

        headList[UserDataManagement.GetPlayerBodyIndex()].SetActive(true);
        skinnedMesh.material = headList[UserDataManagement.GetPlayerBodyIndex()].GetComponent<HeadManage>().material;
        // Finds where the saved skin sits in nowSkinList so browsing starts from it: saved skin 5
        // in [0,1,2,3,4,6,5,7] gives bodyIndex 6.
        for (int i = 0; i < headList.Count; i++)
        {
            if (nowSkinList[i] == UserDataManagement.GetPlayerBodyIndex())
            {
                bodyIndex = i;
            }
        }
    }

    /// <summary>
    /// Hides the current head and steps back one position, wrapping 0 to headList.Count - 1. It
    /// then shows the new head and its material even when that skin is locked. The choice is saved
    /// only if the skin is owned; a locked skin just shows lockTips, so the saved skin stays the
    /// last owned one passed.
    /// </summary>
    public void OnBodyLeft()
    {
        headList[nowSkinList[bodyIndex]].SetActive(false);
        bodyIndex -= 1;
        if (bodyIndex + 1 > headList.Count)
        {
            bodyIndex = 0;
        }
        else if (bodyIndex < 0)
        {
            bodyIndex = headList.Count - 1;
        }
        if (UserDataManagement.GetSkinIsHave(nowSkinList[bodyIndex]))
        {
            UserDataManagement.SetPlayerBodyIndex(nowSkinList[bodyIndex]);
        }
        lockTips.SetActive(!UserDataManagement.GetSkinIsHave(nowSkinList[bodyIndex]));
        headList[nowSkinList[bodyIndex]].SetActive(true);
        skinnedMesh.material = headList[nowSkinList[bodyIndex]].GetComponent<HeadManage>().material;
    }

    /// <summary>
    /// Mirror of OnBodyLeft stepping forward: with 8 heads, position 7 becomes 8, and since 8 + 1
    /// &gt; 8 it wraps to 0.
    /// </summary>
    public void OnBodyRight()
    {
        headList[nowSkinList[bodyIndex]].SetActive(false);
        bodyIndex += 1;
        if (bodyIndex + 1 > headList.Count)
        {
            bodyIndex = 0;
        }
        else if (bodyIndex < 0)
        {
            bodyIndex = headList.Count - 1;
        }
        if (UserDataManagement.GetSkinIsHave(nowSkinList[bodyIndex]))
        {
            UserDataManagement.SetPlayerBodyIndex(nowSkinList[bodyIndex]);
        }
        lockTips.SetActive(!UserDataManagement.GetSkinIsHave(nowSkinList[bodyIndex]));
        headList[nowSkinList[bodyIndex]].SetActive(true);
        skinnedMesh.material = headList[nowSkinList[bodyIndex]].GetComponent<HeadManage>().material;
    }

    public void SubmitNewName(string newName)
    {
        UserDataManagement.SetNickName(newName);
    }

    // Update is called once per frame
    void Update () {
        // Polls every frame; RefreshMatchingUI throttles itself and does nothing while the
        // matching panel is hidden.
        RefreshMatchingUI();
    }

    /// <summary>
    /// Flips the stored music flag, then redraws the button sprite and restarts or stops the lobby
    /// clip.
    /// </summary>
    public void SoundClick()
    {
        UserDataManagement.SetSwitchMusic(!UserDataManagement.GetHasOpenMusic());
        InitMusicSetting();
    }

    public void InitMusicSetting()
    {
        string normalSpriteName = UserDataManagement.GetHasOpenMusic() ? "Logo_SoundOn" : "Logo_SoundOff";
        musicBtn.normalSprite = normalSpriteName;
        // Always selects the lobby clip, index 0, so calling this during matchmaking switches away
        // from the matching clip.
        RefreshMusicStatus(false);
    }

    public void PrivacyClick()
    {
        privacyNode.SetActive(true);
    }

    public void DataClick()
    {
        dataNode.SetActive(true);
        privacyNode.SetActive(false);
    }

    public void CloseDataPanel()
    {
        dataNode.SetActive(false);
        privacyNode.SetActive(true);
    }

    public void OpenDataPrivacyUrl()
    {
        DataPrivacyUnityDirector.Instance.OpenDataPrivacyUrl();
    }

    public void OnBuyRemoveAdsClick()
    {
        Purchaser.mInstance.BuyItem("com.party.io.games.removeads");
    }

    private void InitPrivacyPanel()
    {
        // The tick mark and both buttons follow the saved agreement, so the panel cannot be
        // accepted until agreement is given.
        isChooseObj.SetActive(UserDataManagement.GetHasAgreePrivacy());
        acceptBtn.isEnabled = UserDataManagement.GetHasAgreePrivacy();
        dataBtn.isEnabled = UserDataManagement.GetHasAgreePrivacy();
    }

    public void AgreeBtnClick()
    {
        // Toggles rather than sets, so a second tap withdraws agreement and disables the buttons
        // again.
        UserDataManagement.SetAgreePrivacy(!UserDataManagement.GetHasAgreePrivacy());
        InitPrivacyPanel();
    }

    public void AcceptPrivacyClick()
    {
        privacyNode.SetActive(false);
    }


    public void RestoreBtnClick()
    {
        Purchaser.mInstance.RestoredEvent();
    }

    public void CheckGameData()
    {
        confirmGameDataNode.SetActive(true);
        dataPanelNode.SetActive(false);
    }

    public void CloseGameCheckNode()
    {
        confirmGameDataNode.SetActive(false);
        dataPanelNode.SetActive(true);
    }

    /// <summary>
    /// Clean Game data
    /// </summary>
    public void ClearGameData()
    {
        confirmGameDataNode.SetActive(false);
        // Wipes every saved key, including skin unlocks, privacy agreement and name; the reads
        // below then return their defaults, such as score 0, music on and a new random nickname.
        PlayerPrefs.DeleteAll();
        // bodyIndex still refers to the old list here; after the rebuild the same position may
        // hold a different skin.
        headList[nowSkinList[bodyIndex]].SetActive(false);
        scoreLabel.text = " " + UserDataManagement.GetPlayerScore();
        nickNameInput.label.text = UserDataManagement.GetNickName();

        InitMusicSetting();
        adsBtnObj.SetActive(!UserDataManagement.GetHasBuyRemoveAds());
        adsBtnObj.SetActive(false);

        // Rebuild the browse order for the wiped unlocks, then reapply the default skin, which is
        // owned, and remap bodyIndex, as Start does.
        nowSkinList.Clear();
        // Awake also sets mInstance again, to this same object.
        Awake();
        lockTips.SetActive(false);
        headList[UserDataManagement.GetPlayerBodyIndex()].SetActive(true);
        skinnedMesh.material = headList[UserDataManagement.GetPlayerBodyIndex()].GetComponent<HeadManage>().material;
        for (int i = 0; i < headList.Count; i++)
        {
            if (nowSkinList[i] == UserDataManagement.GetPlayerBodyIndex())
            {
                bodyIndex = i;
            }
        }
    }

    public void MatchingBtnClick()
    {
        // Switches to the matching clip, index 1, before asking LobbyManager to start matchmaking.
        RefreshMusicStatus(true);
        LobbyManager.mInstance.Match();
        matchingNode.SetActive(true);
    }

    public GameObject matchingAni;
    public AudioSource audioSource;
    public AudioClip[] audioClips;
    public UILabel matchingLabel;
    private float refreshRate = 0.5f;
    private float nextrefresh;
    private void RefreshMatchingUI()
    {
        // Runs at most once per refreshRate (0.5 s), and only while the matching panel is active.
        if (Time.time > nextrefresh && matchingNode.activeSelf == true)
        {
            nextrefresh = Time.time + refreshRate;
            // Cycles the dots by text length: "Matching." (9 characters) becomes "Matching..", 10
            // characters becomes "Matching...", and any other text, including 11 characters or the
            // initial label, resets to "Matching.".
            if (matchingLabel.text.Length == 9)
            {
                matchingLabel.text = "Matching..";
            }
            else if(matchingLabel.text.Length == 10)
            {
                matchingLabel.text = "Matching...";
            }
            else
            {
                matchingLabel.text = "Matching.";
            }
        }
    }

    public void RefreshMusicStatus(bool isMatchingArg)
    {
        if (UserDataManagement.GetHasOpenMusic())
        {
            // audioClips needs at least two entries, with 0 as the lobby clip and 1 as the
            // matchmaking clip; Play starts the assigned clip again on each call.
            int musicIndex = isMatchingArg ? 1 : 0;
            audioSource.clip = audioClips[musicIndex];
            audioSource.Play();
        }
        else
        {
            audioSource.Stop();
        }
    }

    public void UpdateAdsInfo()
    {
        // Shows the remove-ads button only while no purchase flag is saved.
        adsBtnObj.SetActive(!UserDataManagement.GetHasBuyRemoveAds());
    }

    public GameObject purchaseTipsNode;
    public UILabel purchaseTipsLabel;
    /// <summary>
    /// Sets the tip text and colours it by exact match. "Purchasing..." stays open in white, while
    /// success and failure turn green or red and close after one second. Any other text keeps the
    /// label's current colour and stays open.
    /// </summary>
    public void PurchaseTip(string tip, Color color)
    {
        purchaseTipsNode.SetActive(true);
        purchaseTipsLabel.text = tip;
        switch (tip)
        {
            case "Purchasing...":
                purchaseTipsLabel.color = Color.white;
                break;
            case "Purchase Success":
                purchaseTipsLabel.color = Color.green;
                // Invoke finds ClosePurchaseNode by name, so renaming that method stops the
                // auto-close without a compile error.
                Invoke("ClosePurchaseNode",1f);
                break;
            case "Purchase Failed":
                purchaseTipsLabel.color = Color.red;
                Invoke("ClosePurchaseNode", 1f);
                break;
            default:
                break;
        }
    }
    private void ClosePurchaseNode()
    {
        purchaseTipsNode.SetActive(false);
    }
}
