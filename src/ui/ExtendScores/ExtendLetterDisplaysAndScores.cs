/*
 * Shows each player's extend letters as small sprites fixed to the screen edges or bottom row. One
 * score entity per player (PlayerExtendScore for player one, then Player2, Player3 and
 * Player4ExtendScore) turns that player's extend list in Global into requests on its static Add
 * flags during its first Update; other code can also raise those flags. For each request it adds a
 * letter display, unless one of that type already overlaps its hitbox. Each display (TDisplay,
 * XDisplay, EredDisplay and the other letter types used here) moves itself every frame relative to
 * the camera. It picks its slot from Global.NumberOfPlayers and the one player flag it was built
 * with. Raising a class's static DestroyUI flag makes its next Update remove the overlapping
 * letters through their Destroy methods.
 */
namespace BubbleGame.ui.ExtendScores {
    using System;
    using Otter;

    /// <summary>
    /// Sprite entity for one letter, tagged TDISPLAY so that score entities can find it with
    /// Collide. Every caller shown sets exactly one of the four constructor flags, which chooses
    /// the player slot the letter follows.
    /// </summary>
    internal class TDisplay : Entity {
        private Spritemap<string> _spriteMap;

        /// <summary>
        /// The four player flags select the branch in Update. If more than one were true, the later
        /// branch would win, because each branch assigns both X and Y.
        /// </summary>
        private bool _isPlayerOne;

        private bool _isPlayerTwo;

        private bool _isPlayerThree;

        private bool _isPlayerFour;

        /// <summary>
        /// Pixel distance from the slot's origin. It is added to Y in a side column and to X in the
        /// bottom row, and EredDisplay uses 0 and XDisplay 16, so this letter sits third. For
        /// example, player one's T is at y = 340 + 32 = 372 relative to the camera.
        /// </summary>
        private int _letterOffset = 32;

        public TDisplay(bool isPlayerOne, bool isPlayerTwo, bool isPlayerThree, bool isPlayerFour) {
            _isPlayerOne = isPlayerOne;
            _isPlayerTwo = isPlayerTwo;
            _isPlayerThree = isPlayerThree;
            _isPlayerFour = isPlayerFour;
            // The 16x16 hitbox matches one sprite cell and carries the tag that
            // AmICollidingWithTDISPLAY and the DestroyUI branches search for.
            SetHitbox(16, 16, new[] { (int)Global.Type.TDISPLAY });
            // The sheet is cut into 16x16 cells, and the "t" animation below uses cell 50 as its
            // only frame.
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("t", new[] { 50 }, new[] { 1f, 1f });
            Graphic = _spriteMap;
            // Starting the one-frame animation here means the letter shows from its first render,
            // before Update has placed it.
            _spriteMap.Play("t");
        }

        /// <summary>
        /// Recomputes the position every frame from CameraX and CameraY, so the letter stays in the
        /// same screen spot while the camera scrolls. Side-column slots are x 0 (player one) or x
        /// 704 (last player) at y 340 plus the offset; bottom-row slots are y 464 at x 144 or 368
        /// plus the offset.
        /// </summary>
        public override void Update() {
            base.Update();

            // With one player only player one's slot exists; a letter built for any other player
            // is not moved and keeps its current position.
            if (Global.NumberOfPlayers == 1 && _isPlayerOne) {
                X = Scene.CameraX + 0;
                Y = Scene.CameraY + 340 + _letterOffset;
            }

            if (Global.NumberOfPlayers == 2) {
                if (_isPlayerOne) {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }

                if (_isPlayerTwo) {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }
            }

            // With three players, player two moves to the bottom row and player three takes the
            // right column that player two uses in a two-player game.
            if (Global.NumberOfPlayers == 3) {
                if (_isPlayerOne) {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }

                if (_isPlayerTwo) {
                    X = Scene.CameraX + 144 + _letterOffset;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerThree) {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }
            }

            // With four players, players two and three share the bottom row. For example, player
            // three's T is at x = CameraX + 368 + 32 = CameraX + 400, y = CameraY + 464.
            if (Global.NumberOfPlayers == 4) {
                if (_isPlayerOne) {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }

                if (_isPlayerTwo) {
                    X = Scene.CameraX + 144 + _letterOffset;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerThree) {
                    X = Scene.CameraX + 368 + _letterOffset;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerFour) {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }
            }
        }

