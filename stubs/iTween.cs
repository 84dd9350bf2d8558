// Small working replacement for iTween, the tweening library: MoveTo and ScaleTo over time or at a speed,
// linear or elastic, once or ping-pong, on scaled time. Like the library, the tween is a component that the
// player loop updates on the moved object; a new tween of the same kind on an object replaces the old one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutElastic }
    public enum LoopType { none, pingPong }

    bool scale;
    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Begin(target, args, false);
    public static void ScaleTo(GameObject target, Hashtable args) => Begin(target, args, true);

    static void Begin(GameObject target, Hashtable args, bool scale)
    {
        var t = target.components.OfType<iTween>().FirstOrDefault(c => c.scale == scale) ?? target.AddComponent<iTween>();
        t.scale = scale;
        t.enabled = true;
        t.from = t.Value;
        float Axis(string key, float now) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : now;
        t.to = new Vector3(Axis("x", t.from.x), Axis("y", t.from.y), Axis("z", t.from.z));
        var d = t.to - t.from;
        t.duration = args.ContainsKey("speed") ? (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / Convert.ToSingle(args["speed"])
            : args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        t.elapsed = 0;
        t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        t.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
    }

    Vector3 Value
    {
        get => scale ? transform.localScale : transform.localPosition;
        set { if (scale) transform.localScale = value; else transform.localPosition = value; }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = duration <= 0 ? 1 : elapsed / duration;
        if (loop == LoopType.pingPong) p = p % 2 > 1 ? 2 - p % 2 : p % 2;
        else if (p >= 1) { p = 1; enabled = false; }
        float e = ease == EaseType.linear || p >= 1 ? p : (float)(Math.Pow(2, -10 * p) * Math.Sin((p - 0.075) * 2 * Math.PI / 0.3) + 1);
        Value = from + (to - from) * e;
    }
}
