/*
 * Keeps one shared, name-keyed table of Otter.Sound objects and plays entries from it on request.
 * Most effects are loaded several times from the same file, under keys that differ only by a
 * numeric suffix, so overlapping plays of one effect can each use an idle instance. Building a
 * SoundManager creates every instance through field initializers; the constructor then registers
 * them in the static dictionary. The static PlayRequestedSound reads only that dictionary, so an
 * instance must exist before any lookup succeeds. For each request it walks the suffix chain from
 * the base key to the first instance that is not playing, sets that instance's volume from how far
 * along the chain it went, and plays it unless the shared enable flag is off.
 */
using System;
using System.Collections.Generic;

namespace BubbleGame.Utility
{
    public class SoundManager
    {
        /// <summary>
        /// Field initializers run before this body, so every Otter.Sound field already holds its
        /// loaded sound when LoadSounds copies the references into the shared table.
        /// </summary>
        public SoundManager()
        {
           // Because sounds is static and LoadSounds uses Dictionary.Add, constructing a second
           // SoundManager throws ArgumentException at the first key already present, before any
           // other key from that call is registered.
           LoadSounds();
        }
        /// <summary>
        /// Shared by every instance and by the static player; the keys match the field names
        /// exactly, which is what the suffix arithmetic in PlayRequestedSound relies on. Lookups
        /// are case-sensitive string matches, so a misspelled key is found nowhere.
        /// </summary>
        public static Dictionary<string, Otter.Sound> sounds = new Dictionary<string, Otter.Sound>();
        /// <summary>
        /// Read only at the moment an idle instance is found; toggling it never stops a sound that
        /// is already playing.
        /// </summary>
        public static bool isSoundEnabled = true;

        //MUSIC
        private static Otter.Sound locatedSound;
        /// <summary>
        /// Music cues are registered once each, with no numbered copies, so a request for one that
        /// is already playing finds no second key and plays nothing rather than restarting or
        /// overlapping it.
        /// </summary>
        private Otter.Sound _princessesRescued = new Otter.Sound("assets/sfx/originalsfx/MusicPrincessesRescued.ogg");
        private Otter.Sound _gameOver = new Otter.Sound("assets/sfx/originalsfx/MusicGameOver.ogg");
        private Otter.Sound _extraLife = new Otter.Sound("assets/sfx/originalsfx/MusicGainLife.ogg");

        //NOTES
        private Otter.Sound _one = new Otter.Sound("assets/sfx/originalsfx/1.ogg");
        /// <summary>
        /// Single-instance cues like the music above: while one is playing, a repeat request is
        /// dropped.
        /// </summary>
        private Otter.Sound _two = new Otter.Sound("assets/sfx/originalsfx/2.ogg");
        private Otter.Sound _five = new Otter.Sound("assets/sfx/originalsfx/5.ogg");

        //PASSWORD
        private Otter.Sound _badPassword = new Otter.Sound("assets/sfx/originalsfx/badpassword.ogg");
        /// <summary>
        /// Both password cues are single entries and follow the same one-at-a-time behaviour.
        /// </summary>
        private Otter.Sound _goodPassword = new Otter.Sound("assets/sfx/originalsfx/passwordentered.ogg");

        // TRANSITION
        private Otter.Sound _paback = new Otter.Sound("assets/sfx/originalsfx/paback.ogg");
        /// <summary>
        /// The three open variants come from different files and are separate keys, not a suffix
        /// chain, so each is requested by its own name.
        /// </summary>
        private Otter.Sound _open = new Otter.Sound("assets/sfx/open.ogg");
        private Otter.Sound _openTwo = new Otter.Sound("assets/sfx/jumpOrOpen.ogg");
        private Otter.Sound _openThree = new Otter.Sound("assets/sfx/jumpOrOpen2.ogg");
        private Otter.Sound _close = new Otter.Sound("assets/sfx/Close.ogg");
        /// <summary>
        /// Four blip instances load the same file, giving a chain of _blip, _blip1, _blip2 and
        /// _blip3; up to four blips can overlap, each later one quieter.
        /// </summary>
        private Otter.Sound _blip = new Otter.Sound("assets/sfx/blip.ogg");
        private Otter.Sound _blip1 = new Otter.Sound("assets/sfx/blip.ogg");
        private Otter.Sound _blip2 = new Otter.Sound("assets/sfx/blip.ogg");
        private Otter.Sound _blip3 = new Otter.Sound("assets/sfx/blip.ogg");
        /// <summary>
        /// A single instance, so overlapping requests for the tone are dropped while it plays.
        /// </summary>
        private Otter.Sound _tone = new Otter.Sound("assets/sfx/singleTone.ogg");

