// Stand-in for DOTween (DG.Tweening), not DOTween's code: Init, the Transform shortcuts the scripts call
// (DOLocalMoveX/Y, DOScale) and the Tween/Tweener types they return. Tweens really run: a driver
// MonoBehaviour on a hidden DontDestroyOnLoad GameObject (made on demand) advances them every frame by the
// scaled Time.deltaTime with DOTween's default ease (OutQuad). The start value is taken on the tween's first
// update, a tween whose target was destroyed is dropped, and tweens on the same target do not kill each other.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public interface IDOTweenInit
    {
    }

    public static class DOTween
    {
        sealed class InitResult : IDOTweenInit
        {
        }

        static readonly List<Tweener> tweens = new List<Tweener>();
        static Core.DOTweenDriver driver;

        static DOTween()
        {
            StandIn.ResetHook += () =>
            {
                tweens.Clear();
                driver = null;
            };
        }

        // Called with no arguments from two Start methods; calling it again changes nothing.
        public static IDOTweenInit Init()
        {
            EnsureDriver();
            return new InitResult();
        }

        internal static Tweener Add(Tweener t)
        {
            EnsureDriver();
            tweens.Add(t);
            return t;
        }

        static void EnsureDriver()
        {
            if (driver != null)
            {
                return;
            }
            GameObject go = new GameObject("[DOTween]");
            Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<Core.DOTweenDriver>();
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (!t.Step(deltaTime))
                {
                    tweens.Remove(t);
                }
            }
        }
    }

    public abstract class Tween
    {
    }

    public sealed class Tweener : Tween
    {
        readonly Transform target;
        readonly System.Func<Transform, Vector3> getter;
        readonly System.Action<Transform, Vector3> setter;
        readonly System.Func<Vector3, Vector3> endFromStart;
        readonly float duration;
        float elapsed;
        bool started;
        Vector3 start;
        Vector3 end;

        internal Tweener(Transform target, float duration, System.Func<Transform, Vector3> getter,
            System.Action<Transform, Vector3> setter, System.Func<Vector3, Vector3> endFromStart)
        {
            this.target = target;
            this.duration = duration;
            this.getter = getter;
            this.setter = setter;
            this.endFromStart = endFromStart;
        }

        // Advances the tween; false once it is finished or its target is gone.
        internal bool Step(float deltaTime)
        {
            if (target == null)
            {
                return false;
            }
            if (!started)
            {
                started = true;
                start = getter(target);
                end = endFromStart(start);
            }
            elapsed += deltaTime;
            float t = duration <= 0f || elapsed >= duration ? 1f : elapsed / duration;
            float e = t * (2f - t); // OutQuad, DOTween's default ease
            setter(target, new Vector3(start.x + (end.x - start.x) * e, start.y + (end.y - start.y) * e,
                start.z + (end.z - start.z) * e));
            return t < 1f;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOLocalMoveX(target, endValue, duration, false);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping)
        {
            return DOTween.Add(new Tweener(target, duration, tr => tr.localPosition,
                (tr, v) =>
                {
                    Vector3 p = tr.localPosition;
                    p.x = snapping ? (float)System.Math.Round(v.x) : v.x;
                    tr.localPosition = p;
                },
                s => new Vector3(endValue, s.y, s.z)));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOLocalMoveY(target, endValue, duration, false);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping)
        {
            return DOTween.Add(new Tweener(target, duration, tr => tr.localPosition,
                (tr, v) =>
                {
                    Vector3 p = tr.localPosition;
                    p.y = snapping ? (float)System.Math.Round(v.y) : v.y;
                    tr.localPosition = p;
                },
                s => new Vector3(s.x, endValue, s.z)));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, tr => tr.localScale,
                (tr, v) => tr.localScale = v, s => endValue));
        }
    }
}

namespace DG.Tweening.Core
{
    // Runs every frame on the hidden "[DOTween]" object and advances all tweens.
    internal sealed class DOTweenDriver : MonoBehaviour
    {
        void Update()
        {
            DOTween.UpdateAll(Time.deltaTime);
        }
    }
}

// The scripts import these namespaces without using anything from them.
namespace DG.Tweening.Plugins
{
    internal static class DOTweenPluginsPlaceholder
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    internal static class DOTweenOptionsPlaceholder
    {
    }
}

namespace DG.Tweening.Plugins.Core
{
    internal static class DOTweenPluginsCorePlaceholder
    {
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    internal static class DOTweenPathCorePlaceholder
    {
    }
}
