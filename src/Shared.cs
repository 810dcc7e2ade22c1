using System;
using Otter;
using BubbleGame.entities;
using BubbleGame.entities.Enemies;
using BubbleGame.entities.items;
using BubbleGame.entities.extend;
using BubbleGame.entities.bubbles;
using BubbleGame.ui;
using BubbleGame.ui.PotionScores;
using BubbleGame.Utility;

namespace BubbleGame
{
	/// <summary>
	/// This is static game state plus helpers shared by every level. All fields are static, so a
	/// value left at the end of one level carries into the next unless something sets it again.
	/// LevelUpdate restores only ResetFruit, ChaknHeartTimer and ExtendBonusScreenCounter itself.
	/// </summary>
	internal class Shared
	{
		//these are the variables I use to hold the timers for the shared LevelUpdate method below...
		public static bool IsPlaying = true;
		public static int PotionTimer = 3700;
		/// <summary>
		/// These are updates of the normal round branch before the hurry warning. Reaching 0 also
		/// decides which theme heart mode goes back to.
		/// </summary>
		public static int HurryTimer = 1000;
		public static int ChaknHeartTimer = 1500; //1500 is the max
		public static bool IsSkullsAlarm = false;
		/// <summary>
		/// This counts only after HurryTimer has reached 0.
		/// </summary>
		public static int IsSkullsAppearingTimer = Rand.Int (600, 700);
		public static bool IsSkullsAdded = false;
		public static int RandomItemTimer = Rand.Int (700, 1000);
		public static bool OnlyOnce = true;
		public static int ResetFruit = 10;
		public static int SpecialItemTimer = Rand.Int (700, 1000);
		public static bool OnlySpecialOnce = true;
		public static bool RunPotionsOnce = true;
		public static bool IsMusicPotionTheme = true;
		/// <summary>
		/// This is the number of updates per unit of PotionCountdownTimer.
		/// </summary>
		public static int PotionCounterMax = 100;
		public static int PotionCounter;
		public static bool One = true; //certain things just need to happen once
		public static int LightningWaveHolder = 0; //we dont want that bolt of lightning to happen more than once
		public static int AppleWaveHolder = 0; //we dont want a wave of apples to happen more than once
		public static int StarWaveHolder = 0; //we dont want a wave of stars to happen more than once
		public static bool OnlyOneWater = true; //to only allow the water attack to occur once
		public static int ExtendBonusScreenCounter = 500; //the number of updates to have the extend screen up before jumping off the screen
		public static bool OnlyOneExtendBackground; //to make sure there's only one extendbackground on the screen at a time...
		public static bool IsHurryAdded = false;
		public static bool IsSkullsReset = false;
		public static bool IsPlayRegularLevelMusic;

