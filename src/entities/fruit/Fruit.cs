/*
 * Drives a popped enemy from its flight to a collectible fruit. It first drifts sideways and takes
 * one jump off a short-lived InvisibleWall, wrapping vertically. After flyingTimer and
 * landingTimer run out, it starts colliding with SOLID. On coming to rest it either drops a
 * bomb-reward Item and disappears, or swaps to the item sheet and shows the fruit picked by its
 * player's counter. As fruit it awards points to a touching player, or plays a death animation
 * when deathTimer ends. The per-player counters and reset timers it updates live in Global and are
 * shared by every Fruit.
 */
using System.Collections.Generic;
using BubbleGame.entities.bubbles;
using BubbleGame.ui.FruitScores;
using Otter;
using BubbleGame.Utility;
using Item = BubbleGame.ui.FruitScores.Item;

namespace BubbleGame.entities.fruit
{
    public class Fruit : Entity
    {
        /// <summary>
        /// Rebuilt from a different sheet when the enemy turns into fruit; its current animation
        /// name is also the key used to look up the fruit's score.
        /// </summary>
        private Spritemap<string> _spriteMap;
        /// <summary>
        /// Carries the jump and gravity; the sideways drift is applied straight to X in Update
        /// instead.
        /// </summary>
        private PlatformingMovement movement;
        private Dictionary<string, long> _fruitValues;
        private Button button;
        private double _angleInRadians = 1;
        /// <summary>
        /// False drifts toward larger X, true toward smaller X.
        /// </summary>
        private bool _isRight;
        /// <summary>
        /// Guards the jump setup so it runs on the first Update only.
        /// </summary>
        private bool one = true;
        /// <summary>
        /// Drift added to or subtracted from X each update while flyingTimer is above 0.
        /// </summary>
        private float RandomNumber = Rand.Float(0, 2);
        /// <summary>
        /// Number of updates the sideways drift lasts.
        /// </summary>
        int flyingTimer = Rand.Int(300, 400);
        /// <summary>
        /// Updates to wait after the drift before landing checks begin.
        /// </summary>
        int landingTimer = Rand.Int(50, 100);
        /// <summary>
        /// Countdown for the fruit form; AddNewItemSprites raises it to 10000 before it is used.
        /// </summary>
        int deathTimer = 1000;
        bool oneDeath = true;
        /// <summary>
        /// isFlyingFruit and isTimeToChangeToFruit choose which sheet LoadCorrectSpritemap builds;
        /// isActualFruit turns on eating and the death countdown.
        /// </summary>
        private bool isFlyingFruit = true;
        private bool isActualFruit;
        private bool isSpriteMapChanged;
        /// <summary>
        /// Lets the landing branch run only once.
        /// </summary>
        private bool single = true;
        /// <summary>
        /// Runs the per-player counter setup on the first Update only.
        /// </summary>
        private bool onlyOne = true;
        private string intialEnemyString = "";
        /// <summary>
        /// This fruit's place in its player's counter; it picks the fruit shown and so its score.
        /// </summary>
        private int _fruitNumber;
        private long _score;
        private int _player;
        /// <summary>
        /// Read on the first Update, so it must be set before then to refresh the player's reset
        /// timer.
        /// </summary>
        public bool isChain;
        /// <summary>
        /// Non-empty means landing drops an Item instead of turning into fruit.
        /// </summary>
        private string _isBombReward;
        private bool isTimeToChangeToFruit;


