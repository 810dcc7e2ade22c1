/*
 * Keeps game-wide state in static fields and runs the round logic that reads and writes it: player
 * stats, score counters, reward flags and per-enemy ID lists. LoadLevel resets round state (and,
 * from the menu, every player's stats) and swaps in the scene picked by level number;
 * CheckIfPlayersAreReady calls it once all active players are ready. During play the
 * CheckIfYouAreLast methods drop a popped enemy's ID and set eliminated flags,
 * AreEnemiesEliminated runs once per level to drop rewards and start the collection timer, and
 * AddRandomItem and AddSpecialItem spawn items chosen from the counters.
 */
using System;
using Otter;
using TiledSharp;
using System.Collections.Generic;
using System.Linq;

using BubbleGame.entities;
using BubbleGame.entities.Enemies;
using BubbleGame.entities.effects;
using BubbleGame.scenes;
using BubbleGame.scenes.Levels;
using BubbleGame.Utility;
using BubbleGame.particles;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.items;
using BubbleGame.entities.bullets;
using BubbleGame.ui.ExtendScores;

using BubbleGame.ui;
using BubbleGame.ui.FruitScores;
using Particle = BubbleGame.particles.Particle;

/// <summary>
/// Every member is static, so any scene or entity reads and writes these values directly, and they
/// persist across scene swaps until LoadLevel or one of the methods below resets them.
/// </summary>
class Global
{
    /// <summary>
    /// Null until assigned elsewhere; every spawning method here goes through GAME.Scene, and
    /// LoadLevel and ArePlayersEliminated call RemoveScene and AddScene on it, so it must be set
    /// before any of them run.
    /// </summary>
    public static Game GAME = null;
    /// <summary>
    /// One Session per player slot plus one for the pause menu; nothing in this class reads or
    /// writes them.
    /// </summary>
    public static Session PlayerSession;
    public static Session Player2Session;
    public static Session Player3Session;
    public static Session Player4Session;
    public static Session PausePersonSession;

    /// <summary>
    /// Each player slot has its own class, so these fields are typed separately rather than held in
    /// an array; LoadLevel resets the static members of those classes directly, not these
    /// instances.
    /// </summary>
    public static Player player = null;
    public static Player2 player2 = null;
    public static Player3 player3 = null;
    public static Player4 player4 = null;
    public static PausePerson pausePerson = null;

    public static ControllerXbox360 xBoxController; //Player
    public static ControllerXbox360 xBoxController2; //Player2
    public static ControllerXbox360 xBoxController3; //Player3
    public static ControllerXbox360 xBoxController4; //Player4

    public static Session LBD1;
    public static Session LBD2;
    public static Session LBD3;
    public static Session LBD4;

    public static Otter.Music music;

    /// <summary>
    /// Shared camera created once at the origin when the class is first used.
    /// </summary>
    public static Camera cam = new Camera(0, 0);

    /// <summary>
    /// MW is the horizontal extent used for every spawn range below: items are kept 32 pixels from
    /// each edge, so a full-width drop picks x between 32 and 688, and AddBigItems splits it into
    /// halves (360) or thirds (240, 480).
    /// </summary>
    public const int MW = 720;
    public const int MH = 480;
    /// <summary>
    /// The grid sizes and MH are not read by any method in this class.
    /// </summary>
    public const int GRID_WIDTH = 8;
    public const int GRID_HEIGHT = 8;
    public const int AIRGRID_WIDTH = 16;
    public const int AIRGRID_HEIGHT = 16;

    /// <summary>
    /// Advanced in step with Level by CheckIfPlayersAreReady: by 1 normally, or by Warp when a warp
    /// is pending.
    /// </summary>
    public static int MenuRoundCounter = 0;
    /// <summary>
    /// Set only by LoadLevel; AreEnemiesEliminated uses it to pick the fruit score tier in steps of
    /// ten levels.
    /// </summary>
    public static int Level = 0;
    /// <summary>
    /// LoadLevel changes this only when one of its player-count flags is true, so a call with all
    /// of them false keeps the previous count. Most methods here branch on values 1 to 4 and do
    /// nothing for 0.
    /// </summary>
    public static int NumberOfPlayers = 0;

    /// <summary>
    /// Plain enum, so members number from 0 in declaration order (BULLET is 0, PLAYER is 1);
    /// inserting or reordering members shifts the numeric value of every member after the change.
    /// </summary>
    public enum Type
    {
        BULLET,
        PLAYER,
        PLAYERJUMPINGCOLLIDER,
        PLAYER2,
        PLAYER2JUMPINGCOLLIDER,
        PLAYER3,
        PLAYER3JUMPINGCOLLIDER,
        PLAYER4,
        PLAYER4JUMPINGCOLLIDER,
        SOLID,
        NUMBERS,
        MENUBUBBLE,
        PASSWORDLETTERS,
        FIREDBUBBLEGREEN,
        FIREDBUBBLECYAN,
        FIREDBUBBLEORANGE,
        FIREDBUBBLEPURPLE,
        GREENBUBBLE,
        CYANBUBBLE,
        ORANGEBUBBLE,
        PURPLEBUBBLE,
        AIRRIGHT,
        AIRLEFT,
        AIRUP,
        AIRDOWN,
        ENEMY,
        ENEMYGHOST,
        SPRINGY,
        GRUMPY,
        PULPUL,
        WHALE,
        INVADER,
        DRUNK,
        FRUIT,
        INVISIBLEWALL,
        SKULLS,
        BUBBLEDENEMY,
        POTIONITEM,
        FIREBALL,
        LIGHTNINGBUBBLE,
        LITTLELIGHTNINGBOLT,
        WATERBUBBLE,
        FIREBUBBLE,
        WATER,
        FIRE,
        BOUNCY,
        ERED,
        X,
        T,
        EGREEN,
        N,
        D,
        EREDDISPLAY,
        XDISPLAY,
        TDISPLAY,
        EGREENDISPLAY,
        NDISPLAY,
        DDISPLAY,
        PES,
        EXTENDBACKGROUND,
        EXTENDBUBBLEBACKGROUND,
        EXTENDCONGRATSBOX,
        REDROCK,
        BOTTLE,
        GRUMPYFIREBALL,
        INVADERLASER,
        LASER,
        CURSOR,
        CURSOR2,
        CURSOR3,
        CURSOR4,
        ROWSCANNER,
        ROWSCANNER2,
        ROWSCANNER3,
        ROWSCANNER4,
        LETTERSELECTOR,
        LETTERSELECTOR2,
        LETTERSELECTOR3,
        LETTERSELECTOR4,
        PAUSEMENUNUMBERS,
        PRESSKEYNUMBERS,
        BOSS,
        BOSSWALLS,
        LIGHTNINGBOTTLE,
        GIRL,
        SMALLNUMBERS
    }

    /// <summary>
    /// Per-player fruit batch: other code adds to the counter, and GlobalResetCountdown shows it as
    /// a FruitScore popup at the stored popped position once the reset timer runs out, then zeroes
    /// the counter.
    /// </summary>
    public static int PlayerOneFruitCounter = 0;
    public static int PlayerOneFruitResetTimerMax = 10;
    /// <summary>
    /// Starts at the max of 10; GlobalResetCountdown only counts it down and never reloads it, so
    /// reloading is left to the code that feeds the counter.
    /// </summary>
    public static int PlayerOneFruitResetTimer = PlayerOneFruitResetTimerMax;
    /// <summary>
    /// Position at which GlobalResetCountdown places this player's FruitScore popup.
    /// </summary>
    public static float PlayerOneEnemyPoppedX = 0;
    public static float PlayerOneEnemyPoppedY = 0;

    public static int PlayerTwoFruitCounter = 0;
    public static int PlayerTwoFruitResetTimerMax = 10;
    public static int PlayerTwoFruitResetTimer = PlayerTwoFruitResetTimerMax;
    public static float PlayerTwoEnemyPoppedX = 0;
    public static float PlayerTwoEnemyPoppedY = 0;

    public static int PlayerThreeFruitCounter = 0;
    public static int PlayerThreeFruitResetTimerMax = 10;
    public static int PlayerThreeFruitResetTimer = PlayerThreeFruitResetTimerMax;
    public static float PlayerThreeEnemyPoppedX = 0;
    public static float PlayerThreeEnemyPoppedY = 0;

    public static int PlayerFourFruitCounter = 0;
    public static int PlayerFourFruitResetTimerMax = 10;
    public static int PlayerFourFruitResetTimer = PlayerFourFruitResetTimerMax;
    public static float PlayerFourEnemyPoppedX = 0;
    public static float PlayerFourEnemyPoppedY = 0;

    /// <summary>
    /// Both high-score flag sets and the name strings below are cleared to false or empty on every
    /// LoadLevel.
    /// </summary>
    public static bool PlayerOneHighScoreSet = false;
    public static bool PlayerTwoHighScoreSet = false;
    public static bool PlayerThreeHighScoreSet = false;
    public static bool PlayerFourHighScoreSet = false;
    public static bool PlayerOneHighScoreIsSet = false;
    public static bool PlayerTwoHighScoreIsSet = false;
    public static bool PlayerThreeHighScoreIsSet = false;
    public static bool PlayerFourHighScoreIsSet = false;

    /// <summary>
    /// Read by ArePlayersEliminated to decide when the lose screen is shown; LoadLevel clears them
    /// only on a start from the menu.
    /// </summary>
    public static bool IsPlayerDeathBubbled;
    public static bool IsPlayer2DeathBubbled;
    public static bool IsPlayer3DeathBubbled;
    public static bool IsPlayer4DeathBubbled;

    /// <summary>
    /// Filled in by the fallback branch of AreEnemiesEliminated; isFruitDrop is only ever set to
    /// true in this class.
    /// </summary>
    internal static bool isFruitDrop;
    internal static int FruitScore;
    internal static int FruitNumber;

    public static string PlayerOneHighScoreName = "";
    public static string PlayerTwoHighScoreName = "";
    public static string PlayerThreeHighScoreName = "";
    public static string PlayerFourHighScoreName = "";
    public static string PlayerOneOldHighScoreName = "";
    public static string PlayerTwoOldHighScoreName = "";
    public static string PlayerThreeOldHighScoreName = "";
    public static string PlayerFourOldHighScoreName = "";

    /// <summary>
    /// Player one's carried stats. LoadLevel from the menu sets lives to 2 even though the field
    /// starts at 0, so these declared values hold only until the first game starts.
    /// </summary>
    public static float PlayerX = 0;
    public static float PlayerY = 0;
    public static float PlayerSpeed = 1;
    public static int PlayerBubbleSpeed = 3;
    public static int PlayerLives = 0;
    /// <summary>
    /// Reset to 30000 on a new game from the menu.
    /// </summary>
    public static int PlayerExtraLifeThreshold = 30000;
    public static int PlayerHealth = 50000;
    public static string PlayerCurrentAnim = "";
    /// <summary>
    /// A long, so AddSpecialItem can sum all four players' scores into totalScore without int
    /// overflow in the million-point thresholds.
    /// </summary>
    public static long Score = 0;
    /// <summary>
    /// Cleared, not replaced, on a new game, so references held elsewhere stay valid.
    /// </summary>
    public static List<String> PlayerExtend = new List<String>();

