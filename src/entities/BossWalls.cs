/*
 * Places a collision box of the given width and height at a position, tagged with the BOSSWALLS
 * collider type.
 */
using Otter;

namespace BubbleGame.entities
{
    class BossWalls : Entity
    {
        public BossWalls(float x, float y, int colliderx, int collidery)
        {
            X = x;
            Y = y;

            SetHitbox(colliderx, collidery, new int[] { (int)Global.Type.BOSSWALLS });
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
