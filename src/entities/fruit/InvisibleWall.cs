/*
 * Places a 16x5 INVISIBLEWALL hitbox at the given point that removes itself on its second update:
 * the first update drops deathtimer from 1 to 0, and the next sees 0.
 */
using Otter;

namespace BubbleGame.entities.fruit
{
    public class InvisibleWall : Entity
    {
        int deathtimer = 1;

        public InvisibleWall(float x, float y)
        {
            X = x;
            Y = y;
            SetHitbox(16, 5, Global.Type.INVISIBLEWALL);
        }

        public override void Update()
        {
            base.Update();

            if (deathtimer <= 0)
            {
                RemoveSelf();
            }

            if (deathtimer > 0)
            {
                deathtimer--;
            }
        }


        public override void Render()
        {
            base.Render();
        }
    }
}