    /// <summary>
    /// Player two's stats mirror player one's, with the same defaults and the same reset in
    /// LoadLevel.
    /// </summary>
    public static float Player2X = 0;
    public static float Player2Y = 0;
    public static float Player2Speed = 1;
    public static int Player2BubbleSpeed = 3;
    public static int Player2Lives = 0;
    public static int Player2ExtraLifeThreshold = 30000;
    public static int Player2Health = 50000;
    public static string Player2CurrentAnim = "";
    public static long Score2 = 0;
    public static List<String> Player2Extend = new List<String>();

    /// <summary>
    /// Player three's stats mirror player one's, with the same defaults and the same reset in
    /// LoadLevel.
    /// </summary>
    public static float Player3X = 0;
    public static float Player3Y = 0;
    public static float Player3Speed = 1;
    public static int Player3BubbleSpeed = 3;
    public static int Player3Lives = 0;
    public static int Player3ExtraLifeThreshold = 30000;
    public static int Player3Health = 50000;
    public static string Player3CurrentAnim = "";
    public static long Score3 = 0;
    public static List<String> Player3Extend = new List<String>();

    /// <summary>
    /// Player four's stats mirror player one's, with the same defaults and the same reset in
    /// LoadLevel.
    /// </summary>
    public static float Player4X = 0;
    public static float Player4Y = 0;
    public static float Player4Speed = 1;
    public static int Player4BubbleSpeed = 3;
    public static int Player4Lives = 0;
    public static int Player4ExtraLifeThreshold = 30000;
    public static int Player4Health = 50000;
    public static string Player4CurrentAnim = "";
    public static long Score4 = 0;
    public static List<String> Player4Extend = new List<String>();

    /// <summary>
    /// 0 means advance one level; any other value is added to the level by CheckIfPlayersAreReady.
    /// LoadLevel sets it back to 0, so a warp applies to one transition only.
    /// </summary>
    public static int Warp = 0;
    /// <summary>
    /// LoadLevel sets it to 130000 at the start of a level and AreEnemiesEliminated lowers it to
    /// 1100, 800, 700 or 600 by player count once the level is cleared.
    /// </summary>
    public static int CollectionTimer = 0;
    /// <summary>
    /// Set true at the end of AreEnemiesEliminated and false by LoadLevel.
    /// </summary>
    public static bool HasLastFruitLanded = false;
    public static bool IsRoundWon = false;
    /// <summary>
    /// These three flags pick the bonus branch in AddRandomItem; that method clears whichever one
    /// it uses, so each bonus applies to one call.
    /// </summary>
    public static bool didSkelAppearLastLevel = false;
    public static bool didHurryUpHappenLastLevel = false;
    public static bool didWeGetAnUmbrellaLastLevel = false;
    public static bool IsHurryAlarm = false;
    public static bool IsMusicPotionThemeOver = false;
    /// <summary>
    /// Declared at 18500; nothing in this class reads or resets it.
    /// </summary>
    public static int DemoModeTimer = 18500;
    public static bool IsDemoMode = false;
    public static bool IsGamePaused = false;
    /// <summary>
    /// Reset to false on every LoadLevel.
    /// </summary>
    public static bool IsBossLevel = false;
    public static bool IsBossDead = false;

    /// <summary>
    /// Each list holds the string IDs of the live enemies of one kind; the matching
    /// CheckIfYouAreLast method removes a popped enemy's ID. LoadLevel assigns new empty lists, so
    /// a reference captured before a load keeps pointing at the old list.
    /// </summary>
    public static List<String> Chompers = new List<String>();
    public static List<String> Ghosts = new List<String>();
    public static List<String> Springys = new List<String>();
    public static List<String> Grumpys = new List<String>();
    public static List<String> Pulpuls = new List<String>();
    public static List<String> Whales = new List<String>();
    public static List<String> Invaders = new List<String>();
    public static List<String> Drunks = new List<String>();

    /// <summary>
    /// LoadLevel does not touch this list, so its contents carry over from one level load to the
    /// next.
    /// </summary>
    public static List<String> Bosses = new List<String>();

    /// <summary>
    /// Spawn point for player one; the Y list below steps by 480, the same as MH.
    /// </summary>
    public static int PlayerStartingLocationX = 16;
    public static int PlayerStartingLocationY = 918;

    /// <summary>
    /// Each value is 480 more than the last: 918, 1398, 1878, 2358, 2838, 3318.
    /// </summary>
    public static int PlayerStartingLocationY1 = 918;
    public static int PlayerStartingLocationY2 = 1398;
    public static int PlayerStartingLocationY3 = 1878;
    public static int PlayerStartingLocationY4 = 2358;
    public static int PlayerStartingLocationY5 = 2838;
    public static int PlayerStartingLocationY6 = 3318;

    /// <summary>
    /// Starting X positions for players two to four.
    /// </summary>
    public static int SecondStartingLocationX = 200;
    public static int ThirdStartingLocationX = 475;
    public static int FourthStartingLocationX = 672;

    // Level scorer
    internal static bool inDemoMode = false;

    /// <summary>
    /// Play statistics counted elsewhere; AddSpecialItem compares each against thresholds scaled by
    /// player count and zeroes the one it rewards, so a counter only restarts when its item is
    /// actually spawned.
    /// </summary>
    public static int bubblesBlown = 0;
    public static int emptyBubblesPopped = 0;
    public static int timesJumped = 0;
    public static int distanceRun = 0;

    /// <summary>
    /// Popped counts for the lightning (L), fire (F) and water (W) bubbles; AddSpecialItem rewards
    /// them with a clock, a bomb and umbrellas.
    /// </summary>
    public static int LBubblesPopped = 0;
    public static int FBubblesPopped = 0;
    public static int WBubblesPopped = 0;

    /// <summary>
    /// Compared in AddSpecialItem against four descending thresholds that choose between rainbow,
    /// red, blue and green potions.
    /// </summary>
    public static int b2t = 0;

    /// <summary>
    /// Eaten and defeat counters, each tied to one reward branch in AddSpecialItem.
    /// </summary>
    public static int mFruitsEaten = 0;
    public static int gSweetsEaten = 0;
    public static int bSweetsEaten = 0;
    public static int rSweetsEaten = 0;
    public static int drownedEnemies = 0;
    public static int sItemsEaten = 0;
    public static int sFruitsEaten = 0;
    public static int collectedUmbrellas = 0;
    public static int clocksCollected = 0;
    public static int multiplayerContinues = 0;
    public static int burnedEnemies = 0;
    public static int enemiesPopped = 0;
    public static int zappedEnemies = 0;
    public static int bookedEnemies = 0;
    public static int hurryUps = 0;
    public static int skelAppears = 0;

    /// <summary>
    /// Counters for the six coloured letter bubbles; each one drives a cane or tiara reward in
    /// AddSpecialItem.
    /// </summary>
    public static int redEBubbles = 0;
    public static int orangeXBubbles = 0;
    public static int yellowTBubbles = 0;
    public static int greenEBubbles = 0;
    public static int blueNBubbles = 0;
    public static int purpleDBubbles = 0;

    /// <summary>
    /// When true, AddSpecialItem spawns the gold box ahead of every other reward and clears the
    /// flag.
    /// </summary>
    public static bool gameBeaten = false;

    /// <summary>
    /// Crosses and books collected; AddSpecialItem turns each count into one of the coloured boxes.
    /// </summary>
    public static int greenCrosses = 0;
    public static int blueCrosses = 0;
    public static int redCrosses = 0;
    public static int booksCollected = 0;

    /// <summary>
    /// Multiplier for the combined-score thresholds in AddSpecialItem. With one player the first
    /// green lantern needs more than 1,000,000 points; each spawn raises the multiplier, so the
    /// next needs more than 2,000,000.
    /// </summary>
    public static int scoreIncrementer = 1;

    /// <summary>
    /// Box counts that AddSpecialItem turns into the books, pendant and beads.
    /// </summary>
    public static int orangeAndGreenBoxesCollected = 0;
    public static int purpleAndBlueBoxesCollected = 0;
    public static int orangeAndRedBoxesCollected = 0;
    public static int blueAndPinkBoxesCollected = 0;

    /// <summary>
    /// Rewarded with blue beads once it passes 10, 25 or 40 for one or two, three or four players.
    /// </summary>
    public static int numOfExtendBubblesCollected = 0;

    /// <summary>
    /// Set true by the matching CheckIfYouAreLast method when its ID list empties. LoadLevel resets
    /// only the boss flag, and it resets that one to true.
    /// </summary>
    public static bool areChompersEliminated = false;
    public static bool areGhostsEliminated = false;
    public static bool areSpringysEliminated = false;
    public static bool areGrumpysEliminated = false;
    public static bool arePulpulsEliminated = false;
    public static bool areWhalesEliminated = false;
    public static bool areInvadersEliminated = false;
    public static bool areDrunksEliminated = false;
    /// <summary>
    /// Starts true, so a round counts as boss-free until other code marks it otherwise.
    /// </summary>
    public static bool areBossesEliminated = true;

    /// <summary>
    /// Cleared on every LoadLevel.
    /// </summary>
    public static bool IsScreenShake = false;

    /// <summary>
    /// Done, CameraTimer and Drection are reset together in LoadLevel; Drection is re-rolled with
    /// Rand.Int(1, 5) on every load.
    /// </summary>
    public static int Done = 0;
    public static int CameraTimer = 3;
    public static int Drection = Rand.Int(1, 5);

    /// <summary>
    /// Potion flags, cleared in LoadLevel.
    /// </summary>
    public static bool IsGreenPotion = false;
    public static bool IsBluePotion = false;
    public static bool IsRedPotion = false;
    public static bool IsRainbowPotion = false;

    /// <summary>
    /// One potion score per player plus a shared countdown; LoadLevel resets them to 0 and 30.
    /// </summary>
    public static int PotionScore = 0;
    public static int PotionScore2 = 0;
    public static int PotionScore3 = 0;
    public static int PotionScore4 = 0;
    public static int PotionCountdownTimer = 30;

    /// <summary>
    /// Reward flags for the current level. AreEnemiesEliminated checks them in a fixed priority
    /// order, from gold box down to pink beads, and acts on only the first one that is set.
    /// </summary>
    public static bool ArePotionItemsAdded = false;
    public static bool IsChaknHeart = false;
    public static bool IsGreenTiara = false;
    public static bool IsBlueTiara = false;
    public static bool IsGreenCross = false;
    public static bool IsBlueCross = false;
    public static bool IsPinkBeads = false;
    public static bool IsBlueBeads = false;
    public static bool IsRedTiara = false;
    public static bool IsPinkTiara = false;
    public static bool IsGreenCane = false;
    public static bool IsBlueCane = false;
    public static bool IsRedCane = false;
    public static bool IsPinkCane = false;
    public static bool IsOrangeAndGreenBox = false;
    public static bool IsPurpleAndBlueBox = false;
    public static bool IsOrangeAndRedBox = false;
    public static bool IsBlueAndPinkBox = false;
    public static bool IsGreenBeads = false;
    public static bool IsBluePendant = false;
    public static bool IsRedBook = false;
    public static bool IsPinkBook = false;
    public static bool IsGoldBox = false;