        //BUBBLE SOUNDS
        private Otter.Sound _differentBubbleSound = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        /// <summary>
        /// The bubble chain holds 21 instances, _differentBubbleSound through
        /// _differentBubbleSound20, of one file. PlayRequestedSound only ever examines keys up to
        /// suffix 18, so the last two are never chosen.
        /// </summary>
        private Otter.Sound _differentBubbleSound1 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound2 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound3 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound4 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound5 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound6 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound7 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound8 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound9 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound10= new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound11= new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound12= new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound13= new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound14 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound15 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound16= new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound17 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound18 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound19 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _differentBubbleSound20 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");

        //BOTTLE SOUNDS
        private Otter.Sound _bounceBottle = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        /// <summary>
        /// Thirteen bottle-bounce instances, _bounceBottle through _bounceBottle12, all loaded from
        /// the same file and registered in suffix order below.
        /// </summary>
        private Otter.Sound _bounceBottle1 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle2 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle3 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle4 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle5 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle6 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle7 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle8 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle9 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle10 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle11 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");
        private Otter.Sound _bounceBottle12 = new Otter.Sound("assets/sfx/originalsfx/bouncebottle.ogg");

        //STEAL LIFE LOUD
        private Otter.Sound _stealLife = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");
        /// <summary>
        /// Eleven instances of the steal-life cue, base plus suffixes 1 to 10.
        /// </summary>
        private Otter.Sound _stealLife1 = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");
        private Otter.Sound _stealLife2 = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");
        private Otter.Sound _stealLife3 = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");
        private Otter.Sound _stealLife4 = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");
        private Otter.Sound _stealLife5 = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");
        private Otter.Sound _stealLife6 = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");
        private Otter.Sound _stealLife7 = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");
        private Otter.Sound _stealLife8 = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");
        private Otter.Sound _stealLife9 = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");
        private Otter.Sound _stealLife10 = new Otter.Sound("assets/sfx/originalsfx/stealLife.ogg");





        //SOUNDS
        private Otter.Sound _four = new Otter.Sound("assets/sfx/originalsfx/4.ogg");
        /// <summary>
        /// Six instances; the chain ends at _four5, so a seventh overlapping request finds no key
        /// and is dropped.
        /// </summary>
        private Otter.Sound _four1 = new Otter.Sound("assets/sfx/originalsfx/4.ogg");
        private Otter.Sound _four2 = new Otter.Sound("assets/sfx/originalsfx/4.ogg");
        private Otter.Sound _four3 = new Otter.Sound("assets/sfx/originalsfx/4.ogg");
        private Otter.Sound _four4 = new Otter.Sound("assets/sfx/originalsfx/4.ogg");
        private Otter.Sound _four5= new Otter.Sound("assets/sfx/originalsfx/4.ogg");

        /// <summary>
        /// Seven item-bounce instances, base plus suffixes 1 to 6, registered under the DROPPING
        /// SOUNDS heading in LoadSounds.
        /// </summary>
        private Otter.Sound _itemBounce = new Otter.Sound("assets/sfx/originalsfx/lightitembounce.ogg");
        private Otter.Sound _itemBounce1 = new Otter.Sound("assets/sfx/originalsfx/lightitembounce.ogg");
        private Otter.Sound _itemBounce2 = new Otter.Sound("assets/sfx/originalsfx/lightitembounce.ogg");
        private Otter.Sound _itemBounce3 = new Otter.Sound("assets/sfx/originalsfx/lightitembounce.ogg");
        private Otter.Sound _itemBounce4 = new Otter.Sound("assets/sfx/originalsfx/lightitembounce.ogg");
        private Otter.Sound _itemBounce5 = new Otter.Sound("assets/sfx/originalsfx/lightitembounce.ogg");
        private Otter.Sound _itemBounce6 = new Otter.Sound("assets/sfx/originalsfx/lightitembounce.ogg");

        /// <summary>
        /// Four book instances; a fifth simultaneous request falls off the end of the chain.
        /// </summary>
        private Otter.Sound _book = new Otter.Sound("assets/sfx/originalsfx/book.ogg");
        private Otter.Sound _book1 = new Otter.Sound("assets/sfx/originalsfx/book.ogg");
        private Otter.Sound _book2 = new Otter.Sound("assets/sfx/originalsfx/book.ogg");
        private Otter.Sound _book3 = new Otter.Sound("assets/sfx/originalsfx/book.ogg");

