/*
 * Runs the pause menu cursor. Each Update reads the pause session's PP buttons, moves the cursor
 * between fixed screen positions of the main menu, the audio options or the control-rebinding
 * grid, and acts on Start at the current position. Choosing a grid cell starts WaitForKeyRoutine,
 * a coroutine that polls keyboard, mouse and joysticks until one reports input. It then hands that
 * input to UpdateKeyData, which saves it in the player's session data and rebinds the live
 * controller button. SetDefaults restores preset keys through the same two stores. Short
 * countdowns in Update delay re-enabling Start and Escape handling after those two are rebound.
 */
using System.Collections;
using Otter;
using TiledSharp;

namespace BubbleGame.ui.PauseMenu
{
    /// <summary>
    /// The entity's own X and Y are the menu state. The selected entry is whichever layout
    /// coordinate the position currently equals, and every check is an exact comparison, so each
    /// move must set or step onto a listed coordinate. Two flags choose which layout is live, and
    /// the rebinding state lives in fields shared between the coroutine and UpdateKeyData.
    /// </summary>
    public class PauseMenuBubble : Entity
    {
        /// <summary>
        /// Places the cursor at the given position. Start matches nothing until the position equals
        /// an entry coordinate. Up or Down on the main menu soon reaches one, because stepping past
        /// either end of that list jumps to a fixed entry.
        /// </summary>
        public PauseMenuBubble(float x, float y)
        {
            X = x;
            Y = y;
            // The hitbox is 16 by 16, the same size as one sprite frame below. Its collision type
            // is the MENUBUBBLE member of Global.Type cast to int.
            SetHitbox(16, 16, (int)Global.Type.MENUBUBBLE);
            // The sheet is cut into 16 by 16 frames. The only animation, "move", lists just frame
            // 0, so the sprite looks static even though the animation is played right after it
            // becomes the Graphic.
            _spriteMap = new Spritemap<string>("assets/gfx/ui/menububble.png", 16, 16);
            _spriteMap.Add("move", new int[] { 0 }, new float[] { 1f, 1f });
            Graphic = _spriteMap;
            _spriteMap.Play("move");
            Layer = -1 * 11;//le pauseicon - 1 
            Group = 100;
        }
		/// <summary>
		/// Each frame runs in this order: the escape check, a vertical move, a horizontal move
		/// (control grid only), Start handling for the active screen, then the two delay
		/// countdowns. Because Start is checked after moving, a frame with both a move and a Start
		/// press acts on the new position, not the old one.
		/// </summary>
		public override void Update()
		{
			base.Update();
            // All menu input comes from the pause session's controller and its PP-prefixed
            // buttons, never from the P1 to P4 buttons directly. Player 1's rebinds and defaults
            // are copied onto these PP buttons in UpdateKeyData and SetDefaults, so changing
            // player 1's keys also changes how this menu is driven.
            Controller c = Global.PausePersonSession.Controller;
			
			// Escape closes the menu through this class's Destroy unless IsChangingEscape is set.
			// That flag is raised while a rebind waits for input, and after an Escape rebind it
			// stays raised for ten more Updates. Without this, the key just bound as Escape could
			// close the menu the moment it is read as pressed.
			if(IsChangingEscape == false && c.Button("PPEscape").Pressed)
				Destroy();

			// Up moves to lower Y. Up and Down form an if/else pair, so only one is applied per
			// frame and Up wins if both are pressed. Each screen has its own bounds, and stepping
			// past them jumps to the other end instead of leaving the list.
			if(c.Button("PPUp").Pressed)
			{
				if(_isAudioOptionsActive)
				{
					// Audio entries are at 190, 210 and 230 less _y, that is 188, 208 and 228.
					// From 188, 188 - 20 = 168 is below 188, so the cursor jumps to 228. From any
					// lower entry it steps 20 up.
					if(Y - 20 < 190 - _y)
						Y = 230 - _y;
					else 
						Y -= 20;
				}
				else if(_isControlOptionsActive)
				{
					// The control grid has columns at X 25, 200, 375 and 550 less _x (9, 184, 359,
					// 534), one per player. Rows run every 20 from Y 170 to 310 less _y. Y 350 is
					// the defaults row, and 370 holds a single back entry at X 325. Only column 1
					// reaches down to 310; the other columns stop at 270.
					if (Y == 370 - _y)
					{
						// From the back entry, Up returns to the defaults row in the column saved
						// in _row when the cursor left that column. Any _row other than 1 to 3
						// falls through to column 4.
						if (_row == 1)
						{
							Y = 350 - _y;
							X = 25 - _x;
						}
						else if (_row == 2)
						{
							// Example: with _row 2, Up from the back entry moves the cursor to
							// (184, 348), the defaults cell of player 2's column.
							Y = 350 - _y;
							X = 200 - _x;
						}
						else if (_row == 3)
						{
							Y = 350 - _y;
							X = 375 - _x;
						}
						else
						{
							Y = 350 - _y;
							X = 550 - _x;
						}
					}
					else if (Y == 350 - _y)
					{
						// From the defaults row, Up goes to the last binding row of the cursor's
						// column. That is 310 less _y for column 1, which has the extra Start and
						// Escape rows, and 270 less _y for columns 2 to 4. The column comes from
						// _row, not from X, so _row must match X whenever the cursor is on this
						// row.
						if (_row == 1)
						{
							Y = 310 - _y;
							X = 25 - _x;
						}
						else if (_row == 2)
						{
							Y = 270 - _y;
							X = 200 - _x;
						}
						else if (_row == 3)
						{
							Y = 270 - _y;
							X = 375 - _x;
						}
						else
						{
							Y = 270 - _y;
							X = 550 - _x;
						}
					}
					else if(Y - 20 < 170 - _y)
					{
						if (X == 25 - _x)
							_row = 1;
						else if (X == 200 - _x)
							_row = 2;
						else if (X == 375 - _x)
							_row = 3;
						else
							_row = 4;
						
						// The back entry sits at (309, 368). Since 309 matches no column X, the
						// column the cursor came from can only be kept in _row.
						Y = 370 - _y;
                        X = 325 - _x;
					}
					else Y -= 20;
				}
				else
				{
					// Main menu entries are at 188, 208, 228 and 248. From 188, Up jumps to 248;
					// elsewhere it steps 20 up.
					if(Y - 20 < 190 - _y)
						Y = 250 - _y;
					else 
						Y -= 20;
				}
			}
			else if(c.Button("PPDown").Pressed)
			{
				// From 228, 228 + 20 = 248 exceeds 228, so the cursor jumps back to 188.
				if(_isAudioOptionsActive)
				{
					if(Y + 20 > 230 - _y)
						Y = 190 - _y;
					else
						Y += 20;
				}
				else if(_isControlOptionsActive)
				{
					// From the back entry, Down goes to the top row (168) of the column saved in
					// _row, again treating any value other than 1 to 3 as column 4.
					if(Y == 370 - _y)
					{
						if (_row == 1)
							X = 25 - _x;
						else if (_row == 2)
							X = 200 - _x;
						else if (_row == 3)
							X = 375 - _x;
						else
							X = 550 - _x;
						
						
						// Example: with _row 3, Down from the back entry gives (359, 168), the
						// first cell of player 3's column.
						Y = 170 - _y;
					}
					else if(X != 25 - _x && Y >= 270 - _y && Y < 350 - _y)
					{
						if (X == 200 - _x)
							_row = 2;
						else if (X == 375 - _x)
							_row = 3;
						else
							_row = 4;
						
						Y = 350 - _y;
					}
					else if(X != 25 - _x && Y + 20 > 350 - _y)
					{
						if (X == 200 - _x)
							_row = 2;
						else if (X == 375 - _x)
							_row = 3;
						else
							_row = 4;
						
						Y = 370 - _y;
						X = 325 - _x;
					}
					else if(X == 25 - _x && Y + 20 >= 330 - _y && Y + 20 < 350 - _y)
					{
						Y = 350 - _y;
						_row = 1;
					}
					else if (X == 25 - _x && Y + 20 > 350 - _y)
					{
						Y = 370 - _y;
						X = 325 - _x;
						_row = 1;
					}
					else
						Y += 20;
				}
				else
				{
					// From 248, 248 + 20 = 268 exceeds 248, so the cursor jumps back to 188.
					if(Y + 20 > 250 - _y)
						Y = 190 - _y;
					else 
						Y += 20;
				}
			}
			
			
			// Left and Right act only on the control grid. Columns are 175 apart (9, 184, 359,
			// 534), so one step adds or subtracts 175, and passing either edge jumps to the
			// opposite column.
			if(c.Button("PPRight").Pressed && _isControlOptionsActive)
			{
				// Rows 288 and 308 exist only in column 1. Moving sideways from them first snaps Y
				// to 268, the last row every column has, so the cursor never lands on a cell that
				// has no Start branch.
				if(Y == 290 - _y || Y == 310 - _y)
				{
					Y = 270 - _y;
					if(X + 175 > 550 - _x)
						X = 25 - _x;
					else
						X += 175;
				}
				else if(Y == 370 - _y)
				{
					// From the back entry, Right lands on the defaults cell of column 4, (534,
					// 348), instead of stepping by 175.
					Y = 350 - _y;
					X = 550 - _x;
					_row = 4;
				}
				else
				{
					// Example: at 534, 534 + 175 = 709 is past 534, so X jumps to 9. At 184, 359
					// is within range, so X becomes 359.
					if(X + 175 > 550 - _x)
						X = 25 - _x;
					else
						X += 175;
				}
				// _row is refreshed from the final X because Up and Down use _row, not X, when
				// they enter or leave the back entry. A stale _row would send the cursor to the
				// wrong column there.
				if (X == 25 - _x)
					_row = 1;
				else if (X == 200 - _x)
					_row = 2;
				else if (X == 375 - _x)
					_row = 3;
				else if (X == 550 - _x)
					_row = 4;
			}
			else if(c.Button("PPLeft").Pressed && _isControlOptionsActive)
			{
				// From the Start and Escape rows, Left also snaps Y to 268 before stepping one
				// column left.
				if(Y == 290 - _y || Y == 310 - _y)
				{
					Y = 270 - _y;
					if(X - 175 < 25 - _x)
						X = 550 - _x;
					else
						X -= 175;
				}
				else if (Y == 370 - _y)
				{
					// From the back entry, Left lands on the defaults cell of column 1, (9, 348).
					Y = 350 - _y;
					X = 25 - _x;
					_row = 1;
				}
				
				else
				{
					// Example: at 9, 9 - 175 = -166 is below 9, so X jumps to 534. At 359, X
					// becomes 184.
					if(X - 175 < 25 - _x)
						X = 550 - _x;
					else
						X -= 175;
				}
				if (X == 25 - _x)
					_row = 1;
				else if (X == 200 - _x)
					_row = 2;
				else if (X == 375 - _x)
					_row = 3;
				else if (X == 550 - _x)
					_row = 4;
			}
			
			// Main menu screen, active when neither option flag is set. By Y, 188 opens the audio
			// options, 208 opens the control grid, 228 forces the PPEscape button, and 248 closes
			// the game.
			if(_isAudioOptionsActive == false && _isControlOptionsActive == false)
			{
				if(Y == 190 - _y && c.Button("PPStart").Pressed)
				{
					// The static IsDestroy flags on the panel classes are set as a pair: the panel
					// being opened gets false and the background gets true. The grid branch and
					// both back actions follow the same pattern with the roles swapped.
					PauseMenuAudioOptions.IsDestroy = false;
					PauseMenuBackground.IsDestroy = true;
					Scene.Add(new PauseMenuAudioOptions(100, 100));
					// A mute marker is added only for a volume that is exactly 0 when the panel
					// opens, so the panel starts out matching the current mute state. A fractional
					// volume shows no marker.
					if (Sound.GlobalVolume == 0)
					{
						Scene.Add(new PauseMenuAudioX(451, 190));
					}
					if (Music.GlobalVolume == 0)
					{
						Scene.Add(new PauseMenuMusicX(451, 210));
					}

					// The screen branches below form one if/else chain, so the audio branch first
					// runs on a later Update. This Start press is therefore not also read as a
					// toggle at 188.
					_isAudioOptionsActive = true;
					_isControlOptionsActive = false;
				}
				else if(Y == 210 - _y && c.Button("PPStart").Pressed)
				{
					// Opening the grid moves the cursor to column 1, top row (9, 168), so the
					// first Start on the grid targets player 1's Up binding.
					PauseMenuControlOptions.IsDestroy = false;
					PauseMenuBackground.IsDestroy = true;
					Scene.Add(new PauseMenuControlOptions(10, 10));
					X = 25 - _x;
					Y = 170 - _y;

					_isAudioOptionsActive = false;
					_isControlOptionsActive = true;
				}
				else if(Y == 230 - _y && c.Button("PPStart").Pressed)
					c.Button("PPEscape").ForceState(true);
				else if(Y == 250 - _y && c.Button("PPStart").Pressed)
					Global.GAME.Close();
			}
			else if(_isAudioOptionsActive)
			{
				// Toggles sound. A volume of exactly 1 becomes 0 and a marker is added at (451,
				// 190). Any other value, including fractional ones, becomes 1 and every
				// PauseMenuAudioX in the scene is destroyed.
				if(Y == 190 - _y && c.Button("PPStart").Pressed)
				{
				    if (Sound.GlobalVolume == 1)
				    {
				        Scene.Add(new PauseMenuAudioX(451, 190));
				        Sound.GlobalVolume = 0;
				    }
				    else
				    {
				        // GetEntities collects every PauseMenuAudioX in the scene, so markers
				        // added more than once are all removed together.
				        foreach (var audioX in GetEntities<PauseMenuAudioX>())
				        {
				            audioX.Destroy();
				        }
				        Sound.GlobalVolume = 1;
				    }
				}
				else if(Y == 210 - _y && c.Button("PPStart").Pressed)
				{
					// Same toggle for music, with PauseMenuMusicX markers at (451, 210) and
					// Music.GlobalVolume.
					if (Music.GlobalVolume == 1)
					{
						Scene.Add(new PauseMenuMusicX(451, 210));
						Music.GlobalVolume = 0;
					}
					else
					{
						foreach (var musicX in GetEntities<PauseMenuMusicX>())
						{
							musicX.Destroy();
						}
						Music.GlobalVolume = 1;
					}
				}
				else if(Y == 230 - _y && c.Button("PPStart").Pressed)
				{
					// Back from the audio panel. The IsDestroy pair is set opposite to the opening
					// step, and markers of both kinds are destroyed before a new background is
					// added.
					PauseMenuBackground.IsDestroy = false;
					PauseMenuAudioOptions.IsDestroy = true;
					
				    foreach (var audioX in GetEntities<PauseMenuAudioX>())
				    {
				        audioX.Destroy();
				    }
					
					foreach (var musicX in GetEntities<PauseMenuMusicX>())
				    {
				        musicX.Destroy();
				    }

				    Scene.Add(new PauseMenuBackground(100, 100));
					
					// The cursor keeps Y 228, so after returning it rests on the main menu entry
					// that forces PPEscape.
					_isAudioOptionsActive = false;
					_isControlOptionsActive = false;
				}
			}
			else if(_isControlOptionsActive && _isChangingStart == false)
			{

				// The column's X picks the player (9 gives 1, 184 gives 2, 359 gives 3, 534 gives
				// 4), and Y picks the control name. Row 348 restores that player's defaults
				// instead. Each rebind is started on the global game's coroutine runner, so it
				// keeps running across frames after this Update returns.
				if (X == 25 - _x && c.Button("PPStart").Pressed)
				{
					if (Y == 170 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(1, "Up"));
					}
					else if (Y == 190 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(1, "Down"));
					}
					else if (Y == 210 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(1, "Left"));
					}
					else if (Y == 230 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(1, "Right"));
					}
					else if (Y == 250 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(1, "Jump"));
					}
					else if (Y == 270 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(1, "Fire"));
					}
					else if (Y == 290 - _y)
					{
						if (_isChangingStart == false)
						{
							// _isChangingStart is raised before the coroutine is started, so Start
							// handling on the grid is blocked from this point, whenever the
							// coroutine's first step runs.
							_isChangingStart = true;
							Global.GAME.Coroutine.Start(WaitForKeyRoutine(1, "Start"));
						}
					}
					else if (Y == 310 - _y)
					{
					    // IsChangingEscape is raised here as well as inside the coroutine. If the
					    // current Escape key is pressed as the new binding, the escape check at
					    // the top of Update then does not close the menu.
					    IsChangingEscape = true;
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(1, "Escape"));
					}
					else if (Y == 350 - _y)
					{
						// Row 348 in column 1 resets player 1 and the pause session's PP buttons
						// to their preset keys.
						SetDefaults(1);	
					}
				}

				else if (X == 200 - _x && c.Button("PPStart").Pressed)
				{
					// Column 2 drives player 2. Columns 2 to 4 have only the six rows 168 to 268
					// plus defaults, so Start on any other Y in these columns does nothing.
					if (Y == 170 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(2, "Up"));
					}
					else if (Y == 190 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(2, "Down"));
					}
					else if (Y == 210 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(2, "Left"));
					}
					else if (Y == 230 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(2, "Right"));
					}
					else if (Y == 250 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(2, "Jump"));
					}
					else if (Y == 270 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(2, "Fire"));
					}
					else if (Y == 350 - _y)
					{
						// Defaults for player 2 touch only Player2Session; the pause menu's own PP
						// buttons keep their keys.
						SetDefaults(2);					
					}
				}

				else if (X == 375 - _x && c.Button("PPStart").Pressed)
				{
					if (Y == 170 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(3, "Up"));
					}
					else if (Y == 190 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(3, "Down"));
					}
					else if (Y == 210 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(3, "Left"));
					}
					else if (Y == 230 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(3, "Right"));
					}
					else if (Y == 250 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(3, "Jump"));
					}
					else if (Y == 270 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(3, "Fire"));
					}
					else if (Y == 350 - _y)
					{
						SetDefaults(3);					
					}
				}

				else if (X == 550 - _x && c.Button("PPStart").Pressed)
				{
					if (Y == 170 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(4, "Up"));
					}
					else if (Y == 190 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(4, "Down"));
					}
					else if (Y == 210 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(4, "Left"));
					}
					else if (Y == 230 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(4, "Right"));
					}
					else if (Y == 250 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(4, "Jump"));
					}
					else if (Y == 270 - _y)
					{
						Global.GAME.Coroutine.Start(WaitForKeyRoutine(4, "Fire"));
					}
					else if (Y == 350 - _y)
					{
						SetDefaults(4);					
					}
				}
				else if (Y == 370 - _y && c.Button("PPStart").Pressed)
				{
					// The back entry's X, 309, matches no column, so its Start reaches this
					// branch. The IsDestroy pair is flipped back to show the background, and both
					// flags return the cursor to the main menu.
					PauseMenuBackground.IsDestroy = false;
					PauseMenuControlOptions.IsDestroy = true;
					
				    Scene.Add(new PauseMenuBackground(100, 100));
				    
					_isAudioOptionsActive = false;
					_isControlOptionsActive = false;
					// X is set to 255 directly. The main menu compares only Y, so the next Start
					// there acts on the 228 entry.
					X = 255;
					Y = 230 - _y;
				}
			}

			#region ChangeStart
			// UpdateKeyData arms this timer with 10. It then drops by one per Update, and on the
			// Update where it reaches 0, both the arming flag and _isChangingStart are cleared,
			// which is the tenth Update after arming. It only changes anything after a Start
			// rebind, since the coroutine already lowers _isChangingStart for every other control.
			if (_changeStartTimer > 0 && _changeStartToFalse)
			{
				_changeStartTimer--;
			}
			if (_changeStartTimer <= 0 && _changeStartToFalse)
			{
				_changeStartToFalse = false;
				_isChangingStart = false;
			}
			#endregion

			#region ChangeEscape
			// Same countdown for IsChangingEscape. After an Escape rebind it keeps the escape
			// check disabled until the tenth Update after arming, so the newly bound Escape key
			// cannot close the menu straight away.
			if (_changeEscapeTimer > 0 && _changeEscapeToFalse)
			{
				_changeEscapeTimer--;
			}
			if (_changeEscapeTimer <= 0 && _changeEscapeToFalse)
			{
				_changeEscapeToFalse = false;
				IsChangingEscape = false;
			}
			#endregion
		}

		/// <summary>
		/// Restores one player's preset bindings in two places that have to agree: the session's
		/// stored data, written as strings like "Key.W", and the live Controller buttons, each
		/// cleared and given one key. Player 1 also updates the pause session's PP entries and
		/// buttons, so menu navigation follows. Players 2 to 4 reset only movement, fire and jump
		/// plus a joystick number. Afterwards the control panel entities are replaced and a sound
		/// plays.
		/// </summary>
		private void SetDefaults(int player)
		{
			if (player == 1)
			{
				// _cp and _fake are fields, so they keep pointing at these sessions after the
				// call. UpdateKeyData reassigns them before reading them.
				_cp = Global.PlayerSession;
				_fake = Global.PausePersonSession;
				// Each session's data is imported before its SetData calls and exported after all
				// of them; UpdateKeyData uses the same order.
				_fake.Data.Import("", true);
				_cp.Data.Import("", true);
				
				_cp.Data.SetData("P1Up", "Key.W");
				_fake.Data.SetData("PPUp", "Key.W");

				_cp.Data.SetData("P1Down", "Key.S");
				_fake.Data.SetData("PPDown", "Key.S");

				_cp.Data.SetData("P1Left", "Key.A");
				_fake.Data.SetData("PPLeft", "Key.A");

				_cp.Data.SetData("P1Right", "Key.D");
				_fake.Data.SetData("PPRight", "Key.D");

				_cp.Data.SetData("P1Fire", "Key.Z");
				_fake.Data.SetData("PPFire", "Key.Z");

				_cp.Data.SetData("P1Jump", "Key.X");
				_fake.Data.SetData("PPJump", "Key.X");

				_cp.Data.SetData("P1Start", "Key.Return");
				_fake.Data.SetData("PPStart", "Key.Return");

				_cp.Data.SetData("P1Mute", "Key.M");
				_fake.Data.SetData("PPMute", "Key.M");

				_cp.Data.SetData("P1Testing", "Key.R");
				_fake.Data.SetData("PPTesting", "Key.R");

				_cp.Data.SetData("P1Testing2", "Key.Q");
				_fake.Data.SetData("PPTesting2", "Key.Q");

				_cp.Data.SetData("P1Escape", "Key.Escape");
				_fake.Data.SetData("PPEscape", "Key.Escape");

				// Player 1 defaults to joystick number "0"; players 2, 3 and 4 below get "1", "2"
				// and "3", so each player starts on a different pad index.
				_cp.Data.SetData("P1JoystickNumber", "0");
				_fake.Data.SetData("PPJoystickNumber", "0");

				_cp.Data.Export("");
				_fake.Data.Export("");

				// For live rebinding, Clear drops whatever the button was bound to, including
				// joystick buttons or axes from an earlier rebind, before AddKey attaches the
				// preset key. Without Clear, the old binding would stay active next to the
				// default.
				Global.PlayerSession.Controller.Button("P1Up").Clear();
				Global.PlayerSession.Controller.Button("P1Up").AddKey(Key.W);
				Global.PausePersonSession.Controller.Button("PPUp").Clear();
				Global.PausePersonSession.Controller.Button("PPUp").AddKey(Key.W);

				Global.PlayerSession.Controller.Button("P1Down").Clear();
				Global.PlayerSession.Controller.Button("P1Down").AddKey(Key.S);
				Global.PausePersonSession.Controller.Button("PPDown").Clear();
				Global.PausePersonSession.Controller.Button("PPDown").AddKey(Key.S);

				Global.PlayerSession.Controller.Button("P1Left").Clear();
				Global.PlayerSession.Controller.Button("P1Left").AddKey(Key.A);
				Global.PausePersonSession.Controller.Button("PPLeft").Clear();
				Global.PausePersonSession.Controller.Button("PPLeft").AddKey(Key.A);

				Global.PlayerSession.Controller.Button("P1Right").Clear();
				Global.PlayerSession.Controller.Button("P1Right").AddKey(Key.D);
				Global.PausePersonSession.Controller.Button("PPRight").Clear();
				Global.PausePersonSession.Controller.Button("PPRight").AddKey(Key.D);

				Global.PlayerSession.Controller.Button("P1Fire").Clear();
				Global.PlayerSession.Controller.Button("P1Fire").AddKey(Key.Z);
				Global.PausePersonSession.Controller.Button("PPFire").Clear();
				Global.PausePersonSession.Controller.Button("PPFire").AddKey(Key.Z);

				Global.PlayerSession.Controller.Button("P1Jump").Clear();
				Global.PlayerSession.Controller.Button("P1Jump").AddKey(Key.X);
				Global.PausePersonSession.Controller.Button("PPJump").Clear();
				Global.PausePersonSession.Controller.Button("PPJump").AddKey(Key.X);

				// Start and Escape are reset for both P1 and PP. Update reads PPStart and
				// PPEscape, so the menu's confirm and close keys become Return and Escape again.
				Global.PlayerSession.Controller.Button("P1Start").Clear();
				Global.PlayerSession.Controller.Button("P1Start").AddKey(Key.Return);
				Global.PausePersonSession.Controller.Button("PPStart").Clear();
				Global.PausePersonSession.Controller.Button("PPStart").AddKey(Key.Return);

				Global.PlayerSession.Controller.Button("P1Mute").Clear();
				Global.PlayerSession.Controller.Button("P1Mute").AddKey(Key.M);
				Global.PausePersonSession.Controller.Button("PPMute").Clear();
				Global.PausePersonSession.Controller.Button("PPMute").AddKey(Key.M);

				Global.PlayerSession.Controller.Button("P1Testing").Clear();
				Global.PlayerSession.Controller.Button("P1Testing").AddKey(Key.R);
				Global.PausePersonSession.Controller.Button("PPTesting").Clear();
				Global.PausePersonSession.Controller.Button("PPTesting").AddKey(Key.R);

				Global.PlayerSession.Controller.Button("P1Testing2").Clear();
				Global.PlayerSession.Controller.Button("P1Testing2").AddKey(Key.Q);
				Global.PausePersonSession.Controller.Button("PPTesting2").Clear();
				Global.PausePersonSession.Controller.Button("PPTesting2").AddKey(Key.Q);

				Global.PlayerSession.Controller.Button("P1Escape").Clear();
				Global.PlayerSession.Controller.Button("P1Escape").AddKey(Key.Escape);
				Global.PausePersonSession.Controller.Button("PPEscape").Clear();
				Global.PausePersonSession.Controller.Button("PPEscape").AddKey(Key.Escape);
			}

			// Player 2 uses only its own session. No PP entries or buttons are touched, so the
			// pause menu keeps player 1's navigation keys.
			if (player == 2)
			{
				_cp = Global.Player2Session;
				
				_cp.Data.Import("", true);
				_cp.Data.SetData("P2Up", "Key.Numpad5");
				_cp.Data.SetData("P2Down", "Key.Numpad2");
				_cp.Data.SetData("P2Left", "Key.Numpad1");
				_cp.Data.SetData("P2Right", "Key.Numpad3");
				_cp.Data.SetData("P2Fire", "Key.Subtract");
				_cp.Data.SetData("P2Jump", "Key.Multiply");
				// The stored joystick number for player 2 becomes "1", while the live buttons
				// below get keyboard keys only. No joystick button is attached by this method.
				_cp.Data.SetData("P2JoystickNumber", "1");
				_cp.Data.Export("");


				Global.Player2Session.Controller.Button("P2Up").Clear();
				Global.Player2Session.Controller.Button("P2Up").AddKey(Key.Numpad5);

				Global.Player2Session.Controller.Button("P2Down").Clear();
				Global.Player2Session.Controller.Button("P2Down").AddKey(Key.Numpad2);

				Global.Player2Session.Controller.Button("P2Left").Clear();
				Global.Player2Session.Controller.Button("P2Left").AddKey(Key.Numpad1);

				Global.Player2Session.Controller.Button("P2Right").Clear();
				Global.Player2Session.Controller.Button("P2Right").AddKey(Key.Numpad3);

				Global.Player2Session.Controller.Button("P2Fire").Clear();
				Global.Player2Session.Controller.Button("P2Fire").AddKey(Key.Subtract);

				Global.Player2Session.Controller.Button("P2Jump").Clear();
				Global.Player2Session.Controller.Button("P2Jump").AddKey(Key.Multiply);
			}

			if (player == 3)
			{
				_cp = Global.Player3Session;
				
				_cp.Data.Import("", true);
				_cp.Data.SetData("P3Up", "Key.Up");
				_cp.Data.SetData("P3Down", "Key.Down");
				_cp.Data.SetData("P3Left", "Key.Left");
				_cp.Data.SetData("P3Right", "Key.Right");
				_cp.Data.SetData("P3Fire", "Key.Slash");
				_cp.Data.SetData("P3Jump", "Key.RShift");
				_cp.Data.SetData("P3JoystickNumber", "2");
				_cp.Data.Export("");

				Global.Player3Session.Controller.Button("P3Up").Clear();
				Global.Player3Session.Controller.Button("P3Up").AddKey(Key.Up);
				
				Global.Player3Session.Controller.Button("P3Down").Clear();
				Global.Player3Session.Controller.Button("P3Down").AddKey(Key.Down);
				
				Global.Player3Session.Controller.Button("P3Left").Clear();
				Global.Player3Session.Controller.Button("P3Left").AddKey(Key.Left);
				
				Global.Player3Session.Controller.Button("P3Right").Clear();
				Global.Player3Session.Controller.Button("P3Right").AddKey(Key.Right);
				
				Global.Player3Session.Controller.Button("P3Fire").Clear();
				Global.Player3Session.Controller.Button("P3Fire").AddKey(Key.Slash);
				
				Global.Player3Session.Controller.Button("P3Jump").Clear();
				Global.Player3Session.Controller.Button("P3Jump").AddKey(Key.RShift);
			}

			if (player == 4)
			{
				_cp = Global.Player4Session;
				
				_cp.Data.Import("", true);
				_cp.Data.SetData("P4Up", "Key.G");
				_cp.Data.SetData("P4Down", "Key.B");
				_cp.Data.SetData("P4Left", "Key.V");
				_cp.Data.SetData("P4Right", "Key.N");
				_cp.Data.SetData("P4Fire", "Key.Comma");
				_cp.Data.SetData("P4Jump", "Key.Period");
				_cp.Data.SetData("P4JoystickNumber", "3");
				_cp.Data.Export("");

				Global.Player4Session.Controller.Button("P4Up").Clear();
				Global.Player4Session.Controller.Button("P4Up").AddKey(Key.G);
				
				Global.Player4Session.Controller.Button("P4Down").Clear();
				Global.Player4Session.Controller.Button("P4Down").AddKey(Key.B);
				
				Global.Player4Session.Controller.Button("P4Left").Clear();
				Global.Player4Session.Controller.Button("P4Left").AddKey(Key.V);
				
				Global.Player4Session.Controller.Button("P4Right").Clear();
				Global.Player4Session.Controller.Button("P4Right").AddKey(Key.N);
				
				Global.Player4Session.Controller.Button("P4Fire").Clear();
				Global.Player4Session.Controller.Button("P4Fire").AddKey(Key.Comma);
				
				Global.Player4Session.Controller.Button("P4Jump").Clear();
				Global.Player4Session.Controller.Button("P4Jump").AddKey(Key.Period);
			}
			
			// Every PauseMenuControlOptions entity is destroyed and a new one is added at (10,
			// 10), the same position Update uses when the grid is first opened. The IsDestroy pair
			// is set as on opening.
			foreach (var controlOptions in GetEntities<PauseMenuControlOptions>())
			{
				controlOptions.Destroy();
			}
			
			PauseMenuControlOptions.IsDestroy = false;
			PauseMenuBackground.IsDestroy = true;
			Scene.Add(new PauseMenuControlOptions(10, 10));
			BubbleGame.Utility.SoundManager.PlayRequestedSound("_badPassword", 1);
		}

		/// <summary>
		/// A coroutine that yields a single 150-frame wait on the shared Coroutine instance and
		/// then ends.
		/// </summary>
		public static IEnumerator Wait(Input input)
        {
            yield return Coroutine.Instance.WaitForFrames(150);
        }

		#region WaitForKey
        /// <summary>
        /// Captures one input for a rebind. It shows a PressKeyMessage, waits 5 frames, then polls
        /// once per frame until the keyboard, mouse or a joystick reports something. The result
        /// stays in _key, _mouseButton or _anyJoyButton, with _controlType naming which one.
        /// UpdateKeyData reads those fields, so they must not change between the capture and that
        /// call.
        /// </summary>
        private IEnumerator WaitForKeyRoutine(int player, string controlToUpdate)
        {
			// Both block flags go up first, so from the next Update neither grid Start handling
			// nor the escape check reacts while the new input is awaited.
			_isChangingStart = true;
			IsChangingEscape = true;
			_key = (Key)(-1);
            for (int i = 0; i < Input.JoysticksConnected; i++)
			{
				// -1 in a LastButton slot is treated below as "no joystick input". Clearing every
				// connected joystick's slot first means only input that arrives after this point
				// is captured.
				Input.LastButton[i] = -1;
			}
			_mouseButton = (MouseButton)(1000);
			
			// The message is removed at the end through Scene.GetEntity<PressKeyMessage>(), which
			// looks it up by type rather than by this reference.
			Scene.Add(new PressKeyMessage(player, controlToUpdate)); 
            // Polling starts only after 5 frames, so an input still registering from the Start
            // press that opened this rebind is not read as the new binding.
            yield return Coroutine.Instance.WaitForFrames(5);

            // Each pass ends with yield return 0, one frame per pass. There is no timeout, so the
            // routine keeps waiting for as long as nothing reports input.
            while (_keyPressed == false)
            {
                // KeyPressed is called with the cast value 1000. When it returns true,
                // Input.LastKey is taken as the key to bind.
                if (Input.KeyPressed((Key)1000))
					{
						_key = Input.LastKey;
						_keyPressed = true;
						_controlType = "key";
					}
				// The mouse is checked after the keyboard. If both report in the same pass, the
				// mouse result overwrites _controlType.
				if (Input.MouseButtonPressed((MouseButton)1000))
					{
						_mouseButton = Input.LastMouseButton;
						_keyPressed = true;
						_controlType = "mouse";
					}
				
				// Per joystick, a code below 100 is a button (0 to 15 are named in
				// GetProperJoystickButtonValue) and a code of 100 or more is an axis (100 to 115
				// are named in GetProperJoystickAxisValue). Example: 104 sets joystickAxis, which
				// later becomes "JoyAxis4" and binds LT. Joysticks are checked after keyboard and
				// mouse, in index order, so the last joystick with input wins.
				for (int i = 0; i < Input.JoysticksConnected; i++)
				{
					if(Input.LastButton[i] != -1 && Input.LastButton[i] < 100)
					{
						_anyJoyButton = Input.LastButton[i];
						_keyPressed = true;
						_controlType = "joystickButton";
						_joystickNumber = i;
						Input.LastButton[i] = -1;
					}
				
					if(Input.LastButton[i] != -1 && Input.LastButton[i] >= 100)
					{
						_anyJoyButton = Input.LastButton[i];
						_keyPressed = true;
						_controlType = "joystickAxis";
						_joystickNumber = i;
						Input.LastButton[i] = -1;
					}
					// Each slot is reset on every pass, whether or not it held input, so any
					// recorded value is seen at most once.
					Input.LastButton[i] = -1;
				}
                yield return 0;
            }
            // Order matters here. UpdateKeyData arms both ten-Update timers first, and the two
            // lines after it then set the flags from the control name. As a result, only a Start
            // or Escape rebind leaves its flag raised for a timer to clear.
            UpdateKeyData(player, controlToUpdate);
			Scene.GetEntity<PressKeyMessage>().Destroy();
			// _keyPressed has to be cleared. Otherwise the next rebind would skip the polling loop
			// and apply the previous capture's values at once.
			_keyPressed = false;
			// Example: rebinding Fire leaves both flags false here. Rebinding Escape leaves
			// IsChangingEscape true until the countdown in Update clears it ten Updates later.
			_isChangingStart = controlToUpdate == "Start";
			IsChangingEscape = controlToUpdate == "Escape";
        }
		#endregion

		/// <summary>
		/// Applies the captured input for one player and control name in two stages. First it
		/// writes the session's stored data, where joystick captures also store the joystick index.
		/// Then it rebinds the live Controller button named prefix plus control, for example
		/// "P2Jump". Player 1's changes are mirrored to the pause session's PP entries and buttons.
		/// Finally the control panel entities are replaced and both delay timers are armed.
		/// </summary>
		private void UpdateKeyData(int player, string controlToUpdate)
		{	
			// Only players 1 to 4 select a session. Any other value leaves _cp and _b as an
			// earlier call set them.
			if (player == 1)
			{
				_cp = Global.PlayerSession;
				_b = "P1";
				_fake = Global.PausePersonSession;
				// _c is read only on the player 1 data path. The live rebinding below uses the
				// literal "PP" instead.
				_c = "PP";
				_fake.Data.Import("", true);
			}
			
			else if (player == 2)
			{
				_cp = Global.Player2Session;
				_b = "P2";
			}
			
			else if (player == 3)
			{
				_cp = Global.Player3Session;
				_b = "P3";
			}
			
			else if (player == 4)
			{
				_cp = Global.Player4Session;
				_b = "P4";
			}
			
			
			
			// The chosen player's data is imported after the session choice; for player 1, the
			// pause session was imported just above.
			_cp.Data.Import("", true);
			
			if (_controlType == "joystickButton")
			{
				// Button and axis names come from the two code-to-name methods at the end of the
				// class. A code outside their ranges is stored as "unknown".
				_cp.Data.SetData(_b + controlToUpdate, GetProperJoystickButtonValue());
				// The joystick index is stored under prefix plus "JoystickNumber". This overwrites
				// the single stored number for that player, whichever control was rebound.
				_cp.Data.SetData(_b + "JoystickNumber", _joystickNumber);

                if (player == 1)
				{
					// Player 1's pause-session entry is written under the same control name with
					// the PP prefix, for example PPFire, so the menu's stored bindings stay equal
					// to player 1's.
					_fake.Data.SetData(_c + controlToUpdate, GetProperJoystickButtonValue());
					_fake.Data.SetData(_c + "JoystickNumber", _joystickNumber);
				}
            }

			if (_controlType == "joystickAxis")
			{
				_cp.Data.SetData(_b + controlToUpdate, GetProperJoystickAxisValue());
				_cp.Data.SetData(_b + "JoystickNumber", _joystickNumber);

                if (player == 1)
                {
                    _fake.Data.SetData(_c + controlToUpdate, GetProperJoystickAxisValue());
                    _fake.Data.SetData(_c + "JoystickNumber", _joystickNumber);
                }
            }
            
			if (_controlType == "key")
			{
				// Stored as "Key." followed by the enum name. Binding W stores "Key.W", the same
				// form SetDefaults writes.
				_cp.Data.SetData(_b + controlToUpdate, "Key." + _key);
				
				if (player == 1)
				{
					_fake.Data.SetData(_c + controlToUpdate, "Key." + _key);
				}
			}
			
			if (_controlType == "mouse")
			{
				// Mouse captures are stored as "MouseButton." followed by the enum name.
				_cp.Data.SetData(_b + controlToUpdate, "MouseButton." + _mouseButton);
				
				if (player == 1)
				{
					_fake.Data.SetData(_c + controlToUpdate, "MouseButton." + _mouseButton);
				}
			}
			
			// Export runs after all four type checks. _controlType holds one value, so only one of
			// those checks wrote anything.
			_cp.Data.Export("");
			
			if (player == 1)
			{
				// The pause session is exported only for player 1, the only case in which it was
				// imported and changed.
				_fake.Data.Export("");
			}
			#region join1
			// Live rebinding for a joystick button. The joystick index picks one of four global
			// ControllerXbox360 objects, each created on first use with that index, and the button
			// name picks its property. Joystick indices above 3 match no branch and leave the live
			// button as it was.
			if (_controlType == "joystickButton")
			{
				// Player 1 clears and rebinds only inside a matching name branch, so an "unknown"
				// name leaves both the P1 and PP buttons unchanged.
				if (player == 1)
				{
					// GetProperJoystickButtonValue is called again here instead of reusing the
					// stored string. It reads the same _anyJoyButton, so both give the same name.
					var button = GetProperJoystickButtonValue();
					var cpp = Global.PlayerSession;
					var fake = Global.PausePersonSession;
					
					if (_joystickNumber == 0)
					{
						// Controller 0's global object is created lazily. Later rebinds for any
						// player reuse this same instance.
						if (Global.xBoxController == null)
						    Global.xBoxController = new ControllerXbox360(0);
						if (button == "JoyButtonA")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.A);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.A);
						}
						if (button == "JoyButtonB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.B);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.B);
						}
						if (button == "JoyButtonX")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.X);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.X);
						}
						if (button == "JoyButtonY")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Y);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Y);
						}
						if (button == "JoyButtonLB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LB);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.LB);
						}
						if (button == "JoyButtonRB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RB);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.RB);
						}
						if (button == "JoyButtonBack")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Back);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Back);
						}
						if (button == "JoyButtonStart")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Start);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Start);
						}
						if (button == "JoyButtonLSC")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LeftStickClick);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.LeftStickClick);
						}
						if (button == "JoyButtonRSC")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RightStickClick);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.RightStickClick);
						}
						if (button == "JoyButton10")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button10);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Button10);
						}
						if (button == "JoyButton11")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button11);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Button11);
						}
						if (button == "JoyButton12")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button12);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Button12);
						}
						if (button == "JoyButton13")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button13);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Button13);
						}
						if (button == "JoyButton14")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button14);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Button14);
						}
						if (button == "JoyButton15")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button15);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Button15);
						}
					}
					// Same mapping for joystick 1 through Global.xBoxController2, created with
					// index 1. Each global's number is one above the joystick index it wraps.
					if (_joystickNumber == 1)
					{
						if (Global.xBoxController2 == null)
						    Global.xBoxController2 = new ControllerXbox360(1);
						if (button == "JoyButtonA")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.A);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.A);
						}
						if (button == "JoyButtonB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.B);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.B);
						}
						if (button == "JoyButtonX")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.X);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.X);
						}
						if (button == "JoyButtonY")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Y);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Y);
						}
						if (button == "JoyButtonLB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LB);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.LB);
						}
						if (button == "JoyButtonRB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RB);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.RB);
						}
						if (button == "JoyButtonBack")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Back);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Back);
						}
						if (button == "JoyButtonStart")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Start);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Start);
						}
						if (button == "JoyButtonLSC")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LeftStickClick);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.LeftStickClick);
						}
						if (button == "JoyButtonRSC")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RightStickClick);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.RightStickClick);
						}
						if (button == "JoyButton10")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button10);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Button10);
						}
						if (button == "JoyButton11")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button11);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Button11);
						}
						if (button == "JoyButton12")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button12);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Button12);
						}
						if (button == "JoyButton13")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button13);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Button13);
						}
						if (button == "JoyButton14")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button14);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Button14);
						}
						if (button == "JoyButton15")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button15);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Button15);
						}
					}
					// Joystick 2 maps through Global.xBoxController3, created with index 2.
					if (_joystickNumber == 2)
					{
						if (Global.xBoxController3 == null)
						    Global.xBoxController3 = new ControllerXbox360(2);
						if (button == "JoyButtonA")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.A);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.A);
						}
						if (button == "JoyButtonB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.B);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.B);
						}
						if (button == "JoyButtonX")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.X);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.X);
						}
						if (button == "JoyButtonY")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Y);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Y);
						}
						if (button == "JoyButtonLB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LB);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.LB);
						}
						if (button == "JoyButtonRB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RB);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.RB);
						}
						if (button == "JoyButtonBack")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Back);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Back);
						}
						if (button == "JoyButtonStart")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Start);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Start);
						}
						if (button == "JoyButtonLSC")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LeftStickClick);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.LeftStickClick);
						}
						if (button == "JoyButtonRSC")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RightStickClick);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.RightStickClick);
						}
						if (button == "JoyButton10")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button10);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Button10);
						}
						if (button == "JoyButton11")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button11);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Button11);
						}
						if (button == "JoyButton12")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button12);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Button12);
						}
						if (button == "JoyButton13")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button13);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Button13);
						}
						if (button == "JoyButton14")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button14);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Button14);
						}
						if (button == "JoyButton15")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button15);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Button15);
						}
					}
					// Joystick 3 maps through Global.xBoxController4, created with index 3, the
					// highest index handled.
					if (_joystickNumber == 3)
					{
						if (Global.xBoxController4 == null)
						    Global.xBoxController4 = new ControllerXbox360(3);
						if (button == "JoyButtonA")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.A);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.A);
						}
						if (button == "JoyButtonB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.B);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.B);
						}
						if (button == "JoyButtonX")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.X);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.X);
						}
						if (button == "JoyButtonY")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Y);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Y);
						}
						if (button == "JoyButtonLB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LB);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.LB);
						}
						if (button == "JoyButtonRB")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RB);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.RB);
						}
						if (button == "JoyButtonBack")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Back);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Back);
						}
						if (button == "JoyButtonStart")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Start);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Start);
						}
						if (button == "JoyButtonLSC")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LeftStickClick);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.LeftStickClick);
						}
						if (button == "JoyButtonRSC")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RightStickClick);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.RightStickClick);
						}
						if (button == "JoyButton10")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button10);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Button10);
						}
						if (button == "JoyButton11")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button11);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Button11);
						}
						if (button == "JoyButton12")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button12);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Button12);
						}
						if (button == "JoyButton13")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button13);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Button13);
						}
						if (button == "JoyButton14")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button14);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Button14);
						}
						if (button == "JoyButton15")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button15);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Button15);
						}
					}
				}
				#endregion
				#region join234
				else if (player == 2)
				{
					// Players 2 to 4 are not mirrored to any PP button. Unlike player 1, they
					// clear the button before matching the name, so an "unknown" name leaves the
					// button with nothing bound.
					var button = GetProperJoystickButtonValue();
					var cpp = Global.Player2Session;
					
					if (_joystickNumber == 0)
					{
						if (Global.xBoxController == null)
						    Global.xBoxController = new ControllerXbox360(0);
						// One Clear comes before the name checks, and at most one name matches. A
						// successful match therefore leaves exactly one joystick button bound.
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button15);
					}
					// Each joystick block clears and rebinds on its own. _joystickNumber holds one
					// value, so at most one block runs.
					if (_joystickNumber == 1)
					{
						if (Global.xBoxController2 == null)
						    Global.xBoxController2 = new ControllerXbox360(1);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button15);
					}
					if (_joystickNumber == 2)
					{
						if (Global.xBoxController3 == null)
						    Global.xBoxController3 = new ControllerXbox360(2);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button15);
					}
					if (_joystickNumber == 3)
					{
						if (Global.xBoxController4 == null)
						    Global.xBoxController4 = new ControllerXbox360(3);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button15);
					}
				}
				#endregion
				#region join3
				else if (player == 3)
				{
					// Player 3's block matches player 2's with Player3Session. cpp is taken from
					// Global directly, the same session _cp was set to above.
					var button = GetProperJoystickButtonValue();
					var cpp = Global.Player3Session;
					
					if (_joystickNumber == 0)
					{
						if (Global.xBoxController == null)
						    Global.xBoxController = new ControllerXbox360(0);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button15);
					}
					if (_joystickNumber == 1)
					{
						if (Global.xBoxController2 == null)
						    Global.xBoxController2 = new ControllerXbox360(1);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button15);
					}
					if (_joystickNumber == 2)
					{
						if (Global.xBoxController3 == null)
						    Global.xBoxController3 = new ControllerXbox360(2);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button15);
					}
					if (_joystickNumber == 3)
					{
						if (Global.xBoxController4 == null)
						    Global.xBoxController4 = new ControllerXbox360(3);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button15);
					}
				}
				#endregion
				#region join4
				else if (player == 4)
				{
					var button = GetProperJoystickButtonValue();
					var cpp = Global.Player4Session;
					
					// Joystick 0 binds to the same Global.xBoxController for every player. Two
					// players rebound to one pad share that object's button sources.
					if (_joystickNumber == 0)
					{
						if (Global.xBoxController == null)
						    Global.xBoxController = new ControllerXbox360(0);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Button15);
					}
					if (_joystickNumber == 1)
					{
						if (Global.xBoxController2 == null)
						    Global.xBoxController2 = new ControllerXbox360(1);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Button15);
					}
					if (_joystickNumber == 2)
					{
						if (Global.xBoxController3 == null)
						    Global.xBoxController3 = new ControllerXbox360(2);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Button15);
					}
					if (_joystickNumber == 3)
					{
						if (Global.xBoxController4 == null)
						    Global.xBoxController4 = new ControllerXbox360(3);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (button == "JoyButtonA")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.A);
						if (button == "JoyButtonB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.B);
						if (button == "JoyButtonX")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.X);
						if (button == "JoyButtonY")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Y);
						if (button == "JoyButtonLB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LB);
						if (button == "JoyButtonRB")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RB);
						if (button == "JoyButtonBack")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Back);
						if (button == "JoyButtonStart")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Start);
						if (button == "JoyButtonLSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LeftStickClick);
						if (button == "JoyButtonRSC")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RightStickClick);
						if (button == "JoyButton10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button10);
						if (button == "JoyButton11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button11);
						if (button == "JoyButton12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button12);
						if (button == "JoyButton13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button13);
						if (button == "JoyButton14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button14);
						if (button == "JoyButton15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Button15);
					}
				}
				#endregion
			}
			
			// Live rebinding for an axis direction. JoyAxis0 to 3 bind the right stick's right,
			// left, down and up. JoyAxis4 and 5 bind LT and RT, and 6 to 9 bind the left stick's
			// right, left, down and up. JoyAxis10 and 11 bind Vlt and Vrt, and 12 to 15 bind the
			// POV's right, left, down and up.
			if (_controlType == "joystickAxis")
			{
				#region axis1
				// Player 1's axis path uses else-if between joystick indices, where the button
				// path used separate ifs. The outcome is the same, since only one index can match.
				if (player == 1)
				{
					var axis = GetProperJoystickAxisValue();
					var cpp = Global.PlayerSession;
					var fake = Global.PausePersonSession;
					
					if (_joystickNumber == 0)
					{
						if (Global.xBoxController == null)
						    Global.xBoxController = new ControllerXbox360(0);
						if (axis == "JoyAxis0")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.RSRight);
						}
						if (axis == "JoyAxis1")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.RSLeft);
						}
						if (axis == "JoyAxis2")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.RSDown);
						}
						if (axis == "JoyAxis3")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.RSUp);
						}
						if (axis == "JoyAxis4")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LT);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.LT);
						}
						if (axis == "JoyAxis5")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RT);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.RT);
						}
						if (axis == "JoyAxis6")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.LSRight);
						}
						if (axis == "JoyAxis7")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.LSLeft);
						}
						if (axis == "JoyAxis8")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.LSDown);
						}
						if (axis == "JoyAxis9")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.LSUp);
						}
						if (axis == "JoyAxis10")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Vlt);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Vlt);
						}
						if (axis == "JoyAxis11")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Vrt);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.Vrt);
						}
						if (axis == "JoyAxis12")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.PovRight);
						}
						if (axis == "JoyAxis13")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.PovLeft);
						}
						if (axis == "JoyAxis14")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.PovDown);
						}
						if (axis == "JoyAxis15")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController.PovUp);
						}
					}
					else if (_joystickNumber == 1)
					{
						// Joystick 1 axis bindings go through Global.xBoxController2, created with
						// index 1 on first use.
						if (Global.xBoxController2 == null)
						    Global.xBoxController2 = new ControllerXbox360(1);
						if (axis == "JoyAxis0")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.RSRight);
						}
						if (axis == "JoyAxis1")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.RSLeft);
						}
						if (axis == "JoyAxis2")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.RSDown);
						}
						if (axis == "JoyAxis3")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.RSUp);
						}
						if (axis == "JoyAxis4")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LT);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.LT);
						}
						if (axis == "JoyAxis5")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RT);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.RT);
						}
						if (axis == "JoyAxis6")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.LSRight);
						}
						if (axis == "JoyAxis7")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.LSLeft);
						}
						if (axis == "JoyAxis8")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.LSDown);
						}
						if (axis == "JoyAxis9")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.LSUp);
						}
						if (axis == "JoyAxis10")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Vlt);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Vlt);
						}
						if (axis == "JoyAxis11")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Vrt);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.Vrt);
						}
						if (axis == "JoyAxis12")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.PovRight);
						}
						if (axis == "JoyAxis13")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.PovLeft);
						}
						if (axis == "JoyAxis14")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.PovDown);
						}
						if (axis == "JoyAxis15")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController2.PovUp);
						}
					}
					else if (_joystickNumber == 2)
					{
						if (Global.xBoxController3 == null)
						    Global.xBoxController3 = new ControllerXbox360(2);
						if (axis == "JoyAxis0")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.RSRight);
						}
						if (axis == "JoyAxis1")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.RSLeft);
						}
						if (axis == "JoyAxis2")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.RSDown);
						}
						if (axis == "JoyAxis3")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.RSUp);
						}
						if (axis == "JoyAxis4")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LT);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.LT);
						}
						if (axis == "JoyAxis5")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RT);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.RT);
						}
						if (axis == "JoyAxis6")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.LSRight);
						}
						if (axis == "JoyAxis7")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.LSLeft);
						}
						if (axis == "JoyAxis8")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.LSDown);
						}
						if (axis == "JoyAxis9")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.LSUp);
						}
						if (axis == "JoyAxis10")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Vlt);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Vlt);
						}
						if (axis == "JoyAxis11")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Vrt);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.Vrt);
						}
						if (axis == "JoyAxis12")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.PovRight);
						}
						if (axis == "JoyAxis13")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.PovLeft);
						}
						if (axis == "JoyAxis14")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.PovDown);
						}
						if (axis == "JoyAxis15")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController3.PovUp);
						}
					}
					else if (_joystickNumber == 3)
					{
						if (Global.xBoxController4 == null)
						    Global.xBoxController4 = new ControllerXbox360(3);
						if (axis == "JoyAxis0")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.RSRight);
						}
						if (axis == "JoyAxis1")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.RSLeft);
						}
						if (axis == "JoyAxis2")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.RSDown);
						}
						if (axis == "JoyAxis3")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.RSUp);
						}
						if (axis == "JoyAxis4")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LT);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.LT);
						}
						if (axis == "JoyAxis5")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RT);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.RT);
						}
						if (axis == "JoyAxis6")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.LSRight);
						}
						if (axis == "JoyAxis7")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.LSLeft);
						}
						if (axis == "JoyAxis8")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.LSDown);
						}
						if (axis == "JoyAxis9")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.LSUp);
						}
						if (axis == "JoyAxis10")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Vlt);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Vlt);
						}
						if (axis == "JoyAxis11")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Vrt);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.Vrt);
						}
						if (axis == "JoyAxis12")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovRight);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.PovRight);
						}
						if (axis == "JoyAxis13")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovLeft);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.PovLeft);
						}
						if (axis == "JoyAxis14")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovDown);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.PovDown);
						}
						if (axis == "JoyAxis15")
						{
						    cpp.Controller.Button(_b + controlToUpdate).Clear();
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovUp);
						    fake.Controller.Button("PP" + controlToUpdate).Clear();
						    fake.Controller.Button("PP" + controlToUpdate).AddButton(Global.xBoxController4.PovUp);
						}
					}
				}
				#endregion
				#region axis234
				else if (player == 2)
				{
					// As with buttons, players 2 to 4 clear first. An axis name outside JoyAxis0
					// to 15, that is "unknown", leaves the button unbound.
					var axis = GetProperJoystickAxisValue();
					var cpp = Global.Player2Session;
					
					if (_joystickNumber == 0)
					{
						if (Global.xBoxController == null)
						    Global.xBoxController = new ControllerXbox360(0);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovUp);
					}
					if (_joystickNumber == 1)
					{
						if (Global.xBoxController2 == null)
						    Global.xBoxController2 = new ControllerXbox360(1);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovUp);
					}
					if (_joystickNumber == 2)
					{
						if (Global.xBoxController3 == null)
						    Global.xBoxController3 = new ControllerXbox360(2);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovUp);
					}
					if (_joystickNumber == 3)
					{
						if (Global.xBoxController4 == null)
						    Global.xBoxController4 = new ControllerXbox360(3);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovUp);
					}
				}
				#endregion	
				#region axis3
				else if (player == 3)
				{
					// Player 3's axis block updates only Player3Session, using the same
					// clear-then-match order as player 2.
					var axis = GetProperJoystickAxisValue();
					var cpp = Global.Player3Session;
					
					if (_joystickNumber == 0)
					{
						if (Global.xBoxController == null)
						    Global.xBoxController = new ControllerXbox360(0);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovUp);
					}
					if (_joystickNumber == 1)
					{
						if (Global.xBoxController2 == null)
						    Global.xBoxController2 = new ControllerXbox360(1);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovUp);
					}
					if (_joystickNumber == 2)
					{
						if (Global.xBoxController3 == null)
						    Global.xBoxController3 = new ControllerXbox360(2);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovUp);
					}
					if (_joystickNumber == 3)
					{
						if (Global.xBoxController4 == null)
						    Global.xBoxController4 = new ControllerXbox360(3);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovUp);
					}
				}
				#endregion
				#region axis4
				else if (player == 4)
				{
					var axis = GetProperJoystickAxisValue();
					var cpp = Global.Player4Session;
					
					if (_joystickNumber == 0)
					{
						if (Global.xBoxController == null)
						    Global.xBoxController = new ControllerXbox360(0);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController.PovUp);
					}
					if (_joystickNumber == 1)
					{
						if (Global.xBoxController2 == null)
						    Global.xBoxController2 = new ControllerXbox360(1);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController2.PovUp);
					}
					if (_joystickNumber == 2)
					{
						if (Global.xBoxController3 == null)
						    Global.xBoxController3 = new ControllerXbox360(2);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController3.PovUp);
					}
					if (_joystickNumber == 3)
					{
						if (Global.xBoxController4 == null)
						    Global.xBoxController4 = new ControllerXbox360(3);
						cpp.Controller.Button(_b + controlToUpdate).Clear();
						
						if (axis == "JoyAxis0")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSRight);
						if (axis == "JoyAxis1")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSLeft);
						if (axis == "JoyAxis2")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSDown);
						if (axis == "JoyAxis3")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RSUp);
						if (axis == "JoyAxis4")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LT);
						if (axis == "JoyAxis5")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.RT);
						if (axis == "JoyAxis6")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSRight);
						if (axis == "JoyAxis7")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSLeft);
						if (axis == "JoyAxis8")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSDown);
						if (axis == "JoyAxis9")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.LSUp);
						if (axis == "JoyAxis10")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Vlt);
						if (axis == "JoyAxis11")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.Vrt);
						if (axis == "JoyAxis12")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovRight);
						if (axis == "JoyAxis13")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovLeft);
						if (axis == "JoyAxis14")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovDown);
						if (axis == "JoyAxis15")
						    cpp.Controller.Button(_b + controlToUpdate).AddButton(Global.xBoxController4.PovUp);
					}
				}
				#endregion
			}
			
			// For keyboard captures, the player's button gets exactly the captured key after
			// Clear. For player 1 the PP button gets the same key, so rebinding P1 Start or Escape
			// also changes the menu's confirm or close key.
			if (_controlType == "key")
			{
				#region ks
                if (player == 1)
				{
					Global.PlayerSession.Controller.Button(_b + controlToUpdate).Clear();
					Global.PlayerSession.Controller.Button(_b + controlToUpdate).AddKey(_key);
					Global.PausePersonSession.Controller.Button("PP" + controlToUpdate).Clear();
					Global.PausePersonSession.Controller.Button("PP" + controlToUpdate).AddKey(_key);
				}
				if (player == 2)
				{
					Global.Player2Session.Controller.Button(_b + controlToUpdate).Clear();
					Global.Player2Session.Controller.Button(_b + controlToUpdate).AddKey(_key);
				}
				if (player == 3)
				{
					Global.Player3Session.Controller.Button(_b + controlToUpdate).Clear();
					Global.Player3Session.Controller.Button(_b + controlToUpdate).AddKey(_key);
				}
				if (player == 4)
				{
					Global.Player4Session.Controller.Button(_b + controlToUpdate).Clear();
					Global.Player4Session.Controller.Button(_b + controlToUpdate).AddKey(_key);
				}
				#endregion
			}
			
			// Mouse captures follow the same pattern with AddMouseButton, again mirrored to PP
			// only for player 1.
			if (_controlType == "mouse")
			{
				#region mouse
				if (player == 1)
				{
					Global.PlayerSession.Controller.Button(_b + controlToUpdate).Clear();
					Global.PlayerSession.Controller.Button(_b + controlToUpdate).AddMouseButton(_mouseButton);
					Global.PausePersonSession.Controller.Button("PP" + controlToUpdate).Clear();
					Global.PausePersonSession.Controller.Button("PP" + controlToUpdate).AddMouseButton(_mouseButton);
				}
				if (player == 2)
				{
					Global.Player2Session.Controller.Button(_b + controlToUpdate).Clear();
					Global.Player2Session.Controller.Button(_b + controlToUpdate).AddMouseButton(_mouseButton);
				}
				if (player == 3)
				{
					Global.Player3Session.Controller.Button(_b + controlToUpdate).Clear();
					Global.Player3Session.Controller.Button(_b + controlToUpdate).AddMouseButton(_mouseButton);
				}
				if (player == 4)
				{
					Global.Player4Session.Controller.Button(_b + controlToUpdate).Clear();
					Global.Player4Session.Controller.Button(_b + controlToUpdate).AddMouseButton(_mouseButton);
				}
				#endregion
			}
			// The control panel entities are replaced exactly as in SetDefaults, so the grid is
			// rebuilt after every rebind.
			foreach (var controlOptions in GetEntities<PauseMenuControlOptions>())
			{
				controlOptions.Destroy();
			}
			PauseMenuControlOptions.IsDestroy = false;
			PauseMenuBackground.IsDestroy = true;
			Scene.Add(new PauseMenuControlOptions(10, 10));

		    // Both timers are armed on every rebind, whichever control changed. A flag the
		    // coroutine lowers right after this call is simply cleared again when its timer runs
		    // out.
		    _changeStartToFalse = true;
		    _changeStartTimer = 10;
		    _changeEscapeToFalse = true;
		    _changeEscapeTimer = 10;
            BubbleGame.Utility.SoundManager.PlayRequestedSound("_openTwo", 1);
		}
		
		/// <summary>
		/// Maps the captured joystick button code to the name used in stored data and in
		/// UpdateKeyData's comparisons. The codes map as 0 A, 1 B, 2 X, 3 Y, 4 LB, 5 RB, 6 Back and
		/// 7 Start. Codes 8 and 9 give LSC and RSC, bound later as the stick clicks, and 10 to 15
		/// give numbered names. Any other code, including an axis code of 100 or more, gives
		/// "unknown".
		/// </summary>
		private string GetProperJoystickButtonValue()
		{
			if (_anyJoyButton == 0)
				return "JoyButtonA";
			if (_anyJoyButton == 1)
				return "JoyButtonB";
			if (_anyJoyButton == 2)
				return "JoyButtonX";
			if (_anyJoyButton == 3)
				return "JoyButtonY";
			if (_anyJoyButton == 4)
				return "JoyButtonLB";
			if (_anyJoyButton == 5)
				return "JoyButtonRB";
			if (_anyJoyButton == 6)
				return "JoyButtonBack";
			if (_anyJoyButton == 7)
				return "JoyButtonStart";
			if (_anyJoyButton == 8)
				return "JoyButtonLSC";
			if (_anyJoyButton == 9)
				return "JoyButtonRSC";
			if (_anyJoyButton == 10)
				return "JoyButton10";
			if (_anyJoyButton == 11)
				return "JoyButton11";
			if (_anyJoyButton == 12)
				return "JoyButton12";
			if (_anyJoyButton == 13)
				return "JoyButton13";
			if (_anyJoyButton == 14)
				return "JoyButton14";
			if (_anyJoyButton == 15)
				return "JoyButton15";
			return "unknown";
		}
		
		/// <summary>
		/// Maps axis codes 100 to 115 to JoyAxis0 to JoyAxis15 by their offset from 100; for
		/// example, 107 gives "JoyAxis7". Anything else, including plain button codes below 100,
		/// gives "unknown".
		/// </summary>
		private string GetProperJoystickAxisValue()
		{
			if (_anyJoyButton == 100)
				return "JoyAxis0";
			if (_anyJoyButton == 101)
				return "JoyAxis1";
			if (_anyJoyButton == 102)
				return "JoyAxis2";
			if (_anyJoyButton == 103)
				return "JoyAxis3";
			if (_anyJoyButton == 104)
				return "JoyAxis4";
			if (_anyJoyButton == 105)
				return "JoyAxis5";
			if (_anyJoyButton == 106)
				return "JoyAxis6";
			if (_anyJoyButton == 107)
				return "JoyAxis7";
			if (_anyJoyButton == 108)
				return "JoyAxis8";
			if (_anyJoyButton == 109)
				return "JoyAxis9";
			if (_anyJoyButton == 110)
				return "JoyAxis10";
			if (_anyJoyButton == 111)
				return "JoyAxis11";
			if (_anyJoyButton == 112)
				return "JoyAxis12";
			if (_anyJoyButton == 113)
				return "JoyAxis13";
			if (_anyJoyButton == 114)
				return "JoyAxis14";
			if (_anyJoyButton == 115)
				return "JoyAxis15";
			return "unknown";
		}

		/// <summary>
		/// Closes the menu. It removes every audio and music mute marker, releases PPEscape, then
		/// removes this entity. The pause menu panels and background are not touched here.
		/// </summary>
		public void Destroy()
		{
			foreach (var audioX in GetEntities<PauseMenuAudioX>())
			{
				audioX.Destroy();
			}
			
			foreach (var musicX in GetEntities<PauseMenuMusicX>())
			{
				musicX.Destroy();
			}
			
            // ReleaseState undoes the ForceState(true) that the main menu's 228 entry applies to
            // PPEscape, so that forced state does not carry over once this entity is gone.
            Global.PausePersonSession.Controller.Button("PPEscape").ReleaseState();
			RemoveSelf();
		}

		public override void Render()
        {
            base.Render();
        }
		
        #region Variables
		private Spritemap<string> _spriteMap;
		
		/// <summary>
		/// _x and _y are subtracted from every layout coordinate, so the cursor sits 16 units left
		/// and 2 above the listed positions. Example: the entry listed at Y 190 is compared as 188.
		/// </summary>
		private int _y = 2;
		private int _x = 16;
		/// <summary>
		/// _row holds a column number from 1 to 4, not a row. It remembers the column while the
		/// cursor is on the back entry, whose X matches no column.
		/// </summary>
		private int _row = 1;
		
		/// <summary>
		/// At most one of these is true, and both false means the main menu is active. Each
		/// screen's open and back actions set both together.
		/// </summary>
		private bool _isAudioOptionsActive;
		private bool _isControlOptionsActive;
		
		/// <summary>
		/// Capture results, written by WaitForKeyRoutine and read by UpdateKeyData. _controlType is
		/// "key", "mouse", "joystickButton" or "joystickAxis" and decides which of the others is
		/// used.
		/// </summary>
		private Key _key;
		/// <summary>
		/// Holds a button code below 100 or an axis code of 100 or more, as taken from
		/// Input.LastButton.
		/// </summary>
		private int _anyJoyButton;
		private MouseButton _mouseButton;
		private bool _keyPressed;
		private string _controlType;
		/// <summary>
		/// _cp and _b are the session and button prefix being rebound ("P1" to "P4"). _fake and _c
		/// are the pause session and "PP", set only for player 1.
		/// </summary>
		private Session _cp;
		private Session _fake;
		private string _b;
		private string _c;
		/// <summary>
		/// Index of the joystick that gave the captured input, from 0 up to
		/// Input.JoysticksConnected minus 1. Only 0 to 3 have a matching ControllerXbox360 global.
		/// </summary>
		private int _joystickNumber;
		
		//to prevent 0 spam from crashing the game and for eseace stuff
		private bool _isChangingStart;
		/// <summary>
		/// Marks that _changeStartTimer is counting down. While it is false, the timer's value is
		/// ignored.
		/// </summary>
		private bool _changeStartToFalse;
		private int _changeStartTimer;
		
		/// <summary>
		/// Public and static, so one value is shared by every instance and can be set from outside
		/// this class. Update's escape check reads it.
		/// </summary>
		public static bool IsChangingEscape;
		/// <summary>
		/// Marks that _changeEscapeTimer is counting down, in the same way as the Start pair above.
		/// </summary>
		private bool _changeEscapeToFalse;
		private int _changeEscapeTimer;
		#endregion
	}
}
