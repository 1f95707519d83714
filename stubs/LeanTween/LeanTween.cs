// Stand-in for LeanTween and LTDescr (LeanTween asset): delayed calls and linear tweens driven by game time in Engine.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    internal long id;
    internal GameObject target;
    internal double created;
    internal float delay;
    internal float time;
    internal int pingPongLoops;
    internal bool started;
    internal bool removed;
    internal Action onStart;
    internal Action<float> apply;
    internal Action onComplete;

    internal double StartTime
    {
        get { return created + delay; }
    }

    internal double EndTime
    {
        get { return StartTime + time * (pingPongLoops > 0 ? 2 * pingPongLoops : 1); }
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    /// <summary>
    /// Easing is ignored in this stub, so every tween moves linearly; LeanTween itself applies an
    /// in-out sine curve here.
    /// </summary>
    public LTDescr setEaseInOutSine()
    {
        return this;
    }

    /// <summary>
    /// Ignored in this stub; LeanTween eases in along a sine curve.
    /// </summary>
    public LTDescr setEaseInSine()
    {
        return this;
    }

    /// <summary>
    /// Ignored in this stub; LeanTween eases out quadratically.
    /// </summary>
    public LTDescr setEaseOutQuad()
    {
        return this;
    }

    /// <summary>
    /// Ignored in this stub; LeanTween eases out along a sine curve.
    /// </summary>
    public LTDescr setEaseOutSine()
    {
        return this;
    }

    // Goes to the target and back to the start `loops` times, ending at the start value.
    public LTDescr setLoopPingPong(int loops)
    {
        pingPongLoops = loops < 1 ? 1 : loops;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static long s_NextId;

    private static LTDescr Add(GameObject target, float time)
    {
        LTDescr d = new LTDescr();
        d.id = ++s_NextId;
        d.target = target;
        d.created = Engine.now;
        d.time = time;
        tweens.Add(d);
        return d;
    }

    private static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * t;
    }

    private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        LTDescr d = Add(null, delayTime);
        d.onComplete = callback;
        return d;
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        LTDescr d = Add(canvasGroup.gameObject, time);
        float from = 0;
        d.onStart = () => from = canvasGroup.alpha;
        d.apply = t => canvasGroup.alpha = Lerp(from, to, t);
        return d;
    }

    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        LTDescr d = Add(rectTrans.gameObject, time);
        Graphic graphic = rectTrans.GetComponent<Graphic>();
        Color from = to;
        d.onStart = () => from = graphic is null ? to : graphic.color;
        d.apply = t =>
        {
            if (!(graphic is null))
            {
                graphic.color = new Color(Lerp(from.r, to.r, t), Lerp(from.g, to.g, t), Lerp(from.b, to.b, t), Lerp(from.a, to.a, t));
            }
        };
        return d;
    }

    // A tween of a Vector3 that `get` reads when the tween starts and `set` writes each frame.
    private static LTDescr Vector(GameObject gameObject, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
    {
        LTDescr d = Add(gameObject, time);
        Vector3 from = to;
        d.onStart = () => from = get();
        d.apply = t => set(Lerp(from, to, t));
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Vector(gameObject, () => gameObject.transform.position, v => gameObject.transform.position = v, to, time);
    }

    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        LTDescr d = Add(rectTrans.gameObject, time);
        Vector2 from = Vector2.zero;
        d.onStart = () => from = rectTrans.anchoredPosition;
        d.apply = t => rectTrans.anchoredPosition = new Vector2(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t));
        return d;
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Vector(gameObject, () => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v, to, time);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        LTDescr d = Add(gameObject, time);
        float from = to;
        d.onStart = () => from = gameObject.transform.localPosition.y;
        d.apply = t =>
        {
            Vector3 p = gameObject.transform.localPosition;
            gameObject.transform.localPosition = new Vector3(p.x, Lerp(from, to, t), p.z);
        };
        return d;
    }

    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        LTDescr d = Add(gameObject, time);
        Vector3 from = Vector3.zero;
        d.onStart = () => from = gameObject.transform.localRotation.eulerAngles;
        d.apply = t => gameObject.transform.localRotation = Quaternion.Euler(from.x + axis.x * add * t, from.y + axis.y * add * t, from.z + axis.z * add * t);
        return d;
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Vector(gameObject, () => gameObject.transform.localRotation.eulerAngles, e => gameObject.transform.localRotation = Quaternion.Euler(e.x, e.y, e.z), to, time);
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        LTDescr d = Add(gameObject, time);
        Vector3 from = Vector3.zero;
        d.onStart = () => from = gameObject.transform.localRotation.eulerAngles;
        d.apply = t => gameObject.transform.localRotation = Quaternion.Euler(from.x, from.y, Lerp(from.z, to, t));
        return d;
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Vector(gameObject, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v, to, time);
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        LTDescr d = Add(gameObject, time);
        d.apply = t => callOnUpdate(Lerp(from, to, t));
        return d;
    }

    public static void cancel(GameObject gameObject)
    {
        for (int i = tweens.Count - 1; i >= 0; i--)
        {
            if (!(tweens[i].target is null) && ReferenceEquals(tweens[i].target, gameObject))
            {
                tweens[i].removed = true;
                tweens.RemoveAt(i);
            }
        }
    }

    public static void cancelAll()
    {
        for (int i = 0; i < tweens.Count; i++)
        {
            tweens[i].removed = true;
        }
        tweens.Clear();
    }

    private static void Drop(LTDescr d)
    {
        d.removed = true;
        tweens.Remove(d);
    }

    // Advances every tween to the current game time; finished ones then complete in order of end time, then creation.
    internal static void Step()
    {
        double now = Engine.now + 1e-6;
        LTDescr[] snapshot = tweens.ToArray();
        List<LTDescr> finished = new List<LTDescr>();
        for (int i = 0; i < snapshot.Length; i++)
        {
            LTDescr d = snapshot[i];
            if (d.removed)
            {
                continue;
            }
            if (!(d.target is null) && d.target.destroyed)
            {
                Drop(d);
                continue;
            }
            if (now < d.StartTime)
            {
                continue;
            }
            try
            {
                if (!d.started)
                {
                    d.started = true;
                    if (d.onStart != null)
                    {
                        d.onStart();
                    }
                }
                if (now >= d.EndTime)
                {
                    finished.Add(d);
                    if (d.apply != null)
                    {
                        d.apply(d.pingPongLoops > 0 ? 0f : 1f);
                    }
                }
                else if (d.apply != null)
                {
                    double segments = (now - d.StartTime) / d.time;
                    int k = (int)Math.Floor(segments);
                    float frac = (float)(segments - k);
                    d.apply(d.pingPongLoops > 0 && k % 2 == 1 ? 1f - frac : frac);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                if (!finished.Contains(d))
                {
                    Drop(d);
                }
            }
        }
        finished.Sort((a, b) => a.EndTime != b.EndTime ? a.EndTime.CompareTo(b.EndTime) : a.id.CompareTo(b.id));
        for (int i = 0; i < finished.Count; i++)
        {
            LTDescr d = finished[i];
            if (d.removed)
            {
                continue;
            }
            Drop(d);
            if (d.onComplete != null)
            {
                try
                {
                    d.onComplete();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }
}