        /// <summary>
        /// player 1 to 4 selects the counters and scores used; any other value only logs on the
        /// first Update. The spritemap is loaded here, before any Update, from the enemy sheet
        /// because isFlyingFruit starts true.
        /// </summary>
        public Fruit(float x, float y, string enemy, int player, string isBombReward = "", bool playPopSound = true)
        {
            _player = player;
            _isBombReward = isBombReward;
            X = x;
            Y = y;
            intialEnemyString = enemy;
            // A 14x14 hitbox shifted by 1 px sits inside the 16x16 frame.
            SetHitbox(14, 14, (int)Global.Type.FRUIT);
            Collider.X = 1;
            Collider.Y = 1;
            movement = new PlatformingMovement(100, 10000, 100);
            _fruitValues = new Dictionary<string, long>();
            button = new Button();
            LoadCorrectSpritemap(enemy);
            GetDirection();
            
            // The axis is locked further down, so player input does not steer the fruit; only the
            // simulated jump button moves it vertically.
            var axis = Axis.CreateWASD();
            movement.Axis = axis;
            movement.Collider = Collider;
            movement.JumpButton = button;
            // A random jump strength with JumpsMax 1 gives each fruit one jump of a different
            // height.
            movement.JumpStrength = Rand.Int(1000, 1500);
            movement.VariableJumpHeight = false;
            movement.JumpsMax = 1;
            movement.SpeedScale = 300;
            // Only INVISIBLEWALL blocks it at first; SOLID is added after landingTimer, so the
            // fruit passes through platforms while flying.
            movement.AddCollision((int)Global.Type.INVISIBLEWALL);
            movement.AddBubbleCollision((int)Global.Type.GREENBUBBLE);
            AddComponents(axis, movement, button);

            movement.Acceleration[AccelType.Air] = 15;
            movement.Acceleration[AccelType.Ground] = 65;
            // Gravity is picked per fruit between 7 and 12, so fruits fall at different rates.
            movement.Gravity = Rand.Int(7, 12);
            movement.Axis.Locked = true;
            if(playPopSound)
                SoundManager.PlayRequestedSound("_popEnemy");
            
            // The table is only read when the fruit is eaten.
            AddAllFruitValues();
        }

        /// <summary>
        /// Keys match the item animation names in AddNewItemSprites, and the values rise by 1000 in
        /// the same order the fruit number picks them, so a player's Nth fruit is worth N×1000:
        /// fruit 7 is pickle at 7000, and 21 or more is pineapple at 21000.
        /// </summary>
        private void AddAllFruitValues()
        {
            _fruitValues.Add("pineapple", 21000);
            _fruitValues.Add("cantalope", 20000);
            _fruitValues.Add("redPepper", 19000);
            _fruitValues.Add("cake", 18000);
            _fruitValues.Add("fries", 17000);
            _fruitValues.Add("pretzel", 16000);
            _fruitValues.Add("hamburger", 15000);
            _fruitValues.Add("iceCreamCone", 14000);
            _fruitValues.Add("onion", 13000);
            _fruitValues.Add("carrot", 12000);
            _fruitValues.Add("blueberries", 11000);
            _fruitValues.Add("pancakes", 10000);
            _fruitValues.Add("watermelon", 9000);
            _fruitValues.Add("raddish", 8000);
            _fruitValues.Add("pickle", 7000);
            _fruitValues.Add("mushroom", 6000);
            _fruitValues.Add("cherries", 5000);
            _fruitValues.Add("tomato", 4000);
            _fruitValues.Add("grapes", 3000);
            _fruitValues.Add("greenPepper", 2000);
            _fruitValues.Add("apple", 1000);
        }
        
        public override void SceneEnd()
        {
            base.SceneBegin();
        }