    /// <summary>
    /// Set by AreEnemiesEliminated when it cashes in a reward flag, and cleared on every LoadLevel.
    /// </summary>
    public static bool isPinkDinoDropAllowed = false;
    public static bool isRedPopsicleDropAllowed = false;
    public static bool isPinkPopsicleDropAllowed = false;
    public static bool isGreenPopsicleDropAllowed = false;
    public static bool isBluePopsicleDropAllowed = false;
    public static bool isRedAppleDropAllowed = false;
    public static bool isOrangeAppleDropAllowed = false;
    public static bool isGreenGemDropAllowed = false;
    public static bool isBlueGemDropAllowed = false;
    public static bool isRedGemDropAllowed = false;
    public static bool isPinkGemDropAllowed = false;
    public static bool isYellowGemDropAllowed = false;
    public static bool isGreenCrownDropAllowed = false;
    public static bool isBlueCrownDropAllowed = false;
    public static bool isRedCrownDropAllowed = false;
    public static bool isPinkCrownDropAllowed = false;

    /// <summary>
    /// Counters that start at 1 and are reset to 1 on every load.
    /// </summary>
    public static int LightningCounter = 1;
    public static int AppleCounter = 1;
    public static int StarCounter = 1;

    public static bool DoesLevelHasHoles = false;

    /// <summary>
    /// Extend state; LoadLevel resets CompleteExtend only.
    /// </summary>
    public static bool CompleteExtend = false;
    public static int NumberOfExtendBubblesToSpawn = 0;
    public static bool ExtendBubblesPowerSpawn = false;
    public static bool CanAddJoyButtons = false;
    public static bool IsAirAtTopGoingUp = false;

    /// <summary>
    /// Starting boss health; nothing in this class changes it.
    /// </summary>
    public static int BossHealth = 60;

    /// <summary>
    /// Called repeatedly by other code. For each player, the timer is decremented before it is
    /// tested, so the call that takes it to 0 also flushes the batch: from 10, the tenth call shows
    /// the popup. While the timer stays at 0, every later call flushes whatever the counter has
    /// gathered.
    /// </summary>
    public static void GlobalResetCountdown()
    {
        if (Global.PlayerOneFruitResetTimer > 0)
        {
            Global.PlayerOneFruitResetTimer--;
        }

        if (Global.PlayerOneFruitResetTimer <= 0)
        {
            // A zero counter adds no popup, so an empty batch shows nothing even though the timer
            // has expired.
            if (Global.PlayerOneFruitCounter != 0)
            {
                GAME.Scene.Add(new FruitScore(Global.PlayerOneEnemyPoppedX, Global.PlayerOneEnemyPoppedY, 1, Global.PlayerOneFruitCounter, true)); //x, y, player, score
                // Zeroing after the Add means each batch produces exactly one popup.
                Global.PlayerOneFruitCounter = 0;
            }
        }

        if (Global.PlayerTwoFruitResetTimer > 0)
        {
            Global.PlayerTwoFruitResetTimer--;
        }

        if (Global.PlayerTwoFruitResetTimer <= 0)
        {
            if (Global.PlayerTwoFruitCounter != 0)
            {
                GAME.Scene.Add(new FruitScore(Global.PlayerTwoEnemyPoppedX, Global.PlayerTwoEnemyPoppedY, 2, Global.PlayerTwoFruitCounter, true)); //x, y, player, score
                Global.PlayerTwoFruitCounter = 0;
            }
        }

        if (Global.PlayerThreeFruitResetTimer > 0)
        {
            Global.PlayerThreeFruitResetTimer--;
        }

        if (Global.PlayerThreeFruitResetTimer <= 0)
        {
            if (Global.PlayerThreeFruitCounter != 0)
            {
                GAME.Scene.Add(new FruitScore(Global.PlayerThreeEnemyPoppedX, Global.PlayerThreeEnemyPoppedY, 3, Global.PlayerThreeFruitCounter, true)); //x, y, player, score
                Global.PlayerThreeFruitCounter = 0;
            }
        }

        if (Global.PlayerFourFruitResetTimer > 0)
        {
            Global.PlayerFourFruitResetTimer--;
        }

        if (Global.PlayerFourFruitResetTimer <= 0)
        {
            if (Global.PlayerFourFruitCounter != 0)
            {
                GAME.Scene.Add(new FruitScore(Global.PlayerFourEnemyPoppedX, Global.PlayerFourEnemyPoppedY, 4, Global.PlayerFourFruitCounter, true)); //x, y, player, score
                Global.PlayerFourFruitCounter = 0;
            }
        }
    }

    /// <summary>
    /// Meant to run while players are at a level's ready point. Only the branch whose count equals
    /// NumberOfPlayers can fire, and it needs every active player's ready flag; counts outside 1 to
    /// 4 do nothing.
    /// </summary>
    public static void CheckIfPlayersAreReady()
    {
        if (Global.NumberOfPlayers == 1 && Player.PlayerIsReady == true)
        {
            // The ready flag is cleared before loading so the next call does not load again.
            Player.PlayerIsReady = false;

            // With Level 3 and Warp 0 the next level is 4; with Warp 5 it is 8. MenuRoundCounter
            // moves by the same step.
            if (Warp == 0)
            {
                MenuRoundCounter++;
                // Passing the flag that matches the current count keeps NumberOfPlayers unchanged
                // across the load.
                Global.LoadLevel(Global.Level + 1, true, false, false, false);
            }
            else
            {
                MenuRoundCounter += Warp;
                Global.LoadLevel(Global.Level + Warp, true, false, false, false);
            }
        }

        // Same flow for two players; both flags must be set, and both are cleared.
        if (Global.NumberOfPlayers == 2 && Player.PlayerIsReady == true && Player2.Player2IsReady == true)
        {
            Player.PlayerIsReady = false;
            Player2.Player2IsReady = false;

            if (Warp == 0)
            {
                MenuRoundCounter++;
                Global.LoadLevel(Global.Level + 1, false, true, false, false);
            }
            else
            {
                MenuRoundCounter += Warp;
                Global.LoadLevel(Global.Level + Warp, false, true, false, false);
            }
        }

        // Same flow for three players.
        if (Global.NumberOfPlayers == 3 && Player.PlayerIsReady == true && Player2.Player2IsReady == true && Player3.Player3IsReady == true)
        {
            Player.PlayerIsReady = false;
            Player2.Player2IsReady = false;
            Player3.Player3IsReady = false;
           
            if (Warp == 0)
            {
                MenuRoundCounter++;
                Global.LoadLevel(Global.Level + 1, false, false, true, false);
            }
            else
            {
                MenuRoundCounter += Warp;
                Global.LoadLevel(Global.Level + Warp, false, false, true, false);
            }
        }

        // Same flow for four players.
        if (Global.NumberOfPlayers == 4 && Player.PlayerIsReady == true && Player2.Player2IsReady == true && Player3.Player3IsReady == true && Player4.Player4IsReady == true)
        {
            Player.PlayerIsReady = false;
            Player2.Player2IsReady = false;
            Player3.Player3IsReady = false;
            Player4.Player4IsReady = false;
            
            if (Warp == 0)
            {
                MenuRoundCounter++;
                Global.LoadLevel(Global.Level + 1, false, false, false, true);
            }
            else
            {
                MenuRoundCounter += Warp;
                Global.LoadLevel(Global.Level + Warp, false, false, false, true);
            }
        }
    }

