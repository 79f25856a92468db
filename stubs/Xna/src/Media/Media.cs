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

    public enum MediaState
    {
        Stopped,
        Playing,
        Paused
    }

    public static class MediaPlayer
    {
        static MediaState state = MediaState.Stopped;
        static float volume = 1f;

        public static MediaState State { get { return state; } }
        public static bool IsRepeating { get; set; }
        public static bool IsMuted { get; set; }
        public static float Volume { get { return volume; } set { volume = value; } }

        public static void Play(Song song)
        {
            state = MediaState.Playing;
            Console.WriteLine("song: " + song.Name);
        }

        public static void Stop()
        {
            state = MediaState.Stopped;
        }

        public static void Pause()
        {
            if (state == MediaState.Playing) state = MediaState.Paused;
        }

        public static void Resume()
        {
            if (state == MediaState.Paused) state = MediaState.Playing;
        }
    }
}
