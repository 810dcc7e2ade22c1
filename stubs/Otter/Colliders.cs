// Stand-in for the Otter engine: Collider, BoxCollider and GridCollider, written from BubbleGame's calls.
// Tags are ints (an enum counts as Convert.ToInt32); box against box and box against grid overlap by real geometry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otter
{
    public abstract class Collider
    {
        public Entity Entity;
        // Offset from the entity's position, which counts in whole pixels as the game's own (int)X, (int)Y checks do.
        public float X;
        public float Y;
        public bool Collidable = true;
        public List<int> Tags = new List<int>();

        protected Collider(int[] tags)
        {
            Tags.AddRange(tags);
        }

        public virtual float Width { get; set; }

        public virtual float Height { get; set; }

        internal float Left
        {
            get { return (Entity == null ? 0 : (int)Entity.X) + X; }
        }

        internal float Top
        {
            get { return (Entity == null ? 0 : (int)Entity.Y) + Y; }
        }

        public void RemoveTag(params int[] tags)
        {
            Tags.RemoveAll(t => tags.Contains(t));
            if (Entity != null && Entity.Scene != null) Entity.Scene.CollidersChanged();
        }

        // With the entity moved to (x, y): the first Collidable collider of another Collidable entity of the same scene
        // that carries one of the tags (no tags = any) and overlaps this one, or null.
        public Collider Collide(float x, float y, params int[] tags)
        {
            return Find(x, y, tags, true).FirstOrDefault();
        }

        public Collider Collide(float x, float y, params Enum[] tags)
        {
            return Find(x, y, tags.Select(t => Convert.ToInt32(t)).ToArray(), true).FirstOrDefault();
        }

        internal Collider Collide(float x, float y, IList<int> tags)
        {
            return Find(x, y, tags, true).FirstOrDefault();
        }

        public List<Collider> CollideList(float x, float y, params int[] tags)
        {
            return Find(x, y, tags, false);
        }

        public bool Overlap(float x, float y, params int[] tags)
        {
            return Collide(x, y, tags) != null;
        }

        List<Collider> Find(float x, float y, IList<int> tags, bool firstOnly)
        {
            List<Collider> found = new List<Collider>();
            if (Entity == null || Entity.Scene == null) return found;
            float oldX = Entity.X, oldY = Entity.Y;
            Entity.X = x;
            Entity.Y = y;
            foreach (Collider other in Entity.Scene.Colliders(tags))
            {
                if (other.Entity == Entity || !other.Collidable || !other.Entity.Collidable || found.Contains(other)) continue;
                if (!Overlaps(this, other)) continue;
                found.Add(other);
                if (firstOnly) break;
            }
            Entity.X = oldX;
            Entity.Y = oldY;
            return found;
        }

        static bool Overlaps(Collider a, Collider b)
        {
            if (a is GridCollider gridA) return b is BoxCollider && gridA.Overlaps(b);
            if (b is GridCollider gridB) return gridB.Overlaps(a);
            return a.Left < b.Left + b.Width && b.Left < a.Left + a.Width && a.Top < b.Top + b.Height && b.Top < a.Top + a.Height;
        }

        internal static int[] ToInts(Enum tag, Enum[] tags)
        {
            return new[] { tag }.Concat(tags).Select(t => Convert.ToInt32(t)).ToArray();
        }
    }

    public class BoxCollider : Collider
    {
        public BoxCollider(int width, int height, params int[] tags) : base(tags)
        {
            Width = width;
            Height = height;
        }
    }

    // Cells of tileWidth x tileHeight pixels over width x height pixels; cells outside the grid are never solid.
    public class GridCollider : Collider
    {
        int tileWidth;
        int tileHeight;
        bool[,] cells;

        public GridCollider(int width, int height, int tileWidth, int tileHeight, params int[] tags) : base(tags)
        {
            Width = width;
            Height = height;
            this.tileWidth = tileWidth;
            this.tileHeight = tileHeight;
            cells = new bool[width / tileWidth, height / tileHeight];
        }

        public void SetTile(int x, int y, bool collidable = true)
        {
            if (x < 0 || y < 0 || x >= cells.GetLength(0) || y >= cells.GetLength(1)) return;
            cells[x, y] = collidable;
        }

        public void Clear(bool collidable = false)
        {
            for (int x = 0; x < cells.GetLength(0); x++)
                for (int y = 0; y < cells.GetLength(1); y++)
                    cells[x, y] = collidable;
        }

        // Does the box overlap a solid cell?
        internal bool Overlaps(Collider box)
        {
            int x0 = Math.Max(0, (int)Math.Floor((box.Left - Left) / tileWidth));
            int y0 = Math.Max(0, (int)Math.Floor((box.Top - Top) / tileHeight));
            int x1 = Math.Min(cells.GetLength(0) - 1, (int)Math.Ceiling((box.Left + box.Width - Left) / tileWidth) - 1);
            int y1 = Math.Min(cells.GetLength(1) - 1, (int)Math.Ceiling((box.Top + box.Height - Top) / tileHeight) - 1);
            for (int x = x0; x <= x1; x++)
                for (int y = y0; y <= y1; y++)
                    if (cells[x, y]) return true;
            return false;
        }
    }
}