        /// <summary>
        /// The pop-enemy keys play the getBigGem file; the key name, not the file name, is what
        /// callers pass.
        /// </summary>
        private Otter.Sound _popEnemy = new Otter.Sound("assets/sfx/originalsfx/getBigGem.ogg");
        private Otter.Sound _popEnemy1 = new Otter.Sound("assets/sfx/originalsfx/getBigGem.ogg");
        private Otter.Sound _popEnemy2 = new Otter.Sound("assets/sfx/originalsfx/getBigGem.ogg");
        private Otter.Sound _popEnemy3 = new Otter.Sound("assets/sfx/originalsfx/getBigGem.ogg");
        private Otter.Sound _popEnemy4 = new Otter.Sound("assets/sfx/originalsfx/getBigGem.ogg");
        private Otter.Sound _popEnemy5 = new Otter.Sound("assets/sfx/originalsfx/getBigGem.ogg");

        /// <summary>
        /// Ten jump instances. Tracing an eleventh overlapping request: the walk reaches _jump9,
        /// finds it playing, builds _jump10, which is not registered, and the request ends with
        /// nothing played.
        /// </summary>
        private Otter.Sound _jump = new Otter.Sound("assets/sfx/originalsfx/jump.ogg");
        private Otter.Sound _jump1 = new Otter.Sound("assets/sfx/originalsfx/jump.ogg");
        private Otter.Sound _jump2 = new Otter.Sound("assets/sfx/originalsfx/jump.ogg");
        private Otter.Sound _jump3 = new Otter.Sound("assets/sfx/originalsfx/jump.ogg");
        private Otter.Sound _jump4 = new Otter.Sound("assets/sfx/originalsfx/jump.ogg");
        private Otter.Sound _jump5 = new Otter.Sound("assets/sfx/originalsfx/jump.ogg");
        private Otter.Sound _jump6 = new Otter.Sound("assets/sfx/originalsfx/jump.ogg");
        private Otter.Sound _jump7 = new Otter.Sound("assets/sfx/originalsfx/jump.ogg");
        private Otter.Sound _jump8 = new Otter.Sound("assets/sfx/originalsfx/jump.ogg");
        private Otter.Sound _jump9 = new Otter.Sound("assets/sfx/originalsfx/jump.ogg");

        /// <summary>
        /// Seven eat-cake instances, base plus suffixes 1 to 6.
        /// </summary>
        private Otter.Sound _eatCake = new Otter.Sound("assets/sfx/originalsfx/eatCake.ogg");
        private Otter.Sound _eatCake1 = new Otter.Sound("assets/sfx/originalsfx/eatCake.ogg");
        private Otter.Sound _eatCake2 = new Otter.Sound("assets/sfx/originalsfx/eatCake.ogg");
        private Otter.Sound _eatCake3 = new Otter.Sound("assets/sfx/originalsfx/eatCake.ogg");
        private Otter.Sound _eatCake4 = new Otter.Sound("assets/sfx/originalsfx/eatCake.ogg");
        private Otter.Sound _eatCake5 = new Otter.Sound("assets/sfx/originalsfx/eatCake.ogg");
        private Otter.Sound _eatCake6 = new Otter.Sound("assets/sfx/originalsfx/eatCake.ogg");



        //BLOW BUBBLE SOUND
        private Otter.Sound _blowBubble = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        /// <summary>
        /// The largest chain, 27 instances up to _blowBubble26, yet the walk stops after examining
        /// _blowBubble18, so no more than 19 blown-bubble sounds can overlap.
        /// </summary>
        private Otter.Sound _blowBubble1 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble2 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble3 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble4 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble5 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble6 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble7 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble8 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble9 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble10 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble11 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble12 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble13 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble14 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble15 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble16 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble17 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble18 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble19 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble20 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble21 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble22 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble23 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble24 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble25 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");
        private Otter.Sound _blowBubble26 = new Otter.Sound("assets/sfx/originalsfx/blowBubbleNormal.ogg");

        //DEATH SOUND
        private Otter.Sound _death = new Otter.Sound("assets/sfx/originalsfx/death.ogg");
        /// <summary>
        /// Five death-cue instances, base plus suffixes 1 to 4.
        /// </summary>
        private Otter.Sound _death1 = new Otter.Sound("assets/sfx/originalsfx/death.ogg");
        private Otter.Sound _death2 = new Otter.Sound("assets/sfx/originalsfx/death.ogg");
        private Otter.Sound _death3 = new Otter.Sound("assets/sfx/originalsfx/death.ogg");
        private Otter.Sound _death4 = new Otter.Sound("assets/sfx/originalsfx/death.ogg");


