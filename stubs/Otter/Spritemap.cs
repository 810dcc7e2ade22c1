// Stand-in for the Otter engine: Spritemap and Anim, written from BubbleGame's calls.
// Nothing is drawn; the current animation and its frame advance by the frame delays on each Update().
using System.Collections.Generic;

namespace Otter
{
    public class Anim
    {
        public int[] Frames;
        public float[] FrameDelays;
        public bool Loop = true;

        public Anim(int[] frames, float[] frameDelays = null)
        {
            Frames = frames;
            FrameDelays = frameDelays ?? new float[] { 1 };
        }

        // A delays array shorter than the frames wraps around (the game writes { d, d } for any number of frames).
        public float Delay(int frameIndex)
        {
            return FrameDelays.Length == 0 ? 1 : FrameDelays[frameIndex % FrameDelays.Length];
        }
    }

    public class Spritemap<TAnimType> : Image
    {
        public Dictionary<TAnimType, Anim> Anims = new Dictionary<TAnimType, Anim>();
        public TAnimType CurrentAnim;
        public int CurrentFrameIndex;
        Anim anim;
        bool finished;
        float timer;

        public Spritemap(string source, int width, int height) : base(source)
        {
            Width = width;
            Height = height;
        }

        // Girl*.cs pass a fourth argument (always null); it is ignored.
        public Spritemap(string source, int width, int height, object unused) : this(source, width, height)
        {
        }

        public int CurrentFrame
        {
            get { return anim == null || anim.Frames.Length == 0 ? 0 : anim.Frames[CurrentFrameIndex]; }
        }

        public Anim Add(TAnimType a, int[] frames, float[] frameDelay = null)
        {
            Anim added = new Anim(frames, frameDelay);
            Anims[a] = added;
            return added;
        }

        // Add(name, frames, d1, d2) is the game's shorthand for Add(name, frames, new float[] { d1, d2 }).
        public Anim Add(TAnimType a, int[] frames, float delay1, float delay2)
        {
            return Add(a, frames, new float[] { delay1, delay2 });
        }

        // Add(name, frames, delay, loop): every frame lasts delay updates; loop false stops on the last frame.
        public Anim Add(TAnimType a, int[] frames, int delay, bool loop)
        {
            Anim added = Add(a, frames, new float[] { delay });
            added.Loop = loop;
            return added;
        }

        public void Play(TAnimType a, bool forceReset = true)
        {
            if (!forceReset && anim != null && EqualityComparer<TAnimType>.Default.Equals(CurrentAnim, a)) return;
            CurrentAnim = a;
            Anims.TryGetValue(a, out anim);
            CurrentFrameIndex = 0;
            timer = 0;
            finished = false;
        }

        public void Clear()
        {
            Anims.Clear();
            anim = null;
            CurrentAnim = default(TAnimType);
            CurrentFrameIndex = 0;
        }

        // One update = one frame of time. A looping animation wraps to index 0; a non-looping one stays on its last index.
        public override void Update()
        {
            if (anim == null || finished || anim.Frames.Length == 0) return;
            timer += 1;
            while (timer >= anim.Delay(CurrentFrameIndex))
            {
                timer -= anim.Delay(CurrentFrameIndex);
                if (CurrentFrameIndex < anim.Frames.Length - 1)
                {
                    CurrentFrameIndex++;
                }
                else if (anim.Loop)
                {
                    CurrentFrameIndex = 0;
                }
                else
                {
                    finished = true;
                    return;
                }
            }
        }
    }
}
