/*
 * Spawns a collectible bonus item that falls and bounces under platform physics, waits a fixed
 * number of updates for a player to touch it, and then plays a short vanish animation and removes
 * itself. The constructor builds one animation per item name and a point table keyed by the same
 * names, so the animation that is playing doubles as the item's identity. Each Update counts the
 * lifetime down, checks contact with each of the four player types, wraps the item around the
 * screen edges and caps its fall speed. On contact the item plays a sound, credits the looked-up
 * points to that player's global score, shows a score popup and calls ActivateItem, then removes
 * itself. ActivateItem changes global flags, player stats or every enemy of eight known types,
 * depending on the item name.
 */
using System.Collections.Generic;

using Otter;
using BubbleGame.entities.Enemies;
using BubbleGame.entities.fruit;
using BubbleGame.particles;
using BubbleGame.entities.items;
using BubbleGame.Utility;




using BubbleGame.entities;

namespace BubbleGame.ui.FruitScores
{
    /// <summary>
    /// Entity with a lifetime of 1000 updates; the name of its playing animation selects both the
    /// points it is worth and the effect it has when collected.
    /// </summary>
    public class SpecialItem : Entity
    {
        /// <summary>
        /// Holds one animation per item name plus "death". The name playing right now drives the
        /// score lookup and ActivateItem, so it must stay on the item's own name until the lifetime
        /// ends.
        /// </summary>
        Spritemap<string> _spriteMap;
        /// <summary>
        /// Lifetime counted in Update calls and set to 1000 at the end of the constructor. While it
        /// is above zero the item can be picked up; reaching zero starts the death animation.
        /// </summary>
        int _deathTimer;
        /// <summary>
        /// Scratch value written by TryGetValue just before each pickup. It becomes 0 when the
        /// current animation name has no entry in _itemValues.
        /// </summary>
        long _score;
        /// <summary>
        /// Points per item name, filled by AddAllItemValues. The keys are the same strings used as
        /// animation names, so a new item needs matching entries in both places to score.
        /// </summary>
        Dictionary<string, long> _itemValues;
        /// <summary>
        /// Starts true and is cleared the first time the lifetime runs out, so the death animation
        /// is started only once.
        /// </summary>
        bool _oneDeath;
        /// <summary>
        /// Drives falling, bouncing and solid collision. Its horizontal axis is locked, so the item
        /// never walks on its own.
        /// </summary>
        PlatformingMovement movement;
        /// <summary>
        /// Jump button handed to the movement component; nothing in this class presses it.
        /// </summary>
        Button button;


