// Stand-in for the Spine runtime (namespace Spine): AnimationState, TrackEntry, Animation and
// Skeleton. There is no skeleton data: every animation lasts one second of track time.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        private const float Duration = 1f;
        private const float Epsilon = 0.0001f;

        private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

        // Replaces the track's current and queued entries.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(animationName, loop);
            while (_tracks.Count <= trackIndex)
            {
                _tracks.Add(null);
            }
            _tracks[trackIndex] = entry;
            return entry;
        }

        // Queues the entry to start when the last one on the track ends (the delay is taken as 0,
        // as every caller passes).
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var last = GetCurrent(trackIndex);
            if (last == null)
            {
                return SetAnimation(trackIndex, animationName, loop);
            }
            while (last.Next != null)
            {
                last = last.Next;
            }
            last.Next = new TrackEntry(animationName, loop);
            return last.Next;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex >= 0 && trackIndex < _tracks.Count)
            {
                _tracks[trackIndex] = null;
            }
        }

        // At each end of an animation Complete fires; then the queued entry starts, or a looping
        // one starts over, or a non-looping one stays current, finished.
        internal void Update(float delta)
        {
            var count = _tracks.Count;
            for (var i = 0; i < count; i++)
            {
                var entry = _tracks[i];
                if (entry == null)
                {
                    continue;
                }
                var leftover = 0f;
                if (!entry.Finished)
                {
                    entry.TrackTime += delta * entry.TimeScale;
                    if (entry.TrackTime < Duration - Epsilon)
                    {
                        continue;
                    }
                    leftover = System.Math.Max(0f, entry.TrackTime - Duration);
                    entry.TrackTime = entry.Loop ? leftover : Duration;
                    entry.OnComplete();
                    // A handler may have set or cleared the track.
                    if (GetCurrent(i) != entry)
                    {
                        continue;
                    }
                }
                if (entry.Next != null)
                {
                    entry.Next.TrackTime = leftover;
                    _tracks[i] = entry.Next;
                }
                else if (!entry.Loop)
                {
                    entry.Finished = true;
                }
            }
        }
    }

    public class TrackEntry
    {
        public event AnimationState.TrackEntryDelegate Complete;

        internal TrackEntry Next;
        internal float TrackTime;
        internal bool Finished;

        internal TrackEntry(string animationName, bool loop)
        {
            Animation = new Animation(animationName);
            Loop = loop;
            TimeScale = 1f;
        }

        public Animation Animation { get; private set; }

        public bool Loop { get; set; }

        public float TimeScale { get; set; }

        internal void OnComplete()
        {
            if (Complete != null)
            {
                Complete(this);
            }
        }
    }

    public class Animation
    {
        internal Animation(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Skeleton
    {
        public bool FlipX { get; set; }
    }
}
