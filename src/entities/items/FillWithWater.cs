/*
 * Floods the screen from the bottom: every 5 updates another translucent 720 by 16 strip is
 * stacked 16 pixels higher. Once the top strip reaches y 16, a full-screen Screenkiller is added.
 */
using BubbleGame.entities.Enemies;
using BubbleGame.ui.FruitScores;
using BubbleGame.Utility;
using Otter;

namespace BubbleGame.entities.items
{
    class FillWithWater : Entity
    {
        private Entity _water;
        private int fillLevel;
        private int _fillTimer = 5;
        public FillWithWater(float x, float y) : base()
        {
            this.X = x;
            this.Y = y;

            _water = new Entity(0, 464);
            _water.AddGraphic(Image.CreateRectangle(720, 16, Otter.Color.FromBytes(6,88,182,200)));
            _water.Layer = 3;
        }

        public override void Added()
        {
            base.Added();
            this.Scene.Add(_water);
        }

        public override void Update()
        {
            base.Update();
            if(_fillTimer > 0)
            {
                _fillTimer--;
            }

            // Example: fillLevel rises 16, 32, up to 464, placing strips from y 464 up to y 16.
            // The 29 strips take about 145 updates.
            if(_fillTimer <= 0 && 480 - fillLevel > 16)
            {
                fillLevel += 16;
                Entity e = new Entity(0, 480 - fillLevel);
                e.AddGraphic(Image.CreateRectangle(720, 16, Otter.Color.FromBytes(6, 88, 182, 200)));
                e.Layer = 3;
                this.Scene.Add(e);

                _fillTimer = 5;
                // Returning here keeps the Screenkiller check from running in a frame that adds a
                // strip.
                return;
            }

            if (480 - fillLevel <= 16)
            {
                Scene.Add(new Screenkiller(0, 0, 720, 480, "isFillWater", true));
            }
        }
    }
}
