// Stand-in for the Otter engine: Color, written from BubbleGame's calls. Components are floats from 0 to 1.
namespace Otter
{
    public class Color
    {
        public float R;
        public float G;
        public float B;
        public float A;

        public Color(float r, float g, float b, float a = 1)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public Color(Color copy) : this(copy.R, copy.G, copy.B, copy.A)
        {
        }

        public static Color FromBytes(byte r, byte g, byte b, byte a = 255)
        {
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        public static Color White { get { return new Color(1, 1, 1); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Red { get { return new Color(1, 0, 0); } }
        public static Color Green { get { return new Color(0, 1, 0); } }
        public static Color Blue { get { return new Color(0, 0, 1); } }
        public static Color Cyan { get { return new Color(0, 1, 1); } }
        public static Color Magenta { get { return new Color(1, 0, 1); } }
        public static Color Orange { get { return new Color(1, 0.5f, 0); } }
        public static Color None { get { return new Color(0, 0, 0, 0); } }
        public static Color Random { get { return new Color(Rand.Float(1), Rand.Float(1), Rand.Float(1)); } }
    }
}