        public override void Update()
        {
            base.Update();
            // The first Update runs once the fruit is in its scene, so the distance checks in the
            // per-player setup can see the other fruit there.
            if (onlyOne)
            {
                onlyOne = false;

                if (_player == 1)
                {
                    SetPlayerOneFruitOptions();
                }

                else if (_player == 2)
                {
                    SetPlayerTwoFruitOptions();
                }

                else if (_player == 3)
                {
                    SetPlayerThreeFruitOptions();
                }

                else if (_player == 4)
                {
                    SetPlayerFourFruitOptions();
                }

                else
                {
                    System.Console.WriteLine("the enemy wasn't popped by a player... {0}",
                        Global.PlayerOneFruitCounter);
                }
            }

            // Set on landing; the new sheet is loaded at the start of the next Update.
            if (isSpriteMapChanged)
            {
                LoadCorrectSpritemap(intialEnemyString);
                
            }
            
            
            if (!_isRight)
            {
                if (flyingTimer > 0)
                {
                    X += RandomNumber;
                }

                // On the first Update a wall is put 15 px below so the fruit has something under
                // it, then the jump button is pressed through a coroutine, giving the single jump.
                if (Scene != null && one)
                {
                    one = false;
                    // InvisibleWall removes itself on its second update, so this support is brief.
                    Scene.Add(new InvisibleWall(X, Y + 15));
                    
                        Global.GAME.Coroutine.Start(
                            RenririaButtonFrames.Press(movement.JumpButton, 1));
                    
                }

                // Reaching X 688 flips to the leftward branch and X 16 flips back, keeping the
                // drift between those two values.
                if (X >= 688)
                {
                    _isRight = true;
                }
            }
            else
            {
                if (flyingTimer > 0)
                {
                    X -= RandomNumber;
                }

                if (Scene != null && one)
                {
                    one = false;
                    Scene.Add(new InvisibleWall(X, Y + 15));
                    
                        Global.GAME.Coroutine.Start(
                            RenririaButtonFrames.Press(movement.JumpButton, 1));

                    
                }
                
                if (X <= 16)
                {
                    _isRight = false;
                }
            }

            // Falling past 480 reappears at -16 and rising past -16 reappears at 480, so the fruit
            // wraps vertically.
            if (Y > 480)
                Y = -16;
            if (Y < -16)
                Y = 480;

            // Caps only positive speeds, that is falling and rightward; upward jump speed is not
            // limited here.
            if (movement.Speed.Y > 200)
                movement.Speed.Y = 200;
            if (movement.Speed.X > 200)
                movement.Speed.X = 200;

            // Example: with flyingTimer 350 and landingTimer 60, drift stops after 350 updates and
            // landing checks start 60 updates later.
            if (flyingTimer > 0)
            {
                flyingTimer--;
            }

            if (flyingTimer <= 0)
            {

                if (landingTimer > 0)
                {
                    landingTimer--;
                }

                if (landingTimer <= 0)
                {

                    // SOLID is added only once the fruit no longer overlaps any SOLID, so a fruit
                    // still inside a platform is not made to collide with it; the Contains check
                    // keeps it from being added twice.
                    if (!AmICollidingWithWalls(Collider))
                    {
                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                        {
                            movement.AddCollision((int)Global.Type.SOLID);
                        }

                    }
                    // Resting means a SOLID one pixel below and no vertical speed.
                    if (AmICollidingWithWallsBelow(Collider))
                    {
                        if (single && movement.Speed.Y == 0)
                        {
                            // Each reward name selects the Item's two numeric arguments, placed 33
                            // px to the right; the first matching branch wins and any other name
                            // takes the final else.
                            if (_isBombReward != "")
                            {
                                if (_isBombReward == "blueCrown")
                                    Scene.Add(new Item(X+33, Y, 48, 2000, false));
                                else if (_isBombReward == "redCrown")
                                    Scene.Add(new Item(X+33, Y, 49, 3000, false));
                                else if(_isBombReward == "pinkCrown")
                                    Scene.Add(new Item(X+33, Y, 50, 4000, false));
                                else if(_isBombReward == "greenCrown")
                                    Scene.Add(new Item(X+33, Y, 47, 5000, false));
                                else if(_isBombReward == "blueBishop")
                                    Scene.Add(new Item(X+33, Y, 52,  6000, false));
                                else if(_isBombReward == "redBishop")
                                    Scene.Add(new Item(X+33, Y, 53, 7000, false));
                                else if(_isBombReward == "pinkBishop")
                                    Scene.Add(new Item(X+33, Y, 54,  8000, false));
                                else if(_isBombReward == "greenBishop")
                                    Scene.Add(new Item(X+33, Y, 51, 9000, false));
                                else if(_isBombReward == "greenSlice")
                                    Scene.Add(new Item(X+33, Y,
                                        31, 4000, false));
                                else if(_isBombReward == "greenGem")
                                    Scene.Add(new Item(X+33, Y,
                                        35, 7000, false));
                                else if(_isBombReward == "bluePopsicle")
                                    Scene.Add(new Item(X+33, Y,
                                        28, 4000, false));
                                else if(_isBombReward == "blueGem")
                                    Scene.Add(new Item(X+33, Y,
                                        36, 8000, false));
                                else if(_isBombReward == "pinkGem")
                                    Scene.Add(new Item(X+33, Y,
                                        38, 9000, false));
                                else if(_isBombReward == "redIceCream")
                                    Scene.Add(new Item(X+33, Y,
                                        45, 9000, false));
                                else if(_isBombReward == "redGem")
                                    Scene.Add(new Item(X+33, Y,
                                        37, 9000, false));
                                else if(_isBombReward == "hamburger")
                                    Scene.Add(new Item(X+33, Y,
                                        17, 4000, false));
                                else if(_isBombReward == "pinkRupee")
                                    Scene.Add(new Item(X+33, Y,
                                        42, 7000, false));
                                else if(_isBombReward == "purpleOre")
                                    Scene.Add(new Item(X+33, Y,
                                        56, 8000, false));
                                else if(_isBombReward == "blueOre")
                                    Scene.Add(new Item(X+33, Y,
                                        57, 7000, false));
                                else if(_isBombReward == "orangeOre")
                                    Scene.Add(new Item(X+33, Y,
                                        55, 7000, false));
                                else if(_isBombReward == "greenRupee")
                                    Scene.Add(new Item(X+33, Y,
                                        39, 8000, false));
                                else if(_isBombReward == "redMedallion")
                                    Scene.Add(new Item(X+33, Y,
                                        70, 4000, false));
                                else if(_isBombReward == "redGem")
                                    Scene.Add(new Item(X+33, Y,
                                        37, 6000, false));
                                else if(_isBombReward == "pinkMedallion")
                                    Scene.Add(new Item(X+33, Y,
                                        71, 3000, false));
                                else if(_isBombReward == "blueSlice")
                                    Scene.Add(new Item(X+33, Y,
                                        34, 3000, false));
                                else if(_isBombReward == "bouncyBlueGem")
                                    Scene.Add(new Item(X+33, Y,
                                        36, 6000, false));
                                else
                                    Scene.Add(new Item(X+33, Y,
                                        29, 5000, false));
                                
                                // A bomb reward ends the entity here instead of turning it into
                                // fruit.
                                Destroy();
                            }
                            
                            // These flags make the next Update load the item sheet, which in turn
                            // enables eating.
                            isFlyingFruit = false;
                            isTimeToChangeToFruit = true;
                            isSpriteMapChanged = true;
                            single = false;

                        }
                    }
                }
            }

            // The death animation removes the fruit when it reaches its third frame.
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 2)
            {
                    
                Destroy();
            }

            
            