        /// <summary>
        /// Takes the entity out of its scene; the score entities call this after finding the letter
        /// by its tag.
        /// </summary>
        public void Destroy() {
            RemoveSelf();
        }
    }

    /// <summary>
    /// Same placement logic as TDisplay, but tagged XDISPLAY and drawn from cell 49. Its 16-pixel
    /// offset places it one cell after EredDisplay and one before TDisplay.
    /// </summary>
    internal class XDisplay : Entity {
        private Spritemap<string> _spriteMap;

        private bool _isPlayerOne;

        private bool _isPlayerTwo;

        private bool _isPlayerThree;

        private bool _isPlayerFour;

        /// <summary>
        /// For example, player two in a two-player game: x = CameraX + 704, y = CameraY + 340 + 16
        /// = CameraY + 356.
        /// </summary>
        private int _letterOffset = 16;

        public XDisplay(bool isPlayerOne, bool isPlayerTwo, bool isPlayerThree, bool isPlayerFour) {
            _isPlayerOne = isPlayerOne;
            _isPlayerTwo = isPlayerTwo;
            _isPlayerThree = isPlayerThree;
            _isPlayerFour = isPlayerFour;
            // The XDISPLAY tag is what the score entities' Collide calls and Destroy casts depend
            // on.
            SetHitbox(16, 16, new[] { (int)Global.Type.XDISPLAY });
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("x", new[] { 49 }, new[] { 1f, 1f });
            Graphic = _spriteMap;
            _spriteMap.Play("x");
        }

        /// <summary>
        /// Mirrors TDisplay.Update with a different offset, so any change to the slot layout has to
        /// be repeated in each display class.
        /// </summary>
        public override void Update() {
            base.Update();

            if (Global.NumberOfPlayers == 1 && _isPlayerOne) {
                X = Scene.CameraX + 0;
                Y = Scene.CameraY + 340 + _letterOffset;
            }

            if (Global.NumberOfPlayers == 2) {
                if (_isPlayerOne) {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }

                if (_isPlayerTwo) {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }
            }

            if (Global.NumberOfPlayers == 3) {
                if (_isPlayerOne) {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }

                // Player two in a three- or four-player game: x = CameraX + 144 + 16 = CameraX +
                // 160, y = CameraY + 464.
                if (_isPlayerTwo) {
                    X = Scene.CameraX + 144 + _letterOffset;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerThree) {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }
            }

            if (Global.NumberOfPlayers == 4) {
                if (_isPlayerOne) {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }

                if (_isPlayerTwo) {
                    X = Scene.CameraX + 144 + _letterOffset;
                    Y = Scene.CameraY + 464;
                }

                // Player three in a four-player game: x = CameraX + 368 + 16 = CameraX + 384.
                if (_isPlayerThree) {
                    X = Scene.CameraX + 368 + _letterOffset;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerFour) {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }
            }
        }

        /// <summary>
        /// Called by a score entity when its DestroyUI flag is handled.
        /// </summary>
        public void Destroy() {
            RemoveSelf();
        }
    }

    /// <summary>
    /// Letter display with no offset: it sits on each slot's origin, and XDisplay and TDisplay add
    /// 16 and 32 to these coordinates. It is tagged EREDDISPLAY and drawn from cell 48.
    /// </summary>
    internal class EredDisplay : Entity {
        private Spritemap<string> _spriteMap;

        private bool _isPlayerOne;

        private bool _isPlayerTwo;

        private bool _isPlayerThree;

        private bool _isPlayerFour;

        public EredDisplay(bool isPlayerOne, bool isPlayerTwo, bool isPlayerThree, bool isPlayerFour) {
            _isPlayerOne = isPlayerOne;
            _isPlayerTwo = isPlayerTwo;
            _isPlayerThree = isPlayerThree;
            _isPlayerFour = isPlayerFour;
            SetHitbox(16, 16, new[] { (int)Global.Type.EREDDISPLAY });
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("ered", new[] { 48 }, new[] { 1f, 1f });
            Graphic = _spriteMap;
            _spriteMap.Play("ered");
        }