        //WATER SOUNDS
        private Otter.Sound _waterDropRush = new Otter.Sound("assets/sfx/originalsfx/waterdroprush.ogg");
        /// <summary>
        /// Six water instances, base plus suffixes 1 to 5.
        /// </summary>
        private Otter.Sound _waterDropRush1 = new Otter.Sound("assets/sfx/originalsfx/waterdroprush.ogg");
        private Otter.Sound _waterDropRush2= new Otter.Sound("assets/sfx/originalsfx/waterdroprush.ogg");
        private Otter.Sound _waterDropRush3 = new Otter.Sound("assets/sfx/originalsfx/waterdroprush.ogg");
        private Otter.Sound _waterDropRush4 = new Otter.Sound("assets/sfx/originalsfx/waterdroprush.ogg");
        private Otter.Sound _waterDropRush5 = new Otter.Sound("assets/sfx/originalsfx/waterdroprush.ogg");


        /// <summary>
        /// This chain loads the same file as the _differentBubbleSound chain but owns separate
        /// Otter.Sound objects, so the two chains track their playing state independently and do
        /// not share idle slots.
        /// </summary>
        private Otter.Sound _eatCakeTwo= new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _eatCakeTwo1 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _eatCakeTwo2 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _eatCakeTwo3 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _eatCakeTwo4 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _eatCakeTwo5 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _eatCakeTwo6 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _eatCakeTwo7 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");
        private Otter.Sound _eatCakeTwo8 = new Otter.Sound("assets/sfx/originalsfx/differentbubblesound.ogg");

        //FIRE BLAST SOUND
        private Otter.Sound _fireBlast = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        /// <summary>
        /// Sixteen fire-blast instances, base plus suffixes 1 to 15.
        /// </summary>
        private Otter.Sound _fireBlast1 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast2 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast3 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast4 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast5 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast6 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast7 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast8 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast9 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast10 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast11 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast12 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast13 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast14 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");
        private Otter.Sound _fireBlast15 = new Otter.Sound("assets/sfx/originalsfx/fireblast.ogg");


        //ZAP SOUND
        private Otter.Sound _zap = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        /// <summary>
        /// Twenty-one zap instances; as with the bubble chain, only those up to _zap18 are ever
        /// reached by the walk.
        /// </summary>
        private Otter.Sound _zap1 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap2 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap3 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap4 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap5 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap6 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap7 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap8 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap9 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap10 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap11 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap12 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap13 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap14 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap15 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap16 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap17 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap18 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap19 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");
        private Otter.Sound _zap20 = new Otter.Sound("assets/sfx/originalsfx/zap.ogg");



        //SPECIAL FOOD
        private Otter.Sound _gotLightningBottle = new Otter.Sound("assets/sfx/originalsfx/gotlightingbottle.ogg");
        /// <summary>
        /// The key names spell Lightning while the file name is spelled differently; callers must
        /// use the key as written here.
        /// </summary>
        private Otter.Sound _gotLightningBottle1 = new Otter.Sound("assets/sfx/originalsfx/gotlightingbottle.ogg");
        private Otter.Sound _gotLightningBottle2 = new Otter.Sound("assets/sfx/originalsfx/gotlightingbottle.ogg");
        private Otter.Sound _gotLightningBottle3 = new Otter.Sound("assets/sfx/originalsfx/gotlightingbottle.ogg");
        private Otter.Sound _gotLightningBottle4 = new Otter.Sound("assets/sfx/originalsfx/gotlightingbottle.ogg");







