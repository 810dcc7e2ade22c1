/*
 * Models one collectible item that appears 32 pixels left of its spawn x, falls under a randomized
 * gravity and waits to be picked up. The constructor fixes the sprite from itemNumber and fills a
 * name-to-points table in which every entry holds the same points value. Update counts a lifetime
 * down once per call. While time remains, touching player tag 1, 3, 5 or 7 credits that player's
 * score (plus a life for the red dino) and removes the item. Once time runs out it plays a death
 * animation and removes itself at that animation's third frame. Destroy also bumps a global eaten
 * counter for higher sheet frames.
 */
using BubbleGame.Utility;
using Otter;
using System.Collections.Generic;

namespace BubbleGame.ui.FruitScores
{
    public class Item : Entity
    {
        Spritemap<string> _spriteMap;
        /// <summary>
        /// Maps animation name to points. AddAllItemValues fills it with _points for every name,
        /// and Update reads it using the name of the animation currently playing.
        /// </summary>
        Dictionary<string, long> _itemValues;

        /// <summary>
        /// Drives falling and landing; its input axis is locked in the constructor, so no key moves
        /// the item.
        /// </summary>
        PlatformingMovement movement;

        /// <summary>
        /// Jump button handed to the movement; nothing in this class presses it.
        /// </summary>
        Button button;

        /// <summary>
        /// Updates left before the item expires; lowered by one per Update and never raised again
        /// after the constructor.
        /// </summary>
        int _deathTimer;

        /// <summary>
        /// Points value given to the constructor; copied into every dictionary entry, so it is the
        /// amount any collecting player receives.
        /// </summary>
        long _points;
        /// <summary>
        /// Holds the value looked up on pickup; TryGetValue writes 0 here when the name is missing.
        /// </summary>
        long _score;

        /// <summary>
        /// Lets the death animation be started only once, instead of being played again on every
        /// update after the timer reaches zero.
        /// </summary>
        bool _oneDeath;

        /// <summary>
        /// Set only for itemNumber 66; a pickup then also adds one life to the collecting player.
        /// </summary>
        bool _isRedDino;

