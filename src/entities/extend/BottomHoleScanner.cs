/*
 * Sweeps an 8x8 probe rightward along the bottom row at Y 464, 12 px per update, and spawns
 * bubbles above each gap where no SOLID lies just ahead. Running into solid again re-arms
 * spawning, so each gap gets one spawn attempt. The probe removes itself near the right edge. In
 * combo mode the batch size is read from Global.NumberOfExtendBubblesToSpawn, which each batch
 * then halves, one batch per gap.
 */
using BubbleGame.entities.bubbles;
using Otter;

namespace BubbleGame.entities.extend
{
    class BottomHoleScanner: Entity
    {
        /// <summary>
        /// Chooses between a random count per gap and the shared combo count.
        /// </summary>
        private bool _isCombo;
        /// <summary>
        /// Set when a combo batch halved the shared count; the next solid hit clears it and re-arms
        /// _oneTime, so the following gap spawns the halved batch.
        /// </summary>
        private bool two;
        /// <summary>
        /// Starts true, so a gap at the probe's very first position also spawns.
        /// </summary>
        private bool _isItOkToSpawnBubbles = true;
        private int _speed = 12;
        private bool _oneTime = true;

        public BottomHoleScanner(Scene scene, bool isCombo = false)
        {
            _isCombo = isCombo;
            SetHitbox(8, 8);
            AddGraphic(Image.CreateRectangle(8, 8, Color.None));
            Layer = 1;
            Y = 464;
        }

        public override void Update()
        {
            
            base.Update();

            // Probes one step ahead; SOLID there means the probe is still over floor.
            if (Collide((int)X + _speed, (int)Y, Global.Type.SOLID) != null)
            {
                _isItOkToSpawnBubbles = true;
                
                if (two)
                {
                    two = false;
                    _oneTime = true;
                }
            }
            else if (_isItOkToSpawnBubbles)
            {
                _isItOkToSpawnBubbles = false;
                SpawnInBubbles();
            }

            X += _speed;

            // With a speed of 12 this fires once X exceeds 696.
            if (X + _speed > 720-_speed)
            {
                RemoveSelf();
            }
        }
        
        public void SpawnInBubbles()
        {
            var count = 0;
            
            // Batch size for ordinary sweeps grows with Global.NumberOfPlayers; a player count
            // outside 1 to 4 leaves it at 0.
            if (!_isCombo)
            {
                if (Global.NumberOfPlayers == 1)
                {
                    count = Rand.Int(1, 3);
                }
                else if(Global.NumberOfPlayers == 2)
                {
                    count = Rand.Int(2, 4);
                }
                else if (Global.NumberOfPlayers == 3)
                {
                    count = Rand.Int(2, 6);
                }
                else if (Global.NumberOfPlayers == 4)
                {
                    count = Rand.Int(2, 9);
                }
                
            }
            else if (_oneTime)
            {
                // Example with 8 in the global: the first gap spawns 8 and leaves 4, the next
                // spawns 4 and leaves 2, then 2 leaving 1, then 1 leaving 0; after that _oneTime
                // stays false and later gaps spawn nothing.
                _oneTime = false;
                count = Global.NumberOfExtendBubblesToSpawn;

                if (Global.NumberOfExtendBubblesToSpawn > 1)
                {
                    Global.NumberOfExtendBubblesToSpawn = Global.NumberOfExtendBubblesToSpawn / 2;
                    two = true;
                }
                else
                {
                    Global.NumberOfExtendBubblesToSpawn = 0;
                }
            }
            else
            {
                count = 0;
            }

            for (var i = 0; i < count; i++)
            {
                // Rand.Int(1, 7) is matched against cases 1 to 6, each adding one bubble type 24
                // px right of and below the probe; any other value adds nothing.
                int randomNumber = Rand.Int(1, 7);
                switch (randomNumber)
                {
                    case 1:
                        Scene.Add(new Ered(X+24, Y+24));
                        break;
                    case 2:
                        Scene.Add(new X(X+24, Y+24));
                        break;
                    case 3:
                        Scene.Add(new T(X+24, Y+24));
                        break;
                    case 4:
                        Scene.Add(new Egreen(X+24, Y+24));
                        break;
                    case 5:
                        Scene.Add(new N(X+24, Y+24));
                        break;
                    case 6:
                        Scene.Add(new D(X+24, Y+24));
                        break;
                }
            }
        }
        

        public override void Render()
        {
            base.Render();
        }
    }
}