        /// <summary>
        /// Registers each field under a key equal to its own name. The order inside a chain does
        /// not affect lookup, since the dictionary is keyed; what matters is that every chain runs
        /// base, base1, base2 and so on with no gaps, because PlayRequestedSound derives each next
        /// key from the previous one and stops at the first missing key.
        /// </summary>
        public void LoadSounds()
        {
            //MUSIC
            sounds.Add("_princessesRescued", _princessesRescued);
            // Music entries, one key each.
            sounds.Add("_gameOver", _gameOver);
            sounds.Add("_extraLife", _extraLife);

            //NOTES 
            sounds.Add("_one", _one);
            // Note cues, one key each; _four is not here but forms its own chain further down.
            sounds.Add("_two", _two);
            sounds.Add("_five", _five);

            //PASSWORD
            sounds.Add("_badPassword", _badPassword);
            // Password cues, one key each.
            sounds.Add("_goodPassword", _goodPassword);

            //TRANSITION
            sounds.Add("_paback", _paback);
            // The open and close cues are separate single keys; only the blip entries below form a
            // suffix chain.
            sounds.Add("_open", _open);
            sounds.Add("_openTwo", _openTwo);
            sounds.Add("_openThree", _openThree);
            sounds.Add("_close", _close);
            // Blip chain, base then suffixes 1 to 3.
            sounds.Add("_blip", _blip);
            sounds.Add("_blip1", _blip1);
            sounds.Add("_blip2", _blip2);
            sounds.Add("_blip3", _blip3);
            sounds.Add("_tone", _tone);

            //BUBBLE SOUNDS
            sounds.Add("_differentBubbleSound", _differentBubbleSound);
            // Bubble chain continuing from the base key above, suffixes 1 to 20 in order.
            sounds.Add("_differentBubbleSound1", _differentBubbleSound1);
            sounds.Add("_differentBubbleSound2", _differentBubbleSound2);
            sounds.Add("_differentBubbleSound3", _differentBubbleSound3);
            sounds.Add("_differentBubbleSound4", _differentBubbleSound4);
            sounds.Add("_differentBubbleSound5", _differentBubbleSound5);
            sounds.Add("_differentBubbleSound6", _differentBubbleSound6);
            sounds.Add("_differentBubbleSound7", _differentBubbleSound7);
            sounds.Add("_differentBubbleSound8", _differentBubbleSound8);
            sounds.Add("_differentBubbleSound9", _differentBubbleSound9);
            sounds.Add("_differentBubbleSound10", _differentBubbleSound10);
            sounds.Add("_differentBubbleSound11", _differentBubbleSound11);
            sounds.Add("_differentBubbleSound12", _differentBubbleSound12);
            sounds.Add("_differentBubbleSound13", _differentBubbleSound13);
            sounds.Add("_differentBubbleSound14", _differentBubbleSound14);
            sounds.Add("_differentBubbleSound15", _differentBubbleSound15);
            sounds.Add("_differentBubbleSound16", _differentBubbleSound16);
            sounds.Add("_differentBubbleSound17", _differentBubbleSound17);
            sounds.Add("_differentBubbleSound18", _differentBubbleSound18);
            sounds.Add("_differentBubbleSound19", _differentBubbleSound19);
            sounds.Add("_differentBubbleSound20", _differentBubbleSound20);


            //BOTTLE SOUNDS
            sounds.Add("_bounceBottle", _bounceBottle);
            // Bottle chain, suffixes 1 to 12.
            sounds.Add("_bounceBottle1", _bounceBottle1);
            sounds.Add("_bounceBottle2", _bounceBottle2);
            sounds.Add("_bounceBottle3", _bounceBottle3);
            sounds.Add("_bounceBottle4", _bounceBottle4);
            sounds.Add("_bounceBottle5", _bounceBottle5);
            sounds.Add("_bounceBottle6", _bounceBottle6);
            sounds.Add("_bounceBottle7", _bounceBottle7);
            sounds.Add("_bounceBottle8", _bounceBottle8);
            sounds.Add("_bounceBottle9", _bounceBottle9);
            sounds.Add("_bounceBottle10", _bounceBottle10);
            sounds.Add("_bounceBottle11", _bounceBottle11);
            sounds.Add("_bounceBottle12", _bounceBottle12);


            //STEAL LIFE LOUD
            sounds.Add("_stealLife", _stealLife);
            // Steal-life chain, suffixes 1 to 10.
            sounds.Add("_stealLife1", _stealLife1);
            sounds.Add("_stealLife2", _stealLife2);
            sounds.Add("_stealLife3", _stealLife3);
            sounds.Add("_stealLife4", _stealLife4);
            sounds.Add("_stealLife5", _stealLife5);
            sounds.Add("_stealLife6", _stealLife6);
            sounds.Add("_stealLife7", _stealLife7);
            sounds.Add("_stealLife8", _stealLife8);
            sounds.Add("_stealLife9", _stealLife9);
            sounds.Add("_stealLife10", _stealLife10);


            //SOUNDS
            sounds.Add("_four", _four);
            // Chain for the 4.ogg instances, suffixes 1 to 5.
            sounds.Add("_four1", _four1);
            sounds.Add("_four2", _four2);
            sounds.Add("_four3", _four3);
            sounds.Add("_four4", _four4);
            sounds.Add("_four5", _four5);




            //DROPPING SOUNDS
            sounds.Add("_itemBounce", _itemBounce);
            // Item-bounce chain, suffixes 1 to 6.
            sounds.Add("_itemBounce1", _itemBounce1);
            sounds.Add("_itemBounce2", _itemBounce2);
            sounds.Add("_itemBounce3", _itemBounce3);
            sounds.Add("_itemBounce4", _itemBounce4);
            sounds.Add("_itemBounce5", _itemBounce5);
            sounds.Add("_itemBounce6", _itemBounce6);

            // Book chain, base then suffixes 1 to 3.
            sounds.Add("_book", _book);
            sounds.Add("_book1", _book1);
            sounds.Add("_book2", _book2);
            sounds.Add("_book3", _book3);

            //POP ENEMY
            sounds.Add("_popEnemy", _popEnemy);
            // Pop-enemy chain, suffixes 1 to 5.
            sounds.Add("_popEnemy1", _popEnemy1);
            sounds.Add("_popEnemy2", _popEnemy2);
            sounds.Add("_popEnemy3", _popEnemy3);
            sounds.Add("_popEnemy4", _popEnemy4);
            sounds.Add("_popEnemy5", _popEnemy5);

            //JUMP
            sounds.Add("_jump", _jump);
            // Jump chain, suffixes 1 to 9.
            sounds.Add("_jump1", _jump1);
            sounds.Add("_jump2", _jump2);
            sounds.Add("_jump3", _jump3);
            sounds.Add("_jump4", _jump4);
            sounds.Add("_jump5", _jump5);
            sounds.Add("_jump6", _jump6);
            sounds.Add("_jump7", _jump7);
            sounds.Add("_jump8", _jump8);
            sounds.Add("_jump9", _jump9);

            //EAT CAKE
            sounds.Add("_eatCake", _eatCake);
            // Eat-cake chain, suffixes 1 to 6.
            sounds.Add("_eatCake1", _eatCake1);
            sounds.Add("_eatCake2", _eatCake2);
            sounds.Add("_eatCake3", _eatCake3);
            sounds.Add("_eatCake4", _eatCake4);
            sounds.Add("_eatCake5", _eatCake5);
            sounds.Add("_eatCake6", _eatCake6);


            //BLOW BUBBLE
            sounds.Add("_blowBubble", _blowBubble);
            // Blow-bubble chain, suffixes 1 to 26.
            sounds.Add("_blowBubble1", _blowBubble1);
            sounds.Add("_blowBubble2", _blowBubble2);
            sounds.Add("_blowBubble3", _blowBubble3);
            sounds.Add("_blowBubble4", _blowBubble4);
            sounds.Add("_blowBubble5", _blowBubble5);
            sounds.Add("_blowBubble6", _blowBubble6);
            sounds.Add("_blowBubble7", _blowBubble7);
            sounds.Add("_blowBubble8", _blowBubble8);
            sounds.Add("_blowBubble9", _blowBubble9);
            sounds.Add("_blowBubble10", _blowBubble10);
            sounds.Add("_blowBubble11", _blowBubble11);
            sounds.Add("_blowBubble12", _blowBubble12);
            sounds.Add("_blowBubble13", _blowBubble13);
            sounds.Add("_blowBubble14", _blowBubble14);
            sounds.Add("_blowBubble15", _blowBubble15);
            sounds.Add("_blowBubble16", _blowBubble16);
            sounds.Add("_blowBubble17", _blowBubble17);
            sounds.Add("_blowBubble18", _blowBubble18);
            sounds.Add("_blowBubble19", _blowBubble19);
            sounds.Add("_blowBubble20", _blowBubble20);
            sounds.Add("_blowBubble21", _blowBubble21);
            sounds.Add("_blowBubble22", _blowBubble22);
            sounds.Add("_blowBubble23", _blowBubble23);
            sounds.Add("_blowBubble24", _blowBubble24);
            sounds.Add("_blowBubble25", _blowBubble25);
            sounds.Add("_blowBubble26", _blowBubble26);

            //DEATH SOUND
            sounds.Add("_death", _death);
            // Death chain, suffixes 1 to 4.
            sounds.Add("_death1", _death1);
            sounds.Add("_death2", _death2);
            sounds.Add("_death3", _death3);
            sounds.Add("_death4", _death4);

            //WATER SOUNDS
            sounds.Add("_waterDropRush", _waterDropRush);
            // Water chain, suffixes 1 to 5.
            sounds.Add("_waterDropRush1", _waterDropRush1);
            sounds.Add("_waterDropRush2", _waterDropRush2);
            sounds.Add("_waterDropRush3", _waterDropRush3);
            sounds.Add("_waterDropRush4", _waterDropRush4);
            sounds.Add("_waterDropRush5", _waterDropRush5);

            // Second eat-cake chain, base then suffixes 1 to 8, kept apart from the first one.
            sounds.Add("_eatCakeTwo", _eatCakeTwo);
            sounds.Add("_eatCakeTwo1", _eatCakeTwo1);
            sounds.Add("_eatCakeTwo2", _eatCakeTwo2);
            sounds.Add("_eatCakeTwo3", _eatCakeTwo3);
            sounds.Add("_eatCakeTwo4", _eatCakeTwo4);
            sounds.Add("_eatCakeTwo5", _eatCakeTwo5);
            sounds.Add("_eatCakeTwo6", _eatCakeTwo6);
            sounds.Add("_eatCakeTwo7", _eatCakeTwo7);
            sounds.Add("_eatCakeTwo8", _eatCakeTwo8);

            //FIRE BLAST
            sounds.Add("_fireBlast", _fireBlast);
            // Fire-blast chain, suffixes 1 to 15.
            sounds.Add("_fireBlast1", _fireBlast1);
            sounds.Add("_fireBlast2", _fireBlast2);
            sounds.Add("_fireBlast3", _fireBlast3);
            sounds.Add("_fireBlast4", _fireBlast4);
            sounds.Add("_fireBlast5", _fireBlast5);
            sounds.Add("_fireBlast6", _fireBlast6);
            sounds.Add("_fireBlast7", _fireBlast7);
            sounds.Add("_fireBlast8", _fireBlast8);
            sounds.Add("_fireBlast9", _fireBlast9);
            sounds.Add("_fireBlast10", _fireBlast10);
            sounds.Add("_fireBlast11", _fireBlast11);
            sounds.Add("_fireBlast12", _fireBlast12);
            sounds.Add("_fireBlast13", _fireBlast13);
            sounds.Add("_fireBlast14", _fireBlast14);
            sounds.Add("_fireBlast15", _fireBlast15);

            //ZAP SOUND
            sounds.Add("_zap", _zap);
            // Zap chain, suffixes 1 to 20.
            sounds.Add("_zap1", _zap1);
            sounds.Add("_zap2", _zap2);
            sounds.Add("_zap3", _zap3);
            sounds.Add("_zap4", _zap4);
            sounds.Add("_zap5", _zap5);
            sounds.Add("_zap6", _zap6);
            sounds.Add("_zap7", _zap7);
            sounds.Add("_zap8", _zap8);
            sounds.Add("_zap9", _zap9);
            sounds.Add("_zap10", _zap10);
            sounds.Add("_zap11", _zap11);
            sounds.Add("_zap12", _zap12);
            sounds.Add("_zap13", _zap13);
            sounds.Add("_zap14", _zap14);
            sounds.Add("_zap15", _zap15);
            sounds.Add("_zap16", _zap16);
            sounds.Add("_zap17", _zap17);
            sounds.Add("_zap18", _zap18);
            sounds.Add("_zap19", _zap19);
            sounds.Add("_zap20", _zap20);

            //SPECIAL FOOD
            sounds.Add("_gotLightningBottle", _gotLightningBottle);
            // Lightning-bottle chain, suffixes 1 to 4.
            sounds.Add("_gotLightningBottle1", _gotLightningBottle1);
            sounds.Add("_gotLightningBottle2", _gotLightningBottle2);
            sounds.Add("_gotLightningBottle3", _gotLightningBottle3);
            sounds.Add("_gotLightningBottle4", _gotLightningBottle4);
        }