            // Only fruit built from the item sheet counts down and can be eaten.
            if (isActualFruit)
            {
                if (deathTimer > 0)
                {
                    deathTimer--;
                }

                // oneDeath starts the death animation once instead of restarting it every update.
                if (deathTimer <= 0)
                {
                    if (oneDeath)
                    {
                        oneDeath = false;
                        _spriteMap.Play("death", true);
                    }
                }


                // Eating needs time left on the countdown, so a fruit playing its death animation
                // cannot be picked up.
                if (deathTimer > 0)
                {
                    // The score comes from the current animation name; TryGetValue gives 0 for a
                    // name missing from _fruitValues. The popup, score total and eaten count then
                    // use player one's number and global.
                    if (Collider.Collide((int) X, (int) Y, (int) Global.Type.PLAYER) != null)
                    {
                        PlayEatSound();
                        _fruitValues.TryGetValue(_spriteMap.CurrentAnim , out _score); 
                        Scene.Add(new FruitScore(X, Y, 1, _score, false));
                        Global.Score += _score;
                        Global.mFruitsEaten++;
                        Destroy();
                    }

                    
                    // Same steps for the second player type, adding to Global.Score2.
                    if (Collider.Collide((int) X, (int) Y, (int) Global.Type.PLAYER2) != null)
                    {
                        PlayEatSound();
                        _fruitValues.TryGetValue(_spriteMap.CurrentAnim , out _score); 
                        Scene.Add(new FruitScore(X, Y, 2, _score, false));
                        Global.Score2 += _score;
                        Global.mFruitsEaten++;
                        Destroy();
                    }
                    
                    
                    // Same steps for the third player type, adding to Global.Score3.
                    if (Collider.Collide((int) X, (int) Y, (int) Global.Type.PLAYER3) != null)
                    {
                        PlayEatSound();
                        _fruitValues.TryGetValue(_spriteMap.CurrentAnim , out _score); 
                        Scene.Add(new FruitScore(X, Y, 3, _score, false));
                        Global.Score3 += _score;
                        Global.mFruitsEaten++;
                        Destroy();
                    }
                    
                    
                    // Same steps for the fourth player type, adding to Global.Score4.
                    if (Collider.Collide((int) X, (int) Y, (int) Global.Type.PLAYER4) != null)
                    {
                        PlayEatSound();
                        _fruitValues.TryGetValue(_spriteMap.CurrentAnim , out _score); 
                        Scene.Add(new FruitScore(X, Y, 4, _score, false));
                        Global.Score4 += _score;
                        Global.mFruitsEaten++;
                        Destroy();
                    }
                }
            }
        }

        
        /// <summary>
        /// Takes the next number from player one's shared counter, so successive fruit of player
        /// one get 1, 2, 3 and pick pricier fruit. Player one's reset timer is refreshed to its max
        /// when any Fruit lies within 100 px or isChain was set.
        /// </summary>
        private void SetPlayerOneFruitOptions()
        {
            Global.PlayerOneFruitCounter++;
            _fruitNumber = Global.PlayerOneFruitCounter;
            foreach (var fruit in GetEntities<Fruit>())
            {
                if (Util.Distance(this, fruit) <= 100)
                {
                    Global.PlayerOneFruitResetTimer = Global.PlayerOneFruitResetTimerMax;
                }
            }

            if (isChain)
            {
                isChain = false;
                Global.PlayerOneFruitResetTimer = Global.PlayerOneFruitResetTimerMax;
            }
            
        }
        
