// Stand-in for the Otter engine: Movement, BasicMovement, PlatformingMovement, Speed and AccelType, written from BubbleGame's calls.
// Speeds are in units per update; SpeedScale units make one pixel. Entities move pixel by pixel and stop against
// colliders whose tags are in CollisionsSolid.
using System;
using System.Collections.Generic;

namespace Otter
{
    public enum AccelType
    {
        Ground,
        Air
    }

    // X and Y are kept within -max..max.
    public class Speed
    {
        internal float MaxX;
        internal float MaxY;
        float x;
        float y;

        public Speed(float max) : this(max, max)
        {
        }

        internal Speed(float maxX, float maxY)
        {
            MaxX = maxX;
            MaxY = maxY;
        }

        public float X
        {
            get { return x; }
            set { x = Math.Clamp(value, -MaxX, MaxX); }
        }

        public float Y
        {
            get { return y; }
            set { y = Math.Clamp(value, -MaxY, MaxY); }
        }
    }

    public abstract class Movement : Component
    {
        public Collider Collider;
        public int SpeedScale = 100;
        public List<int> CollisionsSolid { get; set; } = new List<int>();
        int bufferX;
        int bufferY;

        public void AddCollision(params int[] tags)
        {
            foreach (int tag in tags) if (!CollisionsSolid.Contains(tag)) CollisionsSolid.Add(tag);
        }

        public void RemoveCollision(params int[] tags)
        {
            foreach (int tag in tags) CollisionsSolid.Remove(tag);
        }

        protected void MoveXY(int speedX, int speedY)
        {
            bufferX += speedX;
            while (Math.Abs(bufferX) >= SpeedScale)
            {
                int step = Math.Sign(bufferX);
                if (Blocked(step, 0))
                {
                    bufferX = 0;
                    MoveCollideX();
                    break;
                }
                Entity.X += step;
                bufferX -= step * SpeedScale;
            }
            bufferY += speedY;
            while (Math.Abs(bufferY) >= SpeedScale)
            {
                int step = Math.Sign(bufferY);
                if (Blocked(0, step))
                {
                    bufferY = 0;
                    MoveCollideY();
                    break;
                }
                Entity.Y += step;
                bufferY -= step * SpeedScale;
            }
        }

        // A solid that the collider is already inside (the game can place an entity there, as water does a player it
        // carries) does not hold it: it moves on until it is out.
        protected virtual bool Blocked(int dx, int dy)
        {
            return Collider != null && CollisionsSolid.Count > 0 && Collider.Collide(Entity.X + dx, Entity.Y + dy, CollisionsSolid) != null
                && Collider.Collide(Entity.X, Entity.Y, CollisionsSolid) == null;
        }

        protected abstract void MoveCollideX();

        protected abstract void MoveCollideY();

        protected static float Approach(float value, float target, float amount)
        {
            return value < target ? Math.Min(value + amount, target) : Math.Max(value - amount, target);
        }
    }

    // Moves toward Axis * max speed by accel per update, on both axes.
    public class BasicMovement : Movement
    {
        public Speed Speed;
        public Axis Axis;
        public bool Freeze;
        float accel;

        public BasicMovement(float xMax, float yMax, float accel)
        {
            Speed = new Speed(xMax, yMax);
            this.accel = accel;
        }

        public override void Update()
        {
            if (Freeze) return;
            Speed.X = Approach(Speed.X, Axis == null ? 0 : Math.Clamp(Axis.X * Speed.MaxX, -Speed.MaxX, Speed.MaxX), accel);
            Speed.Y = Approach(Speed.Y, Axis == null ? 0 : Math.Clamp(Axis.Y * Speed.MaxY, -Speed.MaxY, Speed.MaxY), accel);
            MoveXY((int)Speed.X, (int)Speed.Y);
        }

        protected override void MoveCollideX()
        {
            Speed.X = 0;
        }

