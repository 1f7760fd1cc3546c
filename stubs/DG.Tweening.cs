// Stand-in for DOTween (DG.Tweening): a small replacement that moves a transform's values from
// where they are to the target over the duration, on the engine's scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Init makes, once, the DontDestroyOnLoad object whose Update advances the tweens.
    /// </summary>
    public class DOTween : MonoBehaviour
    {
        class Tween
        {
            public Transform target;
            public float duration, elapsed;
            public Action<float> apply;
        }

        static List<Tween> tweens = new List<Tween>();

        public static void Init()
        {
            if (FindObjectOfType<DOTween>() == null)
            {
                DontDestroyOnLoad(new GameObject("[DOTween]").AddComponent<DOTween>().gameObject);
            }
        }

        internal static void Add(Transform target, float duration, Action<float> apply)
        {
            tweens.Add(new Tween { target = target, duration = duration, apply = apply });
        }

        /// <summary>
        /// Each tween is given the share of its duration done, 0 to 1; it ends at 1, or when its
        /// object is gone.
        /// </summary>
        void Update()
        {
            foreach (Tween tween in tweens.ToList())
            {
                bool gone = !Engine.objects.Contains(tween.target.gameObject);
                float done = Math.Min(1, (tween.elapsed += Time.deltaTime) / tween.duration);
                if (!gone)
                {
                    tween.apply(done);
                }
                if (gone || done >= 1)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static void DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping)
        {
            float from = target.localPosition.x;
            DOTween.Add(target, duration, k => target.localPosition = new Vector3(from + (endValue - from) * k, target.localPosition.y, target.localPosition.z));
        }

        public static void DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping)
        {
            float from = target.localPosition.y;
            DOTween.Add(target, duration, k => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * k, target.localPosition.z));
        }

        public static void DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            Vector3 from = target.localPosition;
            DOTween.Add(target, duration, k => target.localPosition = from + (endValue - from) * k);
        }

        public static void DOMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            Vector3 from = target.position;
            DOTween.Add(target, duration, k => target.position = from + (endValue - from) * k);
        }

        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            DOTween.Add(target, duration, k => target.localScale = from + (endValue - from) * k);
        }

        /// <summary>
        /// Turns z by random angles up to strength.z, fading out when asked, and ends where it
        /// began.
        /// </summary>
        public static void DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            Vector3 from = target.rotation.eulerAngles;
            DOTween.Add(target, duration, k => target.rotation = new Quaternion
            {
                eulerAngles = from + new Vector3(0, 0, k < 1 ? UnityEngine.Random.Range(-1f, 1f) * strength.z * (fadeOut ? 1 - k : 1) : 0)
            });
        }
    }
}