        /// <summary>
        /// Same steps as for player one, using player two's counter and reset timer.
        /// </summary>
        private void SetPlayerTwoFruitOptions()
        {
            Global.PlayerTwoFruitCounter++;
            _fruitNumber = Global.PlayerTwoFruitCounter;
            foreach (var fruit in GetEntities<Fruit>())
            {
                if (Util.Distance(this, fruit) <= 100)
                {
                    Global.PlayerTwoFruitResetTimer = Global.PlayerTwoFruitResetTimerMax;
                }
            }

            if (isChain)
            {
                isChain = false;
                Global.PlayerTwoFruitResetTimer = Global.PlayerTwoFruitResetTimerMax;
            }
        }
        
        /// <summary>
        /// Same steps as for player one, using player three's counter and reset timer.
        /// </summary>
        private void SetPlayerThreeFruitOptions()
        {
            Global.PlayerThreeFruitCounter++;
            _fruitNumber = Global.PlayerThreeFruitCounter;
            foreach (var fruit in GetEntities<Fruit>())
            {
                if (Util.Distance(this, fruit) <= 100)
                {
                    Global.PlayerThreeFruitResetTimer = Global.PlayerThreeFruitResetTimerMax;
                }
            }

            if (isChain)
            {
                isChain = false;
                Global.PlayerThreeFruitResetTimer = Global.PlayerThreeFruitResetTimerMax;
            }
        }
        
        /// <summary>
        /// Same steps as for player one, using player four's counter and reset timer.
        /// </summary>
        private void SetPlayerFourFruitOptions()
        {
            Global.PlayerFourFruitCounter++;
            _fruitNumber = Global.PlayerFourFruitCounter;
            foreach (var fruit in GetEntities<Fruit>())
            {
                if (Util.Distance(this, fruit) <= 100)
                {
                    Global.PlayerFourFruitResetTimer = Global.PlayerFourFruitResetTimerMax;
                }
            }

            if (isChain)
            {
                isChain = false;
                Global.PlayerFourFruitResetTimer = Global.PlayerFourFruitResetTimerMax;
            }
        }

