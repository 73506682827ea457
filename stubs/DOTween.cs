// Stand-in for DOTween (DG.Tweening): the two transform shortcuts the scripts call. Not DOTween.
// A tween moves linearly from the value at the call and lands exactly on its end after its
// duration. A call toward the end that a running tween on that transform already heads for
// leaves that tween alone (the scripts call again every frame); another end replaces it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        class Tween
        {
            public Transform target;
            public Vector3 from, to;
            public bool onlyY;
            public float duration, elapsed;
        }

        static readonly List<Tween> tweens = new List<Tween>();

        public static void DOMove(this Transform target, Vector3 endValue, float duration) => Begin(target, endValue, duration, false);
        public static void DOMoveY(this Transform target, float endValue, float duration) => Begin(target, new Vector3(0, endValue), duration, true);

        static void Begin(Transform target, Vector3 end, float duration, bool onlyY)
        {
            Tween running = tweens.Find(t => t.target == target);
            if (running != null && running.onlyY == onlyY && (onlyY ? running.to.y == end.y : running.to.Equals(end))) return;
            tweens.Remove(running);
            tweens.Add(new Tween { target = target, from = target.position, to = end, onlyY = onlyY, duration = duration });
        }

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
}
