// Stand-in for the NGUI UI widget kit (not the real product).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
    public Font trueTypeFont;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour
{
    /// <summary>
    /// A plain field in this stub; NGUI's UIButton.isEnabled is a property that also switches the
    /// button's collider.
    /// </summary>
    public bool isEnabled = true;
    public string normalSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
}

public class UISlider : MonoBehaviour
{
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    EventDelegate(Callback callback) { this.callback = callback; }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (list != null && callback != null && !list.Exists(d => d.callback == callback))
            list.Add(new EventDelegate(callback));
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d.callback();
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public Vector3 from;
    public Vector3 to;
    [SerializeField] float factor;
    [SerializeField] List<EventDelegate> onFinished = new List<EventDelegate>();

    protected abstract void Apply(Vector3 value);

    public void PlayForward()
    {
        if (factor >= 1f) factor = 0f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = 0f;
        Apply(from);
    }

    public void SetOnFinished(EventDelegate.Callback callback)
    {
        onFinished.Clear();
        EventDelegate.Add(onFinished, callback);
    }

    protected void Restart(float seconds, Vector3 start, Vector3 end)
    {
        duration = seconds;
        from = start;
        to = end;
        factor = 0f;
        enabled = true;
    }

    /// <summary>
    /// Plays once along a straight line in this stub; NGUI's tweener also applies its animation
    /// curve, start delay and loop or ping-pong style.
    /// </summary>
    void Update()
    {
        factor = duration > 0f ? System.Math.Min(1f, factor + Time.deltaTime / duration) : 1f;
        Apply(Vector3.Lerp(from, to, factor));
        if (factor < 1f) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }
}

public class TweenPosition : UITweener
{
    protected override void Apply(Vector3 value) { transform.localPosition = value; }
}

public class TweenScale : UITweener
{
    protected override void Apply(Vector3 value) { transform.localScale = value; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var tween = go.GetComponent<TweenScale>();
        if (tween == null) tween = go.AddComponent<TweenScale>();
        tween.Restart(duration, go.transform.localScale, scale);
        return tween;
    }
}
