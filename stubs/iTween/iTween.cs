// Stand-in for iTween (global class iTween : MonoBehaviour), not iTween's code: Hash, MoveTo/MoveFrom,
// ScaleTo/ScaleFrom, RotateTo, PunchPosition/PunchRotation/PunchScale and ValueTo, as the scripts call them.
// Each call adds an iTween component to the target that runs in Update (scaled time) and destroys itself when
// done. Keys are lower-cased and int/double values become float; time (default 1 s), delay, speed (replaces
// time), islocal, x/y/z (or position/scale/amount), from/to, easetype (enum or case-insensitive name, linear for
// the rest). A new tween of the same kind on the same object replaces a running one. Callbacks onstart /
// onupdate / oncomplete go to <cb>target (default: the tweened object) via SendMessage(name, <cb>params,
// DontRequireReceiver), or a System.Action<object> delegate is invoked with the params (ValueTo's onupdate gets
// the current value as a boxed float).
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Launch copies the arguments with lower-cased keys and int or double values turned into float,
/// marks any running tween of the same kind on the target as killed and destroys it, then adds a
/// fresh component; a From call writes the target values at once and remembers the original. Each
/// Update first spends the delay. Then Begin fixes the start and end values, with speed turning
/// distance into duration, and fires onstart. Apply then eases and writes the value, and onupdate
/// fires, until at t = 1 oncomplete fires and the component destroys itself. ValueTo writes nothing
/// to the object: it only stores its current value in args under onupdateparams, where the onupdate
/// callback picks it up.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only five ease types exist in this stub, unlike iTween, which has many more and defaults to
    /// easeOutExpo; here a name not listed parses to null and the tween runs linear.
    /// </summary>
    public enum EaseType
    {
        easeInSine,
        easeOutSine,
        easeInOutQuad,
        easeInElastic,
        linear
    }

    enum Kind
    {
        Move,
        Scale,
        Rotate,
        PunchPosition,
        PunchRotation,
        PunchScale,
        Value
    }

    Kind kind;
    Hashtable args;
    bool isLocal;
    float delay;
    float duration;
    float elapsed;
    EaseType? ease;
    bool started;
    bool killed;
    bool fromMode;
    Vector3 original;
    Vector3 from;
    Vector3 to;
    float fromValue;
    float toValue;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move, false);
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move, true);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale, false);
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale, true);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Rotate, false);
    }

    public static void PunchPosition(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.PunchPosition, false);
    }

    public static void PunchRotation(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.PunchRotation, false);
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.PunchScale, false);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Value, false);
    }

    static void Launch(GameObject target, Hashtable rawArgs, Kind kind, bool fromMode)
    {
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry e in rawArgs)
        {
            object v = e.Value;
            if (v is int)
            {
                v = (float)(int)v;
            }
            else if (v is double)
            {
                v = (float)(double)v;
            }
            args[e.Key.ToString().ToLowerInvariant()] = v;
        }

        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (!running.killed && running.kind == kind)
            {
                running.killed = true;
                Destroy(running);
            }
        }

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        tween.delay = args.Contains("delay") ? (float)args["delay"] : 0f;
        tween.duration = args.Contains("time") ? (float)args["time"] : 1f;
        tween.ease = ParseEase(args["easetype"]);

        if (fromMode)
        {
            // Jump to the "from" values now; after the delay it tweens back to where the object was.
            tween.fromMode = true;
            tween.original = tween.Read();
            tween.Write(tween.Targets(tween.original));
        }
    }

    static EaseType? ParseEase(object value)
    {
        if (value is EaseType)
        {
            return (EaseType)value;
        }
        string name = value as string;
        if (name != null)
        {
            foreach (EaseType e in Enum.GetValues(typeof(EaseType)))
            {
                if (string.Equals(e.ToString(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return e;
                }
            }
        }
        return null;
    }

    // The current value of what this tween drives.
    Vector3 Read()
    {
        switch (kind)
        {
            case Kind.Move:
            case Kind.PunchPosition:
                return isLocal ? transform.localPosition : transform.position;
            case Kind.Scale:
            case Kind.PunchScale:
                return transform.localScale;
            case Kind.Rotate:
            case Kind.PunchRotation:
                return isLocal ? transform.localEulerAngles : transform.eulerAngles;
        }
        return Vector3.zero;
    }

    void Write(Vector3 v)
    {
        switch (kind)
        {
            case Kind.Move:
            case Kind.PunchPosition:
                if (isLocal)
                {
                    transform.localPosition = v;
                }
                else
                {
                    transform.position = v;
                }
                break;
            case Kind.Scale:
            case Kind.PunchScale:
                transform.localScale = v;
                break;
            case Kind.Rotate:
            case Kind.PunchRotation:
                if (isLocal)
                {
                    transform.localEulerAngles = v;
                }
                else
                {
                    transform.eulerAngles = v;
                }
                break;
        }
    }

    // The target values: the given vector key, else the current value with x/y/z replaced where given.
    Vector3 Targets(Vector3 current)
    {
        string vectorKey = kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale"
            : kind == Kind.Rotate ? "rotation" : "amount";
        if (args.Contains(vectorKey))
        {
            return (Vector3)args[vectorKey];
        }
        Vector3 v = current;
        if (args.Contains("x"))
        {
            v.x = (float)args["x"];
        }
        if (args.Contains("y"))
        {
            v.y = (float)args["y"];
        }
        if (args.Contains("z"))
        {
            v.z = (float)args["z"];
        }
        return v;
    }

    void Begin()
    {
        started = true;
        if (kind == Kind.Value)
        {
            fromValue = (float)args["from"];
            toValue = (float)args["to"];
        }
        else if (kind == Kind.PunchPosition || kind == Kind.PunchRotation || kind == Kind.PunchScale)
        {
            from = Read();
            to = Targets(Vector3.zero); // the punch amount per axis
        }
        else
        {
            from = Read();
            to = fromMode ? original : Targets(from);
            if (kind == Kind.Rotate)
            {
                // Turn the short way round.
                to = new Vector3(from.x + ShortAngle(from.x, to.x), from.y + ShortAngle(from.y, to.y),
                    from.z + ShortAngle(from.z, to.z));
            }
        }
        if (args.Contains("speed"))
        {
            float distance = kind == Kind.Value ? Math.Abs(toValue - fromValue)
                : (float)Math.Sqrt((to.x - from.x) * (to.x - from.x) + (to.y - from.y) * (to.y - from.y)
                    + (to.z - from.z) * (to.z - from.z));
            duration = distance / (float)args["speed"];
        }
        Callback("onstart");
    }

    static float ShortAngle(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f)
        {
            d -= 360f;
        }
        else if (d < -180f)
        {
            d += 360f;
        }
        return d;
    }

    void Update()
    {
        if (killed)
        {
            return;
        }
        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            if (delay > 0f)
            {
                return;
            }
        }
        if (!started)
        {
            Begin();
        }
        if (killed)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = duration <= 0f || elapsed >= duration ? 1f : elapsed / duration;
        Apply(t);
        Callback("onupdate");
        if (t >= 1f && !killed)
        {
            killed = true;
            Callback("oncomplete");
            Destroy(this);
        }
    }

    void Apply(float t)
    {
        if (kind == Kind.Value)
        {
            float value = t >= 1f ? toValue : fromValue + (toValue - fromValue) * Ease(t);
            args["onupdateparams"] = value;
            return;
        }
        if (kind == Kind.PunchPosition || kind == Kind.PunchRotation || kind == Kind.PunchScale)
        {
            // A shake that starts towards the amount, swings back and forth and dies out at the start value.
            float s = t >= 1f ? 0f : (float)(Math.Sin(t * Math.PI * 6.0) * (1.0 - t));
            Write(new Vector3(from.x + to.x * s, from.y + to.y * s, from.z + to.z * s));
            return;
        }
        if (t >= 1f)
        {
            Write(to);
            return;
        }
        float e = Ease(t);
        Write(new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e));
    }

    float Ease(float t)
    {
        switch (ease ?? EaseType.linear)
        {
            case EaseType.easeInSine:
                return 1f - (float)Math.Cos(t * Math.PI / 2.0);
            case EaseType.easeOutSine:
                return (float)Math.Sin(t * Math.PI / 2.0);
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeInElastic:
                // Small growing wobbles before the end: -2^(10(t-1)) * sin((t - 1 - p/4) * 2pi / p), p = 0.3.
                double p = 0.3;
                return (float)(-Math.Pow(2.0, 10.0 * (t - 1.0)) * Math.Sin((t - 1.0 - p / 4.0) * 2.0 * Math.PI / p));
        }
        return t;
    }

    void Callback(string name)
    {
        object callback = args[name];
        if (callback == null)
        {
            return;
        }
        object parameter = args[name + "params"];
        Action<object> action = callback as Action<object>;
        if (action != null)
        {
            action(parameter);
            return;
        }
        GameObject target = args[name + "target"] as GameObject;
        if (target == null)
        {
            target = gameObject;
        }
        target.SendMessage((string)callback, parameter, SendMessageOptions.DontRequireReceiver);
    }
}
