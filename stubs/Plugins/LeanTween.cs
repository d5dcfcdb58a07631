// Replacement for the LeanTween tweening plug-in, written from the game's calls: scale, rotateAround
// (with setLoopClamp) and moveX (with setEase easeOutExpo). A driver object steps every tween on
// each frame and really moves the object.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutExpo }

public class LTDescr
{
    internal GameObject target;
    internal float time, passed;
    internal bool loop;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal System.Action<float> apply;

    public LTDescr setLoopClamp() { loop = true; return this; }
    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }

    // Returns false once the tween has ended.
    internal bool Step(float dt)
    {
        passed += dt;
        float t = time <= 0f ? 1f : System.Math.Min(passed / time, 1f);
        if (ease == LeanTweenType.easeOutExpo) t = t >= 1f ? 1f : 1f - (float)System.Math.Pow(2, -10 * t);
        apply(t);
        if (passed < time) return true;
        passed = 0f;
        return loop;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static GameObject driver;

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localScale;
        return Add(gameObject, time, t => gameObject.transform.localScale = from + (to - from) * t);
    }

    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Vector3 from = gameObject.transform.localEulerAngles;
        return Add(gameObject, time, t => gameObject.transform.localEulerAngles = from + axis * (add * t));
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        float from = gameObject.transform.position.x;
        return Add(gameObject, time, t =>
        {
            Vector3 p = gameObject.transform.position;
            gameObject.transform.position = new Vector3(from + (to - from) * t, p.y, p.z);
        });
    }

    static LTDescr Add(GameObject gameObject, float time, System.Action<float> apply)
    {
        if (driver == null)
        {
            driver = new GameObject("~LeanTween");
            driver.AddComponent<LeanTweenDriver>();
        }
        LTDescr tween = new LTDescr { target = gameObject, time = time, apply = apply };
        tweens.Add(tween);
        return tween;
    }

    internal static void Update(float dt)
    {
        foreach (LTDescr tween in tweens.ToArray())
            if (tween.target == null || !tween.Step(dt))
                tweens.Remove(tween);
    }

    /// <summary>Drops every running tween, as a fresh start of the game has none.</summary>
    public static void reset() { tweens.Clear(); driver = null; }
}

public class LeanTweenDriver : MonoBehaviour
{
    void Update() { LeanTween.Update(Time.deltaTime); }
}
