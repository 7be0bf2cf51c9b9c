// Stand-in for DOTween (DG.Tweening): DOTween.Sequence/Kill and the runner, a MonoBehaviour on
// a hidden object kept with DontDestroyOnLoad (re-created once destroyed) that advances the tweens
// each frame by Time.deltaTime, so Time.timeScale 0 stops them.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static DOTweenComponent _runner;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // Kills the running tweens with this target (a tween in a sequence goes only with its
        // sequence); returns how many.
        public static int Kill(object target)
        {
            if (_runner == null)
            {
                return 0;
            }
            var killed = 0;
            foreach (var tween in _runner.Tweens.ToArray())
            {
                if (tween.HasTarget(target))
                {
                    _runner.Kill(tween);
                    killed++;
                }
            }
            return killed;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_runner == null)
            {
                var host = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(host);
                _runner = host.AddComponent<DOTweenComponent>();
            }
            _runner.Tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            if (_runner != null)
            {
                _runner.Tweens.Remove(tween);
            }
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> Tweens = new List<Tween>();

        internal void Kill(Tween tween)
        {
            tween.IsKilled = true;
            Tweens.Remove(tween);
        }

        private void Update()
        {
            var dt = Time.deltaTime;
            if (dt <= 0f)
            {
                return;
            }
            foreach (var tween in Tweens.ToArray())
            {
                if (tween.IsKilled)
                {
                    continue;
                }
                // A tween whose target is destroyed is killed silently.
                if (tween.TargetDestroyed())
                {
                    Kill(tween);
                    continue;
                }
                var left = dt;
                if (!tween.Step(ref left) || tween.IsKilled)
                {
                    continue;
                }
                Kill(tween);
                if (tween.onComplete != null)
                {
                    tween.onComplete();
                }
            }
        }
    }
}
