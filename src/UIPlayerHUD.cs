/*
 * Keeps a floating name and country label above one player's head. Update waits for UIRootHUD,
 * asks it to build and wire the HUD widgets, then disables this component. UIRootHUD re-enables it
 * 0.1 s later, after which LateUpdate projects a point above m_Head_D through the main and UI
 * cameras, eases the label toward it and scales it by distance and field of view. Visibility
 * changes are applied only every FPS_INTERVAL frames.
 */
using UnityEngine;

public class UIPlayerHUD : MonoBehaviour
{
    public Font m_Font_S;
    public UISlider mUISlider_SA;
    public Transform ChampionTip;
    public Transform UI;
    public LayerMask m_LayerMask;
    public Camera mainCamera;
    public UILabel mName_S;
    public UISprite mCountry_S;
    public TweenPosition m_Tip_Tween;

    public float mDefaultFov = 55f;
    const int FPS_INTERVAL = 5;
    [SerializeField] private Transform m_Head_D;// 头的位置
    public float mFomat = 10f;
    [SerializeField] private bool mUIActive = true;
    Vector3 uiPoint = new Vector3();
    Vector3 screenPoint = new Vector3();
    RaycastHit hit;
    private int mFPSinterval = 0;
    bool isGenerate = true;
    private bool isInit = false;
    public DemoActor2 actor;
    float newFomat = 0f;

    void Awake()
    {
    }

    void OnDestroy()
    {
        isInit = false;
        mUIActive = true;
        actor = null;
    }

    void Start()
    {
        isInit = false;
        // The actor must be on the same object, because Update reads it without a null check.
        actor = GetComponent<DemoActor2>();
    }

    void Update()
    {
        if (!isGenerate)
        {
            return;
        }

        if (!isInit && UIRootHUD.mInstance != null)
        {
            if (!actor.IsMine)
            {
                UIRootHUD.mInstance.CreateUIPlayerHUD(this,false);
                mCountry_S.spriteName = actor.Country;
            }
            else
            {
                UIRootHUD.mInstance.CreateUIPlayerHUD(this,true);
            }
            mName_S.text = actor.NickName;
            isInit = true;
            // Stops Update and LateUpdate until UIRootHUD's coroutine turns the component back on.
            this.enabled = false;
        }
    }


    void LateUpdate()
    {
        if (!isGenerate)
        {
            return;
        }

        if (!isInit)
        {
            return;
        }
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }
        if (m_Head_D == null)//m_Head 小怪物、猪等 头的位置
        {
            return;
        }
        
        mUIActive = true;
        // For example, mFomat 10 at distance 20 gives 0.5; with a camera field of view equal to
        // the default 55, the scale is 0.5, and halving the field of view doubles it.
        newFomat = mFomat / Vector3.Distance(m_Head_D.position, mainCamera.transform.position);
        screenPoint = mainCamera.WorldToScreenPoint(m_Head_D.position + Vector3.up * 2.8f);//第二个参数是HUD高度
        uiPoint = GameUI.Instance.GetUiCamera.ScreenToWorldPoint(screenPoint);
        uiPoint.z = 0;

        // Only points left of or below the screen, or behind the camera (negative z), hide the
        // label.
        if (screenPoint.x < 0 || screenPoint.y < 0 || screenPoint.z < 0)
        {
            mUIActive = false;
        }
        else
        {
            // Moves the label halfway to its target each frame.
            UI.position = Vector3.Lerp(UI.position, uiPoint, 0.5f);//控制跟随速度,触发摇晃
            UI.localScale = Vector3.one * newFomat * mDefaultFov / mainCamera.fieldOfView;
        }

        mFPSinterval++;

        if (mFPSinterval >= FPS_INTERVAL)
        {
            mFPSinterval = 0;

            // Applied every fifth frame, using the visibility computed on that frame.
            UI.gameObject.SetActive(mUIActive);
        }
    }

    public void SetAlpha(float target)
    {
        if (mCountry_S != null)
            mCountry_S.color = new Color(mCountry_S.color.r, mCountry_S.color.g, mCountry_S.color.b, target);
        if (mName_S != null)
            mName_S.color = new Color(mName_S.color.r, mName_S.color.g, mName_S.color.b, target);
    }
}
