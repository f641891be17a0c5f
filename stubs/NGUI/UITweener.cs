// Stand-in for NGUI's tweens (TweenScale, TweenPosition): each moves its value to the target over
// the duration in Update, then calls what SetOnFinished gave it.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration;
    public Vector3 from;
    public Vector3 to;
    private float elapsed;
    private Action onFinished;

    public void SetOnFinished(Action callback)
    {
        onFinished = callback;
    }

    protected abstract Vector3 value { get; set; }

    protected static T Begin<T>(GameObject go, float duration, Vector3 target) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.from = tween.value;
        tween.to = target;
        tween.elapsed = 0;
        tween.onFinished = null;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        // With a duration of zero or less, this stub reaches the target only at the next Update,
        // while NGUI's Begin jumps to the target at once.
        float factor = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        value = Vector3.Lerp(from, to, factor);
        if (factor < 1) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }
}

public class TweenScale : UITweener
{
    protected override Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        return Begin<TweenScale>(go, duration, scale);
    }
}

public class TweenPosition : UITweener
{
    protected override Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        return Begin<TweenPosition>(go, duration, pos);
    }
}