        /// <summary>
        /// Plays _eatCake when Rand.Int(1, 3) returns 1, otherwise _eatCakeTwo, both at volume 0.7.
        /// </summary>
        public void PlayEatSound()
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
        /// Sets _isRight when Rand.Int(1, 3) returns 1, so the fruit then starts drifting toward
        /// smaller X; also stores a random angle converted from degrees to radians.
        /// </summary>
        public void GetDirection()
        {
            if (Rand.Int(1, 3) == 1)
                _isRight = true;

            var randomDirection = Rand.Int(45, 127);
            _angleInRadians = MathHelper.ToRadians(randomDirection);
        }

        /// <summary>
        /// Tests for overlap with SOLID at the current position.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            if (c.Collide((int) X, (int) Y, (int) Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Same test one pixel lower, which finds a SOLID surface directly under the fruit.
        /// </summary>
        public bool AmICollidingWithWallsBelow(Collider c)
        {
            if (c.Collide((int) X, (int) Y+1, (int) Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the request flag first, so one request reloads once. The enemy sheet is built
        /// while isFlyingFruit is true. The item sheet is built only when isTimeToChangeToFruit is
        /// set; that flag is then cleared and the entity is marked as actual fruit. With neither
        /// flag, the cleared old map is kept. The result replaces the entity's graphic.
        /// </summary>
        public void LoadCorrectSpritemap(string enemy)
        {
            isSpriteMapChanged = false;
           
            
            if (_spriteMap != null)
            {
                _spriteMap.Clear();
            }
            
            if (isFlyingFruit)
            {
                _spriteMap = null;
                _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESEnemiesPng.png", 16, 16);
                
              
                AddNewSprites(enemy);
            }
            else if (isTimeToChangeToFruit)
            {
                isTimeToChangeToFruit = false;
                _spriteMap = null;
                _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESItemsPng.png", 16, 16);
                
                AddNewItemSprites();
                isActualFruit = true;
                
                
                
            }
          
            Graphic = _spriteMap;
        }

        /// <summary>
        /// Adds eight four-frame enemy animations from the 16x16 enemy sheet and plays the one
        /// named by enemy, restarting it; an unknown name falls back to chomper.
        /// </summary>
        public void AddNewSprites(string enemy)
        {
            _spriteMap.Add("chomper", new int[]{16, 17, 18, 19}, 5, 5);
            _spriteMap.Add("ghost", new int[]{36, 37, 38, 39}, 5,5);
            _spriteMap.Add("whale", new int[]{56, 57, 58, 59}, 5,5);
            _spriteMap.Add("pulpul", new int[]{76, 77, 78, 79}, 5,5);
            _spriteMap.Add("springy", new int[]{96, 97, 98, 99}, 5,5);
            _spriteMap.Add("grumpy", new int[]{116, 117, 118, 119}, 5,5);
            _spriteMap.Add("invader", new int[]{136, 137, 138, 139}, 5,5);
            _spriteMap.Add("drunk", new int[]{156, 157, 158, 159}, 5,5);
            _spriteMap.Update();

            switch (enemy)
            {
                case "chomper":
                    _spriteMap.Play("chomper", true);
                    break;
                case "ghost":
                    _spriteMap.Play("ghost", true);
                    break;
                case "whale":
                    _spriteMap.Play("whale", true);
                    break;
                case "pulpul":
                    _spriteMap.Play("pulpul", true);
                    break;
                case "springy":
                    _spriteMap.Play("springy", true);
                    break;
                case "grumpy":
                    _spriteMap.Play("grumpy", true);
                    break;
                case "invader":
                    _spriteMap.Play("invader", true);
                    break;
                case "drunk":
                    _spriteMap.Play("drunk", true);
                    break;
                default:
                    _spriteMap.Play("chomper", true);
                    break;
            }
        }

        /// <summary>
        /// Adds one single-frame animation per fruit plus a three-frame death animation, then plays
        /// the fruit for _fruitNumber: 1 to 20 map to apple through cantalope, 21 or more to
        /// pineapple, and 0 or below to apple.
        /// </summary>
        public void AddNewItemSprites()
        {
            var first = 6f;
            var second = 6f;
            
                _spriteMap.Add("apple", new int[]{0}, first, first);
                _spriteMap.Add("greenPepper", new int[]{1}, first, first);
                _spriteMap.Add("grapes", new int[]{2}, first, first);
                _spriteMap.Add("tomato", new int[]{3}, first, first);
                _spriteMap.Add("cherries", new int[]{4}, first, first);
                _spriteMap.Add("mushroom", new int[]{5}, first, first);
                _spriteMap.Add("pickle", new int[]{6}, second, second);
                _spriteMap.Add("raddish", new int[]{7}, second, second);
                _spriteMap.Add("watermelon", new int[]{8}, second, second);
                _spriteMap.Add("pancakes", new int[]{9}, second, second);
                _spriteMap.Add("blueberries", new int[]{10}, second, second);
                _spriteMap.Add("pineapple", new int[]{11}, second, second);
                _spriteMap.Add("death", new int[] {12, 13, 113}, 10, 10);
                _spriteMap.Add("carrot", new int[]{14}, second, second);
                _spriteMap.Add("onion", new int[]{15}, second, second);
                _spriteMap.Add("iceCreamCone", new int[]{16}, second, second);
                _spriteMap.Add("hamburger", new int[]{17}, second, second);
                _spriteMap.Add("pretzel", new int[]{18}, second, second);
                _spriteMap.Add("fries", new int[]{19}, second, second);
                _spriteMap.Add("cake", new int[]{20}, second, second);
                _spriteMap.Add("redPepper", new int[]{21}, second, second);
                _spriteMap.Add("cantalope", new int[]{22}, second,second);
                _spriteMap.Update();

            if (_fruitNumber >= 21)
            {
                _spriteMap.Play("pineapple", true);
            }
            else
            {
                switch (_fruitNumber)
                {
                    case 1:
                        _spriteMap.Play("apple", true);
                        break;
                    case 2:
                        _spriteMap.Play("greenPepper", true);
                        break;
                    case 3:
                        _spriteMap.Play("grapes", true);
                        break;
                    case 4:
                        _spriteMap.Play("tomato", true);
                        break;
                    case 5:
                        _spriteMap.Play("cherries", true);
                        break;
                    case 6:
                        _spriteMap.Play("mushroom", true);
                        break;
                    case 7:
                        _spriteMap.Play("pickle", true);
                        break;
                    case 8:
                        _spriteMap.Play("raddish", true);
                        break;
                    case 9:
                        _spriteMap.Play("watermelon", true);
                        break;
                    case 10:
                        _spriteMap.Play("pancakes", true);
                        break;
                    case 11:
                        _spriteMap.Play("blueberries", true);
                        break;
                    case 12:
                        _spriteMap.Play("carrot", true);
                        break;
                    case 13:
                        _spriteMap.Play("onion", true);
                        break;
                    case 14:
                        _spriteMap.Play("iceCreamCone", true);
                        break;
                    case 15:
                        _spriteMap.Play("hamburger", true);
                        break;
                    case 16:
                        _spriteMap.Play("pretzel", true);
                        break;
                    case 17:
                        _spriteMap.Play("fries", true);
                        break;
                    case 18:
                        _spriteMap.Play("cake", true);
                        break;
                    case 19:
                        _spriteMap.Play("redPepper", true);
                        break;
                    case 20:
                        _spriteMap.Play("cantalope", true);
                        break;
                    default:
                        _spriteMap.Play("apple", true);
                        break;
                }
            }
            // Gives the fruit 10000 updates before its death animation, replacing the initial
            // 1000.
            deathTimer = 10000;
        }
        
        /// <summary>
        /// Removes the fruit from its scene; called on landing with a reward, at the end of the
        /// death animation and when eaten.
        /// </summary>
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
