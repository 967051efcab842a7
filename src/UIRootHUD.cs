/*
 * Creates per-player HUD widgets from two prefabs, one for the local player and one for everyone
 * else, and hands their references to the requesting UIPlayerHUD and its actor. Each new HUD stays
 * hidden for 0.1 s before a coroutine shows it and re-enables the UIPlayerHUD. Once a second,
 * Update shows the champion sprite only over the highest-scoring actor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIRootHUD : MonoBehaviour
{
    [SerializeField] private UIPlayerHUDTransform m_UI;
    [SerializeField] private UIPlayerHUDTransform m_SELF_UI;
    public LayerMask m_LayerMask;
    /// <summary>
    /// A single cached wait, reused by every creation coroutine.
    /// </summary>
    WaitForSeconds mWaitForSeconds = new WaitForSeconds(0.1f);
    public static UIRootHUD mInstance;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if(mInstance != null)
        {
            mInstance = null;
        }
    }

    public void CreateUIPlayerHUD(UIPlayerHUD a_UIPlayerHUD,bool isSelf)
    {
        UIPlayerHUDTransform UI;
        if (isSelf)
        {
            UI = Instantiate(m_SELF_UI);
        }else
        {
            UI = Instantiate(m_UI);
        }
        // Kept hidden until the coroutine shows it, by which time UIPlayerHUD has disabled itself
        // in its Update.
        UI.gameObject.SetActive(false);
        a_UIPlayerHUD.UI = UI.transform;
        a_UIPlayerHUD.ChampionTip = UI.m_Champion_S.transform;
        a_UIPlayerHUD.mainCamera = Camera.main;
        a_UIPlayerHUD.m_LayerMask = m_LayerMask;
        a_UIPlayerHUD.mName_S = UI.m_NameLabel;
        a_UIPlayerHUD.m_Font_S = UI.m_NameLabel.trueTypeFont;
        a_UIPlayerHUD.mCountry_S = UI.m_Country_S;
        a_UIPlayerHUD.m_Tip_Tween = UI.m_Tip_Tween;
        a_UIPlayerHUD.m_Tip_Tween.enabled = false;
        if (a_UIPlayerHUD.actor != null)
        {
            a_UIPlayerHUD.actor.HUDBar = a_UIPlayerHUD.UI;
            a_UIPlayerHUD.actor.championSprite = a_UIPlayerHUD.ChampionTip;
            if (a_UIPlayerHUD.actor.IsMine)
            {
                // For the local player, the country sprite moves to world x 0 and shows self_tip,
                // while the name label is hidden.
                a_UIPlayerHUD.mCountry_S.transform.position = new Vector3(0, a_UIPlayerHUD.mCountry_S.transform.position.y, a_UIPlayerHUD.mCountry_S.transform.position.z);
                a_UIPlayerHUD.mCountry_S.spriteName = "self_tip";
                a_UIPlayerHUD.mName_S.gameObject.SetActive(false);
                a_UIPlayerHUD.m_Tip_Tween.enabled = true;
            }
            else
            {
                a_UIPlayerHUD.m_Tip_Tween.enabled = false;
            }
            a_UIPlayerHUD.mCountry_S.gameObject.SetActive(true);
        }
        StartCoroutine(Coroutine_CreateUIPlayerHUD(a_UIPlayerHUD));
        
    }

    public IEnumerator Coroutine_CreateUIPlayerHUD(UIPlayerHUD a_UIPlayerHUD)
    {
        yield return mWaitForSeconds;
        // Unity's == treats a destroyed component as null, so a player removed during the wait is
        // skipped.
        if (a_UIPlayerHUD != null)
        {
            a_UIPlayerHUD.UI.gameObject.SetActive(true);
            a_UIPlayerHUD.enabled = true;
        }
    }

    float refreshChampionTime;
    void Update()
    {
        refreshChampionTime += Time.deltaTime;
        if (refreshChampionTime >= 1)
        {
            // Resetting to 0 drops any overshoot, so checks can come slightly more than a second
            // apart.
            refreshChampionTime = 0;
            IEnumerable<DemoActor2> alist = DemoActor2.GetAllActors();
            DemoActor2 maxscoreActor = null;
            int maxscore = -1000;
            foreach (DemoActor2 item in alist)
            {
                if (item.championSprite != null)
                    item.championSprite.gameObject.SetActive(false);
                // Strict > keeps the first actor on ties; scores at or below -1000 never make any
                // actor champion.
                if (item.Score>maxscore)
                {
                    maxscore = item.Score;
                    maxscoreActor = item;
                }
            }
            if(maxscoreActor!=null&& maxscoreActor.championSprite!=null)
                maxscoreActor.championSprite.gameObject.SetActive(true);
        }
    }

}