		//this method contains EVERYTHING the levels do in their update needs, which is the same for all levels...
		public static void LevelUpdate (Scene scene)
		{
			// Every timer in LevelUpdate counts calls to it, so its durations are in updates, not
			// seconds.
			Global.cam.followPlayer (720, 480, Global.PlayerX + 100, Global.PlayerY + 100, Global.PlayerSpeed);
			Global.GlobalResetCountdown ();

			//This method adds extra lives when the player reaches a certain score
			CheckIfExtraLivesNeedHandedOut ();

			//are we on a boss level?
			if (!Global.IsBossLevel) {
			
				// ExtendBubblesPowerSpawn is consumed only on levels with holes; on other levels
				// it stays set.
				if (Global.ExtendBubblesPowerSpawn && Global.DoesLevelHasHoles) {
					Global.ExtendBubblesPowerSpawn = false;
					scene.Add (new BottomHoleScanner (scene, true));
				}

				//for the fruit that drops after 3 in a row deaths, we need to set a timer to reset the ability to spawn...
				if (Global.isFruitDrop && Shared.ResetFruit > 0) {
					// ResetFruit is one counter shared by every drop flag below. Each flag that is
					// set takes one off per update, so two flags set together run it down twice as
					// fast. Whichever flag finds it at 0 first clears itself and restores 10, and
					// the flags still set then start again from that fresh 10.
					Shared.ResetFruit -= 1;
				}
				if (Global.isFruitDrop && Shared.ResetFruit <= 0) {
					Global.isFruitDrop = false;
					Shared.ResetFruit = 10;
				}

				if (Global.isPinkDinoDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isPinkDinoDropAllowed && Shared.ResetFruit <= 0) {
					Global.isPinkDinoDropAllowed = false;
					Shared.ResetFruit = 10;
				}

				if (Global.isRedPopsicleDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isRedPopsicleDropAllowed && Shared.ResetFruit <= 0) {
					Global.isRedPopsicleDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isPinkPopsicleDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isPinkPopsicleDropAllowed && Shared.ResetFruit <= 0) {
					Global.isPinkPopsicleDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isGreenPopsicleDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isGreenPopsicleDropAllowed && Shared.ResetFruit <= 0) {
					Global.isGreenPopsicleDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isBluePopsicleDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isBluePopsicleDropAllowed && Shared.ResetFruit <= 0) {
					Global.isBluePopsicleDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isRedAppleDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isRedAppleDropAllowed && Shared.ResetFruit <= 0) {
					Global.isRedAppleDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isOrangeAppleDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isOrangeAppleDropAllowed && Shared.ResetFruit <= 0) {
					Global.isOrangeAppleDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isGreenGemDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isGreenGemDropAllowed && Shared.ResetFruit <= 0) {
					Global.isGreenGemDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isBlueGemDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isBlueGemDropAllowed && Shared.ResetFruit <= 0) {
					Global.isBlueGemDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isRedGemDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isRedGemDropAllowed && Shared.ResetFruit <= 0) {
					Global.isRedGemDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isPinkGemDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isPinkGemDropAllowed && Shared.ResetFruit <= 0) {
					Global.isPinkGemDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isYellowGemDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isYellowGemDropAllowed && Shared.ResetFruit <= 0) {
					Global.isYellowGemDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isGreenCrownDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isGreenCrownDropAllowed && Shared.ResetFruit <= 0) {
					Global.isGreenCrownDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isBlueCrownDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isBlueCrownDropAllowed && Shared.ResetFruit <= 0) {
					Global.isBlueCrownDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isRedCrownDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isRedCrownDropAllowed && Shared.ResetFruit <= 0) {
					Global.isRedCrownDropAllowed = false;
					Shared.ResetFruit = 10;
				}
				if (Global.isPinkCrownDropAllowed && Shared.ResetFruit > 0) {
					Shared.ResetFruit -= 1;
				}
				if (Global.isPinkCrownDropAllowed && Shared.ResetFruit <= 0) {
					Global.isPinkCrownDropAllowed = false;
					Shared.ResetFruit = 10;
				}


				//did the user pick up the Blue Beads?
				if (Global.IsBlueBeads && Global.DoesLevelHasHoles) {
					// Like the extend power above, the beads flag is cleared only on levels with
					// holes.
					Global.IsBlueBeads = false;
					scene.Add (new BottomHoleScanner (scene, false));
				}





				//EXTEND completed screen (without all the levels taped together, this is what to do)...
				if (Global.CompleteExtend) {

					//only add one extendbackground to the scene at a time...
					if (!OnlyOneExtendBackground) {
						// OnlyOneExtendBackground makes the music change, the enemy clearing and
						// the background happen on the first extend update only.
						Global.music.Stop ();
						Global.music = new Music ("assets/sfx/originalsfx/MusicTitleTheme.ogg", false);
						Global.music.Volume = .40F;
						Global.music.Play ();
						ClearAllEnemies (scene);
						OnlyOneExtendBackground = true;
						scene.Add (new ExtendBackground (0, 0));
					}

					//we want to hold up the screen for the message for a couple seconds...
					if (ExtendBonusScreenCounter > 0) {
						// The extend screen stays up for 500 updates. The counter is restored to
						// 500 at the end for the next extend.
						ExtendBonusScreenCounter -= 1;
					}

					//if the timer has run out, we now can remove the background
					//and set variables back...
					if (ExtendBonusScreenCounter <= 0) {
						
						//get the MakeshiftWalls class here
						//if any exist, remove them from the entities 
						var makeShiftWalls = scene.GetEntities<MakeshiftWalls>();
						foreach(MakeshiftWalls makeShiftWall in makeShiftWalls) {
							makeShiftWall.RemoveSelf();
						}

						//get the extendbubblebackground class here
						var extendBubbleBackground = scene.GetEntities<ExtendBubbleBackground>();
						foreach(ExtendBubbleBackground extendBubbleBackgroundd in extendBubbleBackground) {
							extendBubbleBackgroundd.RemoveSelf();
						}

						//get the extendcongratsbox class here
						var extendCongratsBox = scene.GetEntities<ExtendCongratsBox>();
						foreach(ExtendCongratsBox extendCongratsBoxx in extendCongratsBox) {
							extendCongratsBoxx.RemoveSelf();
						}

						Global.music.Stop ();
						// A CollectionTimer of 10 with HasLastFruitLanded set hands over to the
						// round-clear check near the end of this method.
						Global.CollectionTimer = 10;
						Global.HasLastFruitLanded = true;
						Global.CompleteExtend = false;
						Shared.OnlyOneExtendBackground = false; //flip this back to false for the next time...
						ExtendBonusScreenCounter = 500;
					}
				} 



				//have we eaten the heart and are now in 5 seconds of angry mode for chompers?
				else if (Global.IsChaknHeart) {

					//is this the first time? because we only want to play the music once...
					if (IsMusicPotionTheme) {
						// This flag is shared with the potion branch below and is only ever
						// cleared in this file. The bonus theme therefore starts for whichever
						// mode comes first, until something sets the flag back.
						IsMusicPotionTheme = false;
						Global.music.Stop ();
						Global.music = new Music ("assets/sfx/originalsfx/MusicBonusTheme.ogg", true);
						Global.music.Volume = .40F;
						Global.music.Play ();
					}

					//Did we stop the bonus music early because the player collected all the potion items and was awarded more points?
					if (Global.IsMusicPotionThemeOver) {
						Global.IsMusicPotionThemeOver = false;
						Global.music.Stop ();
					}


					// Heart mode lasts 1500 updates. The timer goes back to 1500 when it runs out.
					if (ChaknHeartTimer > 0) {
						ChaknHeartTimer -= 1;
					}

					if (ChaknHeartTimer <= 0) {
						Global.IsChaknHeart = false;
						ChaknHeartTimer = 1500;

						// All four TemporaryBoost flags are cleared here whatever NumberOfPlayers
						// is. AreAllEnemiesDead clears only those of the players in the game.
						Player.TemporaryBoost = false; 
						Player2.TemporaryBoost = false;
						Player3.TemporaryBoost = false;
						Player4.TemporaryBoost = false;

						// When heart mode runs out, every listed enemy type stops flashing and
						// turns angry. A new enemy type needs its own loop here as well as in
						// ClearAllEnemies.
						foreach (var item in scene.GetEntities<Chomper>()) {
							item.IsFlashingHeart = false;
							item.IsAngry = true;
						}
						foreach (var item in scene.GetEntities<Ghost>()) {
							item.IsFlashingHeart = false;
							item.IsAngry = true;
						}
						foreach (var item in scene.GetEntities<Springy>()) {
							item.IsFlashingHeart = false;
							item.IsAngry = true;
						}
						foreach (var item in scene.GetEntities<Grumpy>()) {
							item.IsFlashingHeart = false;
							item.IsAngry = true;
						}
						foreach (var item in scene.GetEntities<Pulpul>()) {
							item.IsFlashingHeart = false;
							item.IsAngry = true;
						}
						foreach (var item in scene.GetEntities<Whale>()) {
							item.IsFlashingHeart = false;
							item.IsAngry = true;
						}
						foreach (var item in scene.GetEntities<Invader>()) {
							item.IsFlashingHeart = false;
							item.IsAngry = true;
						}
						foreach (var item in scene.GetEntities<Drunk>()) {
							item.IsFlashingHeart = false;
							item.IsAngry = true;
						}

						//Change music back to normal mode or hurryup based on the position of the timer...
						Global.music.Stop();
						// HurryTimer at 0 means the hurry warning already fired this round, so
						// heart mode hands back to the hurry theme rather than the stage theme.
						if (HurryTimer > 0) {
							Global.music = new Music ("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
						} else {
							Global.music = new Music ("assets/sfx/originalsfx/MusicHurryUp.ogg", true);
						}
						Global.music.Play();
						Global.music.Volume = .30F;
						Global.music.Loop = true;
					}
				} 








				//have we eaten any colored potion yet?
				else if (Global.IsGreenPotion || Global.IsBluePotion || Global.IsRedPotion || Global.IsRainbowPotion) {

					//is this the first time? because we only want to play the music once...
					if (IsMusicPotionTheme) {
						IsMusicPotionTheme = false;
						Global.music.Stop ();
						Global.music = new Music ("assets/sfx/originalsfx/MusicBonusTheme.ogg", true);
						Global.music.Volume = .40F;
						Global.music.Play ();
					}

					//Did we stop the bonus music early because the player collected all the potion items and was awarded more points?
					if (Global.IsMusicPotionThemeOver) {
						Global.IsMusicPotionThemeOver = false;
						Global.music.Stop ();
					}


					//count the potion timer down to 0
					//once we get to 0 move on, and dont do this again
					if (PotionCounter > 0) {
						// One countdown unit is taken each time PotionCounter runs out. From 100
						// it reaches 0 on the hundredth update, and in that same update the unit
						// is taken and the counter goes back to 100. This branch runs before
						// RunPotions further down, so if PotionCounter is still 0 when a potion
						// flag first appears, one unit goes at once.
						PotionCounter -= 1; //at each 100 increment, we want to remove 1 second from the timer...
					}
					if (PotionCounter <= 0) {

						Global.PotionCountdownTimer -= 1; //we will lazily do the math here...

						//when timer ends, I need to make sure the items are deleted from the game
						if (Global.PotionCountdownTimer <= 0) {

							//we want to make sure the white background is removed from the level, and more stars are added next time...
							scene.Add (new PotionBackground (10,10,false)); //x,y and the constructor does the rest

							//stop that bonus level music...
							Global.music.Stop ();

							// Each potion removes only its own grid items and clears only its own
							// flag.
							if (Global.IsGreenPotion) {
								var item = scene.GetEntities<Clover> ();
								foreach (var Clove in item) {
									Clove.Destroy ();
								}
								Global.IsGreenPotion = false;
							}

							if (Global.IsBluePotion) {
								var item = scene.GetEntities<BlueNotBlueFlower> ();
								foreach (var BlueNotBlueFlowe in item) {
									BlueNotBlueFlowe.Destroy ();
								}
								Global.IsBluePotion = false;
							}

							if (Global.IsRedPotion) {
								var item = scene.GetEntities<Sunflower> ();
								foreach (var Sunflowe in item) {
									Sunflowe.Destroy ();
								}
								Global.IsRedPotion = false;
							}

							if (Global.IsRainbowPotion) {
								var item = scene.GetEntities<Rainbow> ();
								foreach (var Rainbo in item) {
									Rainbo.Destroy ();
								}
								Global.IsRainbowPotion = false;
							}

							// With HasLastFruitLanded set, the round clears through the check near
							// the end of this method once these 200 updates have run down.
							Global.CollectionTimer = 200;
							Global.HasLastFruitLanded = true;
						}

						//we need to restart the timer again to run this code over and over to test...
						else {
							PotionCounter = PotionCounterMax;
						}
					}
				}

				//Is TIARA asking us to do anything? pay attention to the color and see...
				else if (Global.IsGreenTiara) {
					// A wave starts each time AppleCounter differs from the last value seen here,
					// so raising AppleCounter once gives exactly one wave. Ten apples fall from y
					// -48 to 480 at random x between 0 and 720, and only the first is built with
					// true.
					if (Global.AppleCounter != AppleWaveHolder) {
						AppleWaveHolder = Global.AppleCounter;
						scene.Add (new FallingApples (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, true));
						scene.Add (new FallingApples (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingApples (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingApples (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingApples (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingApples (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingApples (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingApples (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingApples (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingApples (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
					}
				} else if (Global.IsBlueTiara) {
					// Stars follow the same rule as the apples, keyed on StarCounter.
					if (Global.StarCounter != StarWaveHolder) {
						StarWaveHolder = Global.StarCounter;
						scene.Add (new FallingStars (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, true));
						scene.Add (new FallingStars (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingStars (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingStars (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingStars (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingStars (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingStars (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingStars (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingStars (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
						scene.Add (new FallingStars (Rand.Float (0, 720), -48, Rand.Float (0, 720), 480, false));
					}
				} else if (Global.IsGreenCross) {
					// One bolt is added per change of LightningCounter, from (720, -48) to (0,
					// 480).
					if (Global.LightningCounter != LightningWaveHolder) {
						LightningWaveHolder = Global.LightningCounter;
						scene.Add (new BigLightning (720, -48, 0, 480));
					}
				} else if (Global.IsBlueCross) {
					// Nothing in this file sets OnlyOneWater back, so the water fill happens once
					// and blueCrosses counts it.
					if (OnlyOneWater) {
						OnlyOneWater = false;
						Global.blueCrosses += 1;
						scene.Add (new FillWithWater (0, 0));
					}
				}


				//is it time for a random item to appear...
				else if (!Global.IsRoundWon && !Global.HasLastFruitLanded) {

					//we dont want extra or special things to happen if the round has already been cleared...
					if (RandomItemTimer > 0) {
						// This is the last branch of the else-if chain that starts with the extend
						// screen. The random item, special item, hurry and skull timers therefore
						// stand still while the extend screen, heart mode, a potion, a tiara or a
						// cross is active, and also once the round is won or its last fruit has
						// landed.
						RandomItemTimer -= 1;
					}
					if (RandomItemTimer <= 0 && OnlyOnce) {
						OnlyOnce = false;
						Global.AddRandomItem (Global.NumberOfPlayers, 100, true);
					}
				
					//is it time for a special item to appear...
					if (SpecialItemTimer > 0) {
						SpecialItemTimer -= 1;
					}
					if (SpecialItemTimer <= 0 && OnlySpecialOnce) {
						OnlySpecialOnce = false;
						Global.AddSpecialItem (Global.NumberOfPlayers, 100, true);
					}

					//is the hurry alarm running?
					if (Global.IsHurryAlarm) {
						Global.IsHurryAlarm = false;
						Global.music.Stop ();
						Global.music = new Music ("assets/sfx/originalsfx/MusicHurryUpAlarm.ogg", true);
						Global.music.Play ();
					}

				
					if (HurryTimer > 0) {
						HurryTimer -= 1;
					}
					// IsHurryAdded stops the banners from being added again while HurryTimer stays
					// at 0. There is one banner per player, and a player count outside 1 to 4 adds
					// none.
					if (HurryTimer <= 0 && !IsHurryAdded) {
						IsHurryAdded = true;
						Global.hurryUps += 1;
						Global.didHurryUpHappenLastLevel = true;

						if (Global.NumberOfPlayers == 1) {
							scene.Add (new HurryUp (260, 580));
						} else if (Global.NumberOfPlayers == 2) {
							scene.Add (new HurryUp (160, 580));
							scene.Add (new HurryUp (360, 580));
						} else if (Global.NumberOfPlayers == 3) {
							scene.Add (new HurryUp (60, 580));
							scene.Add (new HurryUp (260, 580));
							scene.Add (new HurryUp (460, 580));
						} else if (Global.NumberOfPlayers == 4) {
							scene.Add (new HurryUp (10, 580));
							scene.Add (new HurryUp (210, 580));
							scene.Add (new HurryUp (360, 580));
							scene.Add (new HurryUp (510, 580));
						}
					}

					//play the regular level music after the bonus stages...
					if (IsPlayRegularLevelMusic) {
						IsPlayRegularLevelMusic = false;
						Global.music.Stop ();
						Global.music = new Music ("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
						Global.music.Volume = .30F;
						Global.music.Play ();
					}


					//is the skulls alarm running?
					if (IsSkullsAlarm) {

						IsSkullsAlarm = false;
						Global.music.Stop ();
						Global.music = new Music ("assets/sfx/originalsfx/MusicTimeMonsters.ogg", true);
						Global.music.Volume = .30F;
						Global.music.Play ();
					}
				
					//is it time for a skull to appear? only test this if the hurry up warning has been turned off..
					if (HurryTimer <= 0) {
						// The skull countdown starts only after HurryTimer reaches 0, so skulls
						// come about 1000 plus 600 to 700 updates of this branch into the round.
						// It has no floor and keeps falling afterwards; only IsSkullsAdded stops a
						// second spawn.
						IsSkullsAppearingTimer -= 1;
					}
					if (IsSkullsAppearingTimer <= 0 && !IsSkullsAdded) {
						IsSkullsAdded = true;
						Global.skelAppears += 1;
						// The alarm is checked above this spawn, so the skull music starts on the
						// update after the skulls appear.
						IsSkullsAlarm = true; //turn on the alarm
						IsSkullsReset = false;
						Global.didSkelAppearLastLevel = true;

						//spawn skulls based on number of players
							if (Global.NumberOfPlayers == 1) {
								scene.Add (new Skulls (16,438,"player1"));
							} else if (Global.NumberOfPlayers == 2) {
								scene.Add (new Skulls (16,438,"player1"));
								scene.Add (new Skulls (688,438,"player2"));
							} else if (Global.NumberOfPlayers == 3) {
								scene.Add (new Skulls (16,438,"player1"));
								scene.Add (new Skulls (126,438,"player2"));
								scene.Add (new Skulls (688,438,"player3"));
							} else if (Global.NumberOfPlayers == 4) {
								scene.Add (new Skulls (16,438,"player1"));
								scene.Add (new Skulls (126,438,"player2"));
								scene.Add (new Skulls (350,438,"player3"));
								scene.Add (new Skulls (688,438,"player4"));
							}
					}
				}
			}





			//is the round cleared?
			//CollectionTimer <= 0 because in 3 player mode, there is no potion, so CollectionTimer will be 0, but just because of that,
			//we don't want to set it to 0 again by coincidence, so we should also check to make sure the last fruit has landed...
			//when I use this in a level, I cant have the fruit sit on the level and then use the random item in the level...
			if (Global.CollectionTimer <= 0 && Global.HasLastFruitLanded) {
				if (!Global.IsBossLevel) {
					// Clearing HasLastFruitLanded makes this block run once per round. From here
					// on, IsRoundWon drives the camera scroll below.
					Global.HasLastFruitLanded = false; //reset this back to false in case we enter the game over screen...
					ClearAllBubbles (scene);
					Global.IsRoundWon = true;
				} else {
					//Do boss stuff here once the boss has been defeated...
					Console.WriteLine ("it's the boss level. Something different is supposed to happen now...");
				}
			}






			//through this if and else if conditional statement, check if the camera is mid screen or if the round has been won,
			//if the round has been won, then scroll the camera down to the next level.
			if (scene.CameraY == 480 && !Global.IsRoundWon) {
				// This adds nothing. It only keeps the camera out of the scroll branch while the
				// round is not won.
				scene.CameraY += 0; //do nothing here until the player is ready for the next level...
			} else if (Global.IsRoundWon) {

				//decide what y screen we want the camera to stop at based on the current round number...
				int y = 0;
				// Warp picks which screen the camera stops at: Warp 0 or 1 stops at 480, Warp 3 at
				// 1440. The camera moves 4 per update, so going from 0 to 480 takes 120 updates.
				// Any overshoot is pulled back to the stop on the next update.
				if (Global.Warp == 0) {
					y = 480;
				} else {
					y = 480 * Global.Warp;
				}

				//set the density of the screen to the limit based on the caculation above...
				if (scene.CameraY >= y) {
					scene.CameraY = y;
				} else {
					scene.CameraY += 4; //this is the speed we want to use
				}

				//until all the players have confirm that they are not ready, do not let the level advance
				Global.CheckIfPlayersAreReady ();



				//each player entity needs to ask if they are ready for the next level as well
				//before this statement will advance the player to the next level
				//once the level goes to the next level, then this can happen again for all players...
				//The changing of the level happens within the Player classes themselves because of the way the Global callback works...
				if (One) {
					One = false;
					Global.music.Stop ();
					Global.music = new Music ("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
					Global.music.Play ();
					Global.music.Volume = .30F;
					Global.music.Loop = true;
				}
			}


			//is the IsScreenShake boolean goodto go?
			if (Global.IsScreenShake) {
				ShakeScreen (scene);
			}

			// Only the first potion flag set, in green, blue, red, rainbow order, builds its grid.
			if (Global.IsGreenPotion && RunPotionsOnce) {
				RunPotions ("green", scene);
			} else if (Global.IsBluePotion && RunPotionsOnce) {
				RunPotions ("blue", scene);
			} else if (Global.IsRedPotion && RunPotionsOnce) {
				RunPotions ("red", scene);
			} else if (Global.IsRainbowPotion && RunPotionsOnce) {
				RunPotions ("rainbow", scene);
			} 


			if (Global.IsGreenPotion || Global.IsBluePotion || Global.IsRedPotion || Global.IsRainbowPotion) {
				if (PotionTimer > 0) {
					PotionTimer -= 1;
				}
			}
				
			// CollectionTimer counts down only while HasLastFruitLanded is set, so it stands still
			// between rounds. The check above reads it on the next update.
			if (Global.CollectionTimer > 0 && Global.HasLastFruitLanded) {
				Global.CollectionTimer -= 1;
			}
		}
			
		/// <summary>
		/// Each player's threshold steps through 30000, 100000, 200000, 400000 and 1000000, then
		/// rises by a million each time (2000000, 3000000, ...). A player gets at most one life per
		/// call, so a score jumping from 25000 to 250000 earns three lives over three updates.
		/// </summary>
		private static void CheckIfExtraLivesNeedHandedOut ()
		{
			//player 1
			if (Global.Score >= Global.PlayerExtraLifeThreshold) {
				if (Global.PlayerExtraLifeThreshold == 30000) {
					Global.PlayerExtraLifeThreshold = 100000; //to make it only happen once and then the next one...
				} else if (Global.PlayerExtraLifeThreshold == 100000) {
					Global.PlayerExtraLifeThreshold = 200000; //to make it only happen once and then the next one...
				} else if (Global.PlayerExtraLifeThreshold == 200000) {
					Global.PlayerExtraLifeThreshold = 400000; //to make it only happen once and then the next one...
				} else if (Global.PlayerExtraLifeThreshold == 400000) {
					Global.PlayerExtraLifeThreshold = 1000000; //to make it only happen once and then the next one...
				} else if (Global.PlayerExtraLifeThreshold >= 1000000) {
					Global.PlayerExtraLifeThreshold += 1000000; //to make it only happen once and then the next one...
				}

				SoundManager.PlayRequestedSound ("_extraLife", 1);
				Global.PlayerLives += 1;
			}

			//player 2
			if (Global.Score2 >= Global.Player2ExtraLifeThreshold) {
				if (Global.Player2ExtraLifeThreshold == 30000) {
					Global.Player2ExtraLifeThreshold = 100000; //to make it only happen once and then the next one...
				} else if (Global.Player2ExtraLifeThreshold == 100000) {
					Global.Player2ExtraLifeThreshold = 200000; //to make it only happen once and then the next one...
				} else if (Global.Player2ExtraLifeThreshold == 200000) {
					Global.Player2ExtraLifeThreshold = 400000; //to make it only happen once and then the next one...
				} else if (Global.Player2ExtraLifeThreshold == 400000) {
					Global.Player2ExtraLifeThreshold = 1000000; //to make it only happen once and then the next one...
				} else if (Global.Player2ExtraLifeThreshold >= 1000000) {
					Global.Player2ExtraLifeThreshold += 1000000; //to make it only happen once and then the next one...
				}

				SoundManager.PlayRequestedSound ("_extraLife", 1);
				Global.Player2Lives += 1;
			}

			//player 3
			if (Global.Score3 >= Global.Player3ExtraLifeThreshold) {
				if (Global.Player3ExtraLifeThreshold == 30000) {
					Global.Player3ExtraLifeThreshold = 100000; //to make it only happen once and then the next one...
				} else if (Global.Player3ExtraLifeThreshold == 100000) {
					Global.Player3ExtraLifeThreshold = 200000; //to make it only happen once and then the next one...
				} else if (Global.Player3ExtraLifeThreshold == 200000) {
					Global.Player3ExtraLifeThreshold = 400000; //to make it only happen once and then the next one...
				} else if (Global.Player3ExtraLifeThreshold == 400000) {
					Global.Player3ExtraLifeThreshold = 1000000; //to make it only happen once and then the next one...
				} else if (Global.Player3ExtraLifeThreshold >= 1000000) {
					Global.Player3ExtraLifeThreshold += 1000000; //to make it only happen once and then the next one...
				}

				SoundManager.PlayRequestedSound ("_extraLife", 1);
				Global.Player3Lives += 1;
			}

			//player 4
			if (Global.Score4 >= Global.Player4ExtraLifeThreshold) {
				if (Global.Player4ExtraLifeThreshold == 30000) {
					Global.Player4ExtraLifeThreshold = 100000; //to make it only happen once and then the next one...
				} else if (Global.Player4ExtraLifeThreshold == 100000) {
					Global.Player4ExtraLifeThreshold = 200000; //to make it only happen once and then the next one...
				} else if (Global.Player4ExtraLifeThreshold == 200000) {
					Global.Player4ExtraLifeThreshold = 400000; //to make it only happen once and then the next one...
				} else if (Global.Player4ExtraLifeThreshold == 400000) {
					Global.Player4ExtraLifeThreshold = 1000000; //to make it only happen once and then the next one...
				} else if (Global.Player4ExtraLifeThreshold >= 1000000) {
					Global.Player4ExtraLifeThreshold += 1000000; //to make it only happen once and then the next one...
				}

				SoundManager.PlayRequestedSound ("_extraLife", 1);
				Global.Player4Lives += 1;
			}
		}

		//checks whether every enemy type has been eliminated, and if so, ends the heart mode and tells Global...
		public static void AreAllEnemiesDead (Scene scene)
		{
			// Global.AreEnemiesEliminated runs whenever all nine flags are set, whether or not
			// heart mode was on. Heart mode is ended here only if it was running.
			if (Global.areChompersEliminated 
				&& Global.areGhostsEliminated 
				&& Global.areSpringysEliminated 
				&& Global.areGrumpysEliminated 
				&& Global.arePulpulsEliminated 
				&& Global.areWhalesEliminated 
				&& Global.areInvadersEliminated 
				&& Global.areDrunksEliminated 
				&& Global.areBossesEliminated) {

				if (Global.IsChaknHeart) {

					Global.IsChaknHeart = false;

					Player.TemporaryBoost = false; 
					if (Global.NumberOfPlayers >= 2) {
						Player2.TemporaryBoost = false;
					}
					if (Global.NumberOfPlayers >= 3) {
						Player3.TemporaryBoost = false;
					}
					if (Global.NumberOfPlayers >= 4) {
						Player4.TemporaryBoost = false;
					}


					Global.music.Stop ();
				}
					

				Global.AreEnemiesEliminated (scene);
			}
		}

		/// <summary>
		/// Skulls are destroyed with no argument and every other enemy type with true. A new enemy
		/// type must be added here as well as in the heart-mode loops.
		/// </summary>
		private static void ClearAllEnemies (Scene scene)
		{
			foreach (var item in scene.GetEntities<Skulls>()) {
				item.Destroy ();
			}

			foreach (var item in scene.GetEntities<Chomper>()) {
				item.Destroy (true);
			}
			foreach (var item in scene.GetEntities<Ghost>()) {
				item.Destroy (true);
			}
			foreach (var item in scene.GetEntities<Springy>()) {
				item.Destroy (true);
			}
			foreach (var item in scene.GetEntities<Grumpy>()) {
				item.Destroy (true);
			}
			foreach (var item in scene.GetEntities<Pulpul>()) {
				item.Destroy (true);
			}
			foreach (var item in scene.GetEntities<Whale>()) {
				item.Destroy (true);
			}
			foreach (var item in scene.GetEntities<Invader>()) {
				item.Destroy (true);
			}
			foreach (var item in scene.GetEntities<Drunk>()) {
				item.Destroy (true);
			}
		}

		/// <summary>
		/// This is called once when the round clears. A bubble class not listed here stays in the
		/// scene afterwards.
		/// </summary>
		private static void ClearAllBubbles (Scene scene)
		{
			foreach (var item in scene.GetEntities<GreenBubble>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<CyanBubble>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<PurpleBubble>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<OrangeBubble>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<FiredBubble>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<FiredBubble2>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<FiredBubble3>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<FiredBubble4>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<Egreen>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<X>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<T>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<Ered>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<N>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<D>()) {
				item.Destroy ();
			} 
			foreach (var item in scene.GetEntities<LightningBubble>()) {
				item.Destroy (false);
			} 
			foreach (var item in scene.GetEntities<WaterBubble>()) {
				item.Destroy (true);
			} 
			foreach (var item in scene.GetEntities<FireBubble>()) {
				item.Destroy (true);
			}
		}


		private static void RunPotions (string color, Scene scene)
		{
			// This is cleared first so that the check in LevelUpdate, which runs every update,
			// builds the grid only once.
			RunPotionsOnce = false;

			//create the spaces that you will be placing your items over on the level...

			int gap = 32; //top edge

			// Fewer players leave more room at the top, so rows start at 350, 250, 150 or 32. The
			// grid is 23 columns (x 0 to 704) by 4, 8, 11 or 14 rows, which gives 92 items for one
			// player, 184 for two, 253 for three and 322 for four.
			if (Global.NumberOfPlayers == 1) {
				gap = 350;
			} else if (Global.NumberOfPlayers == 2) {
				gap = 250;
			} else if (Global.NumberOfPlayers == 3) {
				gap = 150;
			} else {
				gap = 32;
			}

			for (int x = 0; x < 720; x += 32) {
				for (int y = gap; y < 480; y += 32) {

					// A color other than these four adds no grid items, but the timer and score
					// display below are still built.
					if (color == "green") {
						scene.Add (new Clover (x, y));
					}
					if (color == "blue") {
						scene.Add (new BlueNotBlueFlower (x, y));
					}
					if (color == "red") {
						scene.Add (new Sunflower (x, y));
					}
					if (color == "rainbow") {
						scene.Add (new Rainbow (x, y));
					}
				} //end of y loop
			} //end of x loop

			Global.ArePotionItemsAdded = true;

			//now we want to add the clock countdown and the scores at the bottom of the screen...

			//TIME:
			//so this makes the word "TIME" on the screen, and scrolls with the level as well...
			string text = "TIME";
			int num = 0;
			for (int i = 0; i < text.Length; i++) {
				// The letters are 8 px apart from x 340, so "TIME" spans 340 to 371.
				scene.Add (new Numbers (340 + num, 6, Convert.ToString (text [i]), Color.White) { Layer = 0 });
				num += 8;
			}

			//then we want to add the black rectangle under time so that when it runs down, it doesnt look weird...
			Entity blackRect = new Entity(325, 15);
			blackRect.AddGraphic (Image.CreateRectangle (64, 14, Color.Black));
			blackRect.Layer = 1;
			scene.Add (blackRect);


			//and now the actual timer and variables to use...
			scene.Add (new PotionCountDown (245, 14, Color.White, " ", " "));
			// This starts the first PotionCounterMax-update period of the countdown that
			// LevelUpdate runs.
			PotionCounter = PotionCounterMax;

			//same as before, but this time for the scores at the bottom...
			Entity blackRectt = new Entity(256, 460);
			blackRectt.AddGraphic (Image.CreateRectangle (200, 16, Color.Black));
			blackRectt.Layer = 1;
			scene.Add (blackRectt);

			// All four score displays are added whatever NumberOfPlayers is.
			scene.Add (new PotionScore (170, 462, Color.Green));
			DisplayText (300, 462, "VS", Color.White, scene);
			scene.Add (new PotionScore2 (220, 462, Color.Cyan));
			DisplayText (350, 462, "VS", Color.White, scene);
			scene.Add (new PotionScore3 (270, 462, Color.Magenta));
			DisplayText (400, 462, "VS", Color.White, scene);
			scene.Add (new PotionScore4 (320, 462, Color.Orange));
		}

		private static void DisplayText (float x, float y, string text, Color color, Scene scene)
		{
			// One Numbers entity is added per character, 8 px apart, so "VS" at x becomes entities
			// at x and x + 8.
			int num1 = 0;
			for (int i = 0; i < text.Length; i++) {
				scene.Add (new Numbers (x + num1, y, Convert.ToString (text [i]), color));
				num1 += 8;
			}
		}

		//this method does the camera shake effect when you kill a lot of the enemies in the game...
		public static void ShakeScreen (Scene scene)
		{
			// Done counts the resets to the origin, and the shake stops after the fourth. If
			// CameraTimer is 0 when a shake starts, the first call only picks a diagonal, so there
			// are three jolts of 3 updates each. Done and CameraTimer live in Global and are only
			// raised or counted down here.
			if (Global.CameraTimer > 0 && Global.Done < 4) {
				if (Global.Drection == 1) {
					scene.CameraX += Rand.Int (0, 5);
					scene.CameraY += Rand.Int (0, 5);
				}
				if (Global.Drection == 2) {
					scene.CameraX -= Rand.Int (0, 5);
					scene.CameraY += Rand.Int (0, 5);
				}
				if (Global.Drection == 3) {
					scene.CameraX += Rand.Int (0, 5);
					scene.CameraY -= Rand.Int (0, 5);
				}
				if (Global.Drection == 4) {
					scene.CameraX -= Rand.Int (0, 5);
					scene.CameraY -= Rand.Int (0, 5);
				}
				Global.CameraTimer -= 1;
			}
			if (Global.CameraTimer <= 0 && Global.Done < 4) {
				// Drection values 1 to 4 are the only ones the branches above move the camera for.
				Global.Drection = Rand.Int (1, 5);
				Global.CameraTimer = 3;
				scene.CameraX = 0;
				scene.CameraY = 0;
				Global.Done += 1; //count how many times we have shaked...
			}
			if (Global.Done >= 4) {
				scene.CameraX = 0;
				scene.CameraY = 0;
				Global.IsScreenShake = false;
			}
		}

		/// <summary>
		/// Any listed free-bubble tag counts straight away. An enemy tag counts only when that
		/// enemy IsTrapped. Collide gives back one collider per tag, so when two enemies of one
		/// kind touch, only the one returned decides. Each enemy tag must belong to the matching
		/// class, or the cast below throws InvalidCastException.
		/// </summary>
		public static bool AmICollidingWithOtherBubbles (Collider c, float X, float Y)
		{
			Collider bubble51 = c.Collide (X, Y, new[] { 51 });
			Collider bubble50 = c.Collide (X, Y, new[] { 50 });
			Collider bubble49 = c.Collide (X, Y, new[] { 49 });
			Collider bubble48 = c.Collide (X, Y, new[] { 48 });
			Collider bubble47 = c.Collide (X, Y, new[] { 47 });
			Collider bubble46 = c.Collide (X, Y, new[] { 46 });
			Collider greenBubble = c.Collide (X, Y, new[] { 17 });
			Collider CyanBubble = c.Collide (X, Y, new[] { 18 });
			Collider PurpleBubble = c.Collide (X, Y, new[] { 20 });
			Collider OrangeBubble = c.Collide (X, Y, new[] { 19 });
			Collider LightningBubble = c.Collide (X, Y, new[] { 39 });
			Collider WaterBubble = c.Collide (X, Y, new[] { 41 });
			Collider FireBubble = c.Collide (X, Y, new[] { 42 });

			Collider chomperBubble = c.Collide (X, Y, new[] { 25 });
			Collider ghostBubble = c.Collide (X, Y, new[] { 26 });
			Collider springyBubble = c.Collide (X, Y, new[] { 27 });
			Collider grumpyBubble = c.Collide (X, Y, new[] { 28 });
			Collider pulpulBubble = c.Collide (X, Y, new[] { 29 });
			Collider whaleBubble = c.Collide (X, Y, new[] { 30 });
			Collider invaderBubble = c.Collide (X, Y, new[] { 31 });
			Collider drunkBubble = c.Collide (X, Y, new[] { 32 });

			//need to look at each bubble and determine if it is trapped or not, then make the
			//decision to return true or false if there are bubbles that are not trapped...
			//because we dont want anything to trap a bubble back up, that is not trapped...
			bool chomperTrapped = false;
			bool ghostTrapped = false;
			bool springyTrapped = false;
			bool grumpyTrapped = false;
			bool pulpulTrapped = false;
			bool whaleTrapped = false;
			bool invaderTrapped = false;
			bool drunkTrapped = false;

			if (chomperBubble != null) {
				Chomper chomper1 = (Chomper)chomperBubble.Entity;
				if (chomper1.IsTrapped) {
					chomperTrapped = true;
				}
			}
			if (ghostBubble != null) {
				Ghost ghost1 = (Ghost)ghostBubble.Entity;
				if (ghost1.IsTrapped) {
					ghostTrapped = true;
				}
			}
			if (springyBubble != null) {
				Springy springy1 = (Springy)springyBubble.Entity;
				if (springy1.IsTrapped) {
					springyTrapped = true;
				}
			}
			if (grumpyBubble != null) {
				Grumpy grumpy1 = (Grumpy)grumpyBubble.Entity;
				if (grumpy1.IsTrapped) {
					grumpyTrapped = true;
				}
			}
			if (pulpulBubble != null) {
				Pulpul pulpul1 = (Pulpul)pulpulBubble.Entity;
				if (pulpul1.IsTrapped) {
					pulpulTrapped = true;
				}
			}
			if (whaleBubble != null) {
				Whale whale1 = (Whale)whaleBubble.Entity;
				if (whale1.IsTrapped) {
					whaleTrapped = true;
				}
			}
			if (invaderBubble != null) {
				Invader invader1 = (Invader)invaderBubble.Entity;
				if (invader1.IsTrapped) {
					invaderTrapped = true;
				}
			}
			if (drunkBubble != null) {
				Drunk drunk1 = (Drunk)drunkBubble.Entity;
				if (drunk1.IsTrapped) {
					drunkTrapped = true;
				}
			}

			//now check for whether or not we have collided with another bubble or a trapped enemy...
			if (greenBubble != null || LightningBubble != null || bubble46 != null || FireBubble != null || OrangeBubble != null || bubble47 != null || bubble48 != null || bubble49 != null || CyanBubble != null || bubble50 != null || bubble51 != null || WaterBubble != null || PurpleBubble != null || ghostTrapped || springyTrapped || grumpyTrapped || pulpulTrapped || whaleTrapped || invaderTrapped || drunkTrapped || chomperTrapped) {
				return true;
			}
			return false;
		}


		//marks the bubbles and trapped enemies next to this entity as popped by the given player...
		public static void CheckIfImNextToAnother (bool isPlayerOne, bool isPlayerTwo, bool isPlayerThree, bool isPlayerFour, Collider collider, Entity entity, bool isLeft, Scene scene)
		{
			// The collider passed in is resized to 30 by 30 at offset -7,-7 and stays that way
			// after the call. Only the first true player flag is used; with none set, only isLeft
			// changes on the bubbles.
			collider.X = -7;
			collider.Y = -7;
			collider.Width = 30;
			collider.Height = 30;

			//checks here
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 17 })) {
				if (c != null) {
					GreenBubble c1 = (GreenBubble)c.Entity;
					if (isPlayerOne) {
						c1.isPlayerOnePopped = true;
					} else if (isPlayerTwo) {
						c1.isPlayerTwoPopped = true;
					} else if (isPlayerThree) {
						c1.isPlayerThreePopped = true;
					} else if (isPlayerFour) {
						c1.isPlayerFourPopped = true;
					}
					c1.isLeft = isLeft;
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 18 })) {
				if (c != null) {
					CyanBubble c1 = (CyanBubble)c.Entity;
					if (isPlayerOne) {
						c1.isPlayerOnePopped = true;
					} else if (isPlayerTwo) {
						c1.isPlayerTwoPopped = true;
					} else if (isPlayerThree) {
						c1.isPlayerThreePopped = true;
					} else if (isPlayerFour) {
						c1.isPlayerFourPopped = true;
					}
					c1.isLeft = isLeft;
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 20 })) {
				if (c != null) {
					PurpleBubble c1 = (PurpleBubble)c.Entity;
					if (isPlayerOne) {
						c1.isPlayerOnePopped = true;
					} else if (isPlayerTwo) {
						c1.isPlayerTwoPopped = true;
					} else if (isPlayerThree) {
						c1.isPlayerThreePopped = true;
					} else if (isPlayerFour) {
						c1.isPlayerFourPopped = true;
					}
					c1.isLeft = isLeft;
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 19 })) {
				if (c != null) {
					OrangeBubble c1 = (OrangeBubble)c.Entity;
					if (isPlayerOne) {
						c1.isPlayerOnePopped = true;
					} else if (isPlayerTwo) {
						c1.isPlayerTwoPopped = true;
					} else if (isPlayerThree) {
						c1.isPlayerThreePopped = true;
					} else if (isPlayerFour) {
						c1.isPlayerFourPopped = true;
					}
					c1.isLeft = isLeft;
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 39 })) {
				if (c != null) {
					LightningBubble c1 = (LightningBubble)c.Entity;
					if (isPlayerOne) {
						c1.isPlayerOnePopped = true;
					} else if (isPlayerTwo) {
						c1.isPlayerTwoPopped = true;
					} else if (isPlayerThree) {
						c1.isPlayerThreePopped = true;
					} else if (isPlayerFour) {
						c1.isPlayerFourPopped = true;
					}
					c1.isLeft = isLeft;
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 41 })) {
				if (c != null) {
					WaterBubble c1 = (WaterBubble)c.Entity;
					if (isPlayerOne) {
						c1.isPlayerOnePopped = true;
					} else if (isPlayerTwo) {
						c1.isPlayerTwoPopped = true;
					} else if (isPlayerThree) {
						c1.isPlayerThreePopped = true;
					} else if (isPlayerFour) {
						c1.isPlayerFourPopped = true;
					}
					c1.isLeft = isLeft;
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 42 })) {
				if (c != null) {
					FireBubble c1 = (FireBubble)c.Entity;
					if (isPlayerOne) {
						c1.isPlayerOnePopped = true;
					} else if (isPlayerTwo) {
						c1.isPlayerTwoPopped = true;
					} else if (isPlayerThree) {
						c1.isPlayerThreePopped = true;
					} else if (isPlayerFour) {
						c1.isPlayerFourPopped = true;
					}
					c1.isLeft = isLeft;
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 25 })) {
				if (c != null) {
					Chomper chomper = (Chomper)c.Entity;
					if (chomper.IsTrapped) {

						//because we are testing between the trapped bubble and player bubble,
						//one test may pop it and another one may not,
						//so we need to test for this also...
						Global.CheckIfYouAreLastChomper (chomper);

						if (isPlayerOne) {
							chomper.isPlayerOnePopped = true;
						} else if (isPlayerTwo) {
							chomper.isPlayerTwoPopped = true;
						} else if (isPlayerThree) {
							chomper.isPlayerThreePopped = true;
						} else if (isPlayerFour) {
							chomper.isPlayerFourPopped = true;
						}
					} else {
						if (isPlayerOne) {
							chomper.isPlayerOnePopped = false;
						} else if (isPlayerTwo) {
							chomper.isPlayerTwoPopped = false;
						} else if (isPlayerThree) {
							chomper.isPlayerThreePopped = false;
						} else if (isPlayerFour) {
							chomper.isPlayerFourPopped = false;
						}
					}
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 26 })) {
				if (c != null) {
					Ghost ghost = (Ghost)c.Entity;
					if (ghost.IsTrapped) {
						
						//because we are testing between the trapped bubble and player bubble,
						//one test may pop it and another one may not,
						//so we need to test for this also...
						Global.CheckIfYouAreLastGhost (ghost);
						
						if (isPlayerOne) {
							ghost.isPlayerOnePopped = true;
						} else if (isPlayerTwo) {
							ghost.isPlayerTwoPopped = true;
						} else if (isPlayerThree) {
							ghost.isPlayerThreePopped = true;
						} else if (isPlayerFour) {
							ghost.isPlayerFourPopped = true;
						}
					} else {
						if (isPlayerOne) {
							ghost.isPlayerOnePopped = false;
						} else if (isPlayerTwo) {
							ghost.isPlayerTwoPopped = false;
						} else if (isPlayerThree) {
							ghost.isPlayerThreePopped = false;
						} else if (isPlayerFour) {
							ghost.isPlayerFourPopped = false;
						}
					}
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 27 })) {
				if (c != null) {
					Springy springy = (Springy)c.Entity;
					if (springy.IsTrapped) {

						//because we are testing between the trapped bubble and player bubble,
						//one test may pop it and another one may not,
						//so we need to test for this also...
						Global.CheckIfYouAreLastSpringy (springy);

						if (isPlayerOne) {
							springy.isPlayerOnePopped = true;
						} else if (isPlayerTwo) {
							springy.isPlayerTwoPopped = true;
						} else if (isPlayerThree) {
							springy.isPlayerThreePopped = true;
						} else if (isPlayerFour) {
							springy.isPlayerFourPopped = true;
						}
					} else {
						if (isPlayerOne) {
							springy.isPlayerOnePopped = false;
						} else if (isPlayerTwo) {
							springy.isPlayerTwoPopped = false;
						} else if (isPlayerThree) {
							springy.isPlayerThreePopped = false;
						} else if (isPlayerFour) {
							springy.isPlayerFourPopped = false;
						}
					}
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 28 })) {
				if (c != null) {
					Grumpy grumpy = (Grumpy)c.Entity;
					if (grumpy.IsTrapped) {

						//because we are testing between the trapped bubble and player bubble,
						//one test may pop it and another one may not,
						//so we need to test for this also...
						Global.CheckIfYouAreLastGrumpy (grumpy);

						if (isPlayerOne) {
							grumpy.isPlayerOnePopped = true;
						} else if (isPlayerTwo) {
							grumpy.isPlayerTwoPopped = true;
						} else if (isPlayerThree) {
							grumpy.isPlayerThreePopped = true;
						} else if (isPlayerFour) {
							grumpy.isPlayerFourPopped = true;
						}
					} else {
						if (isPlayerOne) {
							grumpy.isPlayerOnePopped = false;
						} else if (isPlayerTwo) {
							grumpy.isPlayerTwoPopped = false;
						} else if (isPlayerThree) {
							grumpy.isPlayerThreePopped = false;
						} else if (isPlayerFour) {
							grumpy.isPlayerFourPopped = false;
						}
					}
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 29 })) {
				if (c != null) {
					Pulpul pulpul = (Pulpul)c.Entity;
					if (pulpul.IsTrapped) {
						
						//because we are testing between the trapped bubble and player bubble,
						//one test may pop it and another one may not,
						//so we need to test for this also...
						Global.CheckIfYouAreLastPulpul (pulpul);

						if (isPlayerOne) {
							pulpul.isPlayerOnePopped = true;
						} else if (isPlayerTwo) {
							pulpul.isPlayerTwoPopped = true;
						} else if (isPlayerThree) {
							pulpul.isPlayerThreePopped = true;
						} else if (isPlayerFour) {
							pulpul.isPlayerFourPopped = true;
						}
					} else {
						if (isPlayerOne) {
							pulpul.isPlayerOnePopped = false;
						} else if (isPlayerTwo) {
							pulpul.isPlayerTwoPopped = false;
						} else if (isPlayerThree) {
							pulpul.isPlayerThreePopped = false;
						} else if (isPlayerFour) {
							pulpul.isPlayerFourPopped = false;
						}
					}
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 30 })) {
				if (c != null) {
					Whale whale = (Whale)c.Entity;
					if (whale.IsTrapped) {
						
						//because we are testing between the trapped bubble and player bubble,
						//one test may pop it and another one may not,
						//so we need to test for this also...
						Global.CheckIfYouAreLastWhale (whale);

						if (isPlayerOne) {
							whale.isPlayerOnePopped = true;
						} else if (isPlayerTwo) {
							whale.isPlayerTwoPopped = true;
						} else if (isPlayerThree) {
							whale.isPlayerThreePopped = true;
						} else if (isPlayerFour) {
							whale.isPlayerFourPopped = true;
						}
					} else {
						if (isPlayerOne) {
							whale.isPlayerOnePopped = false;
						} else if (isPlayerTwo) {
							whale.isPlayerTwoPopped = false;
						} else if (isPlayerThree) {
							whale.isPlayerThreePopped = false;
						} else if (isPlayerFour) {
							whale.isPlayerFourPopped = false;
						}
					}
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 31 })) {
				if (c != null) {
					Invader invader = (Invader)c.Entity;
					if (invader.IsTrapped) {
						
						//because we are testing between the trapped bubble and player bubble,
						//one test may pop it and another one may not,
						//so we need to test for this also...
						Global.CheckIfYouAreLastInvader (invader);

						if (isPlayerOne) {
							invader.isPlayerOnePopped = true;
						} else if (isPlayerTwo) {
							invader.isPlayerTwoPopped = true;
						} else if (isPlayerThree) {
							invader.isPlayerThreePopped = true;
						} else if (isPlayerFour) {
							invader.isPlayerFourPopped = true;
						}
					} else {
						if (isPlayerOne) {
							invader.isPlayerOnePopped = false;
						} else if (isPlayerTwo) {
							invader.isPlayerTwoPopped = false;
						} else if (isPlayerThree) {
							invader.isPlayerThreePopped = false;
						} else if (isPlayerFour) {
							invader.isPlayerFourPopped = false;
						}
					}
				}
			}
			foreach (var c in collider.CollideList (entity.X, entity.Y, new[] { 32 })) {
				if (c != null) {
					Drunk drunk = (Drunk)c.Entity;
					if (drunk.IsTrapped) {
						
						//because we are testing between the trapped bubble and player bubble,
						//one test may pop it and another one may not,
						//so we need to test for this also...
						Global.CheckIfYouAreLastDrunk (drunk);

						if (isPlayerOne) {
							drunk.isPlayerOnePopped = true;
						} else if (isPlayerTwo) {
							drunk.isPlayerTwoPopped = true;
						} else if (isPlayerThree) {
							drunk.isPlayerThreePopped = true;
						} else if (isPlayerFour) {
							drunk.isPlayerFourPopped = true;
						}
					} else {
						if (isPlayerOne) {
							drunk.isPlayerOnePopped = false;
						} else if (isPlayerTwo) {
							drunk.isPlayerTwoPopped = false;
						} else if (isPlayerThree) {
							drunk.isPlayerThreePopped = false;
						} else if (isPlayerFour) {
							drunk.isPlayerFourPopped = false;
						}
					}
				}
			}

			//need the scene Add method to find the entities if they are there, so outside the method above...
			AreAllEnemiesDead (scene);
		}

		//I need this to see if an enemy is at the wall passage in the air...
		public static bool AmICollidingWithAirUp (Collider c, float X, float Y)
		{
			Collider airup = c.Collide (X, Y, new[] { 23 });

			if (airup != null) {
				return true;
			}
			return false;
		}

		public static bool AmICollidingWithAirRight (Collider c, float X, float Y)
		{
			// Each AmICollidingWithAir method tests a single tag at X, Y and returns whether
			// anything carrying it was hit.
			Collider airRight = c.Collide (X, Y, new[] { 21 });

			if (airRight != null) {
				return true;
			}
			return false;
		}

		public static bool AmICollidingWithAirLeft (Collider c, float X, float Y)
		{
			Collider airLeft = c.Collide (X, Y, new[] { 22 });

			if (airLeft != null) {
				return true;
			}
			return false;
		}

		public static bool AmICollidingWithAirDown (Collider c, float X, float Y)
		{
			Collider airDown = c.Collide (X, Y, new[] { 24 });

			if (airDown != null) {
				return true;
			}
			return false;
		}


		//take the Chance property of the item object and calculate what to do with it from the function here...
		public static int PercentChance (int chance)
		{
			// Only a chance of 50 is handled and returns Rand.Int(1, 3). Every other chance
			// returns 0, so a caller can tell the two apart by a nonzero result.
			if (chance == 50) {
				return Rand.Int (1, 3);
			}
			//anything else falls through to the default
			return 0;
		}

	}
}