        /// <summary>
        /// Same branches as the other displays without the offset term. For example, with four
        /// players, player three is at x = CameraX + 368, y = CameraY + 464.
        /// </summary>
        public override void Update() {
            base.Update();

            if (Global.NumberOfPlayers == 1 && _isPlayerOne) {
                X = Scene.CameraX + 0;
                Y = Scene.CameraY + 340;
            }

            if (Global.NumberOfPlayers == 2) {
                if (_isPlayerOne) {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340;
                }

                if (_isPlayerTwo) {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340;
                }
            }

            // With three players, the right column belongs to player three, not player two.
            if (Global.NumberOfPlayers == 3) {
                if (_isPlayerOne) {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340;
                }

                if (_isPlayerTwo) {
                    X = Scene.CameraX + 144;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerThree) {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340;
                }
            }

            if (Global.NumberOfPlayers == 4) {
                if (_isPlayerOne) {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340;
                }

                if (_isPlayerTwo) {
                    X = Scene.CameraX + 144;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerThree) {
                    X = Scene.CameraX + 368;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerFour) {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340;
                }
            }
        }

        /// <summary>
        /// Used by the DestroyUI branches after a Collide on the EREDDISPLAY tag.
        /// </summary>
        public void Destroy() {
            RemoveSelf();
        }
    }

    /// <summary>
    /// Score holder for player four, always placed at the right column (704, 340) with an untagged
    /// hitbox 16 wide and 100 tall. Its static flags are shared by all instances, so whichever
    /// instance updates first consumes a request.
    /// </summary>
    internal class Player4ExtendScore : Entity {
        /// <summary>
        /// Any code can raise this. The next Update clears it and removes the letter displays
        /// overlapping this entity.
        /// </summary>
        public static bool DestroyUI;

        /// <summary>
        /// Request flags, one per letter type. They are raised by the level-start scan or by
        /// outside code, and each Update clears every raised flag and adds at most one display for
        /// it.
        /// </summary>
        public static bool AddEred;
        public static bool AddX;
        public static bool AddT;
        public static bool AddEgreen;
        public static bool AddN;
        public static bool AddD;

        /// <summary>
        /// True makes the first Update copy Global.Player4Extend into the Add flags. It is cleared
        /// before the scan, so the scan runs once per instance.
        /// </summary>
        private bool _levelStart = true;

        /// <summary>
        /// Passing false skips that scan, so letters appear only when something raises the static
        /// flags.
        /// </summary>
        public Player4ExtendScore(bool levelStart = true) {
            _levelStart = levelStart;

            X = 704;
            Y = 340;

            // No tag is given, so the Collide calls below look only for the display tags, using
            // this box at this entity's position.
            SetHitbox(16, 100);
        }

