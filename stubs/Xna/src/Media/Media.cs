// Stand-in for XNA 3.1: Song and MediaPlayer. Play prints "song: NAME"; the other settings are kept.
using System;

namespace Microsoft.Xna.Framework.Media
{
    /// <summary>A song loaded from content; its name is the asset name.</summary>
    public sealed class Song
    {
        string name;

        internal Song(string name)
        {
            this.name = name;
        }

        public string Name { get { return name; } }
    }

    public static class MediaPlayer
    {
        static float volume = 1f;

        public static bool IsRepeating { get; set; }
        public static bool IsMuted { get; set; }
        public static float Volume { get { return volume; } set { volume = value; } }

        public static void Play(Song song)
        {
            Console.WriteLine("song: " + song.Name);
        }

        public static void Stop()
        {
        }

        public static void Pause()
        {
        }

        public static void Resume()
        {
        }
    }
}
