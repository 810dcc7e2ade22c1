// Stand-in for the Otter engine: Scene, written from BubbleGame's calls.
// Entities added or removed during a frame join or leave the scene after the frame's update.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otter
{
    public class Scene
    {
        public int Width;
        public int Height;
        public float CameraX;
        public float CameraY;

        internal List<Entity> Entities = new List<Entity>();
        List<Entity> toAdd = new List<Entity>();
        List<Entity> toRemove = new List<Entity>();
        List<Graphic> graphics = new List<Graphic>();
        HashSet<int> pausedGroups = new HashSet<int>();
        Dictionary<int, List<Collider>> collidersByTag;

        public Scene(int width = 0, int height = 0)
        {
            Width = width;
            Height = height;
        }

        // The mouse never moves: it stays at the top left of the screen.
        public float MouseX
        {
            get { return CameraX; }
        }

        public float MouseY
        {
            get { return CameraY; }
        }

        public virtual void Begin()
        {
        }

        public virtual void End()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void Render()
        {
        }

        public T Add<T>(T e) where T : Entity
        {
            if (toAdd.Contains(e) || (e.Scene == this && !toRemove.Contains(e))) return e;
            toAdd.Add(e);
            return e;
        }

        internal void Remove(Entity e)
        {
            if (!toRemove.Contains(e)) toRemove.Add(e);
        }

        public T AddGraphic<T>(T g) where T : Graphic
        {
            graphics.Add(g);
            return g;
        }

        public void CenterCamera(float x, float y)
        {
            CameraX = x - Game.Instance.Width / 2f;
            CameraY = y - Game.Instance.Height / 2f;
        }

        // Entities of type T already in the scene (not those added this frame), in the order they joined.
        public List<T> GetEntities<T>()
        {
            return Entities.OfType<T>().ToList();
        }

        public T GetEntity<T>()
        {
            return Entities.OfType<T>().FirstOrDefault();
        }

        // Entities with a collider carrying the tag.
        public List<Entity> GetEntities(Enum colliderTag)
        {
            int tag = Convert.ToInt32(colliderTag);
            return Entities.Where(e => e.Colliders.Any(c => c.Tags.Contains(tag))).ToList();
        }

        public void PauseGroup(int group)
        {
            pausedGroups.Add(group);
        }

        public void ResumeGroup(int group)
        {
            pausedGroups.Remove(group);
        }

        public bool IsGroupPaused(int group = 0)
        {
            return pausedGroups.Contains(group);
        }

        // One frame: UpdateFirst, Update, UpdateLast of every entity whose group is not paused, then the add/remove lists.
        internal void UpdateFrame()
        {
            Entity[] entities = Entities.ToArray();
            foreach (Entity e in entities) if (!IsGroupPaused(e.Group)) e.UpdateFirstInternal();
            Update();
            foreach (Graphic g in graphics) g.Update();
            foreach (Entity e in entities) if (!IsGroupPaused(e.Group)) e.UpdateInternal();
            foreach (Entity e in entities) if (!IsGroupPaused(e.Group)) e.UpdateLastInternal();
            Render();
            foreach (Entity e in entities.OrderByDescending(e => e.Layer)) e.Render();
            UpdateLists();
        }

        internal void UpdateLists()
        {
            while (toAdd.Count > 0 || toRemove.Count > 0)
            {
                Entity[] removing = toRemove.ToArray();
                toRemove.Clear();
                foreach (Entity e in removing)
                {
                    if (!Entities.Remove(e)) continue;
                    e.Removed();
                    e.Scene = null;
                }
                Entity[] adding = toAdd.ToArray();
                toAdd.Clear();
                foreach (Entity e in adding)
                {
                    Entities.Add(e);
                    e.Scene = this;
                    e.Added();
                }
                CollidersChanged();
            }
        }

        internal void CollidersChanged()
        {
            collidersByTag = null;
        }

        // Colliders of the scene's entities carrying one of the tags (tag by tag, in the order the entities joined); no tags = all.
        internal IEnumerable<Collider> Colliders(IList<int> tags)
        {
            if (tags.Count == 0) return Entities.SelectMany(e => e.Colliders);
            Dictionary<int, List<Collider>> index = collidersByTag;
            if (index == null)
            {
                index = collidersByTag = new Dictionary<int, List<Collider>>();
                foreach (Collider c in Entities.SelectMany(e => e.Colliders))
                {
                    foreach (int tag in c.Tags)
                    {
                        if (!index.ContainsKey(tag)) index[tag] = new List<Collider>();
                        index[tag].Add(c);
                    }
                }
            }
            return tags.SelectMany(t => index.TryGetValue(t, out List<Collider> list) ? list : Enumerable.Empty<Collider>());
        }
    }
}