        public override void Update() {
            base.Update();

            if (_levelStart) {
                _levelStart = false;
                // String.Contains matches substrings, so one entry can raise several flags: "ered"
                // raises AddEred and AddD, and "egreen" raises AddEgreen and AddN.
                foreach (string e in Global.Player4Extend) {
                    if (e.Contains("ered")) {
                        AddEred = true;
                    }

                    if (e.Contains("x")) {
                        AddX = true;
                    }

                    if (e.Contains("t")) {
                        AddT = true;
                    }

                    if (e.Contains("egreen")) {
                        AddEgreen = true;
                    }

                    if (e.Contains("n")) {
                        AddN = true;
                    }

                    if (e.Contains("d")) {
                        AddD = true;
                    }
                }
            }

            // A letter is added only when no display of its type already overlaps this hitbox and
            // the list's own Contains reports it. The second test looks at the whole collection,
            // not at one entry's text, and repeating a request while the letter is shown adds
            // nothing.
            if (AddEred) {
                AddEred = false;
                if (!AmICollidingWithEREDDISPLAY() && Global.Player4Extend.Contains("ered")) {
                    // Only the fourth flag is set, so the new display follows player four's slot
                    // for the current player count.
                    Scene.Add(new EredDisplay(false, false, false, true));
                }
            }

            if (AddX) {
                AddX = false;
                if (!AmICollidingWithXDISPLAY() && Global.Player4Extend.Contains("x")) {
                    Scene.Add(new XDisplay(false, false, false, true));
                }
            }

            if (AddT) {
                AddT = false;
                if (!AmICollidingWithTDISPLAY() && Global.Player4Extend.Contains("t")) {
                    Scene.Add(new TDisplay(false, false, false, true));
                }
            }

            if (AddEgreen) {
                AddEgreen = false;
                if (!AmICollidingWithEGREENDISPLAY() && Global.Player4Extend.Contains("egreen")) {
                    Scene.Add(new EGreenDisplay(false, false, false, true));
                }
            }

            if (AddN) {
                AddN = false;
                if (!AmICollidingWithNDISPLAY() && Global.Player4Extend.Contains("n")) {
                    Scene.Add(new NDisplay(false, false, false, true));
                }
            }

            if (AddD) {
                AddD = false;
                if (!AmICollidingWithDDISPLAY() && Global.Player4Extend.Contains("d")) {
                    Scene.Add(new DDisplay(false, false, false, true));
                }
            }

            // Each Collide returns one collider per tag. A single pass therefore removes one
            // display of each letter type that overlaps this entity, and a second copy of the same
            // type stays until DestroyUI is raised again.
            if (DestroyUI) {
                DestroyUI = false;

                // Each cast below assumes that the tag was set by the matching display class, as
                // the display constructors in this file do.
                Collider col = Collide((int)X, (int)Y, Global.Type.EREDDISPLAY);
                if (col != null) {
                    ((EredDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.XDISPLAY);
                if (col != null) {
                    ((XDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.TDISPLAY);
                if (col != null) {
                    ((TDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.EGREENDISPLAY);
                if (col != null) {
                    ((EGreenDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.NDISPLAY);
                if (col != null) {
                    ((NDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.DDISPLAY);
                if (col != null) {
                    ((DDisplay)col.Entity).Destroy();
                }
            }
        }
        
        /// <summary>
        /// Tests this entity's hitbox at its own position against EREDDISPLAY-tagged entities.
        /// Update uses it to avoid adding a second copy of the letter.
        /// </summary>
        public bool AmICollidingWithEREDDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.EREDDISPLAY) != null) {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Same overlap test for the XDISPLAY tag.
        /// </summary>
        public bool AmICollidingWithXDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.XDISPLAY) != null) {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Same overlap test for the TDISPLAY tag.
        /// </summary>
        public bool AmICollidingWithTDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.TDISPLAY) != null) {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Overlap test for EGREENDISPLAY, which guards the EGreenDisplay request.
        /// </summary>
        public bool AmICollidingWithEGREENDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.EGREENDISPLAY) != null) {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Overlap test for NDISPLAY.
        /// </summary>
        public bool AmICollidingWithNDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.NDISPLAY) != null) {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Overlap test for DDISPLAY.
        /// </summary>
        public bool AmICollidingWithDDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.DDISPLAY) != null) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds nothing to the base render; no Graphic is assigned in this class.
        /// </summary>
        public override void Render() {
            base.Render();
        }
    }

    /// <summary>
    /// Score holder for player three. Its slot depends on the player count at construction: the
    /// right column with a tall 16x96 hitbox for three players, or the bottom row at x 368 with a
    /// wide 96x16 hitbox for four. Any other count leaves position and hitbox unset, and a later
    /// change to NumberOfPlayers does not move it.
    /// </summary>
    internal class Player3ExtendScore : Entity {
        /// <summary>
        /// Shared by every Player3ExtendScore. It is separate from the other holders' DestroyUI
        /// flags, so each player's letters are cleared on their own.
        /// </summary>
        public static bool DestroyUI;

        public static bool AddEred;
        public static bool AddX;
        public static bool AddT;
        public static bool AddEgreen;
        public static bool AddN;
        public static bool AddD;

        /// <summary>
        /// Same role as in Player4ExtendScore: true replays Global.Player3Extend once, on the first
        /// Update.
        /// </summary>
        private bool _levelStart = true;

        public Player3ExtendScore(bool levelStart = true) {
            _levelStart = levelStart;

            // Three players: (704, 340) is the same column the displays use for player three in
            // that mode.
            if (Global.NumberOfPlayers == 3) {
                X = 704;
                Y = 340;
                SetHitbox(16, 96);
            }

            // Four players: the wide hitbox spans x 368 to 464 on row 464, where this player's
            // letters are laid out with growing X offsets.
            if (Global.NumberOfPlayers == 4) {
                X = 368;
                Y = 464;
                SetHitbox(96, 16);
            }
        }

        public override void Update() {
            base.Update();

            // Same substring scan as Player4ExtendScore, over Global.Player3Extend, so "ered" and
            // "egreen" entries also raise AddD and AddN.
            if (_levelStart) {
                _levelStart = false;
                foreach (string e in Global.Player3Extend) {
                    if (e.Contains("ered")) {
                        AddEred = true;
                    }

                    if (e.Contains("x")) {
                        AddX = true;
                    }

                    if (e.Contains("t")) {
                        AddT = true;
                    }

                    if (e.Contains("egreen")) {
                        AddEgreen = true;
                    }

                    if (e.Contains("n")) {
                        AddN = true;
                    }

                    if (e.Contains("d")) {
                        AddD = true;
                    }
                }
            }

            if (AddEred) {
                AddEred = false;
                // Both conditions must hold: no EREDDISPLAY already overlaps this holder, and
                // Global.Player3Extend reports "ered".
                if (!AmICollidingWithEREDDISPLAY() && Global.Player3Extend.Contains("ered")) {
                    // Third flag set: the display takes player three's slot, which is the right
                    // column with three players and the bottom row with four.
                    Scene.Add(new EredDisplay(false, false, true, false));
                }
            }

            if (AddX) {
                AddX = false;
                if (!AmICollidingWithXDISPLAY() && Global.Player3Extend.Contains("x")) {
                    Scene.Add(new XDisplay(false, false, true, false));
                }
            }

            if (AddT) {
                AddT = false;
                if (!AmICollidingWithTDISPLAY() && Global.Player3Extend.Contains("t")) {
                    Scene.Add(new TDisplay(false, false, true, false));
                }
            }

            if (AddEgreen) {
                AddEgreen = false;
                if (!AmICollidingWithEGREENDISPLAY() && Global.Player3Extend.Contains("egreen")) {
                    Scene.Add(new EGreenDisplay(false, false, true, false));
                }
            }

            if (AddN) {
                AddN = false;
                if (!AmICollidingWithNDISPLAY() && Global.Player3Extend.Contains("n")) {
                    Scene.Add(new NDisplay(false, false, true, false));
                }
            }

            if (AddD) {
                AddD = false;
                if (!AmICollidingWithDDISPLAY() && Global.Player3Extend.Contains("d")) {
                    Scene.Add(new DDisplay(false, false, true, false));
                }
            }

            // Removes one overlapping display per letter type, as in Player4ExtendScore.
            if (DestroyUI) {
                DestroyUI = false;

                Collider col = Collide((int)X, (int)Y, Global.Type.EREDDISPLAY);
                if (col != null) {
                    ((EredDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.XDISPLAY);
                if (col != null) {
                    ((XDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.TDISPLAY);
                if (col != null) {
                    ((TDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.EGREENDISPLAY);
                if (col != null) {
                    ((EGreenDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.NDISPLAY);
                if (col != null) {
                    ((NDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.DDISPLAY);
                if (col != null) {
                    ((DDisplay)col.Entity).Destroy();
                }
            }
        }
        
        /// <summary>
        /// Overlap helpers follow the same pattern as in Player4ExtendScore, with this holder's
        /// position and hitbox.
        /// </summary>
        public bool AmICollidingWithEREDDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.EREDDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithXDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.XDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithTDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.TDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithEGREENDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.EGREENDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithNDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.NDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithDDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.DDISPLAY) != null) {
                return true;
            }

            return false;
        }

        public override void Render() {
            base.Render();
        }
    }

    /// <summary>
    /// Player two's score holder: the right column (704, 340, 16x96) in a two-player game, or the
    /// bottom row at x 144 (96x16) for three or more players. With one player neither branch runs.
    /// </summary>
    internal class Player2ExtendScore : Entity {
        public static bool DestroyUI;

        public static bool AddEred;
        public static bool AddX;
        public static bool AddT;
        public static bool AddEgreen;
        public static bool AddN;
        public static bool AddD;

        private bool _levelStart = true;

        public Player2ExtendScore(bool levelStart = true) {
            _levelStart = levelStart;

            if (Global.NumberOfPlayers == 2) {
                X = 704;
                Y = 340;
                SetHitbox(16, 96);
            }

            // Greater than or equal to 3 covers both three and four players; the displays also put
            // player two at x 144, y 464 in both modes.
            if (Global.NumberOfPlayers >= 3) {
                X = 144;
                Y = 464;
                SetHitbox(96, 16);
            }
        }

        public override void Update() {
            base.Update();

            if (_levelStart) {
                _levelStart = false;
                // Copies Global.Player2Extend into the shared flags once, with the same substring
                // behaviour as the other holders.
                foreach (string e in Global.Player2Extend) {
                    if (e.Contains("ered")) {
                        AddEred = true;
                    }

                    if (e.Contains("x")) {
                        AddX = true;
                    }

                    if (e.Contains("t")) {
                        AddT = true;
                    }

                    if (e.Contains("egreen")) {
                        AddEgreen = true;
                    }

                    if (e.Contains("n")) {
                        AddN = true;
                    }

                    if (e.Contains("d")) {
                        AddD = true;
                    }
                }
            }

            if (AddEred) {
                AddEred = false;
                if (!AmICollidingWithEREDDISPLAY() && Global.Player2Extend.Contains("ered")) {
                    // Second flag set: placement follows player two's slot.
                    Scene.Add(new EredDisplay(false, true, false, false));
                }
            }

            if (AddX) {
                AddX = false;
                if (!AmICollidingWithXDISPLAY() && Global.Player2Extend.Contains("x")) {
                    Scene.Add(new XDisplay(false, true, false, false));
                }
            }

            if (AddT) {
                AddT = false;
                if (!AmICollidingWithTDISPLAY() && Global.Player2Extend.Contains("t")) {
                    Scene.Add(new TDisplay(false, true, false, false));
                }
            }

            if (AddEgreen) {
                AddEgreen = false;
                if (!AmICollidingWithEGREENDISPLAY() && Global.Player2Extend.Contains("egreen")) {
                    Scene.Add(new EGreenDisplay(false, true, false, false));
                }
            }

            if (AddN) {
                AddN = false;
                if (!AmICollidingWithNDISPLAY() && Global.Player2Extend.Contains("n")) {
                    Scene.Add(new NDisplay(false, true, false, false));
                }
            }

            if (AddD) {
                AddD = false;
                if (!AmICollidingWithDDISPLAY() && Global.Player2Extend.Contains("d")) {
                    Scene.Add(new DDisplay(false, true, false, false));
                }
            }

            // Clears only player two's letters that overlap this holder's box.
            if (DestroyUI) {
                DestroyUI = false;

                Collider col = Collide((int)X, (int)Y, Global.Type.EREDDISPLAY);
                if (col != null) {
                    ((EredDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.XDISPLAY);
                if (col != null) {
                    ((XDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.TDISPLAY);
                if (col != null) {
                    ((TDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.EGREENDISPLAY);
                if (col != null) {
                    ((EGreenDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.NDISPLAY);
                if (col != null) {
                    ((NDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.DDISPLAY);
                if (col != null) {
                    ((DDisplay)col.Entity).Destroy();
                }
            }
        }

        public bool AmICollidingWithEREDDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.EREDDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithXDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.XDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithTDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.TDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithEGREENDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.EGREENDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithNDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.NDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithDDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.DDISPLAY) != null) {
                return true;
            }

            return false;
        }

        public override void Render() {
            base.Render();
        }
    }

    /// <summary>
    /// Player one's score holder, always at the left column (0, 340). Unlike the other holders, its
    /// 16x100 hitbox carries tag 58.
    /// </summary>
    internal class PlayerExtendScore : Entity {
        public static bool DestroyUI;

        public static bool AddEred;
        public static bool AddX;
        public static bool AddT;
        public static bool AddEgreen;
        public static bool AddN;
        public static bool AddD;

        private bool _levelStart = true;

        /// <summary>
        /// The position does not depend on the player count, because player one keeps the left
        /// column in every mode.
        /// </summary>
        public PlayerExtendScore(bool levelStart = true) {
            _levelStart = levelStart;
            
            X = 0;
            Y = 340;
            SetHitbox(16, 100, new[] { 58 });
        }

        public override void Update() {
            base.Update();

            // Reads Global.PlayerExtend, player one's list; the other holders read the numbered
            // lists.
            if (_levelStart) {
                _levelStart = false;
                foreach (string e in Global.PlayerExtend) {
                    if (e.Contains("ered")) {
                        AddEred = true;
                    }

                    if (e.Contains("x")) {
                        AddX = true;
                    }

                    if (e.Contains("t")) {
                        AddT = true;
                    }

                    if (e.Contains("egreen")) {
                        AddEgreen = true;
                    }

                    if (e.Contains("n")) {
                        AddN = true;
                    }

                    if (e.Contains("d")) {
                        AddD = true;
                    }
                }
            }

            if (AddEred) {
                AddEred = false;
                if (!AmICollidingWithEREDDISPLAY() && Global.PlayerExtend.Contains("ered")) {
                    // First flag set: the display uses the left-column slot for every player
                    // count.
                    Scene.Add(new EredDisplay(true, false, false, false));
                }
            }

            if (AddX) {
                AddX = false;
                if (!AmICollidingWithXDISPLAY() && Global.PlayerExtend.Contains("x")) {
                    Scene.Add(new XDisplay(true, false, false, false));
                }
            }

            if (AddT) {
                AddT = false;
                if (!AmICollidingWithTDISPLAY() && Global.PlayerExtend.Contains("t")) {
                    Scene.Add(new TDisplay(true, false, false, false));
                }
            }

            if (AddEgreen) {
                AddEgreen = false;
                if (!AmICollidingWithEGREENDISPLAY() && Global.PlayerExtend.Contains("egreen")) {
                    Scene.Add(new EGreenDisplay(true, false, false, false));
                }
            }

            if (AddN) {
                AddN = false;
                if (!AmICollidingWithNDISPLAY() && Global.PlayerExtend.Contains("n")) {
                    Scene.Add(new NDisplay(true, false, false, false));
                }
            }

            if (AddD) {
                AddD = false;
                if (!AmICollidingWithDDISPLAY() && Global.PlayerExtend.Contains("d")) {
                    Scene.Add(new DDisplay(true, false, false, false));
                }
            }

            // Handled like the other holders: one overlapping display of each letter type is
            // removed per raise.
            if (DestroyUI) {
                DestroyUI = false;

                Collider col = Collide((int)X, (int)Y, Global.Type.EREDDISPLAY);
                if (col != null) {
                    ((EredDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.XDISPLAY);
                if (col != null) {
                    ((XDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.TDISPLAY);
                if (col != null) {
                    ((TDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.EGREENDISPLAY);
                if (col != null) {
                    ((EGreenDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.NDISPLAY);
                if (col != null) {
                    ((NDisplay)col.Entity).Destroy();
                }

                col = Collide((int)X, (int)Y, Global.Type.DDISPLAY);
                if (col != null) {
                    ((DDisplay)col.Entity).Destroy();
                }
            }
        }

        /// <summary>
        /// Overlap helpers used by the Add guards, checking this holder's box at (0, 340).
        /// </summary>
        public bool AmICollidingWithEREDDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.EREDDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithXDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.XDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithTDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.TDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithEGREENDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.EGREENDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithNDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.NDISPLAY) != null) {
                return true;
            }

            return false;
        }
        public bool AmICollidingWithDDISPLAY() {
            if (Collide((int)X, (int)Y, Global.Type.DDISPLAY) != null) {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Adds nothing to the base render; the holder has no graphic of its own.
        /// </summary>
        public override void Render() {
            base.Render();
        }
    }
}
