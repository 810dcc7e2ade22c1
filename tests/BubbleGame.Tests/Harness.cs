using System;
using System.IO;
using BubbleGame;
using BubbleGame.entities.Controllers;
using BubbleGame.Utility;
using BubbleGame.ui.PauseMenu;
using Otter;
using Xunit;

// The game keeps its state in statics: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BubbleGame.Tests
{
    // Starts the game as Program does, in a working folder of its own, and runs it from an input script.
    static class Harness
    {
        /// <summary>
        /// A folder unique to this process, so two test runs never share data files.
        /// </summary>
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "BubbleGameTests-" + Guid.NewGuid().ToString("N"));

        static Harness()
        {
            Directory.CreateDirectory(Folder);
            // The static constructor runs once per process, so the assets are copied once.
            // ResetData makes this folder the working one.
            CopyFolder(Path.Combine(AppContext.BaseDirectory, "assets"), Path.Combine(Folder, "assets"));
        }

        // A new game with the nine sessions and the shipped high-score boards, as Program.Main sets it up.
        public static void NewGame()
        {
            ResetData();
            Restart();
        }

        // Starts the game again as a new process would, keeping the data files that the last one saved.
        public static void Restart()
        {
            // The start fills these tables again. Clearing them first drops what the last game
            // left.
            ClearStartUpTables();
            Global.GAME = new Game("BubbleGame", Global.MW, Global.MH);
            OtterAssembler.InitializeBasicControlSetup();
            new SoundManager();
        }

        // The tables that the start fills are empty, and the pause menu's flags as they start, as in a new process.
        static void ClearStartUpTables()
        {
            // A static flag, so a pause menu closed in one test would otherwise still count as
            // destroyed in the next.
            PauseMenuBackground.IsDestroy = false;
            Controllers.PlayerOneKeys.Clear();
            Controllers.PlayerTwoKeys.Clear();
            Controllers.PlayerThreeKeys.Clear();
            Controllers.PlayerFourKeys.Clear();
            Controllers.PausePersonKeys.Clear();
            SoundManager.sounds.Clear();
        }

        // The working folder holds only the shipped data files.
        public static void ResetData()
        {
            Directory.SetCurrentDirectory(Folder);
            // Deleting first also matters because File.Copy throws when the target exists.
            foreach (string file in Directory.GetFiles(Folder, "*.data")) File.Delete(file);
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.data")) File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
        }

        // Runs the script (pushing scene first, if given) and returns what the game printed.
        public static string Run(string script, Scene scene = null)
        {
            TextWriter output = Console.Out;
            StringWriter printed = new StringWriter();
            // The game reads its script from standard input and prints to standard output.
            Console.SetOut(printed);
            Console.SetIn(new StringReader(script));
            try
            {
                // Start comes back after the script, and the scene stays. The next Run carries on
                // from here with the same entities.
                Global.GAME.Start(scene);
            }
            finally
            {
                // This is restored even when the game throws, so a failing test does not swallow
                // the output of the others.
                Console.SetOut(output);
            }
            return printed.ToString();
        }

        // Runs Program.Main with the script on standard input and returns what it printed.
        public static string RunMain(string script)
        {
            ResetData();
            // No Restart here: Main builds the game itself.
            ClearStartUpTables();
            TextWriter output = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            Console.SetIn(new StringReader(script));
            try
            {
                // An exception from Main arrives wrapped in a TargetInvocationException.
                typeof(Global).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetOut(output);
            }
            return printed.ToString();
        }

        static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(from)) CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
        }
    }
}