        protected override void MoveCollideY()
        {
            Speed.Y = 0;
        }
    }

    // Runs toward Axis.X * max speed (Acceleration[Ground] or [Air] per update), falls by Gravity per update,
    // jumps (Speed.Y = -JumpStrength) when JumpButton is pressed with a jump left; JumpsMax jumps before touching ground again.
    public class PlatformingMovement : Movement
    {
        public Speed Speed;
        public Speed ExtraSpeed = new Speed(float.MaxValue);
        public Dictionary<AccelType, int> Acceleration = new Dictionary<AccelType, int> { { AccelType.Ground, 150 }, { AccelType.Air, 150 } };
        public float Gravity;
        public float JumpStrength = 1500;
        public int JumpsMax = 1;
        public bool JumpEnabled = true;
        // Letting go of JumpButton while rising doubles gravity, so the jump ends lower.
        public bool VariableJumpHeight = true;
        public bool OnGround;
        public Axis Axis;
        public Button JumpButton;
        List<int> bubbleCollisions = new List<int>();
        int jumpsLeft;

        public PlatformingMovement(float xSpeedMax, float ySpeedMax, float gravity)
        {
            Speed = new Speed(xSpeedMax, ySpeedMax);
            Gravity = gravity;
        }

        public bool JustJumped { get; private set; }

        public float SumSpeedX
        {
            get { return Speed.X + ExtraSpeed.X; }
        }

        public float SumSpeedY
        {
            get { return Speed.Y + ExtraSpeed.Y; }
        }

        // Bubbles with these tags can be landed on from above and passed through from anywhere else.
        public void AddBubbleCollision(params int[] tags)
        {
            foreach (int tag in tags) if (!bubbleCollisions.Contains(tag)) bubbleCollisions.Add(tag);
        }

        public override void Update()
        {
            JustJumped = false;
            OnGround = Blocked(0, 1);
            if (OnGround) jumpsLeft = JumpsMax;
            else if (jumpsLeft == JumpsMax) jumpsLeft--;
            // A jump still held on landing on a bubble jumps off it again.
            if (JumpEnabled && jumpsLeft > 0 && JumpButton != null && (JumpButton.Pressed || JumpButton.Down && OnBubble(1)))
            {
                Speed.Y = -JumpStrength;
                jumpsLeft--;
                JustJumped = true;
                OnGround = false;
            }
            float target = Axis == null ? 0 : Math.Clamp(Axis.X * Speed.MaxX, -Speed.MaxX, Speed.MaxX);
            Speed.X = Approach(Speed.X, target, Acceleration[OnGround ? AccelType.Ground : AccelType.Air]);
            if (OnGround && Speed.Y > 0) Speed.Y = 0;
            if (!OnGround) Speed.Y += Gravity;
            if (VariableJumpHeight && Speed.Y < 0 && JumpButton != null && !JumpButton.Down) Speed.Y += Gravity;
            MoveXY((int)SumSpeedX, (int)SumSpeedY);
            OnGround = Blocked(0, 1);
            if (OnGround && Speed.Y > 0) Speed.Y = 0;
        }

        protected override bool Blocked(int dx, int dy)
        {
            return base.Blocked(dx, dy) || dy > 0 && OnBubble(dy);
        }

        // A bubble under the collider's bottom edge, or risen into it by no more than the 2 px that a bubble rises
        // in a frame or two; one that the collider is deeper in is passed through.
        bool OnBubble(int dy)
        {
            return Collider != null && bubbleCollisions.Count > 0
                && Collider.Collide(Entity.X, Entity.Y + dy, bubbleCollisions) != null
                && Collider.Collide(Entity.X, Entity.Y - 2, bubbleCollisions) == null;
        }

        protected override void MoveCollideX()
        {
            Speed.X = 0;
        }

        protected override void MoveCollideY()
        {
            Speed.Y = 0;
        }
    }
}
