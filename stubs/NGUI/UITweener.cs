// Stand-in for NGUI's tweens (TweenScale, TweenPosition): each moves its value to the target over
// the duration in Update, then calls what SetOnFinished gave it.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration;
    private float elapsed;
    private Action onFinished;

    public void SetOnFinished(Action callback)
    {
        onFinished = callback;
    }

    protected abstract void OnUpdate(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.elapsed = 0;
        tween.onFinished = null;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float factor = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        OnUpdate(factor);
        if (factor < 1) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }
}

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }
}