        /// <summary>
        /// itemNumber picks the sprite, points is the value every player gets, doubleSpeed replaces
        /// the speed scale, and deathtimer is the lifetime in updates (1000 by default).
        /// </summary>
        public Item(float x, float y, int itemNumber, int points, bool doubleSpeed = false, int deathtimer = 1000)
        {
            _itemValues = new Dictionary<string, long>();

            movement = new PlatformingMovement(100, 10000, 100);
            button = new Button();

            _oneDeath = true;

            // Placed 32 pixels left of the given x; y is used unchanged.
            X = x - 32;
            Y = y;
            _points = points;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESItemsPng.png", 16, 16);

            SetHitbox(14, 14, new int[] { (int)Global.Type.FRUIT });

            // Shifts the 14 by 14 hitbox by one pixel on each axis so it sits centred in the 16 by
            // 16 tile with a one-pixel margin.
            Collider.X = 1;
            Collider.Y = 1;

            // The movement component needs an axis, but this one is locked further down, so the
            // item never responds to keys.
            Axis ax;
            ax = Axis.CreateWASD();

            movement.Axis = ax;

            // The movement resolves collisions with this item's hitbox, so SetHitbox has to run
            // before this assignment.
            movement.Collider = Collider;

            // Jump strength and gravity are both drawn at random per item, so items spawned
            // together do not move identically.
            movement.JumpStrength = Rand.Int(1000, 1500);

            movement.JumpButton = button;

            movement.VariableJumpHeight = false;

            movement.JumpsMax = 1;

            movement.SpeedScale = 300; //normal speed

            // Registers tag 9 and the green bubble tag with the movement before the component is
            // attached below.
            movement.AddCollision(new int[] { 9 });
            movement.AddBubbleCollision(new int[] { (int)Global.Type.GREENBUBBLE });

            // Attaching the axis and movement as components makes them update with the entity. The
            // accelerations and gravity that follow are set on the same movement object
            // afterwards.
            AddComponents(ax, movement);

            movement.Acceleration[AccelType.Air] = 15;

            movement.Acceleration[AccelType.Ground] = 65;

            // Gravity is drawn per item from Rand.Int(7, 12).
            movement.Gravity = Rand.Int(7, 12);

            // Locking the axis keeps WASD input from reaching the movement, so only gravity and
            // collisions move the item.
            movement.Axis.Locked = true;

            // Replaces the normal scale of 300 with 50 when doubleSpeed is set.
            if (doubleSpeed)
            {
                movement.SpeedScale = 50; //double speed
            }

            // Only itemNumber 66 earns the extra life; case 66 below plays the redDino animation,
            // which is sheet frame 67.
            if (itemNumber == 66)
            {
                _isRedDino = true;
            }

            // Must run after _points is assigned above, because each entry copies the current
            // _points.
            AddAllItemValues();

            // Each item animation is a single sheet frame. The names double as keys into
            // _itemValues, so a name added here without a matching entry there would score 0.
            _spriteMap.Add("apple", new int[] { 0 }, 5, 5);
            _spriteMap.Add("greenPepper", new int[] { 1 }, 5, 5);
            _spriteMap.Add("grapes", new int[] { 2 }, 5, 5);
            _spriteMap.Add("tomato", new int[] { 3 }, 5, 5);
            _spriteMap.Add("cherries", new int[] { 4 }, 5, 5);
            _spriteMap.Add("mushroom", new int[] { 5 }, 5, 5);
            _spriteMap.Add("pickle", new int[] { 6 }, 5, 5);
            _spriteMap.Add("raddish", new int[] { 7 }, 5, 5);
            _spriteMap.Add("watermelon", new int[] { 8 }, 5, 5);
            _spriteMap.Add("pancakes", new int[] { 9 }, 5, 5);
            _spriteMap.Add("blueberries", new int[] { 10 }, 5, 5);
            _spriteMap.Add("pineapple", new int[] { 11 }, 5, 5);
            // Three-frame expiry animation on sheet frames 12, 13 and 113. Update removes the item
            // when it reaches its third frame. This name has no entry in _itemValues.
            _spriteMap.Add("death", new int[] { 12, 13, 113 }, 10, 10);
            _spriteMap.Add("carrot", new int[] { 14 }, 5, 5);
            _spriteMap.Add("onion", new int[] { 15 }, 5, 5);
            _spriteMap.Add("iceCreamCone", new int[] { 16 }, 5 ,5);
            _spriteMap.Add("hamburger", new int[] { 17 }, 5, 5);
            _spriteMap.Add("pretzel", new int[] { 18 }, 5, 5);
            _spriteMap.Add("fries", new int[] { 19 }, 5, 5);
            _spriteMap.Add("cake", new int[] { 20 }, 5, 5);
            _spriteMap.Add("redPepper", new int[] { 21 }, 5, 5);
            _spriteMap.Add("cantalope", new int[] { 22 }, 5, 5);
            _spriteMap.Add("greenWine", new int[] { 23 }, 5, 5);
            _spriteMap.Add("blueWine", new int[] { 24 }, 5, 5);
            _spriteMap.Add("redWine", new int[] { 25 }, 5, 5);
            _spriteMap.Add("pinkWine", new int[] { 26 }, 5, 5);
            _spriteMap.Add("greenPopsicle", new int[] { 27 }, 5, 5);
            _spriteMap.Add("bluePopsicle", new int[] { 28 }, 5, 5);
            _spriteMap.Add("redPopsicle", new int[] { 29 }, 5, 5);
            _spriteMap.Add("pinkPopsicle", new int[] { 30 }, 5, 5);
            _spriteMap.Add("greenSlice", new int[] { 31 }, 5, 5);
            _spriteMap.Add("purpleSlice", new int[] { 32 }, 5, 5);
            _spriteMap.Add("redSlice", new int[] { 33 }, 5, 5);
            _spriteMap.Add("blueSlice", new int[] { 34 }, 5, 5);
            _spriteMap.Add("greenGem", new int[] { 35 }, 5, 5);
            _spriteMap.Add("blueGem", new int[] { 36 }, 5, 5);
            _spriteMap.Add("redGem", new int[] { 37 }, 5, 5);
            _spriteMap.Add("pinkGem", new int[] { 38 }, 5, 5);
            _spriteMap.Add("greenRupee", new int[] { 39 }, 5, 5);
            _spriteMap.Add("blueRupee", new int[] { 40 }, 5, 5);
            _spriteMap.Add("redRupee", new int[] { 41 }, 5, 5);
            _spriteMap.Add("pinkRupee", new int[] { 42 }, 5, 5);
            _spriteMap.Add("greenIceCream", new int[] { 43 }, 5, 5);
            _spriteMap.Add("blueIceCream", new int[] { 44 }, 5, 5);
            _spriteMap.Add("redIceCream", new int[] { 45 }, 5, 5);
            _spriteMap.Add("pinkIceCream", new int[] { 46 }, 5, 5);
            _spriteMap.Add("greenCrown", new int[] { 47 }, 5, 5);
            _spriteMap.Add("blueCrown", new int[] { 48 }, 5, 5);
            _spriteMap.Add("redCrown", new int[] { 49 }, 5, 5);
            _spriteMap.Add("pinkCrown", new int[] { 50 }, 5, 5);
            _spriteMap.Add("greenBishop", new int[] { 51 }, 5, 5);
            _spriteMap.Add("blueBishop", new int[] { 52 }, 5, 5);
            _spriteMap.Add("redBishop", new int[] { 53 }, 5, 5);
            _spriteMap.Add("pinkBishop", new int[] { 54 }, 5, 5);
            _spriteMap.Add("orangeOre", new int[] { 55 }, 5, 5);
            _spriteMap.Add("purpleOre", new int[] { 56 }, 5, 5);
            _spriteMap.Add("blueOre", new int[] { 57 }, 5, 5);
            _spriteMap.Add("greenCane", new int[] { 58 }, 5, 5);
            _spriteMap.Add("blueCane", new int[] { 59 }, 5, 5);
            _spriteMap.Add("redCane", new int[] { 60 }, 5, 5);
            _spriteMap.Add("pinkCane", new int[] { 61 }, 5, 5);
            _spriteMap.Add("orangeBox", new int[] { 62 }, 5, 5);
            _spriteMap.Add("purpleBox", new int[] { 63 }, 5, 5);
            _spriteMap.Add("redBox", new int[] { 64 }, 5, 5);
            _spriteMap.Add("pinkBox", new int[] { 65 }, 5, 5);
            // Dino sheet frames: pinkDino is 66 and redDino is 67, the reverse of the item numbers
            // that select them in the switch.
            _spriteMap.Add("pinkDino", new int[] { 66 }, 5, 5);
            _spriteMap.Add("redDino", new int[] { 67 }, 5, 5);
            _spriteMap.Add("greenMedallion", new int[] { 68 }, 5, 5);
            _spriteMap.Add("bluePendant", new int[] { 69 }, 5, 5);
            _spriteMap.Add("redMedallion", new int[] { 70 }, 5, 5);
            _spriteMap.Add("pinkMedallion", new int[] { 71 }, 5, 5);
            _spriteMap.Add("redApple", new int[] { 110 }, 5, 5);
            _spriteMap.Add("yellowGem", new int[] { 125 }, 5, 5);

            // Item numbers mostly equal the sheet frame shown; for example, 35 plays greenGem at
            // frame 35. The two dinos are swapped, 110 and 125 play redApple and yellowGem, and
            // any unlisted number falls back to apple.
            switch (itemNumber)
            {
                case 0:
                    _spriteMap.Play("apple", true);
                    break;
                case 1:
                    _spriteMap.Play("greenPepper", true);
                    break;
                case 2:
                    _spriteMap.Play("grapes", true);
                    break;
                case 3:
                    _spriteMap.Play("tomato", true);
                    break;
                case 4:
                    _spriteMap.Play("cherries", true);
                    break;
                case 5:
                    _spriteMap.Play("mushroom", true);
                    break;
                case 6:
                    _spriteMap.Play("pickle", true);
                    break;
                case 7:
                    _spriteMap.Play("raddish", true);
                    break;
                case 8:
                    _spriteMap.Play("watermelon", true);
                    break;
                case 9:
                    _spriteMap.Play("pancakes", true);
                    break;
                case 10:
                    _spriteMap.Play("blueberries", true);
                    break;
                case 11:
                    _spriteMap.Play("pineapple", true);
                    break;
                // Numbers 12 and 13 start no animation here.
                case 12:
                    break;
                case 13:
                    break;
                case 14:
                    _spriteMap.Play("carrot", true);
                    break;
                case 15:
                    _spriteMap.Play("onion", true);
                    break;
                case 16:
                    _spriteMap.Play("iceCreamCone", true);
                    break;
                case 17:
                    _spriteMap.Play("hamburger", true);
                    break;
                case 18:
                    _spriteMap.Play("pretzel", true);
                    break;
                case 19:
                    _spriteMap.Play("fries", true);
                    break;
                case 20:
                    _spriteMap.Play("cake", true);
                    break;
                case 21:
                    _spriteMap.Play("redPepper", true);
                    break;
                case 22:
                    _spriteMap.Play("cantalope", true);
                    break;
                case 23:
                    _spriteMap.Play("greenWine", true);
                    break;
                case 24:
                    _spriteMap.Play("blueWine", true);
                    break;
                case 25:
                    _spriteMap.Play("redWine", true);
                    break;
                case 26:
                    _spriteMap.Play("pinkWine", true);
                    break;
                case 27:
                    _spriteMap.Play("greenPopsicle", true);
                    break;
                case 28:
                    _spriteMap.Play("bluePopsicle", true);
                    break;
                case 29:
                    _spriteMap.Play("redPopsicle", true);
                    break;
                case 30:
                    _spriteMap.Play("pinkPopsicle", true);
                    break;
                case 31:
                    _spriteMap.Play("greenSlice", true);
                    break;
                case 32:
                    _spriteMap.Play("purpleSlice", true);
                    break;
                case 33:
                    _spriteMap.Play("redSlice", true);
                    break;
                case 34:
                    _spriteMap.Play("blueSlice", true);
                    break;
                case 35:
                    _spriteMap.Play("greenGem", true);
                    break;
                case 36:
                    _spriteMap.Play("blueGem", true);
                    break;
                case 37:
                    _spriteMap.Play("redGem", true);
                    break;
                case 38:
                    _spriteMap.Play("pinkGem", true);
                    break;
                case 39:
                    _spriteMap.Play("greenRupee", true);
                    break;
                case 40:
                    _spriteMap.Play("blueRupee", true);
                    break;
                case 41:
                    _spriteMap.Play("redRupee", true);
                    break;
                case 42:
                    _spriteMap.Play("pinkRupee", true);
                    break;
                case 43:
                    _spriteMap.Play("greenIceCream", true);
                    break;
                case 44:
                    _spriteMap.Play("blueIceCream", true);
                    break;
                case 45:
                    _spriteMap.Play("redIceCream", true);
                    break;
                case 46:
                    _spriteMap.Play("pinkIceCream", true);
                    break;
                case 47:
                    _spriteMap.Play("greenCrown", true);
                    break;
                case 48:
                    _spriteMap.Play("blueCrown", true);
                    break;
                case 49:
                    _spriteMap.Play("redCrown", true);
                    break;
                case 50:
                    _spriteMap.Play("pinkCrown", true);
                    break;
                case 51:
                    _spriteMap.Play("greenBishop", true);
                    break;
                case 52:
                    _spriteMap.Play("blueBishop", true);
                    break;
                case 53:
                    _spriteMap.Play("redBishop", true);
                    break;
                case 54:
                    _spriteMap.Play("pinkBishop", true);
                    break;
                case 55:
                    _spriteMap.Play("orangeOre", true);
                    break;
                case 56:
                    _spriteMap.Play("purpleOre", true);
                    break;
                case 57:
                    _spriteMap.Play("blueOre", true);
                    break;
                case 58:
                    _spriteMap.Play("greenCane", true);
                    break;
                case 59:
                    _spriteMap.Play("blueCane", true);
                    break;
                case 60:
                    _spriteMap.Play("redCane", true);
                    break;
                case 61:
                    _spriteMap.Play("pinkCane", true);
                    break;
                case 62:
                    _spriteMap.Play("orangeBox", true);
                    break;
                case 63:
                    _spriteMap.Play("purpleBox", true);
                    break;
                case 64:
                    _spriteMap.Play("redBox", true);
                    break;
                case 65:
                    _spriteMap.Play("pinkBox", true);
                    break;
                // itemNumber 66 shows redDino (sheet frame 67) and is also the number that set
                // _isRedDino.
                case 66:
                    _spriteMap.Play("redDino", true);
                    break;
                case 67:
                    _spriteMap.Play("pinkDino", true);
                    break;
                case 68:
                    _spriteMap.Play("greenMedallion", true);
                    break;
                case 69:
                    _spriteMap.Play("bluePendant", true);
                    break;
                case 70:
                    _spriteMap.Play("redMedallion", true);
                    break;
                case 71:
                    _spriteMap.Play("pinkMedallion", true);
                    break;
                case 110:
                    _spriteMap.Play("redApple", true);
                    break;
                case 125:
                    _spriteMap.Play("yellowGem", true);
                    break;
                default:
                    _spriteMap.Play("apple", true);
                    break;
            }

            // Lifetime in updates; with the default 1000 the countdown reaches zero and the death
            // animation starts on the thousandth update.
            _deathTimer = deathtimer;

            Graphic = _spriteMap;
        }
        /// <summary>
        /// Each update does four things in order: removes the item if its death animation has
        /// reached frame index 2, counts the timer down, starts the death animation once at zero,
        /// and, while time remains, tests for pickup by each player tag.
        /// </summary>
        public override void Update()
        {
            base.Update();

            // CurrentFrameIndex counts frames within the animation, so index 2 is the third death
            // frame, sheet frame 113.
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 2)
            {
                Destroy();
            }

