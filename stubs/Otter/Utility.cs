// Stand-in for the Otter engine: Rand, Util, MathHelper, Vector2, Point and Rectangle, written from BubbleGame's calls.
using System;

namespace Otter
{
    public static class Rand
    {
        static Random random = new Random();

        // max is exclusive.
        public static int Int(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Float(float max)
        {
            return Float(0, max);
        }

        public static float Float(float min, float max)
        {
            return min + (max - min) * (float)random.NextDouble();
        }

        // Degrees, 0 to 360.
        public static float Angle
        {
            get { return Float(360); }
        }
    }

    public static class Util
    {
        public static float Distance(Entity e1, Entity e2)
        {
            float dx = e2.X - e1.X;
            float dy = e2.Y - e1.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public static class MathHelper
    {
        public static float ToRadians(float degrees)
        {
            return degrees * (float)Math.PI / 180f;
        }

        public static float ToDegrees(float radians)
        {
            return radians * 180f / (float)Math.PI;
        }
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