    /// <summary>
    /// Resets state, then replaces the current scene with the one for levelNumber. isFromMenuScreen
    /// adds a full reset of all four players before the per-level reset, which always runs. Later
    /// player-count flags overwrite earlier ones, so if several are true the highest count wins.
    /// </summary>
    public static void LoadLevel(int levelNumber, bool isOnePlayer = false, bool isTwoPlayer = false, bool isThreePlayer = false, bool isFourPlayer = false, bool isFromMenuScreen = false)
    {
        // A new game from the menu clears lives to 2, scores to 0 and power-ups to defaults for
        // all four slots, whatever the player count.
        if (isFromMenuScreen == true)
        {
            // Sets the intro screen's timer to 350 on a new game.
            IntroScreen.IntroTimer = 350;

            Global.PlayerX = 0;
            Global.PlayerY = 0;
            Global.PlayerLives = 2;
            Global.PlayerExtraLifeThreshold = 30000;
            Global.PlayerSpeed = 1;
            Global.PlayerHealth = 50000;
            Global.PlayerCurrentAnim = "";
            Global.Score = 0;

            Player.canPlayerCollide = true;
            Player.PlayerIsReady = false;

            Player.canPlayerCollide = true;
            Player.PlayerIsReady = false;
            
            // Resets the static power-up state on Player; Player2 to Player4 get the same resets
            // below.
            Player.CanJumpSound = true;
            Player.FireTimerMax = 30;
            Player.IsShoesActive = false;
            Player.TemporaryBoost = false;
            Player.BlowLightningBubbles = false;
            Player.FireballAmount = 0;
            
            Global.IsPlayerDeathBubbled = false;

            Global.PlayerExtend.Clear();

            Global.Player2X = 0;
            Global.Player2Y = 0;
            Global.Player2Lives = 2;
            Global.Player2ExtraLifeThreshold = 30000;
            Global.Player2Speed = 1;
            Global.Player2Health = 50000;
            Global.Player2CurrentAnim = "";
            Global.Score2 = 0;

            Player2.canPlayer2Collide = true;
            Player2.Player2IsReady = false;

            Player2.CanJumpSound = true;
            Player2.FireTimerMax = 30;
            Player2.IsShoesActive = false;
            Player2.TemporaryBoost = false;
            Player2.BlowLightningBubbles = false;
            Player2.FireballAmount = 0;

            Global.IsPlayer2DeathBubbled = false;

            Global.Player2Extend.Clear();

            Global.Player3X = 0;
            Global.Player3Y = 0;
            Global.Player3Lives = 2;
            Global.Player3ExtraLifeThreshold = 30000;
            Global.Player3Speed = 1;
            Global.Player3Health = 50000;
            Global.Player3CurrentAnim = "";
            Global.Score3 = 0;

            Player3.canPlayer3Collide = true;
            Player3.Player3IsReady = false;

            Player3.CanJumpSound = true;
            Player3.FireTimerMax = 30;
            Player3.IsShoesActive = false;
            Player3.TemporaryBoost = false;
            Player3.BlowLightningBubbles = false;
            Player3.FireballAmount = 0;

            Global.IsPlayer3DeathBubbled = false;

            Global.Player3Extend.Clear();

            Global.Player4X = 0;
            Global.Player4Y = 0;
            Global.Player4Lives = 2;
            Global.Player4ExtraLifeThreshold = 30000;
            Global.Player4Speed = 1;
            Global.Player4Health = 50000;
            Global.Player4CurrentAnim = "";
            Global.Score4 = 0;

            Player4.canPlayer4Collide = true;
            Player4.Player4IsReady = false;

            Player4.CanJumpSound = true;
            Player4.FireTimerMax = 30;
            Player4.IsShoesActive = false;
            Player4.TemporaryBoost = false;
            Player4.BlowLightningBubbles = false;
            Player4.FireballAmount = 0;

            Global.IsPlayer4DeathBubbled = false;

            Global.Player4Extend.Clear();
        }

        // Clearing Warp here means a warp applies to one transition only.
        Global.Warp = 0;

        Global.IsBossLevel = false;
        Global.IsBossDead = false;
        // A level starts with bosses counted as gone.
        Global.areBossesEliminated = true;

        Global.IsRoundWon = false;
        Global.IsHurryAlarm = false;
        Global.HasLastFruitLanded = false;
        // Placeholder value for the level's run; AreEnemiesEliminated later replaces it with a
        // short count by player count.
        Global.CollectionTimer = 130000;

        Global.IsGreenPotion = false;
        Global.IsBluePotion = false;
        Global.IsRedPotion = false;
        Global.IsRainbowPotion = false;
        Global.PotionScore = 0;
        Global.PotionScore2 = 0;
        Global.PotionScore3 = 0;
        Global.PotionScore4 = 0;
        Global.PotionCountdownTimer = 30;
        Global.ArePotionItemsAdded = false;
        Global.IsChaknHeart = false;

        Global.IsScreenShake = false;

        Global.Done = 0;
        Global.CameraTimer = 3;
        Global.Drection = Rand.Int(1, 5);

        Global.IsGreenPotion = false;
        Global.IsBluePotion = false;
        Global.IsRedPotion = false;
        Global.IsRainbowPotion = false;
        Global.IsGreenTiara = false;
        Global.IsBlueTiara = false;
        Global.IsGreenCross = false;
        Global.IsBlueCross = false;
        Global.IsPinkBeads = false;
        Global.IsBlueBeads = false;
        Global.IsRedTiara = false;
        Global.IsPinkTiara = false;
        Global.IsGreenCane = false;
        Global.IsBlueCane = false;
        Global.IsPinkCane = false;
        Global.IsOrangeAndGreenBox = false;
        Global.IsPurpleAndBlueBox = false;
        Global.IsOrangeAndRedBox = false;
        Global.IsBlueAndPinkBox = false;
        Global.IsGreenBeads = false;
        Global.IsBluePendant = false;
        Global.IsRedBook = false;
        Global.IsPinkBook = false;
        Global.IsGoldBox = false;

        Global.isPinkDinoDropAllowed = false;
        Global.isRedPopsicleDropAllowed = false;
        Global.isPinkPopsicleDropAllowed = false;
        Global.isGreenPopsicleDropAllowed = false;
        Global.isBluePopsicleDropAllowed = false;
        Global.isRedAppleDropAllowed = false;
        Global.isOrangeAppleDropAllowed = false;
        Global.isGreenGemDropAllowed = false;
        Global.isBlueGemDropAllowed = false;
        Global.isRedGemDropAllowed = false;
        Global.isPinkGemDropAllowed = false;
        Global.isYellowGemDropAllowed = false;
        Global.isGreenCrownDropAllowed = false;
        Global.isBlueCrownDropAllowed = false;
        Global.isRedCrownDropAllowed = false;
        Global.isPinkCrownDropAllowed = false;

        Global.LightningCounter = 1;
        Global.AppleCounter = 1;
        Global.StarCounter = 1;

        // Resetting the private flash state and the one-shot gate lets AreEnemiesEliminated fire
        // once more in the new level.
        Global._isColor = false;
        Global._colorChanger = 3;
        Global._oneRunEnemiesAreGone = true;

        Global.DoesLevelHasHoles = false;

        Global.CompleteExtend = false;

        Global.PlayerFourEnemyPoppedX = 0;
        Global.PlayerFourEnemyPoppedY = 0;
        
        Global.PlayerOneHighScoreSet = false;
        Global.PlayerTwoHighScoreSet = false;
        Global.PlayerThreeHighScoreSet = false;
        Global.PlayerFourHighScoreSet = false;

        Global.PlayerOneHighScoreIsSet = false;
        Global.PlayerTwoHighScoreIsSet = false;
        Global.PlayerThreeHighScoreIsSet = false;
        Global.PlayerFourHighScoreIsSet = false;
        
        Global.PlayerOneHighScoreName = "";
        Global.PlayerTwoHighScoreName = "";
        Global.PlayerThreeHighScoreName = "";
        Global.PlayerFourHighScoreName = "";

        Global.PlayerOneOldHighScoreName = "";
        Global.PlayerTwoOldHighScoreName = "";
        Global.PlayerThreeOldHighScoreName = "";
        Global.PlayerFourOldHighScoreName = "";


        // New lists rather than Clear, so each level starts with empty enemy ID lists.
        Global.Chompers = new List<string>();
        Global.Ghosts = new List<string>();
        Global.Springys = new List<string>();
        Global.Grumpys = new List<string>();
        Global.Pulpuls = new List<string>();
        Global.Whales = new List<string>();
        Global.Invaders = new List<string>();
        Global.Drunks = new List<string>();

        // Seeds the shared level timers; the skull, random-item and special-item timers are
        // re-rolled within fixed ranges on each load so they vary between levels.
        BubbleGame.Shared.IsPlaying = true;
        BubbleGame.Shared.PotionTimer = 3700;
        BubbleGame.Shared.HurryTimer = 4700;
        BubbleGame.Shared.ChaknHeartTimer = 1500;

        BubbleGame.Shared.IsHurryAdded = false;
        BubbleGame.Shared.IsSkullsAlarm = false;
        BubbleGame.Shared.IsSkullsAppearingTimer = Rand.Int(600, 700);
        BubbleGame.Shared.IsSkullsAdded = false;
        BubbleGame.Shared.RandomItemTimer = Rand.Int(700, 1000);
        BubbleGame.Shared.OnlyOnce = true;
        BubbleGame.Shared.ResetFruit = 10;
        BubbleGame.Shared.SpecialItemTimer = Rand.Int(700, 1000);
        BubbleGame.Shared.OnlySpecialOnce = true;
        BubbleGame.Shared.RunPotionsOnce = true;
        BubbleGame.Shared.IsMusicPotionTheme = true;
        BubbleGame.Shared.PotionCounter = 0;
        BubbleGame.Shared.PotionCounterMax = 100;

        BubbleGame.Shared.One = true;

        BubbleGame.Shared.LightningWaveHolder = 0;
        BubbleGame.Shared.AppleWaveHolder = 0;
        BubbleGame.Shared.StarWaveHolder = 0;
        BubbleGame.Shared.OnlyOneWater = true;

        // Extend bonus-screen state for the new level.
        BubbleGame.Shared.OnlyOneExtendBackground = false;
        BubbleGame.Shared.ExtendBonusScreenCounter = 500;
        BubbleGame.Shared.IsSkullsReset = false;

        // None of the four flags set means the count from the previous load is kept.
        if (isOnePlayer == true)
        {
            Global.NumberOfPlayers = 1;
        }

        if (isTwoPlayer == true)
        {
            Global.NumberOfPlayers = 2;
        }

        if (isThreePlayer == true)
        {
            Global.NumberOfPlayers = 3;
        }

        if (isFourPlayer == true)
        {
            Global.NumberOfPlayers = 4;
        }

        // Level is updated before the scene is built, so the new scene's constructor already sees
        // the new number.
        Global.Level = levelNumber;
        // The current scene is removed first; a number with no match below (for example 17) leaves
        // no new scene added.
        Global.GAME.RemoveScene();

        // 0 goes back to the intro screen.
        if(levelNumber == 0) { Global.GAME.AddScene(new IntroScreen()); }

        if (levelNumber == 1) { Global.GAME.AddScene(new LevelOne()); }
        if (levelNumber == 2) { Global.GAME.AddScene(new LevelTwo()); }
        if (levelNumber == 3) { Global.GAME.AddScene(new LevelThree()); }
        if (levelNumber == 4) { Global.GAME.AddScene(new LevelFour()); }
        if (levelNumber == 5) { Global.GAME.AddScene(new LevelFive()); }
        if (levelNumber == 6) { Global.GAME.AddScene(new LevelSix()); }
        if (levelNumber == 7) { Global.GAME.AddScene(new LevelSeven()); }
        if (levelNumber == 8) { Global.GAME.AddScene(new LevelEight()); }
        if (levelNumber == 9) { Global.GAME.AddScene(new LevelNine()); }
        if (levelNumber == 10) { Global.GAME.AddScene(new LevelTen()); }

        if (levelNumber == 11) { Global.GAME.AddScene(new LevelEleven()); }
        if (levelNumber == 12) { Global.GAME.AddScene(new LevelTwelve()); }
        if (levelNumber == 13) { Global.GAME.AddScene(new LevelThirteen()); }
        if (levelNumber == 14) { Global.GAME.AddScene(new LevelFourteen()); }
        if (levelNumber == 15) { Global.GAME.AddScene(new LevelFifteen()); }

        // Both 16 and 99 map to the same scene.
        if (levelNumber == 16 || levelNumber == 99) { Global.GAME.AddScene(new LevelOneHundred()); } //reset
    }

