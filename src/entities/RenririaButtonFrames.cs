/*
 * Forces a button's state to true for a given number of frames, then releases the forced state.
 */
using System.Collections;
using Otter;

namespace BubbleGame.entities
{
    static class RenririaButtonFrames
    {
        public static IEnumerator Press(Button button, int frames = 1)
        {
            button.ForceState(true);
            yield return Coroutine.Instance.WaitForFrames(frames);
            button.ReleaseState();
        }
    }
}
