using System;
using System.IO;
using Microsoft.Xna.Framework;
using House_Of_Cockroach;

namespace Tests
{
    /// <summary>
    /// Plays a real Game1 as a player does: pad lines through Game.ReadLine, one frame per Tick,
    /// and what the game printed (sounds, songs, the draw record of "show") kept for asserts.
    /// Each driver starts from an empty storage folder, so no run sees another's saved files.
    /// </summary>
    public class GameDriver : IDisposable
    {
        public Game1 game;
        StringWriter printed;
        TextWriter console;

        public GameDriver()
        {
            string saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "SavedGames");
            if (Directory.Exists(saved))
                Directory.Delete(saved, true);

            console = Console.Out;
            printed = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(printed));
            game = new Game1();
            game.Tick();
        }

        public string Printed
        {
            get { return printed.ToString(); }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                game.Tick();
        }

        /// <summary>Gives one pad line, then runs the given number of frames.</summary>
        public void Press(string line, int frames)
        {
            Game.ReadLine(line);
            Frames(frames);
        }

        /// <summary>Runs frames until the game is on the given screen; false if it never gets there.</summary>
        public bool FramesUntilState(int state, int maxFrames)
        {
            for (int i = 0; i < maxFrames && Game1.gameCurState != state; i++)
                game.Tick();
            return Game1.gameCurState == state;
        }

        public void Dispose()
        {
            game.Dispose();
            Console.SetOut(console);
        }
    }
}