        /// <summary>
        /// Places the item 32 pixels left of x and sets up physics with a random jump strength and
        /// gravity. It registers every animation and starts the one named itemType. When
        /// doubleSpeed is true, the only change is SpeedScale, which becomes 50 instead of 300.
        /// </summary>
        public SpecialItem(float x, float y, string itemType, bool doubleSpeed = false)
        {
            _itemValues = new Dictionary<string, long>();
            // Only x is shifted, by 32; y is used as given.
            X = x - 32;
            Y = y;
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESItemsPng.png", 16, 16);
            // The 14 by 14 box tagged FRUIT sits inside the 16 by 16 frame. The two lines below
            // move it in by one pixel on each axis, leaving a one-pixel margin all round.
            SetHitbox(14, 14, (int)Global.Type.FRUIT);
            Collider.X = 1;
            Collider.Y = 1;
            movement = new PlatformingMovement(100, 10000, 100);
            button = new Button();

            // A WASD axis is created because the movement component is given one. It is locked
            // further down, so keyboard input has no effect on the item.
            var horizontalAxis = Axis.CreateWASD();
            movement.Axis = horizontalAxis;
            // The movement shares the entity's collider, so solid collisions use the same 14 by 14
            // box as the player pickup checks.
            movement.Collider = Collider;
            // Jump strength is drawn from Rand.Int(1000, 1500), so each item gets its own value.
            movement.JumpStrength = Rand.Int(1000, 1500);
            movement.JumpButton = button;
            // Fixed jump height with a single jump allowed.
            movement.VariableJumpHeight = false;
            movement.JumpsMax = 1;
            // Default speed scale; the doubleSpeed branch below overrides it with 50.
            movement.SpeedScale = 300;
            // Solids stop the item, and the green bubble tag is registered through the movement's
            // bubble collision, so both take part in how it travels.
            movement.AddCollision((int)Global.Type.SOLID);
            movement.AddBubbleCollision((int)Global.Type.GREENBUBBLE);

            // Both objects are added as components of this entity. The acceleration, gravity and
            // lock settings that follow still apply, because they change the same objects after
            // they were added.
            AddComponents(horizontalAxis, movement);
            // Air acceleration is 15 against 65 on the ground, so horizontal speed changes more
            // slowly while the item is airborne.
            movement.Acceleration[AccelType.Air] = 15;
            movement.Acceleration[AccelType.Ground] = 65;
            // Gravity is also random, from Rand.Int(7, 12), so fall rates differ per item until
            // the 400 cap in Update.
            movement.Gravity = Rand.Int(7, 12);
            // Locking the axis keeps the item from reacting to WASD input.
            movement.Axis.Locked = true;
            _oneDeath = true;
            if (doubleSpeed)
            {
                movement.SpeedScale = 50;
            }
            // Each instance fills its own fresh dictionary, so the point table is rebuilt for
            // every item spawned.
            AddAllItemValues();
            // Each entry maps an item name to frame numbers on the shared 16 by 16 sheet and an
            // array of frame delays. Single-frame entries show a still image; the multi-frame ones
            // animate.
            _spriteMap.Add("greenCane", new int[] { 58 }, new float[] { 5f, 5 });
            _spriteMap.Add("blueCane", new int[] { 59 }, new float[] { 5f, 5 });
            _spriteMap.Add("redCane", new int[] { 60 }, new float[] { 5f, 5 });
            _spriteMap.Add("pinkCane", new int[] { 61 }, new float[] { 5f, 5 });
            _spriteMap.Add("orange&greenBox", new int[] { 62 }, new float[] { 5f, 5 });
            _spriteMap.Add("purple&blueBox", new int[] { 63 }, new float[] { 5f, 5 });
            _spriteMap.Add("orange&redBox", new int[] { 64 }, new float[] { 5f, 5 });
            _spriteMap.Add("blue&pinkBox", new int[] { 65 }, new float[] { 5f, 5 });
            _spriteMap.Add("pinkDino", new int[] {66 }, new float[] { 5f, 5 });
            _spriteMap.Add("redDino", new int[] { 67 }, new float[] { 5f, 5 });
            _spriteMap.Add("greenMedallion", new int[] { 68 }, new float[] { 5f, 5 });
            _spriteMap.Add("bluePendant", new int[] { 69 }, new float[] { 5f, 5 });
            // Vanish animation played when the lifetime ends. Update removes the item once this
            // animation reaches its third frame, index 2.
            _spriteMap.Add("death", new int[] { 12,13,113 }, new float[] { 10f, 10 });
            _spriteMap.Add("redMedallion", new int[] { 70 }, new float[] { 5f, 5 });
            _spriteMap.Add("pinkMedallion", new int[] { 71 }, new float[] { 5f, 5 });
            _spriteMap.Add("greenTiara", new int[] { 72}, new float[] { 5f, 5 });
            _spriteMap.Add("blueTiara", new int[] { 73 }, new float[] { 5f, 5 });
            _spriteMap.Add("redTiara", new int[] { 74 }, new float[] { 5f, 5 });
            _spriteMap.Add("pinkTiara", new int[] { 75 }, new float[] { 5f, 5 });
            _spriteMap.Add("greenBeads", new int[] { 76 }, new float[] { 5f, 5 });
            _spriteMap.Add("blueBeads", new int[] { 77 }, new float[] { 5f, 5 });
            _spriteMap.Add("redBeads", new int[] { 78 }, new float[] { 5f, 5 });
            _spriteMap.Add("pinkBeads", new int[] { 79 }, new float[] { 5f, 5 });
            _spriteMap.Add("greenCandy", new int[] { 80 }, new float[] { 5f, 5 });
            _spriteMap.Add("blueCandy", new int[] { 81 }, new float[] { 5f, 5 });
            _spriteMap.Add("redCandy", new int[] { 82 }, new float[] { 5f, 5 });
            _spriteMap.Add("shoes", new int[] { 83 }, new float[] { 5f, 5 });
            _spriteMap.Add("greenCross", new int[] { 84 }, new float[] { 5f, 5 });
            _spriteMap.Add("blueCross", new int[] { 85 }, new float[] { 5f, 5 });
            _spriteMap.Add("redCross", new int[] { 86 }, new float[] { 5f, 5 });
            _spriteMap.Add("pinkCross", new int[] { 87 }, new float[] { 5f, 5 });
            _spriteMap.Add("greenBook", new int[] { 88 }, new float[] { 5f, 5 });
            _spriteMap.Add("blueBook", new int[] { 89 }, new float[] { 5f, 5 });
            _spriteMap.Add("redBook", new int[] { 90 }, new float[] { 5f, 5 });
            _spriteMap.Add("pinkBook", new int[] { 91 }, new float[] { 5f, 5 });
            _spriteMap.Add("bluePotion", new int[] { 92 }, new float[] { 5f, 5 });
            _spriteMap.Add("greenPotion", new int[] { 93 }, new float[] { 5f, 5 });
            // Cycles through three frames, reusing the bluePotion, greenPotion and redPotion
            // frames.
            _spriteMap.Add("rainbowPotion", new int[] { 92,93,115 }, new float[] { 4, 4 });
            _spriteMap.Add("sunflower", new int[] { 94 }, new float[] { 5f, 5 });
            _spriteMap.Add("orangeFlower", new int[] { 95 }, new float[] { 5f, 5 });
            _spriteMap.Add("clover", new int[] { 96 }, new float[] { 5f, 5 });
            _spriteMap.Add("orangeUmbrella",new int[] { 97 }, new float[] { 5f, 5 });
            _spriteMap.Add("blueUmbrella", new int[] { 98 }, new float[] { 5f, 5 });
            _spriteMap.Add("bomb", new int[] { 99 }, new float[] { 5f, 5 });
            _spriteMap.Add("flashingHeart", new int[] { 100,101 }, new float[] { 4, 4 });
            _spriteMap.Add("crystal", new int[] { 102 }, new float[] { 5f, 5 });
            _spriteMap.Add("door", new int[] { 104 }, new float[] { 5f, 5 });
            // Multi-frame entries such as this one use delays of 2, shorter than the 4 and 5 used
            // elsewhere, so they cycle faster.
            _spriteMap.Add("bouncingThing", new int[] { 104, 105, 104,106 }, new float[] { 2f, 2f });
            _spriteMap.Add("rotatingStar", new int[] { 107,108,109,110 }, new float[] { 2, 2 });
            _spriteMap.Add("bigApple", new int[] { 111}, new float[] { 5f, 5 });
            _spriteMap.Add("fire", new int[] { 112 }, new float[] { 5f, 5 });
            _spriteMap.Add("redUmbrella", new int[] { 114 }, new float[] { 5f, 5 });
            _spriteMap.Add("redPotion", new int[] { 115 }, new float[] { 5f, 5 });
            _spriteMap.Add("clock", new int[] { 116 }, new float[] { 5f, 5 });
            _spriteMap.Add("greenLantern", new int[] { 117 }, new float[] { 5f, 5 });
            _spriteMap.Add("blueLantern", new int[] { 118 }, new float[] { 5f, 5 });
            _spriteMap.Add("redLantern", new int[] { 119 }, new float[] { 5f, 5 });
            _spriteMap.Add("yellowLantern", new int[] { 120 }, new float[] { 5f, 5 });
            _spriteMap.Add("goldBox", new int[] { 121 }, new float[] { 5f, 5 });
            _spriteMap.Add("blueRing", new int[] { 122 }, new float[] { 5f, 5 });
            _spriteMap.Add("redRing", new int[] { 123 }, new float[] { 5f, 5 });
            _spriteMap.Add("greenRing", new int[] { 124 }, new float[] { 5f, 5 });
            // The lifetime is set last. Update subtracts one per call, so after 1000 updates the
            // death animation starts.
            _deathTimer = 1000;
            // Playing itemType fixes the item's identity for scoring and effects; the true
            // argument restarts the animation from its first frame.
            _spriteMap.Play(itemType, true);
            Graphic = _spriteMap;

        }

