// Stand-in for the Otter engine: Sound and Music, written from BubbleGame's calls.
// Nothing is played; each keeps its playing state, volume and loop flag. IsPlaying is true from Play() until Stop() or Pause().
namespace Otter
{
    public class Sound
    {
        public static float GlobalVolume = 1;
        public string Source;
        public float Volume = 1;
        public bool Loop;
        public bool IsPlaying { get; private set; }

        public Sound(string source, bool loop = false)
        {
            Source = source;
            Loop = loop;
        }

        public void Play()
        {
            IsPlaying = true;
        }

        public void Stop()
        {
            IsPlaying = false;
        }
    }

    public class Music
    {
        public static float GlobalVolume = 1;
        public string Source;
        public float Volume = 1;
        public bool Loop;
        public bool IsPlaying { get; private set; }

        public Music(string source, bool loop = true)
        {
            Source = source;
            Loop = loop;
        }

        public void Play()
        {
            IsPlaying = true;
        }

        public void Stop()
        {
            IsPlaying = false;
        }

        public void Pause()
        {
            IsPlaying = false;
        }
    }
}
