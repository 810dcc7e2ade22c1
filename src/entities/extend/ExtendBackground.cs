/*
 * Sets up a black 688x448 backdrop that follows the camera. On its first Update it clears the
 * SOLID grid colliders it overlaps; then, in UpdateLast, it adds three border walls, a 16 px grid
 * of background bubbles and a congratulations box. Because Otter runs Update before UpdateLast
 * each frame, the clearing comes before the new walls exist. The backdrop removes itself once
 * Global.IsRoundWon is set.
 */
using Otter;

namespace BubbleGame.entities.extend
{
    public class ExtendBackground : Entity
    {
        private bool _one;
        private bool _oneWalls;
        
        public ExtendBackground(float x, float y)
        {
            SetHitbox(688, 448, (int) Global.Type.EXTENDBACKGROUND);
            AddGraphic(Image.CreateRectangle(688, 448, Color.Black));
            Layer = 1;
            
          
        }

        public override void UpdateLast()
        {
            base.UpdateLast();

            if (!_oneWalls)
            {
                _oneWalls = true;
                // Left, bottom and right walls are added; no top wall is placed.
                Scene.Add(new MakeshiftWalls(0, 0, 16, 480));
                Scene.Add(new MakeshiftWalls(0, 464, 720, 16));
                Scene.Add(new MakeshiftWalls(704, 0, 16, 480));    
                
                // count cycles 48, 49, 50, 51, 52, 53, 55 and back to 48, skipping 54, and carries
                // over between rows; the loops place 43 columns by 28 rows.
                int count = 48;
                for (int j = 16; j < 464; j += 16)
                {
                    for (int i = 16; i < 704; i += 16)
                    {
                        if (count == 54)
                        {
                            count++;
                        }
                        
                        Scene.Add(new ExtendBubbleBackground(i, j, count));
                        
                        count++;
                        
                        if (count >= 56)
                        {
                            count = 48;
                        }
                    }
                }
                
                
                Scene.Add(new ExtendCongratsBox(250, 200, 200, 75));
            }
            
            
        }

        public override void Update()
        {
            
            base.Update();

            // Kept 16 px inside the camera's top-left corner, so it moves with the view.
            X = Scene.CameraX+16;
            Y = Scene.CameraY+16;

            if (Global.IsRoundWon)
            {
                Destroy();
            }

            if (!_one)
            {
                _one = true;
                // Casts each hit to GridCollider, so every SOLID collider found at this spot has
                // to be one.
                foreach (var collider in Collider.CollideList(X, Y, (int) Global.Type.SOLID))
                {
                    if(collider != null)
                        ((GridCollider) collider).Clear();
                }
            }
        }
        
        
        
        public void Destroy()
        {
            RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
