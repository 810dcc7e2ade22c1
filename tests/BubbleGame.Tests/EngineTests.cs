/*
 * Drives the whole game through Harness scripts to check engine-level behaviour: player 1 meeting
 * level 1's floor and wall, the menu cursor, key rebinding in the pause menu, the Controls screen
 * text, and a pad binding read from a player's data file. Scripts hold one command per line
 * ("press K", "down K", "up K", "wait N", "dump"), and Run returns the printed text that the
 * assertions search. Rebinding tests depend on Harness.Restart reading back the Player1.data file
 * that the game writes as key=value lines, so a remap made before a restart must show after it.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using BubbleGame.entities;
using BubbleGame.entities.bubbles;
using BubbleGame.scenes;
using BubbleGame.ui.PauseMenu;
using Otter;
using Xunit;

namespace BubbleGame.Tests
{
    public class EngineTests
    {
        [Fact]
        public void APlayerLandsOnTheFloorOfLevelOneAndTheLeftWallStopsHim()
        {
            Harness.NewGame();
            Global.LoadLevel(1, true, false, false, false, true);
            Harness.Run("wait 60\n");
            Player player = Global.GAME.Scene.GetEntity<Player>();
            // After 60 frames he has fallen and stands on the floor: the collider's bottom edge, Y
            // plus the collider's offset and height, is exactly 464.
            Assert.Equal(464, player.Y + player.Collider.Y + player.Collider.Height);
            Assert.Equal(16, player.X);

            // Holding A for 30 frames walks him into the left wall; the collider's left edge must
            // stop at 16, and he must still be on the floor.
            Harness.Run("down A\nwait 30\nup A\nwait 30\n");

            Assert.Equal(16, player.X + player.Collider.X);
            Assert.Equal(464, player.Y + player.Collider.Y + player.Collider.Height);
        }

        [Fact]
        public void TheMenuCursorMovesWithSAndWAndReturnStartsTheGameItPointsAt()
        {
            Harness.NewGame();

            // S, S, then W leaves the cursor one row below the top, at 226, 121 in the dump.
            // Return starts the game on that row, so two players are expected.
            string printed = Harness.Run("press S\nwait 1\npress S\nwait 1\npress W\nwait 1\ndump\npress Return\nwait 2\n", new MenuScreen());

            Assert.Contains("MenuBubble 226 121", printed);
            Assert.Contains("scene IntroScreen", printed);
            Assert.Equal(2, Global.NumberOfPlayers);
        }

        [Fact]
        public void AKeyReboundInThePauseMenuStaysBoundAfterARestart()
        {
            Harness.NewGame();
            Harness.Run("press Escape\npress S\npress Return\nwait 1\npress Return\nwait 10\npress I\nwait 5\npress Escape\nwait 1\n", new MenuScreen());
            Assert.False(Global.IsGamePaused);

            Harness.Restart();
            Harness.Run("press I\nwait 1\n", new MenuScreen());

            Assert.Equal(296, Global.GAME.Scene.GetEntity<MenuBubble>().Y);
        }

        [Fact]
        public void EscapeAndReturnPressedAsNewKeysAreBoundWithThePauseMenuLeftOpenAndNoPromptAgain()
        {
            Harness.NewGame();
            // In the Controls screen P1 Up becomes Escape, then P1 Down, the row below, Return.
            Harness.Run("wait 2\npress Escape\nwait 5\npress S\nwait 3\npress Return\nwait 5\npress Return\nwait 10\npress Escape\nwait 15\n"
                + "press S\nwait 1\npress Return\nwait 10\npress Return\nwait 15\n", new MenuScreen());

            // Binding Escape and Return must not close the pause menu or leave a press-key prompt
            // behind, and both keys must be written to Player1.data in the "P1Up=Key.Escape" form.
            Assert.NotNull(Global.GAME.Scene.GetEntity<PauseMenuBubble>());
            Assert.Empty(Global.GAME.Scene.GetEntities<PressKeyMessage>());
            string saved = File.ReadAllText("Player1.data");
            Assert.Contains("P1Up=Key.Escape", saved);
            Assert.Contains("P1Down=Key.Return", saved);

            // Escape still closes the menu even though it is now bound as P1 Up.
            Harness.Run("press Escape\nwait 1\n");
            Assert.False(Global.IsGamePaused);
        }

        // The text that the Controls screen shows on the line at y, its four columns run together.
        static string ControlsLine(string dump, int y)
        {
            // Each character's index in this string is taken from the dump. For example, an entry
            // whose fourth word ends in "13" after its first five characters gives 'A': digits
            // take indexes 0-9, then '&', '!' and the space.
            const string characters = "0123456789&! ABCDEFGHIJKLMNOPQRSTUVWXYZ.,:";
            // Words are sorted by x, parsed with the invariant culture so a fractional x parses
            // the same in any locale. The four players' columns are joined with no separator,
            // which is why the expected strings run together.
            return string.Concat(dump.Split('\n').Select(line => line.Split(' '))
                .Where(w => w[0] == "PauseMenuNumbers" && w[2] == y.ToString())
                .OrderBy(w => float.Parse(w[1], CultureInfo.InvariantCulture))
                .Select(w => characters[int.Parse(w[3].Substring(5))]));
        }

        [Fact]
        public void TheControlsScreenShowsEveryPlayersKeysFromTheFirstStartAndARemappedKeyAfterARestart()
        {
            const string openControls = "wait 2\npress Escape\nwait 5\npress S\nwait 3\npress Return\nwait 5\n";
            Harness.NewGame();
            string dump = Harness.Run(openControls + "dump\n", new MenuScreen());
            // At first start, every player's default Up (row y 170) and Left (row y 210) appear.
            Assert.Equal("UP:   KEY.WUP:   KEY.NUMPAD5UP:   KEY.UPUP:   KEY.G", ControlsLine(dump, 170));
            Assert.Equal("LEFT: KEY.ALEFT: KEY.NUMPAD1LEFT: KEY.LEFTLEFT: KEY.V", ControlsLine(dump, 210));

            // Player 1's Left, two rows below Up, becomes J.
            Harness.Run("press S\nwait 1\npress S\nwait 1\npress Return\nwait 10\npress J\nwait 5\npress Escape\nwait 1\n");
            Harness.Restart();
            dump = Harness.Run(openControls + "dump\npress Escape\nwait 1\n", new MenuScreen());
            Assert.Equal("UP:   KEY.WUP:   KEY.NUMPAD5UP:   KEY.UPUP:   KEY.G", ControlsLine(dump, 170));
            // After the restart, only player 1's Left shows the remapped J; the other three
            // columns and the Up row are unchanged.
            Assert.Equal("LEFT: KEY.JLEFT: KEY.NUMPAD1LEFT: KEY.LEFTLEFT: KEY.V", ControlsLine(dump, 210));
        }

        [Fact]
        public void APadButtonSavedForAPlayerIsBoundAtStartOnItsSavedJoystick()
        {
            Harness.ResetData();
            // The file is written after ResetData and before Restart, so the restart loads these
            // two lines as player 1's saved jump button and joystick number.
            File.WriteAllLines("Player1.data", new[] { "P1Jump=JoyButtonA", "P1JoystickNumber=2" });
            Harness.Restart();
            Button jump = Global.PlayerSession.Controller.Button("P1Jump");
            Harness.Run("press X\n");
            // With the jump saved as a pad button, the keyboard X no longer presses it.
            Assert.False(jump.Down);

            // Joystick number 2 must feed xBoxController3 for this test to pass. The forced state
            // is applied with UpdateFirst before the frame runs and released after it, so
            // jump.Down shows what that one frame recorded.
            Button padA = Global.xBoxController3.A;
            padA.ForceState(true);
            padA.UpdateFirst();
            Harness.Run("wait 1\n");
            padA.ReleaseState();
            padA.UpdateFirst();
            Assert.True(jump.Down);
        }
    }
}
