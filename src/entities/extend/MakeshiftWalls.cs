/*
 * Places an invisible solid hitbox at a given position and size; it has no graphic.
 */
using Otter;

namespace BubbleGame.entities.extend {
    class MakeshiftWalls : Entity {

        public MakeshiftWalls(float x, float y, int colliderx, int collidery) : base() {
            X = x;
            Y = y;

            SetHitbox(colliderx, collidery, (int)Global.Type.SOLID);
        }

        public override void Render() {
            base.Render();
        }

    }

}
