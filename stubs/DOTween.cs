// Stand-in for DOTween (DG.Tweening): the two transform shortcuts and IsTweening that the scripts
// call. Not DOTween. Each call starts a tween that moves linearly from the value at the call and
// lands exactly on its end after its duration. Running tweens update in the order they started.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal class Tween
        {
            public Transform target;
            public Vector3 from, to;
            public bool onlyY;
            public float duration, elapsed;
        }

        internal static readonly List<Tween> tweens = new List<Tween>();

        public static void DOMove(this Transform target, Vector3 endValue, float duration) => Begin(target, endValue, duration, false);
        public static void DOMoveY(this Transform target, float endValue, float duration) => Begin(target, new Vector3(0, endValue), duration, true);

        static void Begin(Transform target, Vector3 end, float duration, bool onlyY) =>
            tweens.Add(new Tween { target = target, from = target.position, to = end, onlyY = onlyY, duration = duration });

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToList())
            {
                t.elapsed += deltaTime;
                bool done = t.elapsed >= t.duration || t.target.gameObject.destroyed;
                float k = done ? 1 : t.elapsed / t.duration;
                Vector3 at = t.target.position;
                float y = done ? t.to.y : t.from.y + (t.to.y - t.from.y) * k;
                t.target.position = t.onlyY ? new Vector3(at.x, y, at.z)
                    : done ? t.to : new Vector3(t.from.x + (t.to.x - t.from.x) * k, y, t.from.z + (t.to.z - t.from.z) * k);
                if (done) tweens.Remove(t);
            }
        }
    }

    public static class DOTween
    {
        public static bool IsTweening(object targetOrId) => ShortcutExtensions.tweens.Exists(t => t.target == targetOrId);
    }
}