    /// <summary>
    /// v picks how many items fall and score their points. Demo mode always adds three and returns.
    /// Otherwise the first matching case is used: level one (types 1 to 10), skull bonus (double
    /// score), hurry bonus (triple) or umbrella bonus (quadruple), each clearing its flag, else the
    /// normal pool. The x ranges split the width into bands so items land apart; heights come from
    /// GetHeight.
    /// </summary>
    internal static void AddRandomItem(int v, int score, bool isLevelOne = false)
    {
        // Demo mode ignores v and the bonus flags, so it never clears them.
        if (inDemoMode)
        {
            GAME.Scene.Add(new Item(Rand.Float(32, 200), GetHeight(), Rand.Int(1, 53), score));
            GAME.Scene.Add(new Item(Rand.Float(300, 400), GetHeight(), Rand.Int(1, 53), score));
            GAME.Scene.Add(new Item(Rand.Float(400, 500), GetHeight(), Rand.Int(1, 53), score));
            return;
        }

        if (isLevelOne)
        {
            // Values of 1 and 2 both give a single item; values below 1 give none in every branch.
            if (v == 1 || v == 2)
            {
                GAME.Scene.Add(new Item(Rand.Float(32, MW - 32), GetHeight(), Rand.Int(1, 11), score));
            }

            if (v == 3)
            {
                //two items
                GAME.Scene.Add(new Item(Rand.Float(32, 400), GetHeight(), Rand.Int(1, 11), score));
                GAME.Scene.Add(new Item(Rand.Float(400, MW - 32), GetHeight(), Rand.Int(1, 11), score));
            }

            // v of 4 or more gives three items in bands 32-200, 200-400 and 400-688.
            if (v >= 4)
            {
                //three items
                GAME.Scene.Add(new Item(Rand.Float(32, 200), GetHeight(), Rand.Int(1, 11), score));
                GAME.Scene.Add(new Item(Rand.Float(200, 400), GetHeight(), Rand.Int(1, 11), score));
                GAME.Scene.Add(new Item(Rand.Float(400, MW - 32), GetHeight(), Rand.Int(1, 11), score));
            }
        }
        else if (didSkelAppearLastLevel == true)
        {
            // Cleared before spawning, so the doubled bonus is used once and a hurry or umbrella
            // flag that is also set waits for a later call.
            didSkelAppearLastLevel = false;

            if (v == 1 || v == 2)
            {
                GAME.Scene.Add(new Item(Rand.Float(32, MW - 32), GetHeight(), Rand.Int(22, 30), score*2));
            }

            if (v == 3)
            {
                //two items
                GAME.Scene.Add(new Item(Rand.Float(32, 400), GetHeight(), Rand.Int(22, 30), score*2));
                GAME.Scene.Add(new Item(Rand.Float(400, MW - 32), GetHeight(), Rand.Int(22, 30), score*2));
            }

            if (v >= 4)
            {
                //three items
                GAME.Scene.Add(new Item(Rand.Float(32, 200), GetHeight(), Rand.Int(22, 30), score*2));
                GAME.Scene.Add(new Item(Rand.Float(200, 400), GetHeight(), Rand.Int(22, 30), score*2));
                GAME.Scene.Add(new Item(Rand.Float(400, MW - 32), GetHeight(), Rand.Int(22, 30),score*2));
            }
        }
        else if (didHurryUpHappenLastLevel == true)
        {
            // Cleared before spawning, so the tripled bonus is used once.
            didHurryUpHappenLastLevel = false;

            if (v == 1 || v == 2)
            {
                GAME.Scene.Add(new Item(Rand.Float(32, MW - 32), GetHeight(), Rand.Int(42, 45), score*3));
            }

            if (v == 3)
            {
                //two items
                GAME.Scene.Add(new Item(Rand.Float(32, 400), GetHeight(), Rand.Int(22, 30), score*3));
                GAME.Scene.Add(new Item(Rand.Float(400, MW - 32), GetHeight(), Rand.Int(42, 45), score*3));
            }

            if (v >= 4)
            {
                //three items
                GAME.Scene.Add(new Item(Rand.Float(32, 200), GetHeight(), Rand.Int(42, 45), score*3));
                GAME.Scene.Add(new Item(Rand.Float(200, 400), GetHeight(), Rand.Int(42, 45), score*3));
                GAME.Scene.Add(new Item(Rand.Float(400, MW - 32), GetHeight(), Rand.Int(42, 45), score*3));
            }
        }
        else if (didWeGetAnUmbrellaLastLevel == true)
        {
            // Cleared before spawning, so the quadrupled bonus is used once.
            didWeGetAnUmbrellaLastLevel = false;

            if (v == 1 || v == 2)
            {
                GAME.Scene.Add(new Item(Rand.Float(32, MW - 32), GetHeight(), Rand.Int(46, 53), score * 4));
            }

            if (v == 3)
            {
                //two items
                GAME.Scene.Add(new Item(Rand.Float(32, 400), GetHeight(), Rand.Int(46, 53), score * 4));
                GAME.Scene.Add(new Item(Rand.Float(400, MW - 32), GetHeight(), Rand.Int(46, 53), score * 4));
            }

            if (v >= 4)
            {
                //three items
                GAME.Scene.Add(new Item(Rand.Float(32, 200), GetHeight(), Rand.Int(46, 53), score * 4));
                GAME.Scene.Add(new Item(Rand.Float(200, 400), GetHeight(), Rand.Int(46, 53), score * 4));
                GAME.Scene.Add(new Item(Rand.Float(400, MW - 32), GetHeight(), Rand.Int(42, 45), score * 4));
            }
        }
        else
        {

            // Normal pool of item types 13 to 44 at base score.
            if (v == 1 || v == 2)
            {
                GAME.Scene.Add(new Item(Rand.Float(32, MW - 32), GetHeight(), Rand.Int(13, 45), score));
            }

            if (v == 3)
            {
                //two items
                GAME.Scene.Add(new Item(Rand.Float(32, 400), GetHeight(), Rand.Int(13, 45), score));
                GAME.Scene.Add(new Item(Rand.Float(400, MW - 32), GetHeight(), Rand.Int(13, 45), score));
            }
        }
    }

