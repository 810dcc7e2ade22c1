/*
 * A collectible bonus item that falls under platforming physics, lies on the floor for a limited
 * number of updates, and then is either collected or disappears. The constructor configures a
 * PlatformingMovement component with input locked, builds a value table and a sprite map, and
 * picks the starting animation from itemNumber. Each Update stops the fall at the floor line,
 * counts the life timer down and switches to the death animation once it expires. While the item
 * is alive, Update checks the four player collision types, and a touch adds the item's value to
 * that player's global score. Destroy is the single exit path.
 */
using System.Collections.Generic;
using Otter;
using BubbleGame.ui.FruitScores;
using BubbleGame.Utility;

namespace BubbleGame.entities.items
{
    class BigItem : Entity
    {
        Spritemap<string> _spriteMap;
        /// <summary>
        /// Maps each animation name to its score. Every entry receives the same _points, so the
        /// name only serves as a lookup key.
        /// </summary>
        Dictionary<string, long> _itemValues = new Dictionary<string, long>();
        /// <summary>
        /// Movement component driven by physics alone. Its axis is locked in the constructor, so
        /// the item never reacts to keys.
        /// </summary>
        PlatformingMovement movement = new PlatformingMovement(100f, 10000f, 100f);
        Button button = new Button();
        /// <summary>
        /// Remaining lifetime in updates. It is decremented once per Update until it reaches zero.
        /// </summary>
        int _deathTimer;
        long _points;
        /// <summary>
        /// Holds the value found for the current animation when a player touches the item.
        /// </summary>
        long _score;
        /// <summary>
        /// Guards the switch to the death animation, so Play("death") runs once instead of
        /// restarting on every update after the timer expires.
        /// </summary>
        bool _oneDeath = true;
        /// <summary>
        /// 0 will make a Diamond, 1 will make a Red apple, 2 will generate and Orange apple
        /// 3 makes a pink crown, 4 makes a red crown, 5 makes a blue crown, 6 makes a green crown, 7 makes a pink popsicle, 8 makes a red popsicle
        /// 9 makes a popsicle, 10 makes a green popsicle, 11 makes a pink diamond, 12 makes a red diamond, 13 makes a blue diamond, 14 makes a green diamond,
        /// 15 makes a yellow diamond.
        /// </summary>
        public BigItem(float x, float y, int itemNumber, long points, bool doubleSpeed = false, int deathtimer =1000)
        {
            // Shifts left by half of the 64-pixel frame, so the sprite is centred on the given x.
            X = x -32;

            Y = y;

            _points = points;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/bigItems.png", 64, 64);

            // The 40x60 hitbox sits inside the 64x64 frame. The offsets below move it 13 pixels
            // right and 1 pixel down.
            SetHitbox(40, 60, (int)Global.Type.FRUIT);

            Collider.X = 13;
            Collider.Y = 1;

            Axis axis = Axis.CreateWASD();
            movement.Axis = axis;
            movement.Collider = Collider;
            // Jump strength and gravity are rolled per item, so items spawned together follow
            // different arcs.
            movement.JumpStrength =  Rand.Int(1000,1500);
            movement.JumpButton = button;
            movement.VariableJumpHeight = false;
            movement.JumpsMax = 1;
            movement.SpeedScale = 300;
            movement.AddBubbleCollision((int)Global.Type.GREENBUBBLE);

            AddComponents(axis, movement);

            movement.Acceleration[AccelType.Air] = 15;
            movement.Acceleration[AccelType.Ground] = 65;
            movement.Gravity = Rand.Int(7,12);
            // Locking the WASD axis keeps keyboard input out of the movement.
            movement.Axis.Locked = true;

            // When doubleSpeed is set, the SpeedScale of 300 set above is replaced with 50.
            if (doubleSpeed)
            {
                movement.SpeedScale = 50;
            }

            // Must run after _points is assigned, because every table entry takes that value.
            AddAllItemValues();

            _spriteMap.Add("greenDiamond", new int[1] { 0 }, new float[2] { 5, 5 });
            _spriteMap.Add("blueDiamond", new int[1] { 1 }, new float[2] { 5, 5 });
            _spriteMap.Add("redDiamond", new int[1] { 2 }, new float[2] { 5, 5 });
            _spriteMap.Add("pinkDiamond", new int[1] { 3 }, new float[2] { 5, 5 });

            _spriteMap.Add("greenPopsicle", new int[1] { 4 }, new float[2] { 5, 5 });
            _spriteMap.Add("bluePopsicle", new int[1] { 5 }, new float[2] { 5, 5 });
            _spriteMap.Add("redPopsicle", new int[1] { 6 }, new float[2] { 5, 5 });
            _spriteMap.Add("pinkPopsicle", new int[1] { 7 }, new float[2] { 5, 5 });

            _spriteMap.Add("greenCrown", new int[1] { 8 }, new float[2] { 5, 5 });
            _spriteMap.Add("blueCrown", new int[1] { 9 }, new float[2] { 5, 5 });
            _spriteMap.Add("redCrown", new int[1] { 10 }, new float[2] { 5, 5 });
            _spriteMap.Add("pinkCrown", new int[1] { 11 }, new float[2] { 5, 5 });

            _spriteMap.Add("orangeApple", new int[1] { 12 }, new float[2] { 5, 5 });
            _spriteMap.Add("redApple", new int[1] { 13 }, new float[2] { 5, 5 });

            _spriteMap.Add("yellowDiamond", new int[1] { 14 }, new float[2] { 5, 5 });

            // Three-frame vanish animation. Update destroys the item when frame index 2 is
            // reached.
            _spriteMap.Add("death", new int[3] { 16, 17, 18 }, new float[2] { 5, 5 });


            // The played animation name also selects the score in Update. Numbers outside 1 to 14,
            // such as 15 or -1, fall through to yellowDiamond, the same as 0.
            switch (itemNumber)
            {
                case 0:
                    _spriteMap.Play("yellowDiamond");
                    break;

                case 1:
                    _spriteMap.Play("redApple");
                    break;

                case 2:
                    _spriteMap.Play("orangeApple");
                    break;

                case 3:
                    _spriteMap.Play("pinkCrown");
                    break;

                case 4:
                    _spriteMap.Play("redCrown");
                    break;

                case 5:
                    _spriteMap.Play("blueCrown");
                    break;

                case 6:
                    _spriteMap.Play("greenCrown");
                    break;

                case 7:
                    _spriteMap.Play("pinkPopsicle");
                    break;

                case 8:
                    _spriteMap.Play("redPopsicle");
                    break;

                case 9:
                    _spriteMap.Play("bluePopsicle");
                    break;

                case 10:
                    _spriteMap.Play("greenPopsicle");
                    break;


                case 11:
                    _spriteMap.Play("pinkDiamond");
                    break;

                case 12:
                    _spriteMap.Play("redDiamond");
                    break;

                case 13:
                    _spriteMap.Play("blueDiamond");
                    break;

                case 14:
                    _spriteMap.Play("greenDiamond");
                    break;

                default:
                    _spriteMap.Play("yellowDiamond");
                    break;
            }
            // A deathtimer of 0 or below makes the item start its death animation on the first
            // Update.
            _deathTimer = deathtimer;
            Graphic = _spriteMap;
        }