            // Stops at 0 so the timer never goes negative. A deathtimer of 0 or less skips the
            // countdown, and the item expires on its first update.
            if (_deathTimer > 0)
            {
                _deathTimer--;
            }

            // In the update where the timer reaches 0, the death animation starts and the pickup
            // block below is skipped, so an expiring item can no longer be collected.
            if (_deathTimer <= 0 && _oneDeath == true)
            {
                _oneDeath = false;
                _spriteMap.Play("death", true);
            }

            // Pickup only happens while the timer is positive, which also means the current
            // animation is never death when the points are looked up.
            if (_deathTimer > 0)
            {
                // Tag 1 credits player one: the value goes to Global.Score, a FruitScore marked 1
                // is spawned at the item, and a red dino adds to Global.PlayerLives. Tags 3, 5 and
                // 7 below do the same for players two, three and four with their own score and
                // lives fields.
                if (Collider.Collide((int)X, (int)Y, new int[] { 1 }) != null)
                {
                    PlayEatSound();

                    // The value is looked up by animation name; since every entry is _points, an
                    // item built with points 500 gives 500 here.
                    _itemValues.TryGetValue(_spriteMap.CurrentAnim, out _score);
                    Scene.Add(new FruitScore(X, Y, 1, _score));
                    Global.Score += _score;
                    if (_isRedDino == true)
                    {
                        Global.PlayerLives++;
                    }
                    Destroy();
                }
                // The four tag checks are separate ifs with no return after Destroy, so each one
                // is still tested in the same update.
                if (Collider.Collide((int)X, (int)Y, new int[] { 3 }) != null)
                {
                    PlayEatSound();

                    _itemValues.TryGetValue(_spriteMap.CurrentAnim, out _score);
                    Scene.Add(new FruitScore(X, Y, 2, _score));
                    Global.Score2 += _score;
                    if (_isRedDino == true)
                    {
                        Global.Player2Lives++;
                    }
                    Destroy();
                }
                if (Collider.Collide((int)X, (int)Y, new int[] { 5 }) != null)
                {
                    PlayEatSound();

                    _itemValues.TryGetValue(_spriteMap.CurrentAnim, out _score);
                    Scene.Add(new FruitScore(X, Y, 3, _score));
                    Global.Score3 += _score;
                    if (_isRedDino == true)
                    {
                        Global.Player3Lives++;
                    }
                    Destroy();
                }
                if (Collider.Collide((int)X, (int)Y, new int[] { 7 }) != null)
                {
                    PlayEatSound();

                    _itemValues.TryGetValue(_spriteMap.CurrentAnim, out _score);
                    Scene.Add(new FruitScore(X, Y, 4, _score));
                    Global.Score4 += _score;
                    if (_isRedDino == true)
                    {
                        Global.Player4Lives++;
                    }
                    Destroy();
                }
            }
        }