        /// <summary>
        /// Holds the volume the current caller asked for, so the loop can still tell the default
        /// request of 1 from a custom one after the local volume is changed. It is static and
        /// overwritten on every call.
        /// </summary>
        private static float _volume = 0f;
        /// <summary>
        /// An instance-level wrapper over the static flag: setting it through any SoundManager
        /// turns playback on or off for every caller of PlayRequestedSound.
        /// </summary>
        public bool SoundIsEnabled
        {
            get
            {
                return isSoundEnabled;
            }
            set
            {
                isSoundEnabled = value;
            }
        }
        /// <summary>
        /// Callers pass a chain's base key, such as _jump, not a numbered one. The method tries
        /// base, then base1, base2 and so on, one key per pass, until it finds an instance that is
        /// not playing. A missing key, whether a misspelling or the end of a short chain, leaves
        /// locatedSound null. Reading IsPlaying on it then throws, and the empty catch ends the
        /// call silently. Nothing is returned, so a caller cannot tell whether a sound was played.
        /// </summary>
        public static void PlayRequestedSound(string sound, float volume = 1f)
        {

            // Saved before the loop because the local volume is overwritten when a slot is found,
            // and the branch choice below compares against the original request.
            _volume = volume;
            // Any exception inside the walk, including the null lookup at a chain's end, is
            // swallowed here, so a failed request has no effect beyond leaving locatedSound at
            // null.
            try {
                // c counts passes. Pass c examines the key with suffix c minus 1, none on the
                // first pass, and c also picks the volume step. With the bound of 20, pass 19
                // examines suffix 18 and at most builds the suffix-19 key without looking it up.
                for (int c = 1; c < 20; c++)
            {            
                // TryGetValue writes null into the shared field when the key is absent, which is
                // what turns a missing key into the caught exception on the next line.
                sounds.TryGetValue(sound,out locatedSound);
                        // A busy instance sends the walk on to the next key; an idle one goes to
                        // the else branch and, if enabled, is played.
                        if (locatedSound.IsPlaying)
                        {
                        // On the first pass the name is still the bare base key, so there is no
                        // suffix to remove before appending 1.
                        if (c != 1)
                        {
                            // The suffix to strip is the one appended on the previous pass, c
                            // minus 1. It has two characters once that value reaches 10. For
                            // example, on pass 11 the name _zap10 loses 10 and becomes _zap11.
                            if ((c - 1).ToString().Length > 1)
                            {
                                // Removing exactly the digit count of c minus 1 assumes the caller
                                // passed an unsuffixed key. If _jump3 were passed and busy, pass 1
                                // would append 1 to make _jump31, which is not registered.
                                sound = sound.Substring(0, sound.Length - 2);
                            }
                            else
                            {
                                sound = sound.Substring(0, sound.Length - 1);
                            }
                        }
                        // Builds the next key in the chain, for example _jump on pass 1 becomes
                        // _jump1, and _jump1 on pass 2 becomes _jump2.
                        sound += c.ToString();
                        // This lookup is repeated at the top of the next pass before use, so its
                        // result only matters if the loop ends here on pass 19.
                        sounds.TryGetValue(sound,out locatedSound);
                        }
                else
                {
                    // With playback disabled, the idle instance is neither played nor followed by
                    // a break, so the loop keeps checking the same idle key until its 19 passes
                    // run out.
                    if (isSoundEnabled == true)
                    {
                        // An exact default volume of 1 selects the fixed fade table below. Any
                        // other request uses the caller's value with a small cut instead.
                        if (_volume == 1f)
                        {
                            // Slot position sets loudness: the base instance plays at full volume
                            // and each busier chain position plays quieter, so stacked copies of
                            // one effect do not add up to a loud burst.
                            if (c == 1)
                            {
                                volume = 1f;
                            }
                            else if (c == 2)
                            {
                                // Second slot, key with suffix 1.
                                volume = .9f;
                            }
                            else if (c == 3)
                            {
                                // Third slot, suffix 2; the steps continue at 0.1 per slot down to
                                // 0.1 on pass 10.
                                volume = .8f;
                            }
                            else if (c == 4)
                            {
                                volume = .7f;
                            }
                            else if (c == 5)
                            {
                                volume = .6f;
                            }
                            else if (c == 6)
                            {
                                volume = .5f;
                            }
                            else if (c == 7)
                            {
                                volume = .4f;
                            }
                            else if (c == 8)
                            {
                                volume = .3f;
                            }
                            else if (c == 9)
                            {
                                volume = .2f;
                            }
                            else if (c == 10)
                            {
                                volume = .1f;
                            }
                            else if (c == 11)
                            {
                                // Pass 11, the key with suffix 10, drops only to 0.09, a much
                                // smaller step than the ones before it.
                                volume = .09f;
                            }
                            else if (c >= 12)
                            {
                                // Every slot from pass 12 on, suffixes 11 through 18, plays at
                                // 0.08.
                                volume = .08f;
                            }
                        }
                        else
                        {
                            // Custom volumes are not scaled by slot; they get one fixed reduction
                            // chosen by which band c falls in.
                            if (c == 1)
                            {
                                // The base instance plays at exactly the requested volume.
                                volume = _volume;
                            }
                            else if (c >= 2 && c < 12 && volume > .01f)
                            {
                                // The local volume still equals the caller's value at this point,
                                // so the cut is a single 0.02 whatever the pass. For example, a
                                // request of 0.5 that lands on pass 3 plays at 0.48. Requests at
                                // or below 0.01 are left unchanged.
                                volume -= .02f;
                            }
                            else if (c >= 12 && volume > .01f)
                            {
                                // Later slots take a cut of 0.1 instead; for example, 0.5 on pass
                                // 12 plays at 0.4. Any request above 0.01 gets the cut, so one
                                // below 0.1 ends up negative and is passed to the sound as it is.
                                volume -= .1f;
                            }
                        }
                        // Set on the shared Otter.Sound object itself, so it stays in force for
                        // that instance until the next time it is chosen.
                        locatedSound.Volume = volume;
                        // Only instances found idle reach this call, so a sound that is already
                        // running is never restarted from here.
                        locatedSound.Play();
                        // Exactly one instance plays per enabled call. Leaving the loop here also
                        // stops the walk from renaming the key any further.
                        break;
                    }
                }
            }
            }
            catch(Exception e) { }
        }
    }
}