        /// <summary>
        /// Runs once per frame in this order: finish the death animation if it is far enough along,
        /// count the lifetime down, check each player for contact while time remains, then wrap the
        /// position and cap the fall speed.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Removal waits until the death animation reaches its third frame, index 2, so part of
            // the animation shows before the item disappears.
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 2)
                Destroy();
            // Counts down to zero and stops there; the guard keeps the value from going negative.
            if(_deathTimer > 0)
                _deathTimer--;
            // Runs on the first update with the timer at zero. Clearing _oneDeath first stops Play
            // with restart from being called again every frame. Otherwise the death animation
            // would stay on its first frame and the removal above would never trigger.
            if(_deathTimer <= 0 && _oneDeath)
            {
                _oneDeath = false;
                _spriteMap.Play("death", true);
            }
            // Pickups count only while time remains. Once the death animation plays the item
            // cannot be collected, which also keeps "death" away from the score lookup and
            // ActivateItem.
            if (_deathTimer > 0)
            {
                // Collide at the item's own position returns a collider tagged PLAYER, or null if
                // none touches. Each of the four players is checked the same way, with its own
                // score field and player number.
                if (Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER) != null)
                {
                    PlayItemSound(_spriteMap.CurrentAnim);
                    // For a name with no table entry, TryGetValue writes 0 into _score. Such an
                    // item gives no points but still runs its effects.
                    _itemValues.TryGetValue(_spriteMap.CurrentAnim, out _score);
                    // Popup at the item's position showing the points credited to player 1.
                    Scene.Add(new FruitScore(X, Y, 1, _score, false, false));
                    // Example: a redDino collected by player 1 looks up 3000 and adds 3000 to
                    // Global.Score.
                    Global.Score += _score;
                    // Effects run before Destroy while the item is still in its scene, because
                    // ActivateItem reads X, Y and Scene to place explosions, particles and Bouncy.
                    ActivateItem(_spriteMap.CurrentAnim, 1);
                    // Calls the parameterless Destroy at the end of this class, which removes the
                    // item from its scene.
                    Destroy();
                }
                // Same sequence for player 2: Global.Score2 is credited, and 2 is passed to the
                // popup and to ActivateItem.
                if (Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER2) != null)
                {
                    PlayItemSound(_spriteMap.CurrentAnim);
                    _itemValues.TryGetValue(_spriteMap.CurrentAnim, out _score);
                    Scene.Add(new FruitScore(X, Y, 2, _score, false, false));
                    Global.Score2 += _score;
                    ActivateItem(_spriteMap.CurrentAnim, 2);
                    Destroy();
                }
                // Same sequence for player 3, crediting Global.Score3.
                if (Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER3) != null)
                {
                    PlayItemSound(_spriteMap.CurrentAnim);
                    _itemValues.TryGetValue(_spriteMap.CurrentAnim, out _score);
                    Scene.Add(new FruitScore(X, Y, 3, _score, false, false));
                    Global.Score3 += _score;
                    ActivateItem(_spriteMap.CurrentAnim, 3);
                    Destroy();
                }

                // Same sequence for player 4, crediting Global.Score4.
                if (Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER4) != null)
                {
                    PlayItemSound(_spriteMap.CurrentAnim);
                    _itemValues.TryGetValue(_spriteMap.CurrentAnim, out _score);
                    Scene.Add(new FruitScore(X, Y, 4, _score, false, false));
                    Global.Score4 += _score;
                    ActivateItem(_spriteMap.CurrentAnim, 4);
                    Destroy();
                }
            }
            // r is the margin past the edge before the item wraps. An item with X below -24 moves
            // to 711 on the right; one past 711 moves to -24 on the left.
            int r = 24;
            if (X < (float)-r)
                X = 711;
            else if (X > 711)
                X = (float)-r;
            // Vertical wrap with the same margin. For example, an item falling to Y 472 reappears
            // at Y -24 and keeps falling from the top.
            if (Y < (float)-r)
                Y = 471;
            else if (Y > 471)
                Y = (float)-r;
            // Caps downward speed at 400, so the fall speed stays bounded even after many wraps
            // through the bottom edge.
            if (movement.Speed.Y >= 400f)
                movement.Speed.Y = 400f;
        }

        /// <summary>
        /// Applies the effect of the collected item for player number 1 to 4. Every branch is a
        /// separate test on the name, so one item can run several blocks in turn. Names with no
        /// block here, such as the dinos, medallions, flowers, crystal and door, only raise
        /// sFruitsEaten and give their points.
        /// </summary>
        private void ActivateItem(string currentAnim, int player)
        {
            // Counted for every item, whatever its name.
            Global.sFruitsEaten++;
            // blueCandy adds to the blue sweets total and sets the collecting player's bubble
            // speed to 6.
            if (currentAnim == "blueCandy")
                Global.bSweetsEaten++;
            if (currentAnim == "blueCandy" && player == 1)
                Global.PlayerBubbleSpeed = 6;
            if (currentAnim == "blueCandy" && player == 2)
                Global.Player2BubbleSpeed = 6;
            if (currentAnim == "blueCandy" && player == 3)
                Global.Player3BubbleSpeed = 6;
            if (currentAnim == "blueCandy" && player == 4)
                Global.Player4BubbleSpeed = 6;
            // greenCandy adds to the green sweets total and sets the collector's FireTimerMax to
            // 15, reached through the Player, Player2, Player3 or Player4 type.
            if (currentAnim == "greenCandy")
                Global.gSweetsEaten++;
            if (currentAnim == "greenCandy" && player == 1)
                Player.FireTimerMax = 15;
            if (currentAnim == "greenCandy" && player == 2)
                Player2.FireTimerMax = 15;
            if (currentAnim == "greenCandy" && player == 3)
                Player3.FireTimerMax = 15;
            if (currentAnim == "greenCandy" && player == 4)
                Player4.FireTimerMax = 15;
            // redCandy combines both candy effects for the collector: bubble speed 6 and
            // FireTimerMax 15, plus its own sweets count.
            if (currentAnim == "redCandy")
                Global.rSweetsEaten++;
            if (currentAnim == "redCandy" && player == 1)
            {
                Global.PlayerBubbleSpeed = 6;
                Player.FireTimerMax = 15;
            }
            if (currentAnim == "redCandy" && player == 2)
            {
                Global.Player2BubbleSpeed = 6;
                Player2.FireTimerMax = 15;
            }
            if (currentAnim == "redCandy" && player == 3)
            {
                Global.Player3BubbleSpeed = 6;
                Player3.FireTimerMax = 15;
            }
            if (currentAnim == "redCandy" && player == 4)
            {
                Global.Player4BubbleSpeed = 6;
                Player4.FireTimerMax = 15;
            }
            // shoes sets IsShoesActive only for the collecting player.
            if (currentAnim == "shoes" && player == 1)
                Player.IsShoesActive = true;
            if (currentAnim == "shoes" && player == 2)
                Player2.IsShoesActive = true;
            if (currentAnim == "shoes" && player == 3)
                Player3.IsShoesActive = true;
            if (currentAnim == "shoes" && player == 4)
                Player4.IsShoesActive = true;
            // clock raises clocksCollected and sets IsClock on every entity of the eight enemy
            // types found by GetEntities, whoever collected it.
            if (currentAnim == "clock")
            {
                Global.clocksCollected++;
                foreach(Chomper c in GetEntities<Chomper>())
                {
                    c.IsClock = true;
                }
                foreach (Ghost g in GetEntities<Ghost>())
                {
                    g.IsClock = true;
                }
                foreach (Springy s in GetEntities<Springy>())
                {
                    s.IsClock = true;
                }
                foreach (Grumpy gr in GetEntities<Grumpy>())
                {
                    gr.IsClock = true;
                }
                foreach (Pulpul pu in GetEntities<Pulpul>())
                {
                    pu.IsClock = true;
                }
                foreach (Whale wh in GetEntities<Whale>())
                {
                    wh.IsClock = true;
                }
                foreach (Invader i in GetEntities<Invader>())
                {
                    i.IsClock = true;
                }
                foreach (Drunk d in GetEntities<Drunk>())
                {
                    d.IsClock = true;
                }

            }
            // bomb starts a screen shake through the globals. It then marks each enemy of the
            // eight types with IsBomb before calling Destroy(false) on it, and finally adds an
            // explosion at the item's position.
            if (currentAnim == "bomb")
            {
                // Shake settings are written to globals; Drection gets a random value from
                // Rand.Int(1, 5).
                Global.Done = 0;
                Global.CameraTimer = 3;
                Global.Drection = Rand.Int(1, 5);
                Global.IsScreenShake = true;
                foreach (Chomper e in GetEntities<Chomper>())
                {
                    // The flag is set before Destroy(false) on the same enemy, the same order used
                    // for every type in this block and in the redLantern block.
                    e.IsBomb = true;
                    e.Destroy(false);

                }
                foreach (Ghost g in GetEntities<Ghost>())
                {
                    g.IsBomb = true;
                    g.Destroy(false);
                }
                foreach (Springy s in GetEntities<Springy>())
                {
                    s.IsBomb = true;
                    s.Destroy(false);
                }
                foreach (Grumpy g in GetEntities<Grumpy>())
                {
                    g.IsBomb = true;
                    g.Destroy(false);
                }
                foreach (Pulpul p in GetEntities<Pulpul>())
                {
                    p.IsBomb = true;
                    p.Destroy(false);
                }
                foreach (Whale w in GetEntities<Whale>())
                {
                    w.IsBomb = true;
                    w.Destroy(false);
                }
                foreach (Invader i in GetEntities<Invader>())
                {
                    i.IsBomb = true;
                    i.Destroy(false);
                }
                foreach (Drunk d in GetEntities<Drunk>())
                {
                    d.IsBomb = true;
                    d.Destroy(false);
                }
                // This explosion passes true as its first flag, while the umbrella and redLantern
                // explosions pass false.
                Scene.Add(new BombExplosion(X, Y, true, true));
            }

            // Each umbrella adds an explosion with first flag false, removes all enemies through
            // Destroy(true), resets CollectionTimer and sets HasLastFruitLanded. Warp gets 2 here,
            // 4 for blueUmbrella and 6 for redUmbrella.
            if(currentAnim == "orangeUmbrella")
            {
                Scene.Add(new BombExplosion(X, Y, false, true));
                RemoveEnemiesImmediately();

                // These two globals are set together by all three umbrellas.
                Global.CollectionTimer = 0;
                Global.HasLastFruitLanded = true;
                Global.Warp = 2;
            }

            if (currentAnim == "blueUmbrella")
            {
                Scene.Add(new BombExplosion(X, Y, false, true));
                RemoveEnemiesImmediately();

                Global.CollectionTimer = 0;
                Global.HasLastFruitLanded = true;
                Global.Warp = 4;
            }
            if (currentAnim == "redUmbrella")
            {
                Scene.Add(new BombExplosion(X, Y, false, true));
                RemoveEnemiesImmediately();

                Global.CollectionTimer = 0;
                Global.HasLastFruitLanded = true;
                Global.Warp = 6;
            }
            // Each potion removes all enemies at once and sets its own global flag; greenPotion
            // sets IsGreenPotion.
            if (currentAnim == "greenPotion")
            {
                RemoveEnemiesImmediately();
                Global.IsGreenPotion = true;
            }
            if (currentAnim == "bluePotion")
            {
                RemoveEnemiesImmediately();
                Global.IsBluePotion = true;
            }
            if (currentAnim == "redPotion")
            {
                RemoveEnemiesImmediately();
                Global.IsRedPotion = true;
            }
            // rainbowPotion follows the same pattern as the other potions, with its own flag,
            // IsRainbowPotion.
            if (currentAnim == "rainbowPotion")
            {
                RemoveEnemiesImmediately();
                Global.IsRainbowPotion = true;
            }
            // flashingHeart sets IsFlashingHeart on every enemy of the eight types, gives a
            // TemporaryBoost and sets IsChaknHeart.
            if(currentAnim == "flashingHeart")
            {
                foreach (Chomper c in GetEntities<Chomper>())
                {
                    c.IsFlashingHeart = true;
                }
                foreach (Ghost g in GetEntities<Ghost>())
                {
                    g.IsFlashingHeart = true;
                }
                foreach (Springy s in GetEntities<Springy>())
                {
                    s.IsFlashingHeart = true;
                }
                foreach (Grumpy gr in GetEntities<Grumpy>())
                {
                    gr.IsFlashingHeart = true;
                }
                foreach (Pulpul pu in GetEntities<Pulpul>())
                {
                    pu.IsFlashingHeart = true;
                }
                foreach (Whale wh in GetEntities<Whale>())
                {
                    wh.IsFlashingHeart = true;
                }
                foreach (Invader i in GetEntities<Invader>())
                {
                    i.IsFlashingHeart = true;
                }
                foreach (Drunk d in GetEntities<Drunk>())
                {
                    d.IsFlashingHeart = true;
                }
                // All four players get TemporaryBoost, not only the one who collected the heart.
                Player.TemporaryBoost = true;
                Player2.TemporaryBoost =  true;
                Player3.TemporaryBoost = true;
                Player4.TemporaryBoost = true;
                Global.IsChaknHeart = true;
            }

            // Each ring sets one scoring flag for the collector and adds four identical Particle
            // entities. In the Particle flags, the third, fourth or fifth is set for bubbles,
            // moving or jumping, and the sixth to ninth pick player 1 to 4.
            if (currentAnim == "greenRing" && player == 1)
            {
                Global.DoesPlayerGetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, true, false,false,false));
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
            }
            // Player 2 variant: DoesPlayer2GetPointsWhileMoving, with the seventh Particle flag
            // set.
            if(currentAnim == "greenRing" && player == 2)
            {
                Global.DoesPlayer2GetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
            }
            // Player 3 variant: the eighth Particle flag is set.
            if (currentAnim == "greenRing" && player == 3)
            {
                Global.DoesPlayer3GetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
            }
            // Player 4 variant: the ninth Particle flag is set.
            if (currentAnim == "greenRing" && player == 4)
            {
                Global.DoesPlayer4GetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
            }
            // blueRing grants points while jumping, with the fifth Particle flag set alongside the
            // player flag.
            if (currentAnim == "blueRing" && player == 1)
            {
                Global.DoesPlayerGetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
            }
            if (currentAnim == "blueRing" && player == 2)
            {
                Global.DoesPlayer2GetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true,false, true, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
            }
            if (currentAnim == "blueRing" && player == 3)
            {
                Global.DoesPlayer3GetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
            }
            if (currentAnim == "blueRing" && player == 4)
            {
                Global.DoesPlayer4GetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
            }
            // redRing grants points while blowing bubbles, with the third Particle flag set
            // alongside the player flag.
            if (currentAnim == "redRing" && player == 1)
            {
                Global.DoesPlayerGetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
            }
            if (currentAnim == "redRing" && player == 2)
            {
                Global.DoesPlayer2GetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
            }
            if (currentAnim == "redRing" && player == 3)
            {
                Global.DoesPlayer3GetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
            }
            if (currentAnim == "redRing" && player == 4)
            {
                Global.DoesPlayer4GetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
            }

            // greenCross and blueCross set global flags that apply to everyone. redCross raises a
            // global count and gives only the collector 10 more FireballAmount. pinkCross has no
            // block and only scores.
            if (currentAnim == "greenCross")
                Global.IsGreenCross = true;
            if (currentAnim == "blueCross")
                Global.IsBlueCross = true;
            if (currentAnim == "redCross")
                Global.redCrosses++;
            // Example: two redCross pickups by player 1 add 20 to Player.FireballAmount and 2 to
            // Global.redCrosses.
            if (currentAnim == "redCross" && player == 1)
                Player.FireballAmount += 10;
            if (currentAnim == "redCross" && player == 2)
                Player2.FireballAmount += 10;
            if (currentAnim == "redCross" && player == 3)
                Player3.FireballAmount += 10;
            if (currentAnim == "redCross" && player == 4)
                Player4.FireballAmount += 10;

            // greenLantern runs three groups in turn for the same player: moving, then jumping,
            // then bubbles. Each group sets its flag and adds four particles, so twelve particles
            // in all, the same as collecting all three rings.
            if (currentAnim == "greenLantern" && player == 1)
            {
                Global.DoesPlayerGetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
            }
            if (currentAnim == "greenLantern" && player == 2)
            {
                Global.DoesPlayer2GetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
            }
            if (currentAnim == "greenLantern" && player == 3)
            {
                Global.DoesPlayer3GetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
            }
            if (currentAnim == "greenLantern" && player == 4)
            {
                Global.DoesPlayer4GetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
            }
            // Second greenLantern group: the jumping flag, with the fifth Particle flag set.
            if (currentAnim == "greenLantern" && player == 1)
            {
                Global.DoesPlayerGetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
            }
            if (currentAnim == "greenLantern" && player == 2)
            {
                Global.DoesPlayer2GetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
            }
            if (currentAnim == "greenLantern" && player == 3)
            {
                Global.DoesPlayer3GetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
            }
            if (currentAnim == "greenLantern" && player == 4)
            {
                Global.DoesPlayer4GetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
            }
            // Third greenLantern group: the bubble flag, with the third Particle flag set.
            if (currentAnim == "greenLantern" && player == 1)
            {
                Global.DoesPlayerGetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
            }
            if (currentAnim == "greenLantern" && player == 2)
            {
                Global.DoesPlayer2GetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
            }
            if (currentAnim == "greenLantern" && player == 3)
            {
                Global.DoesPlayer3GetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
            }
            if (currentAnim == "greenLantern" && player == 4)
            {
                Global.DoesPlayer4GetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
            }

            // blueLantern repeats the three greenLantern groups, then also applies bubble speed 6
            // and FireTimerMax 15, the same stat changes as redCandy.
            if (currentAnim == "blueLantern" && player == 1)
            {
                Global.DoesPlayerGetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
            }
            if (currentAnim == "blueLantern" && player == 2)
            {
                Global.DoesPlayer2GetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
            }
            if (currentAnim == "blueLantern" && player == 3)
            {
                Global.DoesPlayer3GetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
            }
            if (currentAnim == "blueLantern" && player == 4)
            {
                Global.DoesPlayer4GetPointsWhileMoving = true;
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
            }
            if (currentAnim == "blueLantern" && player == 1)
            {
                Global.DoesPlayerGetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
            }
            if (currentAnim == "blueLantern" && player == 2)
            {
                Global.DoesPlayer2GetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
            }
            if (currentAnim == "blueLantern" && player == 3)
            {
                Global.DoesPlayer3GetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
            }
            if (currentAnim == "blueLantern" && player == 4)
            {
                Global.DoesPlayer4GetPointsWhileJumping = true;
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                Scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
            }
            if (currentAnim == "blueLantern" && player == 1)
            {
                Global.DoesPlayerGetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
            }
            if (currentAnim == "blueLantern" && player == 2)
            {
                Global.DoesPlayer2GetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
            }
            if (currentAnim == "blueLantern" && player == 3)
            {
                Global.DoesPlayer3GetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
            }
            if (currentAnim == "blueLantern" && player == 4)
            {
                Global.DoesPlayer4GetPointsWhileBlowingBubbles = true;
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                Scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
            }



            // Extra blueLantern effect: the collector's bubble speed becomes 6.
            if (currentAnim == "blueLantern" && player == 1)
                Global.PlayerBubbleSpeed = 6;
            if (currentAnim == "blueLantern" && player == 2)
               Global.Player2BubbleSpeed = 6;
            if (currentAnim == "blueLantern" && player == 3)
               Global.Player3BubbleSpeed = 6;
            if (currentAnim == "blueLantern" && player == 4)
               Global.Player4BubbleSpeed = 6;
            // Second extra blueLantern effect: FireTimerMax 15 through the matching Player type.
            if (currentAnim == "blueLantern" && player == 1)
                Player.FireTimerMax = 15;
            if (currentAnim == "blueLantern" && player == 2)
                Player2.FireTimerMax = 15;
            if (currentAnim == "blueLantern" && player == 3)
                Player3.FireTimerMax = 15;
            if (currentAnim == "blueLantern" && player == 4)
                Player4.FireTimerMax = 15;

            // redLantern repeats the bomb block: screen shake, then IsBomb and Destroy(false) on
            // every enemy of the eight types, then an explosion whose first flag is false.
            // PlayItemSound also gives it the bomb's sound.
            if (currentAnim == "redLantern" )
            {
                Global.Done = 0;
                Global.CameraTimer = 3;
                Global.Drection = Rand.Int(1, 5);
                Global.IsScreenShake = true;
                foreach (Chomper e in GetEntities<Chomper>())
                {
                    e.IsBomb = true;
                    e.Destroy(false);

                }
                foreach (Ghost g in GetEntities<Ghost>())
                {
                    g.IsBomb = true;
                    g.Destroy(false);
                }
                foreach (Springy s in GetEntities<Springy>())
                {
                    s.IsBomb = true;
                    s.Destroy(false);
                }
                foreach (Grumpy g in GetEntities<Grumpy>())
                {
                    g.IsBomb = true;
                    g.Destroy(false);
                }
                foreach (Pulpul p in GetEntities<Pulpul>())
                {
                    p.IsBomb = true;
                    p.Destroy(false);
                }
                foreach (Whale w in GetEntities<Whale>())
                {
                    w.IsBomb = true;
                    w.Destroy(false);
                }
                foreach (Invader i in GetEntities<Invader>())
                {
                    i.IsBomb = true;
                    i.Destroy(false);
                }
                foreach (Drunk d in GetEntities<Drunk>())
                {
                    d.IsBomb = true;
                    d.Destroy(false);
                }
                Scene.Add(new BombExplosion(X, Y, false, true));
            }
            // yellowLantern gives the same two stat changes as redCandy, without adding to any
            // sweets count.
            if (currentAnim == "yellowLantern" && player == 1)
                Global.PlayerBubbleSpeed = 6;
            if (currentAnim == "yellowLantern" && player == 2)
                Global.Player2BubbleSpeed = 6;
            if (currentAnim == "yellowLantern" && player == 3)
                Global.Player3BubbleSpeed = 6;
            if (currentAnim == "yellowLantern" && player == 4)
                Global.Player4BubbleSpeed = 6;
            if (currentAnim == "yellowLantern" && player == 1)
                Player.FireTimerMax = 15;
            if (currentAnim == "yellowLantern" && player == 2)
                Player2.FireTimerMax = 15;
            if (currentAnim == "yellowLantern" && player == 3)
                Player3.FireTimerMax = 15;
            if (currentAnim == "yellowLantern" && player == 4)
                Player4.FireTimerMax = 15;


            // greenBook raises booksCollected and sets BlowLightningBubbles for the collector
            // only. The inner name test repeats the outer one, so only the player number decides
            // which line runs.
            if (currentAnim == "greenBook")
            {
                Global.booksCollected++;
                if (currentAnim == "greenBook" && player == 1)
                    Player.BlowLightningBubbles = true;
                if (currentAnim == "greenBook" && player == 2)
                    Player2.BlowLightningBubbles = true;
                if (currentAnim == "greenBook" && player == 3)
                    Player3.BlowLightningBubbles = true;
                if (currentAnim == "greenBook" && player == 4)
                    Player4.BlowLightningBubbles = true;
            }
            
            // blueBook works like the bomb but sets IsBook instead of IsBomb and adds no
            // explosion. It adds one to bookedEnemies per enemy destroyed, so three Chompers and
            // two Ghosts add 5.
            if (currentAnim == "blueBook")
            {
                Global.booksCollected++;
                Global.Done = 0;
                Global.CameraTimer = 3;
                Global.Drection = Rand.Int(1, 5);
                Global.IsScreenShake = true;
                foreach (Chomper c in GetEntities<Chomper>())
                {
                    Global.bookedEnemies++;
                    c.IsBook = true;
                    c.Destroy(false);
                }
                foreach (Ghost g in GetEntities<Ghost>())
                {
                    Global.bookedEnemies++;
                    g.IsBook = true;
                    g.Destroy(false);
                }
                foreach (Springy s in GetEntities<Springy>())
                {
                    Global.bookedEnemies++;
                    s.IsBook = true;
                    s.Destroy(false);
                }
                foreach (Grumpy g in GetEntities<Grumpy>())
                {
                    Global.bookedEnemies++;
                    g.IsBook = true;
                    g.Destroy(false);
                }
                foreach (Pulpul p in GetEntities<Pulpul>())
                {
                    Global.bookedEnemies++;
                    p.IsBook = true;
                    p.Destroy(false);
                }
                foreach (Whale w in GetEntities<Whale>())
                {
                    Global.bookedEnemies++;
                    w.IsBook = true;
                    w.Destroy(false);
                }
                foreach (Invader i in GetEntities<Invader>())
                {
                    Global.bookedEnemies++;
                    i.IsBook = true;
                    i.Destroy(false);
                }
                foreach (Drunk d in GetEntities<Drunk>())
                {
                    Global.bookedEnemies++;
                    d.IsBook = true;
                    d.Destroy(false);
                }
            }
            // Single-effect items follow. Most set one global flag; redBeads instead adds a Bouncy
            // at the item's position.
            if (currentAnim == "greenTiara")
                Global.IsGreenTiara = true;
            if (currentAnim == "blueTiara")
                Global.IsBlueTiara = true;
            if (currentAnim == "redBeads")
                Scene.Add(new Bouncy(X, Y));
            if (currentAnim == "pinkBeads")
                Global.IsPinkBeads = true;
            if (currentAnim == "blueBeads")
                Global.IsBlueBeads = true;
            if (currentAnim == "redTiara")
                Global.IsRedTiara = true;
            if (currentAnim == "pinkTiara")
                Global.IsPinkTiara = true;
            if (currentAnim == "greenCane")
                Global.IsGreenCane = true;
            if (currentAnim == "blueCane")
                Global.IsBlueCane = true;
            if (currentAnim == "redCane")
                Global.IsRedCane = true;
            if (currentAnim == "pinkCane")
                Global.IsPinkCane = true;
            // Each box raises its own collection count and sets its own flag.
            if (currentAnim == "orange&greenBox")
            {
                Global.orangeAndGreenBoxesCollected++;
                Global.IsOrangeAndGreenBox = true;
            }
            if (currentAnim == "purple&blueBox")
            {
                Global.purpleAndBlueBoxesCollected++;
                Global.IsPurpleAndBlueBox = true;
            }
            if (currentAnim == "orange&redBox")
            {
                Global.orangeAndRedBoxesCollected++;
                Global.IsOrangeAndRedBox = true;
            }
            if (currentAnim == "blue&pinkBox")
            {
                Global.blueAndPinkBoxesCollected++;
                Global.IsBlueAndPinkBox = true;
            }
            if (currentAnim == "greenBeads")
                Global.IsGreenBeads = true;
            if (currentAnim == "bluePendant")
                Global.IsBluePendant = true;
            // redBook and pinkBook add to the same booksCollected total as greenBook and blueBook,
            // and each also sets its own flag.
            if (currentAnim == "redBook")
            {
                Global.booksCollected++;
                Global.IsRedBook = true;
            }
            if (currentAnim == "pinkBook")
            {
                Global.booksCollected++;
                Global.IsPinkBook = true;
            }
            // goldBox only sets a flag and raises no box count.
            if (currentAnim == "goldBox")
                Global.IsGoldBox = true;


        }

        /// <summary>
        /// Calls Destroy(true) on every entity of the eight enemy types in the scene; the umbrellas
        /// and potions use it. Unlike the bomb path, it sets no IsBomb or IsBook flag and starts no
        /// shake. A new enemy type must be added here and in the clock, bomb, heart, redLantern and
        /// blueBook loops for these items to affect it.
        /// </summary>
        private void RemoveEnemiesImmediately()
        {
            foreach (Chomper c in GetEntities<Chomper>())
            {
                c.Destroy(true);
            }
            foreach (Ghost g in GetEntities<Ghost>())
            {
                g.Destroy(true);
            }
            foreach (Springy s in GetEntities<Springy>())
            {
                s.Destroy(true);
            }
            foreach (Grumpy gr in GetEntities<Grumpy>())
            {
                gr.Destroy(true);
            }
            foreach (Pulpul pu in GetEntities<Pulpul>())
            {
                pu.Destroy(true);
            }
            foreach (Whale wh in GetEntities<Whale>())
            {
                wh.Destroy(true);
            }
            foreach (Invader i in GetEntities<Invader>())
            {
                i.Destroy(true);
            }
            foreach (Drunk d in GetEntities<Drunk>())
            {
                d.Destroy(true);
            }
        }
        /// <summary>
        /// Fills the point table with one key per item name, with values from 100 to 5000.
        /// Dictionary.Add throws ArgumentException on a repeated key, so a duplicate name here
        /// would make the constructor fail. "death" has no entry.
        /// </summary>
        private void AddAllItemValues()
        {
            // The canes and the red and pink tiaras are worth 700.
            _itemValues.Add("greenCane", 700);
            _itemValues.Add("blueCane", 700);
            _itemValues.Add("redCane", 700);
            _itemValues.Add("pinkCane", 700);
            _itemValues.Add("redTiara", 700);
            _itemValues.Add("pinkTiara", 700);
            _itemValues.Add("orange&greenBox", 1000);
            _itemValues.Add("purple&blueBox", 1000);
            _itemValues.Add("orange&redBox", 1000);
            _itemValues.Add("blue&pinkBox", 1000);
            _itemValues.Add("goldBox", 1000);
            // The two dinos differ tenfold: 300 and 3000.
            _itemValues.Add("pinkDino", 300);
            _itemValues.Add("redDino", 3000);
            _itemValues.Add("greenMedallion", 500);
            _itemValues.Add("bluePendant", 500);
            _itemValues.Add("redMedallion", 500);
            _itemValues.Add("pinkMedallion", 500);
            _itemValues.Add("greenTiara", 3000);
            _itemValues.Add("blueTiara", 3000);
            // Beads, crystal and door share the top value, 5000.
            _itemValues.Add("greenBeads", 5000);
            _itemValues.Add("blueBeads", 5000);
            _itemValues.Add("redBeads", 5000);
            _itemValues.Add("pinkBeads", 5000);
            // Candies, shoes, potions, flowers and the animated trinkets are worth 100.
            _itemValues.Add("greenCandy", 100);
            _itemValues.Add("blueCandy", 100);
            _itemValues.Add("redCandy", 100);
            _itemValues.Add("shoes", 100);
            _itemValues.Add("greenCross", 3000);
            _itemValues.Add("blueCross", 3000);
            _itemValues.Add("redCross", 3000);
            _itemValues.Add("pinkCross", 3000);
            _itemValues.Add("greenBook", 3000);
            _itemValues.Add("blueBook", 3000);
            _itemValues.Add("redBook", 3000);
            _itemValues.Add("pinkBook", 3000);
            _itemValues.Add("bluePotion", 100);
            _itemValues.Add("greenPotion", 100);
            _itemValues.Add("redPotion", 100);
            _itemValues.Add("rainbowPotion", 100);
            _itemValues.Add("sunflower", 100);
            _itemValues.Add("orangeFlower", 100);
            _itemValues.Add("clover", 100);
            // Umbrellas, bomb and clock are worth 200.
            _itemValues.Add("orangeUmbrella", 200);
            _itemValues.Add("blueUmbrella", 200);
            _itemValues.Add("redUmbrella", 200);
            _itemValues.Add("bomb", 200);
            _itemValues.Add("flashingHeart", 3000);
            _itemValues.Add("crystal", 5000);
            _itemValues.Add("door", 5000);
            _itemValues.Add("bouncingThing", 100);
            _itemValues.Add("rotatingStar", 100);
            _itemValues.Add("bigApple", 100);
            _itemValues.Add("fire", 100);
            _itemValues.Add("clock", 200);
            // All four lanterns are worth 2000, and the rings 1000.
            _itemValues.Add("greenLantern", 2000);
            _itemValues.Add("blueLantern", 2000);
            _itemValues.Add("redLantern", 2000);
            _itemValues.Add("yellowLantern", 2000);
            _itemValues.Add("blueRing", 1000);
            _itemValues.Add("redRing", 1000);
            _itemValues.Add("greenRing", 1000);


        }

        /// <summary>
        /// Chooses the pickup sound by name. bomb, redLantern and blueBook, the three items that
        /// shake the screen and destroy every enemy, play "_book" with 5 as the second argument.
        /// Every other item plays "_five" with 0.5.
        /// </summary>
        private void PlayItemSound(string currentAnim)
        {
            if(currentAnim == "bomb" || currentAnim == "redLantern" || currentAnim == "blueBook")
                SoundManager.PlayRequestedSound("_book", 5);
            else
                SoundManager.PlayRequestedSound("_five", .5f);
        }

        /// <summary>
        /// Removes the item from its scene. Update calls it on pickup and when the death animation
        /// reaches its third frame; unlike the enemies' Destroy(bool), it takes no arguments.
        /// </summary>
        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
