// Stand-in for the Otter engine: Entity and Component, written from BubbleGame's calls.
using System;
using System.Collections.Generic;

namespace Otter
{
    public class Component
    {
        public Entity Entity;

        public virtual void UpdateFirst()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void UpdateLast()
        {
        }
    }

    public class Entity
    {
        public float X;
        public float Y;
        public string Name;
        public bool Collidable = true;
        // Pause group (Scene.PauseGroup).
        public int Group;
        // Render layer: higher is drawn further back.
        public int Layer;
        // Updates run since the entity joined its scene.
        public float Timer;
        public List<Graphic> Graphics = new List<Graphic>();
        public List<Collider> Colliders = new List<Collider>();
        List<Component> components = new List<Component>();

        public Entity(float x = 0, float y = 0, Graphic graphic = null, Collider collider = null, string name = "")
        {
            X = x;
            Y = y;
            Name = name;
            if (graphic != null) AddGraphic(graphic);
            if (collider != null) AddCollider(collider);
        }

        // The scene the entity is in; null until it has joined.
        public Scene Scene { get; internal set; }

        public Input Input
        {
            get { return Game.Instance.Input; }
        }

        public Graphic Graphic
        {
            get { return Graphics.Count == 0 ? null : Graphics[0]; }
            set
            {
                Graphics.Clear();
                if (value != null) Graphics.Add(value);
            }
        }

        public Collider Collider
        {
            get { return Colliders.Count == 0 ? null : Colliders[0]; }
            set
            {
                foreach (Collider c in Colliders) c.Entity = null;
                Colliders.Clear();
                if (value != null) AddCollider(value);
                if (Scene != null) Scene.CollidersChanged();
            }
        }

        public virtual void Added()
        {
        }

        public virtual void Removed()
        {
        }

        public virtual void SceneBegin()
        {
        }

        public virtual void SceneEnd()
        {
        }

        public virtual void UpdateFirst()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void UpdateLast()
        {
        }

        public virtual void Render()
        {
        }

        public T AddGraphic<T>(T g) where T : Graphic
        {
            Graphics.Add(g);
            return g;
        }

        public void ClearGraphics()
        {
            Graphics.Clear();
        }

        public T AddCollider<T>(T c) where T : Collider
        {
            c.Entity = this;
            Colliders.Add(c);
            if (Scene != null) Scene.CollidersChanged();
            return c;
        }

        public List<Component> AddComponents(params Component[] c)
        {
            foreach (Component component in c)
            {
                component.Entity = this;
                components.Add(component);
            }
            return new List<Component>(c);
        }

        // Makes one BoxCollider with the tags the entity's only collider.
        public BoxCollider SetHitbox(int width, int height, params int[] tags)
        {
            BoxCollider box = new BoxCollider(width, height, tags);
            Collider = box;
            return box;
        }

        public BoxCollider SetHitbox(int width, int height, Enum tag, params Enum[] tags)
        {
            BoxCollider box = new BoxCollider(width, height, Collider.ToInts(tag, tags));
            Collider = box;
            return box;
        }

        public Collider Collide(float x, float y, params int[] tags)
        {
            return Collider == null ? null : Collider.Collide(x, y, tags);
        }

        public Collider Collide(float x, float y, params Enum[] tags)
        {
            return Collider == null ? null : Collider.Collide(x, y, tags);
        }

        public bool Overlap(float x, float y, params int[] tags)
        {
            return Collide(x, y, tags) != null;
        }

        public List<T> GetEntities<T>()
        {
            return Scene.GetEntities<T>();
        }

        public T GetEntity<T>()
        {
            return Scene.GetEntity<T>();
        }

        // Leaves the scene after the frame's update.
        public void RemoveSelf()
        {
            if (Scene != null) Scene.Remove(this);
        }

        internal void UpdateFirstInternal()
        {
            foreach (Component c in components.ToArray()) c.UpdateFirst();
            UpdateFirst();
        }

        internal void UpdateInternal()
        {
            foreach (Component c in components.ToArray()) c.Update();
            Update();
            foreach (Graphic g in Graphics.ToArray()) g.Update();
            Timer++;
        }

        internal void UpdateLastInternal()
        {
            foreach (Component c in components.ToArray()) c.UpdateLast();
            UpdateLast();
        }
    }
}
