// Stand-in for DOTween (DG.Tweening): the tween types. A tween advances by scaled time, linearly
// whatever its ease, and takes its start value when it first runs.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InFlash,
    }

    public abstract class Tween
    {
        // Run when the tween completes (not when it is killed).
        public TweenCallback onComplete;

        // The target that DOTween.Kill looks for.
        internal object Target;

        // -1 loops forever.
        internal int Loops = 1;
        internal bool IsKilled;
        private int _loopsDone;

        // One pass: uses time from dt and leaves the unused time in it; true when the pass ends.
        internal abstract bool Run(ref float dt);

        // Back to the start of a pass; the start values taken on the first run stay.
        internal abstract void Rewind();

        internal bool HasTarget(object target)
        {
            return ReferenceEquals(Target, target);
        }

        internal abstract bool TargetDestroyed();

        // Runs the passes the loops ask for; true once the last one has ended.
        internal bool Step(ref float dt)
        {
            while (true)
            {
                var before = dt;
                if (!Run(ref dt))
                {
                    return false;
                }
                _loopsDone++;
                if (Loops >= 0 && _loopsDone >= Loops)
                {
                    return true;
                }
                Rewind();
                // The next pass waits for the next frame when no time is left or none was used.
                if (dt <= 0f || dt >= before)
                {
                    return false;
                }
            }
        }

        internal void Restart()
        {
            _loopsDone = 0;
            Rewind();
        }
    }

    public class Tweener : Tween
    {
        private const float Epsilon = 0.00001f;

        private readonly UnityEngine.Object _target;
        private readonly float _duration;
        // Takes the start value and gives the setter for a progress from 0 to 1.
        private readonly System.Func<System.Action<float>> _start;
        private System.Action<float> _apply;
        private float _elapsed;

        internal Tweener(UnityEngine.Object target, float duration, System.Func<System.Action<float>> start)
        {
            Target = _target = target;
            _duration = duration;
            _start = start;
        }

        internal override bool Run(ref float dt)
        {
            if (_apply == null)
            {
                _apply = _start();
            }
            var left = _duration - _elapsed;
            if (dt < left - Epsilon)
            {
                _elapsed += dt;
                dt = 0f;
                _apply(_elapsed / _duration);
                return false;
            }
            dt = System.Math.Max(0f, dt - left);
            _elapsed = _duration;
            _apply(1f);
            return true;
        }

        internal override void Rewind()
        {
            _elapsed = 0f;
        }

        internal override bool TargetDestroyed()
        {
            return _target == null;
        }
    }

    public class Sequence : Tween
    {
        private readonly List<Tween> _tweens = new List<Tween>();
        private int _index;

        // Appended tweens play one after another.
        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            _tweens.Add(t);
            return this;
        }

        internal override bool Run(ref float dt)
        {
            while (_index < _tweens.Count)
            {
                var tween = _tweens[_index];
                if (!tween.Step(ref dt))
                {
                    return false;
                }
                _index++;
                if (tween.onComplete != null)
                {
                    tween.onComplete();
                }
                if (IsKilled)
                {
                    return false;
                }
            }
            return true;
        }

        internal override void Rewind()
        {
            _index = 0;
            foreach (var tween in _tweens)
            {
                tween.Restart();
            }
        }

        internal override bool TargetDestroyed()
        {
            return _tweens.Exists(t => t.TargetDestroyed());
        }
    }
}