        /// <summary>
        /// Registers every named item animation with the same value, _points. Dictionary.Add throws
        /// on a repeated key, so each name may appear only once here.
        /// </summary>
        private void AddAllItemValues()
        {
             _itemValues.Add("pineapple", _points);
             _itemValues.Add("cantalope", _points);
             _itemValues.Add("redPepper", _points);
             _itemValues.Add("cake", _points);
             _itemValues.Add("fries", _points);
             _itemValues.Add("pretzel", _points);
             _itemValues.Add("hamburger", _points);
             _itemValues.Add("iceCreamCone", _points);
             _itemValues.Add("onion", _points);
             _itemValues.Add("carrot", _points);
             _itemValues.Add("blueberries", _points);
             _itemValues.Add("pancakes", _points);
             _itemValues.Add("watermelon", _points);
             _itemValues.Add("raddish", _points);
             _itemValues.Add("pickle", _points);
             _itemValues.Add("mushroom", _points);
             _itemValues.Add("cherries", _points);
             _itemValues.Add("tomato", _points);
             _itemValues.Add("grapes", _points);
             _itemValues.Add("greenPepper", _points);
             _itemValues.Add("apple", _points);

             _itemValues.Add("redWine", _points);
             _itemValues.Add("greenWine", _points);
             _itemValues.Add("blueWine", _points);
             _itemValues.Add("pinkWine", _points);

             _itemValues.Add("greenPopsicle", _points);
             _itemValues.Add("bluePopsicle", _points);
             _itemValues.Add("redPopsicle", _points);
             _itemValues.Add("pinkPopsicle", _points);

             _itemValues.Add("greenSlice", _points);
             _itemValues.Add("purpleSlice", _points);
             _itemValues.Add("redSlice", _points);
             _itemValues.Add("blueSlice", _points);

             _itemValues.Add("greenGem", _points);
             _itemValues.Add("blueGem", _points);
             _itemValues.Add("redGem", _points);
             _itemValues.Add("pinkGem", _points);

             _itemValues.Add("greenRupee", _points);
             _itemValues.Add("blueRupee", _points);
             _itemValues.Add("redRupee", _points);
             _itemValues.Add("pinkRupee", _points);

             _itemValues.Add("greenIceCream", _points);
             _itemValues.Add("blueIceCream", _points);
             _itemValues.Add("redIceCream", _points);
             _itemValues.Add("pinkIceCream", _points);

             _itemValues.Add("greenCrown", _points);
             _itemValues.Add("blueCrown", _points);
             _itemValues.Add("redCrown", _points);
             _itemValues.Add("pinkCrown", _points);

             _itemValues.Add("greenBishop", _points);
             _itemValues.Add("blueBishop", _points);
             _itemValues.Add("redBishop", _points);
             _itemValues.Add("pinkBishop", _points);

             _itemValues.Add("orangeOre", _points);
             _itemValues.Add("purpleOre", _points);
             _itemValues.Add("blueOre", _points);

             _itemValues.Add("greenCane", _points);
             _itemValues.Add("blueCane", _points);
             _itemValues.Add("redCane", _points);
             _itemValues.Add("pinkCane", _points);

             _itemValues.Add("orangeBox", _points);
             _itemValues.Add("purpleBox", _points);
             _itemValues.Add("redBox", _points);
             _itemValues.Add("pinkBox", _points);

             // Both dinos score the same; the red dino's extra life comes from _isRedDino, not
             // from this table.
             _itemValues.Add("pinkDino", _points);
             _itemValues.Add("redDino", _points);

             _itemValues.Add("greenMedallion", _points);
             _itemValues.Add("bluePendant", _points);
             _itemValues.Add("redMedallion", _points);
             _itemValues.Add("pinkMedallion", _points);

             _itemValues.Add("redApple", _points);
             _itemValues.Add("yellowGem", _points);
        }

        /// <summary>
        /// Picks one of two eat sounds at volume 0.7 from a random roll: _eatCake when Rand.Int(1,
        /// 3) returns 1, _eatCakeTwo otherwise.
        /// </summary>
        private void PlayEatSound()
        {
            if (Rand.Int(1, 3) == 1)
            {
                SoundManager.PlayRequestedSound("_eatCake", 0.7f);
            }
            else
            {
                SoundManager.PlayRequestedSound("_eatCakeTwo", 0.7f);
            }
        }


        /// <summary>
        /// Called on pickup and when the death animation reaches its third frame; it updates the
        /// global eaten count before removing the entity.
        /// </summary>
        public void Destroy()
        {
            // CurrentFrame is the sheet frame, so only items drawn from sheet frame 23 upward add
            // to Global.sItemsEaten. For example, greenWine (23) or yellowGem (125) count, while
            // apple (0) or cantalope (22) do not.
            if (_spriteMap.CurrentFrame >= 23)
            {
                Global.sItemsEaten++;
            }

            // Removes the entity from its scene.
            RemoveSelf();
        }
    }
}
