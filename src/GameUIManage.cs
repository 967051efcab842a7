/*
 * Drives the in-match HUD and the end-of-match flow: a start countdown, throttled kill-count and
 * crouch-cooldown refreshes from Update, pop-up tip text, and the break-free fill bar. ShowResult
 * shows rank and kills, changes the stored player score by rank and records a finished game.
 * ContinueBtnClick then either offers a rewarded-video skin (a win with unowned skins left) or
 * shows an interstitial chosen by game count and loads the Lobby scene. isWin and adsSkinId carry
 * state from ShowResult through ContinueBtnClick to LookAdsSucess, and isGameOver freezes the kill
 * label once results show.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameUIManage : MonoBehaviour
{
    public enum TipType
    {
        NoTip,
        Raise,
        BreakFree,
    }
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null while no instance is alive.
    /// </summary>
    public static GameUIManage mInstance;


    public GameObject resultNode;
    public UILabel rankLabel;
    public UILabel killScore;
    public UILabel levelLabel;
    public UILabel addLevel;
    public UISprite titleSprite;

    public AudioSource audioSource;
    public List<AudioClip> audioClips;

    public TweenPosition tweenPosition;
    public TweenScale tweenScale;
    public UILabel killLabel;

    /// <summary>
    /// Set by ShowResult; until then it stays true, so ContinueBtnClick takes the win branch if it
    /// runs first.
    /// </summary>
    bool isWin = true;

    /// <summary>
    /// 左上节点
    /// </summary>
    public GameObject topLeftNode;
    /// <summary>
    /// 右上节点
    /// </summary>
    public GameObject topRightNode;
    /// <summary>
    /// 右下节点
    /// </summary>
    public GameObject bottomRightNode;
    /// <summary>
    /// Looked up by name during Start; ShowResult hides it if it was found.
    /// </summary>
    ETCJoystick joystickNode;

    /// <summary>
    /// Decremented by each Time_count tick: starting at 4, the ticks show 3, 2, 1 and then GO.
    /// </summary>
    int timeWait = 4;
    public bool isStartGame = true;

    public GameObject countDownNode;
    public UILabel timeLabel;

    public GameObject skinAdsNode;
    public GameObject lookAdsBtn;
    public GameObject skipBtn;
    public PlayerSkinManage playerSkinManage;
    /// <summary>
    /// Candidate skins for the post-win reward offer; only the ones not yet owned are drawn from.
    /// </summary>
    List<int> skinIds = new List<int> { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };
    /// <summary>
    /// Chosen in ContinueBtnClick and granted by LookAdsSucess; stays 0 if no offer was made.
    /// </summary>
    int adsSkinId;
    public GameObject sucessLabel;

    #region tip
    public UILabel tipLabel;
    string[] tip_Raise = { "Snatch", "Wow!", "Aha!", "Great!", "Wonderful!", "Hercules!" };
    string[] tip_BreakFree = { "Jailbreak!", "Survived!", "Goodness!", "Unbelievable!", "Whew" };
    Color[] myColor = new Color[] { Color.red, Color.blue, Color.green, Color.grey, Color.gray, Color.yellow, Color.cyan };
    #endregion

    #region breakFree
    public UISprite breakFreeLogoFg;
    public GameObject breakFreeLogoNode;
    #endregion

    #region killnum
    float refreshRateKillnum = 0.5f;
    /// <summary>
    /// Next Time.time at which RefreshKillNum may update the label again.
    /// </summary>
    float nextrefreshKillnum;
    bool isGameOver;
    #endregion

    #region Crouch
    float refreshRateCrouch = 0.1f;
    float nextrefreshCrouch;
    float crouchCdTime;
    /// <summary>
    /// Cooldown length in seconds, counted up in refreshRateCrouch steps by CrouchBtnCd.
    /// </summary>
    float crouchCdTotalTime = 10f;
    bool isCrouchCd;
    public UIButton crouchBtn;
    public UISprite crouchCdSprite;
    #endregion

    #region 角色
    public GameObject BackNode;
    public GameObject disConnectNode;
    #endregion

    void Awake()
    {
        mInstance = this;
        // The break-free bar starts hidden until ActiveBreakFreeLogo(true) is called.
        ActiveBreakFreeLogo(false);
        // Turns off the global Unity logger, so Debug.Log output is silenced everywhere once this
        // UI wakes.
        Debug.unityLogger.logEnabled = false;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    public void ShowResult(int rank, int killNum)
    {
        if (joystickNode != null)
        {
            joystickNode.gameObject.SetActive(false);
        }
        topRightNode.SetActive(false);
        bottomRightNode.SetActive(false);
        // Stops RefreshKillNum, so the kill label keeps its last value.
        isGameOver = true;

        rankLabel.text = rank.ToString();
        if (rank == 1)
        {
            isWin = true;
            titleSprite.spriteName = "Logo_Victory";

        }
        else
        {
            isWin = false;
            titleSprite.spriteName = "Logo_Defeat";
        }
        killScore.text = killNum.ToString();

        resultNode.SetActive(true);

        levelLabel.text = UserDataManagement.GetPlayerScore().ToString();
        bool isadd = false;
        // Ranks above 7 lose 40, the same as rank 7; a rank of 0 or below hits the default case,
        // changing no score and leaving addLevel's text as it was.
        if (rank <= 7)
        {
            switch (rank)
            {
                case 1:
                    UserDataManagement.PlayerScoreChange(true, 100);//加分减分
                    addLevel.text = " + 100";
                    isadd = true;
                    break;
                case 2:
                    UserDataManagement.PlayerScoreChange(true, 50);//加分减分
                    isadd = true;
                    addLevel.text = " + 50";
                    break;
                case 3:
                    UserDataManagement.PlayerScoreChange(true, 20);//加分减分
                    isadd = true;
                    addLevel.text = " + 20";
                    break;
                case 4:
                    UserDataManagement.PlayerScoreChange(false, 10);//加分减分
                    addLevel.text = " - 10";
                    break;
                case 5:
                    UserDataManagement.PlayerScoreChange(false, 20);//加分减分
                    addLevel.text = " - 20";
                    break;
                case 6:
                    UserDataManagement.PlayerScoreChange(false, 30);//加分减分
                    addLevel.text = " - 30";
                    break;
                case 7:
                    UserDataManagement.PlayerScoreChange(false, 40);//加分减分
                    addLevel.text = " - 40";
                    break;
                default:
                    break;
            }
        }
        else
        {
            addLevel.text = " - 40";
            UserDataManagement.PlayerScoreChange(false, 40);
        }

        // Gains (ranks 1-3) show green, losses red.
        addLevel.color = isadd ? Color.green : Color.red;
        // Re-read after the change so the label shows the new score; the value set before the
        // switch is overwritten.
        levelLabel.text = UserDataManagement.GetPlayerScore().ToString();
        AddGameCount();
    }
    void Start()
    {
        audioSource.enabled = UserDataManagement.GetHasOpenMusic();
        killLabel.text = ": 0";
        if (UserDataManagement.GetHasOpenMusic())
        {
            // Integer Random.Range excludes its maximum, so the index spans 0 to Count - 1.
            audioSource.clip = audioClips[Random.Range(0, audioClips.Count)];
            audioSource.Play();
        }

        if (isStartGame)
            InvokeRepeating("Time_count", 0.5f, 1);

        tweenPosition.PlayForward();
        tweenScale.PlayForward();
        // Also caches joystickNode, and requires an object named JoystickLeft in the scene, since
        // its transform is read without a null check.
        IphoneXUIAdapt();//适配iphoneX底部
    }

    void IphoneXUIAdapt()
    {
        joystickNode = GameObject.Find("JoystickLeft").transform.GetComponent<ETCJoystick>();
        bool isIPhoneX = false;

        if (isIPhoneX)
        {
            topLeftNode.transform.localPosition = topLeftNode.transform.localPosition + new Vector3(66, 0, 0);
            topRightNode.transform.localPosition = topRightNode.transform.localPosition + new Vector3(-66, 0, 0);
            bottomRightNode.transform.localPosition = bottomRightNode.transform.localPosition + new Vector3(-66, 32, 0);
            if (joystickNode != null)
            {
                joystickNode.anchorOffet = joystickNode.anchorOffet + new Vector2(33, 16);

                joystickNode.gameObject.SetActive(false);//因为设置一次位置下次再用会回弹回原位置，所以只能这样设置
                joystickNode.gameObject.SetActive(true);
            }
        }
    }

    void Update()
    {
        RefreshKillNum();
        CrouchBtnCd();
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    private void Time_count()
    {
        if (timeWait >= 0)
        {
            countDownNode.SetActive(true);
            timeWait--;
            if (timeWait == 0)
            {
                // Reached on the fourth tick; CountDown hides the node 0.5 s later so GO stays
                // briefly visible.
                timeLabel.text = "GO";
                timeLabel.transform.localScale = Vector3.one;
                // Only the countdown stops; HideTipLabel or BackLobby may still be pending.
                CancelInvoke("Time_count");
                StartCoroutine(CountDown());
            }
            else if (timeWait > 0)
            {
                timeLabel.text = "" + timeWait;
                // Each number starts at 0.6 scale and grows to 1.3 over 0.4 s.
                timeLabel.transform.localScale = 0.6f * Vector3.one;
                TweenScale.Begin(timeLabel.gameObject, 0.4f, new Vector3(1.3f, 1.3f, 1));
            }

        }
        else
        {
            CancelInvoke("Time_count");
            countDownNode.SetActive(false);
        }
    }

    private IEnumerator CountDown()
    {
        yield return new WaitForSeconds(0.5f);
        countDownNode.SetActive(false);
    }

    /// <summary>
    /// 增加游戏场次
    /// </summary>
    private void AddGameCount()
    {
        UserDataManagement.SetEndGame();
    }

    public void BackLobby()
    {
        PhotonNetwork.Disconnect();
        SceneManager.LoadSceneAsync("Lobby");
    }

    public void LookAdsSucess()
    {
        sucessLabel.SetActive(true);
        // Grants the skin picked in ContinueBtnClick, so that method must have run first.
        UserDataManagement.ActivateSkin(adsSkinId);
        lookAdsBtn.SetActive(false);
        skipBtn.SetActive(false);
        // The one-second delay keeps the success label on screen before leaving the match.
        Invoke("BackLobby", 1f);
    }

    public void LookAdsBtnClick()
    {
        AdsController.mInstance.ShowRewardedVideo();
    }

    public void ContinueBtnClick()
    {
        List<int> noHaveSkinIds = new List<int>();
        if (isWin)//赢了如果皮肤没有就显示观看视频页面
        {
            foreach (int skinId in skinIds)
            {
                if (!UserDataManagement.GetSkinIsHave(skinId))
                {
                    noHaveSkinIds.Add(skinId);
                }
            }

            if (noHaveSkinIds.Count > 0)
            {
                resultNode.SetActive(false);
                skinAdsNode.SetActive(true);
                // GetComponentsInChildren includes the root itself, so every transform in the
                // preview, root included, moves to layer 4.
                foreach (var child in playerSkinManage.GetComponentsInChildren<Transform>())
                {
                    child.gameObject.layer = 4;
                }
                // For example, three unowned ids give an index of 0, 1 or 2.
                adsSkinId = noHaveSkinIds[Random.Range(0, noHaveSkinIds.Count)];
                playerSkinManage.ShowSkin(adsSkinId);
            }
            else
            {
                // Every listed skin is already owned, so no offer is shown and the player returns
                // straight to the lobby.
                PhotonNetwork.Disconnect();
                SceneManager.LoadSceneAsync("Lobby");
            }
        }
        else//没赢情况
        {
            // For example, a count of 7 falls into the 6 to 8 range and shows the 350
            // interstitial.
            int gameCount = UserDataManagement.GetEndGameCount();
            // Interstitials depend on the finished game count: 4, 5, 6-8 and 9 or more use rising
            // values; counts up to 3 show none.
            if (gameCount == 4)
            {
                AdsController.mInstance.ShowInterstitial(250);
            }
            else if (gameCount == 5)
            {
                AdsController.mInstance.ShowInterstitial(300);
            }
            else if (gameCount > 5 && gameCount < 9)
            {
                AdsController.mInstance.ShowInterstitial(350);
            }
            else if (gameCount >= 9)
            {
                AdsController.mInstance.ShowInterstitial(500);
            }

            PhotonNetwork.Disconnect();
            SceneManager.LoadSceneAsync("Lobby");
        }
    }

    public void PopTip(TipType tipTypeArg)
    {
        // Resetting both tweens lets a new tip restart the animation even if the previous one is
        // still playing.
        tweenScale.ResetToBeginning();
        tweenPosition.ResetToBeginning();
        // Each tip hides its label 0.5 s after the position tween finishes.
        tweenPosition.SetOnFinished(() =>
        {
            Invoke("HideTipLabel", 0.5f);
            return;
        });
        // NoTip still resets the tweens and recolors the label but shows no text.
        tipLabel.color = myColor[Random.Range(0, myColor.Length)];
        switch (tipTypeArg)
        {
            case TipType.NoTip:
                break;
            case TipType.Raise:
                tipLabel.text = tip_Raise[Random.Range(0, tip_Raise.Length)];
                tipLabel.gameObject.SetActive(true);
                tweenScale.PlayForward();
                tweenPosition.PlayForward();
                break;
            case TipType.BreakFree:
                tipLabel.text = tip_BreakFree[Random.Range(0, tip_BreakFree.Length)];
                tipLabel.gameObject.SetActive(true);
                tweenScale.PlayForward();
                tweenPosition.PlayForward();
                break;
            default:
                break;
        }
    }

    private void HideTipLabel()
    {
        tipLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新逃跑logo
    /// </summary>
    /// <param name="arg"></param>
    public void RefreshBreakFreeLogo(int arg)
    {
        if (breakFreeLogoNode.activeSelf)
            breakFreeLogoFg.fillAmount = arg / 8f;
    }

    /// <summary>
    /// 是否激活逃跑图标状态
    /// </summary>
    /// <param name="active"></param>
    public void ActiveBreakFreeLogo(bool active)
    {
        breakFreeLogoNode.SetActive(active);
    }

    /// <summary>
    /// 刷新击杀数
    /// </summary>
    public void RefreshKillNum()
    {
        if (!isGameOver)
            if (Time.time > nextrefreshKillnum)
            {
                nextrefreshKillnum = Time.time + refreshRateKillnum;
                // Shows 0 when DemoActor2.Mine is null.
                killLabel.text = ": " + (DemoActor2.Mine == null ? 0 : DemoActor2.Mine.Score);
            }
    }

    public void OnCrouchBtnClick()
    {
        isCrouchCd = true;
        // The button stays disabled until CrouchBtnCd re-enables it when the cooldown ends.
        crouchBtn.isEnabled = false;
        InputReader.OnCrouchButtonClicked();
    }

    public void OnFireBtnClick()
    {
        InputReader.OnFireButtonClicked();
    }

    /// <summary>
    /// 蹲下CD计算
    /// </summary>
    public void CrouchBtnCd()
    {
        if (isCrouchCd)
            if (Time.time > nextrefreshCrouch)
            {
                // Each tick adds 0.1 s, but ticks come no more often than every 0.1 s, so the
                // cooldown lasts at least ten real seconds, and longer at low frame rates.
                nextrefreshCrouch = Time.time + refreshRateCrouch;
                crouchCdTime += refreshRateCrouch;
                if (crouchCdTime > crouchCdTotalTime)
                {
                    crouchCdTime = 0;
                    isCrouchCd = false;
                    crouchBtn.isEnabled = true;
                    crouchCdSprite.fillAmount = 0;
                }
                else
                {
                    // For example, 2.5 s into the cooldown the fill is 1 - 2.5 / 10 = 0.75,
                    // shrinking toward 0.
                    crouchCdSprite.fillAmount = 1 - crouchCdTime / crouchCdTotalTime;
                }
            }
    }

    /// <summary>
    /// 显示断线
    /// </summary>
    public void ShowDisconnectUI()
    {
        disConnectNode.SetActive(true);
    }

    /// <summary>
    /// 菜单
    /// </summary>
    public void ShowMenu()
    {
        BackNode.SetActive(true);
    }

    /// <summary>
    /// 关闭菜单
    /// </summary>
    public void CloseMenu()
    {
        BackNode.SetActive(false);
    }
}
