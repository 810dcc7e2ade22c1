// Stand-in for the Otter engine: Coroutine, written from BubbleGame's calls.
// Game advances every started routine once per frame; a routine that yields an IEnumerator waits until it has run out.
using System.Collections;
using System.Collections.Generic;

namespace Otter
{
    public class Coroutine
    {
        public static Coroutine Instance;

        List<IEnumerator> routines = new List<IEnumerator>();
        int lastId;

        public Coroutine()
        {
            Instance = this;
        }

        // The routine takes its first step at the next frame.
        public int Start(IEnumerator routine)
        {
            routines.Add(routine);
            return ++lastId;
        }

        // Yielded from a routine, it holds the routine for that many frames.
        public IEnumerator WaitForFrames(int frames)
        {
            for (int i = 0; i < frames; i++) yield return 0;
        }

        internal void Update()
        {
            for (int i = 0; i < routines.Count; i++)
            {
                if (!Step(routines[i])) routines.RemoveAt(i--);
            }
        }

        static bool Step(IEnumerator routine)
        {
            if (routine.Current is IEnumerator inner && Step(inner)) return true;
            return routine.MoveNext();
        }
    }
}