    /// <summary>
    /// Walks a fixed priority chain and spawns the first reward whose counter passes its threshold,
    /// then zeroes that counter, so at most one kind of reward spawns per call. Thresholds depend
    /// on v: 1 and 2 share one value, 3 and 4 use larger ones, and only values 1 to 4 can match. If
    /// nothing matches, a console message is written.
    /// </summary>
    internal static void AddSpecialItem(int v, int score, bool isLevelOne = false)
    {
        // Adds the passed score to players two to four. With score 600,000, Score2 500,000 and the
        // rest 0, the total is 1,100,000, enough for a green lantern with one player if no earlier
        // branch matches first.
        long totalScore = score + Score2 + Score3 + Score4;

        // && binds tighter than ||, so each clause pairs one v value with one counter test; here
        // the gold box needs only gameBeaten, for any v from 1 to 4.
        if ((v == 1 || v == 2) && gameBeaten || (v == 3 && gameBeaten) || (v == 4 && gameBeaten))
        {
            gameBeaten = false;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "goldBox", false));
        }
        else if ((v == 1 || v == 2) && blueAndPinkBoxesCollected > 3 || (v == 3 && blueAndPinkBoxesCollected > 6) || (v == 4 && blueAndPinkBoxesCollected > 12))
        {
            blueAndPinkBoxesCollected = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "pinkBook", false));
        }
        else if ((v == 1 || v == 2) && orangeAndRedBoxesCollected > 3 || (v == 3 && orangeAndRedBoxesCollected > 6) || (v == 4 && orangeAndRedBoxesCollected > 12))
        {
            orangeAndRedBoxesCollected = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "redBook", false));
        }
        else if ((v == 1 || v == 2) && purpleAndBlueBoxesCollected > 3 || (v == 3 && purpleAndBlueBoxesCollected > 6) || (v == 4 && purpleAndBlueBoxesCollected > 12))
        {
            purpleAndBlueBoxesCollected = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "bluePendant", false));
        }
        else if ((v == 1 || v == 2) && orangeAndGreenBoxesCollected > 3 || (v == 3 && orangeAndGreenBoxesCollected > 6) || (v == 4 && orangeAndGreenBoxesCollected > 12))
        {
            orangeAndGreenBoxesCollected = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "greenBeads", false));
        }
        else if ((v == 1 || v == 2) && booksCollected > 3 || (v == 3 && booksCollected > 6) || (v == 4 && booksCollected > 12))
        {
            booksCollected = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "blue&pinkBox", false));
        }
        else if ((v == 1 || v == 2) && redCrosses > 3 || (v == 3 && redCrosses > 6) || (v == 4 && redCrosses > 12))
        {
            redCrosses = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "orange&redBox", false));
        }
        else if ((v == 1 || v == 2) && blueCrosses > 3 || (v == 3 && blueCrosses > 6) || (v == 4 && blueCrosses > 12))
        {
            blueCrosses = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "purple&blueBox", false));
        }
        else if ((v == 1 || v == 2) && greenCrosses > 3 || (v == 3 && greenCrosses > 6) || (v == 4 && greenCrosses > 12))
        {
            greenCrosses = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "orange&greenBox", false));
        }
        else if ((v == 1 || v == 2) && purpleDBubbles > 3 || (v == 3 && purpleDBubbles > 6) || (v == 4 && purpleDBubbles > 12))
        {
            purpleDBubbles = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "pinkCane", false));
        }
        else if ((v == 1 || v == 2) && blueNBubbles > 3 || (v == 3 && blueNBubbles > 6) || (v == 4 && blueNBubbles > 12))
        {
            blueNBubbles = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "redCane", false));
        }
        else if ((v == 1 || v == 2) && greenEBubbles > 3 || (v == 3 && greenEBubbles > 6) || (v == 4 && greenEBubbles > 12))
        {
            greenEBubbles = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "blueCane", false));
        }
        else if ((v == 1 || v == 2) && yellowTBubbles > 3 || (v == 3 && yellowTBubbles > 6) || (v == 4 && yellowTBubbles > 12))
        {
            yellowTBubbles = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "greenCane", false));
        }
        else if ((v == 1 || v == 2) && orangeXBubbles > 3 || (v == 3 && orangeXBubbles > 6) || (v == 4 && orangeXBubbles > 12))
        {
           orangeXBubbles = 0;
           GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "pinkTiara", false));
        }
        else if ((v == 1 || v == 2) && redEBubbles > 3 || (v == 3 && redEBubbles > 6) || (v == 4 && redEBubbles > 12))
        {
            redEBubbles = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "redTiara", false));
        }
        else if ((v == 1 || v == 2) && numOfExtendBubblesCollected > 10 || (v == 3 && numOfExtendBubblesCollected > 25) || (v == 4 && numOfExtendBubblesCollected > 40))
        {
            numOfExtendBubblesCollected = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "blueBeads", false));
        }
        else if ((v == 1 || v == 2) && hurryUps > 10 || (v == 3 && hurryUps > 10) || (v == 4 && hurryUps > 10))
        {
            hurryUps = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "pinkBeads", false));
        }
        else if ((v == 1 || v == 2) && skelAppears > 10 || (v == 3 && skelAppears > 10) || (v == 4 && skelAppears > 10))
        {
            skelAppears = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "redBeads", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "redBeads", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "redBeads", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "redBeads", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "redBeads", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "redBeads", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "redBeads", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "redBeads", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "redBeads", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "redBeads", false));
            }
        }
        else if ((v == 1 || v == 2) && bookedEnemies > 12 || (v == 3 && bookedEnemies > 24) || (v == 4 && bookedEnemies > 48))
        {
            bookedEnemies = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "blueTiara", false));
        }
        else if ((v == 1 || v == 2) && zappedEnemies > 12 || (v == 3 && zappedEnemies > 24) || (v == 4 && zappedEnemies > 48))
        {
            zappedEnemies = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "greenTiara", false));
        }
        else if ((v == 1 || v == 2) && burnedEnemies > 12 || (v == 3 && burnedEnemies > 24) || (v == 4 && burnedEnemies > 48))
        {
            burnedEnemies = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "blueBook", false));
        }
        else if ((v == 1 || v == 2) && enemiesPopped > 100 || (v == 3 && enemiesPopped > 200) || (v == 4 && enemiesPopped > 400))
        {
            enemiesPopped = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "greenBook", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "greenBook", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "greenBook", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "greenBook", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "greenBook", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "greenBook", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "greenBook", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "greenBook", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "greenBook", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "greenBook", false));
            }
        }
        else if ((v == 1 || v == 2) && clocksCollected > 1 || (v == 3 && clocksCollected > 2) || (v == 4 && clocksCollected > 4))
        {
            clocksCollected = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "yellowLantern", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "yellowLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "yellowLantern", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "yellowLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "yellowLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "yellowLantern", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "yellowLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "yellowLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "yellowLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "yellowLantern", false));
            }
        }
        else if ((v == 1 || v == 2) && collectedUmbrellas > 5 || (v == 3 && collectedUmbrellas > 10) || (v == 4 && collectedUmbrellas > 20))
        {
            collectedUmbrellas = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "redLantern", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "redLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "redLantern", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "redLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "redLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "redLantern", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "redLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "redLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "redLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "redLantern", false));
            }
        }
        else if ((v == 1 || v == 2) && multiplayerContinues > 5 || (v == 3 && multiplayerContinues > 10) || (v == 4 && multiplayerContinues > 20))
        {
            multiplayerContinues = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "blueLantern", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "blueLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "blueLantern", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "blueLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "blueLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "blueLantern", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "blueLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "blueLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "blueLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "blueLantern", false));
            }
        }
        else if ((v == 1 || v == 2) && totalScore > (1000000 * scoreIncrementer) || (v == 3 && totalScore > (2000000 * scoreIncrementer)) || (v == 4 && totalScore > (4000000 * scoreIncrementer)))
        {
            scoreIncrementer++;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "greenLantern", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "greenLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "greenLantern", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "greenLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "greenLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "greenLantern", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "greenLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "greenLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "greenLantern", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "greenLantern", false));
            }
        }
        else if ((v == 1 || v == 2) && drownedEnemies > 5 || (v == 3 && drownedEnemies > 10) || (v == 4 && drownedEnemies > 20))
        {
            drownedEnemies = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "redCross", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "redCross", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "redCross", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "redCross", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "redCross", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "redCross", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "redCross", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "redCross", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "redCross", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "redCross", false));
            }
        }
        else if ((v == 1 || v == 2) && sItemsEaten > 100 || (v == 3 && sItemsEaten > 500) || (v == 4 && sItemsEaten > 1000))
        {
            sItemsEaten = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "blueCross", false));
        }
        else if ((v == 1 || v == 2) && sFruitsEaten > 11 || (v == 3 && sFruitsEaten > 22) || (v == 4 && sFruitsEaten > 44))
        {
            sFruitsEaten = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "greenCross", false));
        }
        else if ((v == 1 || v == 2) && rSweetsEaten > 3 || (v == 3 && rSweetsEaten > 6) || (v == 4 && rSweetsEaten > 12))
        {
            rSweetsEaten = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "redRing", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "redRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "redRing", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "redRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "redRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "redRing", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "redRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "redRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "redRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "redRing", false));
            }
        }
        else if ((v == 1 || v == 2) && bSweetsEaten > 3 || (v == 3 && bSweetsEaten > 6) || (v == 4 && bSweetsEaten > 12))
        {
            bSweetsEaten = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "blueRing", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "blueRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "blueRing", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "blueRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "blueRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "blueRing", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "blueRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "blueRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "blueRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "blueRing", false));
            }
        }
        else if ((v == 1 || v == 2) && gSweetsEaten > 3 || (v == 3 && gSweetsEaten > 6) || (v == 4 && gSweetsEaten > 12))
        {
            gSweetsEaten = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "greenRing", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "greenRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "greenRing", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "greenRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "greenRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "greenRing", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "greenRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "greenRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "greenRing", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "greenRing", false));
            }
        }
        else if ((v == 1 || v == 2) && mFruitsEaten > 50 || (v == 3 && mFruitsEaten > 100) || (v == 4 && mFruitsEaten > 200))
        {
            mFruitsEaten = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "flashingHeart", false));
        }
        else if ((v == 1 || v == 2) && b2t > 18 || (v == 3 && b2t > 36) || (v == 4 && b2t > 72))
        {
            b2t = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "rainbowPotion", false));
        }
        else if ((v == 1 || v == 2) && b2t > 17 || (v == 3 && b2t > 34) || (v == 4 && b2t > 68))
        {
            b2t = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "redPotion", false));
        }
        else if ((v == 1 || v == 2) && b2t > 16 || (v == 3 && b2t > 32) || (v == 4 && b2t > 64))
        {
            b2t = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "bluePotion", false));
        }
        else if ((v == 1 || v == 2) && b2t > 15 || (v == 3 && b2t > 30) || (v == 4 && b2t > 60))
        {
            b2t = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "greenPotion", false));
        }
        else if ((v == 1 || v == 2) && WBubblesPopped > 25 || (v == 3 && WBubblesPopped > 50) || (v == 4 && WBubblesPopped > 100))
        {
            WBubblesPopped = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "redUmbrella", false));
        }
        else if ((v == 1 || v == 2) && WBubblesPopped > 20 || (v == 3 && WBubblesPopped > 40) || (v == 4 && WBubblesPopped > 80))
        {
            WBubblesPopped = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "blueUmbrella", false));
        }
        else if ((v == 1 || v == 2) && WBubblesPopped > 15 || (v == 3 && WBubblesPopped > 30) || (v == 4 && WBubblesPopped > 60))
        {
            WBubblesPopped = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "orangeUmbrella", false));
        }
        else if ((v == 1 || v == 2) && FBubblesPopped > 16 || (v == 3 && FBubblesPopped > 32) || (v == 4 && FBubblesPopped > 64))
        {
            FBubblesPopped = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "bomb", false));
        }
        else if ((v == 1 || v == 2) && LBubblesPopped > 12 || (v == 3 && LBubblesPopped > 24) || (v == 4 && LBubblesPopped > 48))
        {
            LBubblesPopped = 0;
            GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "clock", false));
        }
        else if ((v == 1 || v == 2) && distanceRun > 6000 || (v == 3 && distanceRun > 12000) || (v == 4 && distanceRun > 24000))
        {
            distanceRun = 0;

            if (v == 1 || v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "shoes", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "shoes", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "shoes", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "shoes", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "shoes", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "shoes", false));
            }
        }
        else if ((v == 1 || v == 2) && timesJumped > 51 || (v == 3 && timesJumped > 153) || (v == 4 && timesJumped > 204))
        {
            timesJumped = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "redCandy", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "redCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "redCandy", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "redCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "redCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "redCandy", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "redCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "redCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "redCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "redCandy", false));
            }
        }
        else if ((v == 1 || v == 2) && emptyBubblesPopped > 41 || (v == 3 && emptyBubblesPopped > 143) || (v == 4 && emptyBubblesPopped > 204))
        {
            emptyBubblesPopped = 0;

            if (v == 1 || v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "greenCandy", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "greenCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "greenCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "greenCandy", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "greenCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "greenCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "greenCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "greenCandy", false));
            }
        }
        else if ((v == 1 || v == 2) && bubblesBlown > 41 || (v == 3 && bubblesBlown > 143) || (v == 4 && bubblesBlown > 204))
        {
            bubblesBlown = 0;

            if (v == 1)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, MW - 32), GetHeight(), "blueCandy", false));
            }

            if (v == 2)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 400), GetHeight(), "blueCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, MW - 32), GetHeight(), "blueCandy", false));
            }

            if (v == 3)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 300), GetHeight(), "blueCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(300, 500), GetHeight(), "blueCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "blueCandy", false));
            }

            if (v >= 4)
            {
                GAME.Scene.Add(new SpecialItem(Rand.Float(32, 200), GetHeight(), "blueCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(200, 400), GetHeight(), "blueCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(400, 500), GetHeight(), "blueCandy", false));
                GAME.Scene.Add(new SpecialItem(Rand.Float(500, MW - 32), GetHeight(), "blueCandy", false));
            }
        }
        else
        {
            // Reached when no counter passes its threshold, so no counter changes on this call.
            System.Console.WriteLine("no special items at this time.");
        }
    }

    /// <summary>
    /// Removes every entry matching the popped Chomper's ID and counts each in enemiesPopped. With
    /// IDs [a, b, c], popping b leaves two and nothing changes; popping a then leaves one, so every
    /// Chomper still in the scene becomes angry. When the list empties, the eliminated flag is set.
    /// </summary>
    internal static void CheckIfYouAreLastChomper(Chomper ch)
    {
        //remove the Chomper we popped
        for (int i = Chompers.Count - 1; i >= 0; --i)
        {
            // Looping from the end keeps RemoveAt from shifting an unchecked item into the current
            // index, so duplicate IDs are all removed.
            if (ch.ID == Chompers[i])
            {
                Chompers.RemoveAt(i);
                Global.enemiesPopped++;
            }
        }

        //set left over Chomper to angry
        if (Chompers.Count <= 1)
        {
            // Applies to every Chomper entity in the popped one's scene, including the popped one
            // if it is still there.
            foreach (Chomper chomper in ch.GetEntities<Chomper>())
            {
                chomper.IsAngry = true;
            }
        }

        //check if all Chompers are zero
        if (Chompers.Count <= 0)
        {
            // This class only ever sets the flag to true here.
            areChompersEliminated = true;
        }
    }

    /// <summary>
    /// Same removal, anger and elimination steps as for Chompers, driven by Ghosts and
    /// areGhostsEliminated.
    /// </summary>
    internal static void CheckIfYouAreLastGhost(Ghost g)
    {
        //remove the Ghost we popped
        for (int i = Ghosts.Count - 1; i >= 0; --i)
        {
            if (g.ID == Ghosts[i])
            {
                Ghosts.RemoveAt(i);
                Global.enemiesPopped++;
            }
        }

        //set left over Ghost to angry
        if (Ghosts.Count <= 1)
        {
            foreach (Ghost ghost in g.GetEntities<Ghost>())
            {
                ghost.IsAngry = true;
            }
        }

        //check if all Ghosts are zero
        if (Ghosts.Count <= 0)
        {
            areGhostsEliminated = true;
        }
    }

    /// <summary>
    /// Same steps, driven by Springys and areSpringysEliminated.
    /// </summary>
    internal static void CheckIfYouAreLastSpringy(Springy s)
    {
        //remove the Springy we popped
        for (int i = Springys.Count - 1; i >= 0; --i)
        {
            if (s.ID == Springys[i])
            {
                Springys.RemoveAt(i);
                Global.enemiesPopped++;
            }
        }

        //set left over Springy to angry
        if (Springys.Count <= 1)
        {
            foreach (Springy springy in s.GetEntities<Springy>())
            {
                springy.IsAngry = true;
            }
        }

        //check if all Springys are zero
        if (Springys.Count <= 0)
        {
            areSpringysEliminated = true;
        }
    }

    /// <summary>
    /// Same steps, driven by Grumpys and areGrumpysEliminated.
    /// </summary>
    internal static void CheckIfYouAreLastGrumpy(Grumpy gr)
    {
        //remove the Grumpy we popped
        for (int i = Grumpys.Count - 1; i >= 0; --i)
        {
            if (gr.ID == Grumpys[i])
            {
                Grumpys.RemoveAt(i);
                Global.enemiesPopped++;
            }
        }

        //set left over Grumpy to angry
        if (Grumpys.Count <= 1)
        {
            foreach (Grumpy grumpy in gr.GetEntities<Grumpy>())
            {
                grumpy.IsAngry = true;
            }
        }

        //check if all Grumpys are zero
        if (Grumpys.Count <= 0)
        {
            areGrumpysEliminated = true;
        }
    }

    /// <summary>
    /// Same steps, driven by Pulpuls and arePulpulsEliminated.
    /// </summary>
    internal static void CheckIfYouAreLastPulpul(Pulpul p)
    {
        //remove the Pulpul we popped
        for (int i = Pulpuls.Count - 1; i >= 0; --i)
        {
            if (p.ID == Pulpuls[i])
            {
                Pulpuls.RemoveAt(i);
                Global.enemiesPopped++;
            }
        }

        //set left over Pulpul to angry
        if (Pulpuls.Count <= 1)
        {
            foreach (Pulpul pulpul in p.GetEntities<Pulpul>())
            {
                pulpul.IsAngry = true;
            }
        }

        //check if all Pulpuls are zero
        if (Pulpuls.Count <= 0)
        {
            arePulpulsEliminated = true;
        }
    }

    /// <summary>
    /// Same steps, driven by Whales and areWhalesEliminated.
    /// </summary>
    internal static void CheckIfYouAreLastWhale(Whale w)
    {
        //remove the Whale we popped
        for (int i = Whales.Count - 1; i >= 0; --i)
        {
            if (w.ID == Whales[i])
            {
                Whales.RemoveAt(i);
                Global.enemiesPopped++;
            }
        }

        //set left over Whale to angry
        if (Whales.Count <= 1)
        {
            foreach (Whale whale in w.GetEntities<Whale>())
            {
                whale.IsAngry = true;
            }
        }

        //check if all Whales are zero
        if (Whales.Count <= 0)
        {
            areWhalesEliminated = true;
        }
    }

    /// <summary>
    /// Same steps, driven by Invaders and areInvadersEliminated.
    /// </summary>
    internal static void CheckIfYouAreLastInvader(Invader iv)
    {
        //remove the Invader we popped
        for (int i = Invaders.Count - 1; i >= 0; --i)
        {
            if (iv.ID == Invaders[i])
            {
                Invaders.RemoveAt(i);
                Global.enemiesPopped++;
            }
        }

        //set left over Invader to angry
        if (Invaders.Count <= 1)
        {
            foreach (Invader invader in iv.GetEntities<Invader>())
            {
                invader.IsAngry = true;
            }
        }

        //check if all Invaders are zero
        if (Invaders.Count <= 0)
        {
            areInvadersEliminated = true;
        }
    }

    /// <summary>
    /// Same steps, driven by Drunks and areDrunksEliminated.
    /// </summary>
    internal static void CheckIfYouAreLastDrunk(Drunk dr)
    {
        //remove the Drunk we popped
        for (int i = Drunks.Count - 1; i >= 0; --i)
        {
            if (dr.ID == Drunks[i])
            {
                Drunks.RemoveAt(i);
                Global.enemiesPopped++;
            }
        }

        //set left over Drunk to angry
        if (Drunks.Count <= 1)
        {
            foreach (Drunk drunk in dr.GetEntities<Drunk>())
            {
                drunk.IsAngry = true;
            }
        }

        //check if all Drunks are zero
        if (Drunks.Count <= 0)
        {
            areDrunksEliminated = true;
        }
    }

    /// <summary>
    /// Same steps for bosses. Because LoadLevel does not clear Bosses, IDs left from an earlier
    /// level can still count toward the one-left and empty checks.
    /// </summary>
    internal static void CheckIfYouAreLastBoss(Boss boss)
    {
        //remove the Boss we popped
        for (int i = Bosses.Count - 1; i >= 0; --i)
        {
            if (boss.ID == Bosses[i])
            {
                Bosses.RemoveAt(i);
                Global.enemiesPopped++;
            }
        }

        //set left over Bosses to angry
        if (Bosses.Count <= 1)
        {
            foreach (Boss leftOverBoss in boss.GetEntities<Boss>())
            {
                leftOverBoss.IsAngry = true;
            }
        }

        //check if all Bosses are zero
        if (Bosses.Count <= 0)
        {
            areBossesEliminated = true;
        }
    }        
    /// <summary>
    /// One-shot gate for AreEnemiesEliminated: true at startup and after each LoadLevel, cleared on
    /// the first call.
    /// </summary>
    private static bool _oneRunEnemiesAreGone = true;

    /// <summary>
    /// Tests no enemy lists itself; the caller decides when the level is clear. On the first call
    /// after a load it cashes in the highest-priority reward flag (or sets up the fruit drop),
    /// clears the bubbles and hazards, and starts the short collection timer. Later calls do
    /// nothing until the next LoadLevel.
    /// </summary>
    public static void AreEnemiesEliminated(Scene scene)
    {
        if (_oneRunEnemiesAreGone)
        {
            _oneRunEnemiesAreGone = false;

            // Each reward flag is cleared, unlocks one drop-allowed flag and drops big items with
            // a sprite number and point value. A gold box gives sprite 14 worth 150000 points.
            if (IsGoldBox == true)
            {
                IsGoldBox = false;
                isYellowGemDropAllowed = true;
                AddBigItems(scene, 14, 150000);
            }
            else if (IsPinkBook == true)
            {
                IsPinkBook = false;
                isPinkCrownDropAllowed = true;
                AddBigItems(scene, 11, 128000);
            }
            else if (IsRedBook == true)
            {
                IsRedBook = false;
                isRedCrownDropAllowed = true;
                AddBigItems(scene, 10, 128000);
            }
            else if (IsBluePendant == true)
            {
                IsBluePendant = false;
                isBlueCrownDropAllowed = true;
                AddBigItems(scene, 9, 128000);
            }
            else if (IsGreenBeads == true)
            {
                IsGreenBeads = false;
                isGreenCrownDropAllowed = true;
                AddBigItems(scene, 8, 128000);
            }
            else if (IsBlueAndPinkBox == true)
            {
                IsBlueAndPinkBox = false;
                isPinkGemDropAllowed = true;
                AddBigItems(scene, 3, 64000);
            }
            else if (IsOrangeAndRedBox == true)
            {
                IsOrangeAndRedBox = false;
                isRedGemDropAllowed = true;
                AddBigItems(scene, 2, 64000);
            }
            else if (IsPurpleAndBlueBox == true)
            {
                IsPurpleAndBlueBox = false;
                isBlueGemDropAllowed = true;
                AddBigItems(scene, 1, 50000);
            }
            else if (IsOrangeAndGreenBox == true)
            {
                IsOrangeAndGreenBox = false;
                isGreenGemDropAllowed = true;
                AddBigItems(scene, 0, 40000);
            }
            else if (IsPinkCane == true)
            {
                IsPinkCane = false;
                isOrangeAppleDropAllowed = true;
                AddBigItems(scene, 12, 32000);
            }
            else if (IsRedCane == true)
            {
                IsRedCane = false;
                isRedAppleDropAllowed = true;
                AddBigItems(scene, 13, 32000);
            }
            else if (IsBlueCane == true)
            {
                IsBlueCane = false;
                isBluePopsicleDropAllowed = true;
                AddBigItems(scene, 5, 20000);
            }
            else if (IsGreenCane == true)
            {
                IsGreenCane = false;
                isGreenPopsicleDropAllowed = true;
                AddBigItems(scene, 4, 20000);
            }
            else if (IsPinkTiara == true)
            {
                IsPinkTiara = false;
                isPinkPopsicleDropAllowed = true;
                AddBigItems(scene, 7, 10000);
            }
            else if (IsRedTiara == true)
            {
                IsRedTiara = false;
                isRedPopsicleDropAllowed = true;
                AddBigItems(scene, 6, 10000);
            }
            else if (IsPinkBeads == true)
            {
                // Pink beads drop one small item per player at height 300 instead of big items.
                isPinkDinoDropAllowed = true;

                for (int i = 0; i < NumberOfPlayers; i++)
                {
                    scene.Add(new Item(Rand.Float(32, MW - 32), 300, 66, 3000, true, 1500));
                }
            }
            else
            {
                // Fallback when no reward flag is set: decides whether a fruit drops and sets its
                // type and score.
                long player1ScoreFirst, player1ScoreSecond, player2ScoreFirst, player2ScoreSecond, player3ScoreFirst, player3ScoreSecond, player4ScoreFirst, player4ScoreSecond;
                player1ScoreFirst = player1ScoreSecond = player2ScoreFirst = player2ScoreSecond = player3ScoreFirst = player3ScoreSecond = player4ScoreFirst = player4ScoreSecond = 0;

                if (Global.NumberOfPlayers >= 1)
                {
                    // Score % 100 equals Score % 10 only when the tens digit is 0. A score of 1205
                    // gives 5 and 5, so a fruit drops; 1250 gives 50 and 0, so it does not. A
                    // score of 0 also qualifies.
                    player1ScoreFirst = Global.Score % 100;
                    player1ScoreSecond = Global.Score % 10;
                }

                if (Global.NumberOfPlayers >= 2)
                {
                    player2ScoreFirst = Global.Score2 % 100;
                    player2ScoreSecond = Global.Score2 % 10;
                }

                if (Global.NumberOfPlayers >= 3)
                {
                    player3ScoreFirst = Global.Score3 % 100;
                    player3ScoreSecond = Global.Score3 % 10;
                }

                if (Global.NumberOfPlayers >= 4)
                {
                    player4ScoreFirst = Global.Score4 % 100;
                    player4ScoreSecond = Global.Score4 % 10;
                }

                if (Global.NumberOfPlayers >= 1)
                {
                    if (player1ScoreFirst == player1ScoreSecond)
                    {
                        isFruitDrop = true;
                    }
                }

                // Each later block repeats the earlier players' tests, so the net effect is that
                // any active player whose tens digit is 0 sets isFruitDrop.
                if (Global.NumberOfPlayers >= 2)
                {
                    if (player1ScoreFirst == player1ScoreSecond || player2ScoreFirst == player2ScoreSecond)
                    {
                        isFruitDrop = true;
                    }
                }

                if (Global.NumberOfPlayers >= 3)
                {
                    if (player1ScoreFirst == player1ScoreSecond || player2ScoreFirst == player2ScoreSecond || player3ScoreFirst == player3ScoreSecond)
                    {
                        isFruitDrop = true;
                    }
                }

                if (Global.NumberOfPlayers >= 4)
                {
                    if (player1ScoreFirst == player1ScoreSecond || player2ScoreFirst == player2ScoreSecond || player3ScoreFirst == player3ScoreSecond || player4ScoreFirst == player4ScoreSecond)
                    {
                        isFruitDrop = true;
                    }
                }

                // The fruit type is rolled even when no drop is set.
                FruitNumber = Rand.Int(13, 53);

                // Ten-level tiers: level 15 gives 200 and level 81 or higher gives 900; a negative
                // level leaves FruitScore unchanged.
                if (Global.Level >= 0 && Global.Level <= 10)
                {
                    FruitScore = 100;
                }
                else if (Global.Level >= 11 && Global.Level <= 20)
                {
                    FruitScore = 200;
                }
                else if (Global.Level >= 21 && Global.Level <= 30)
                {
                    FruitScore = 300;
                }
                else if (Global.Level >= 31 && Global.Level <= 40)
                {
                    FruitScore = 400;
                }
                else if (Global.Level >= 41 && Global.Level <= 50)
                {
                    FruitScore = 500;
                }
                else if (Global.Level >= 51 && Global.Level <= 60)
                {
                    FruitScore = 600;
                }
                else if (Global.Level >= 61 && Global.Level <= 70)
                {
                    FruitScore = 700;
                }
                else if (Global.Level >= 71 && Global.Level <= 80)
                {
                    FruitScore = 800;
                }
                else if (Global.Level >= 81)
                {
                    FruitScore = 900;
                }
            }

            // The four coloured bubble kinds are not destroyed: their one, two, three and
            // isBubbleDead fields are set so they handle their own end.
            foreach (GreenBubble gb in scene.GetEntities<GreenBubble>())
            {
                gb.one = false;
                gb.two = false;
                gb.isBubbleDead = true;
                gb.three = true;
            }

            foreach (CyanBubble cyanBubble in scene.GetEntities<CyanBubble>())
            {
                cyanBubble.one = false;
                cyanBubble.two = false;
                cyanBubble.isBubbleDead = true;
                cyanBubble.three = true;
            }

            foreach (PurpleBubble purpleBubble in scene.GetEntities<PurpleBubble>())
            {
                purpleBubble.one = false;
                purpleBubble.two = false;
                purpleBubble.isBubbleDead = true;
                purpleBubble.three = true;
            }

            foreach (OrangeBubble orangeBubble in scene.GetEntities<OrangeBubble>())
            {
                orangeBubble.one = false;
                orangeBubble.two = false;
                orangeBubble.isBubbleDead = true;
                orangeBubble.three = true;
            }
            // Elemental bubbles, bolts, fire, water and skulls are destroyed outright.
            foreach (LightningBubble LightningB in scene.GetEntities<LightningBubble>())
            {
                LightningB.Destroy(true);
            }
            foreach (WaterBubble waterBubble in scene.GetEntities<WaterBubble>())
            {
                waterBubble.Destroy(true);
            }
            foreach (FireBubble fireBubble in scene.GetEntities<FireBubble>())
            {
                fireBubble.Destroy(true);
            }
            foreach (LittleLightningBolt LightningBolts in scene.GetEntities<LittleLightningBolt>())
            {
                LightningBolts.Destroy();
            }
            foreach (FallingFire fallingFires in scene.GetEntities<FallingFire>())
            {
                fallingFires.Destroy(true);
            }
            foreach (Fire fires in scene.GetEntities<Fire>())
            {
                fires.Destroy();
            }
            foreach (Water Waters in scene.GetEntities<Water>())
            {
                Waters.Destroy();
            }
            foreach (Skulls skulls in scene.GetEntities<Skulls>())
            {
                skulls.Destroy();
            }

            // Timer length shrinks as the player count rises; a count outside 1 to 4 keeps the
            // value from LoadLevel.
            if (NumberOfPlayers == 1)
            {
                CollectionTimer = 1100; //1100
            }
            else if (NumberOfPlayers == 2)
            {
                CollectionTimer = 800; //800
            }
            else if (NumberOfPlayers == 3)
            {
                CollectionTimer = 700; //700
            }
            else if (NumberOfPlayers == 4)
            {
                CollectionTimer = 600;
            }

            HasLastFruitLanded = true;
        }
    }

    /// <summary>
    /// The lose screen needs every active player to be death-bubbled; a count of 4 or more checks
    /// all four flags, and a count of 0 never triggers it. The swap uses the same RemoveScene and
    /// AddScene sequence as LoadLevel.
    /// </summary>
    public static void ArePlayersEliminated(Scene scene)
    {
        bool arePlayersEliminated = false;

        if (Global.NumberOfPlayers == 1)
        {
            if (IsPlayerDeathBubbled == true)
            {
                arePlayersEliminated = true; //a tad awkward
            }
        }
        else if (Global.NumberOfPlayers == 2)
        {
            if (IsPlayerDeathBubbled == true && IsPlayer2DeathBubbled == true)
            {
                arePlayersEliminated = true; //a tad awkward
            }
        }
        else if (Global.NumberOfPlayers == 3)
        {
            if (IsPlayerDeathBubbled == true && IsPlayer2DeathBubbled == true && IsPlayer3DeathBubbled == true)
            {
                arePlayersEliminated = true; //a tad awkward
            }
        }
        else if (Global.NumberOfPlayers >= 4)
        {
            if (IsPlayerDeathBubbled == true && IsPlayer2DeathBubbled == true && IsPlayer3DeathBubbled == true && IsPlayer4DeathBubbled == true)
            {
                arePlayersEliminated = true; //a tad awkward
            }
        }

        if (arePlayersEliminated == true)
        {
            GAME.RemoveScene();
            GAME.AddScene(new LoseScreen());
        }
    }

    /// <summary>
    /// All big items start at y -64, above the screen. Up to two players get one anywhere from 32
    /// to 688; three players get two, from 32-328 and 360-688 (MW / 2 is 360 in integer math); four
    /// or more get three, from 32-240, 240-480 and 480-688.
    /// </summary>
    public static void AddBigItems(Scene scene, int spriteNumber, int points)
    {
        if (Global.NumberOfPlayers <= 2)
        {
            scene.Add(new BigItem(Rand.Float(32, MW - 32), -64, spriteNumber, points, true, 1000));
        }
        else if (Global.NumberOfPlayers == 3)
        {
            scene.Add(new BigItem(Rand.Float(32, (MW / 2) - 32), -64, spriteNumber, points, true, 1000));
            scene.Add(new BigItem(Rand.Float(MW / 2, MW - 32), -64, spriteNumber, points, true, 1000));
        }
        else if (Global.NumberOfPlayers >= 4)
        {
            scene.Add(new BigItem(Rand.Float(32, MW / 3), -64, spriteNumber, points, true, 1000));
            scene.Add(new BigItem(Rand.Float(MW / 3, MW / 1.5f), -64, spriteNumber, points, true, 1000));
            scene.Add(new BigItem(Rand.Float(MW / 1.5f, MW - 32), -64, spriteNumber, points, true, 1000));
        }
    }

    /// <summary>
    /// Adds each active player's extend score display and, for each points-earning flag that is on,
    /// four particles. In the Particle calls, the third to fifth flags pick the action (blowing,
    /// moving, jumping) and the sixth to ninth pick the player, one at a time.
    /// </summary>
    internal static void AddAllLevelUI(Scene scene)
    {
        if (NumberOfPlayers >= 1)
        {
            scene.Add(new PlayerExtendScore(true)); //ex

            // The three flags are independent, so one player can get up to twelve particles.
            if (DoesPlayerGetPointsWhileMoving == true)
            {
                scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
                scene.Add(new Particle(1, 1, false, true, false, true, false, false, false));
            }

            if (DoesPlayerGetPointsWhileJumping  == true)
            {
                scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
                scene.Add(new Particle(1, 1, false, false, true, true, false, false, false));
            }

            if (DoesPlayerGetPointsWhileBlowingBubbles == true)
            {
                scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
                scene.Add(new Particle(1, 1, true, false, false, true, false, false, false));
            }
        }

        if (NumberOfPlayers >= 2)
        {
            scene.Add(new Player2ExtendScore(true)); //ex

            if (DoesPlayer2GetPointsWhileMoving == true)
            {
                scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
                scene.Add(new Particle(1, 1, false, true, false, false, true, false, false));
            }

            if (DoesPlayer2GetPointsWhileJumping == true)
            {
                scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
                scene.Add(new Particle(1, 1, false, false, true, false, true, false, false));
            }

            if (DoesPlayer2GetPointsWhileBlowingBubbles == true)
            {
                scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
                scene.Add(new Particle(1, 1, true, false, false, false, true, false, false));
            }
        }

        if (NumberOfPlayers >= 3)
        {
            scene.Add(new Player3ExtendScore(true)); //ex

            if (DoesPlayer3GetPointsWhileMoving == true)
            {
                scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
                scene.Add(new Particle(1, 1, false, true, false, false, false, true, false));
            }

            if (DoesPlayer3GetPointsWhileJumping == true)
            {
                scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
                scene.Add(new Particle(1, 1, false, false, true, false, false, true, false));
            }

            if (DoesPlayer3GetPointsWhileBlowingBubbles == true)
            {
                scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
                scene.Add(new Particle(1, 1, true, false, false, false, false, true, false));
            }
        }

        if (NumberOfPlayers >= 4)
        {
            scene.Add(new Player4ExtendScore(true)); //ex

            if (DoesPlayer4GetPointsWhileMoving == true)
            {
                scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
                scene.Add(new Particle(1, 1, false, true, false, false, false, false, true));
            }

            if (DoesPlayer4GetPointsWhileJumping == true)
            {
                scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
                scene.Add(new Particle(1, 1, false, false, true, false, false, false, true));
            }

            if (DoesPlayer4GetPointsWhileBlowingBubbles == true)
            {
                scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
                scene.Add(new Particle(1, 1, true, false, false, false, false, false, true));
            }
        }
    }

    /// <summary>
    /// Picks one of four fixed drop heights; any roll other than 1, 2 or 3 gives 400.
    /// </summary>
    private static int GetHeight()
    {
        int spot = Rand.Int(1, 4);

        if (spot == 1)
        {
            return 100;
        }

        if (spot == 2)
        {
            return 200;
        }

        if (spot == 3)
        {
            return 300;
        }

        return 400;
    }

    /// <summary>
    /// Alternates the entity's graphic between two colours. The countdown and current colour are
    /// private statics shared by every caller, so calls from different entities all advance the
    /// same timer. With rate 3 from a fresh reset the first swap comes on the fourth call and then
    /// every third call.
    /// </summary>
    public static void ColorChanger(Entity _flash, Color _firstColor, Color _secondColor, int rateOfChange = 3)
    {
        // The swap happens before the colour is applied, so the call that hits 0 already shows the
        // new colour.
        if(_colorChanger <= 0)
        {
            if (_isColor == true)
            {
                _isColor = false;
            }
            else
            {
                _isColor = true;
            }

            // Reloading and then decrementing in the same call is why swaps after the first come
            // every rateOfChange calls.
            _colorChanger = rateOfChange;
        }

        if(_isColor == true)
        {
            _flash.Graphic.Color = _firstColor;
        }
        else
        {
            _flash.Graphic.Color = _secondColor;
        }

        if (_colorChanger > 0)
        {
            _colorChanger--;
        }
    }

    /// <summary>
    /// False means the second colour shows first; LoadLevel resets it to false.
    /// </summary>
    private static bool _isColor = false;

    /// <summary>
    /// Countdown shared by every ColorChanger caller; LoadLevel resets it to 3.
    /// </summary>
    private static int _colorChanger = 3;

    /// <summary>
    /// Read only by AddAllLevelUI to decide which point particles each player gets.
    /// </summary>
    public static bool DoesPlayerGetPointsWhileMoving = false;
    public static bool DoesPlayer2GetPointsWhileMoving = false;
    public static bool DoesPlayer3GetPointsWhileMoving = false;
    public static bool DoesPlayer4GetPointsWhileMoving = false;

    public static bool DoesPlayerGetPointsWhileJumping = false;
    public static bool DoesPlayer2GetPointsWhileJumping = false;
    public static bool DoesPlayer3GetPointsWhileJumping = false;
    public static bool DoesPlayer4GetPointsWhileJumping = false;

    public static bool DoesPlayerGetPointsWhileBlowingBubbles = false;
    public static bool DoesPlayer2GetPointsWhileBlowingBubbles = false;
    public static bool DoesPlayer3GetPointsWhileBlowingBubbles = false;
    public static bool DoesPlayer4GetPointsWhileBlowingBubbles = false;
};