        public override void Update()
        {
            base.Update();

            // A Y of 330 acts as the floor. Speed, both accelerations and gravity are zeroed
            // there, so the item stays put for the rest of its life.
            if (Y >= 330)
            {
                movement.Speed.Y = 0;
                movement.Speed.X = 0;
                movement.Acceleration[AccelType.Air] = 0;
                movement.Acceleration[AccelType.Ground] = 0;
                movement.Gravity = 0;
            }

            // This check runs before the timer logic, so the item is removed on the first update
            // that shows the last death frame.
            if(this._spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 2)
            {
                this.Destroy();
            }
            if (_deathTimer >0)
            {
                _deathTimer--;
            }

            // Example with the default of 1000: after 1000 updates the timer reads 0, the death
            // animation starts, and _oneDeath keeps it from restarting.
            if (_deathTimer <= 0 && _oneDeath == true)
            {
                _oneDeath = false;
                _spriteMap.Play("death");
            }

            // Collection is only possible while the timer is positive, so a dying item cannot be
            // eaten. For the same reason, CurrentAnim is never "death" in the lookups below.
            if (_deathTimer > 0)
            {
                if (Collider.Collide((int)this.X, (int)this.Y, (int)Global.Type.PLAYER) != null)
                {
                    this.PlayEatSound();
                    // The lookup key is the current animation name, so the award equals the points
                    // passed to the constructor.
                    _itemValues.TryGetValue(this._spriteMap.CurrentAnim, out _score);
                    // Spawns the floating score label for player 1. The branches below pass 2, 3
                    // and 4 and add to Score2, Score3 and Score4.
                    Scene.Add(new FruitScore(X, Y, 1, _score, true, true));
                    Global.Score += _score;
                    this.Destroy();
                }

                if (Collider.Collide((int)this.X, (int)this.Y, (int)Global.Type.PLAYER2) != null)
                {
                    this.PlayEatSound();
                    _itemValues.TryGetValue(this._spriteMap.CurrentAnim, out _score);
                    Scene.Add(new FruitScore(X, Y, 2, _score, true, true));
                    Global.Score2 += _score;
                    this.Destroy();
                }

                if (Collider.Collide((int)this.X, (int)this.Y, (int)Global.Type.PLAYER3) != null)
                {
                    this.PlayEatSound();
                    _itemValues.TryGetValue(this._spriteMap.CurrentAnim, out _score);
                    Scene.Add(new FruitScore(X, Y, 3, _score, true, true));
                    Global.Score3 += _score;
                    this.Destroy();
                }

                if (Collider.Collide((int)this.X, (int)this.Y, (int)Global.Type.PLAYER4) != null)
                {
                    this.PlayEatSound();
                    _itemValues.TryGetValue(this._spriteMap.CurrentAnim, out _score);
                    Scene.Add(new FruitScore(X, Y, 4, _score, true, true));
                    Global.Score4 += _score;
                    this.Destroy();
                }
            }



        }

        /// <summary>
        /// Fills the table with the fifteen item animation names. The death animation has no entry.
        /// </summary>
        private void AddAllItemValues()
        {
            _itemValues.Add("greenDiamond", _points);
            _itemValues.Add("blueDiamond", _points);
            _itemValues.Add("redDiamond", _points);
            _itemValues.Add("pinkDiamond", _points);

            _itemValues.Add("greenPopsicle", _points);
            _itemValues.Add("bluePopsicle", _points);
            _itemValues.Add("redPopsicle", _points);
            _itemValues.Add("pinkPopsicle", _points);

            _itemValues.Add("greenCrown", _points);
            _itemValues.Add("blueCrown", _points);
            _itemValues.Add("redCrown", _points);
            _itemValues.Add("pinkCrown", _points);

            _itemValues.Add("orangeApple", _points);
            _itemValues.Add("redApple", _points);

            _itemValues.Add("yellowDiamond", _points);
        }

        private void PlayEatSound()
        {
            SoundManager.PlayRequestedSound("_popEnemy", .5f);
        }

        /// <summary>
        /// Called both when a player collects the item and when the death animation finishes, so
        /// sItemsEaten counts both outcomes.
        /// </summary>
        public void Destroy()
        {
            Global.sItemsEaten++;
            this.RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
