// Stand-in for XACT audio in XNA 3.1: AudioEngine, WaveBank, SoundBank, Cue, AudioListener,
// AudioEmitter. The engine and banks open their files (relative to the exe folder) and accept
// any cue name; Play prints "sound: NAME". A placeholder cue has no length, so the first
// AudioEngine.Update after it started stops it. Thread safe: one lock for all audio state.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine : IDisposable
    {
        internal static readonly object sync = new object();
        List<Cue> playing = new List<Cue>();

        public AudioEngine(string settingsFile)
        {
            OpenFile(settingsFile);
        }

        internal static void OpenFile(string path)
        {
            File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path)).Close();
        }

        internal void Started(Cue cue)
        {
            playing.Add(cue);
        }

        /// <summary>Stops every cue started since the last update: placeholder cues have no length.</summary>
        public void Update()
        {
            lock (sync)
            {
                foreach (Cue cue in playing)
                    cue.Stop(AudioStopOptions.Immediate);
                playing.Clear();
            }
        }

        /// <summary>
        /// Releases nothing in this stub, unlike XNA, where disposing the engine frees its audio
        /// resources.
        /// </summary>
        public void Dispose() { }
    }

    public class WaveBank : IDisposable
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
        {
            AudioEngine.OpenFile(nonStreamingWaveBankFilename);
        }

        public void Dispose() { }
    }

    public class SoundBank : IDisposable
    {
        AudioEngine audioEngine;

        public SoundBank(AudioEngine audioEngine, string filename)
        {
            this.audioEngine = audioEngine;
            AudioEngine.OpenFile(filename);
        }

        public Cue GetCue(string name)
        {
            return new Cue(name, audioEngine);
        }

        public void PlayCue(string name)
        {
            GetCue(name).Play();
        }

        public void Dispose() { }
    }

    public sealed class Cue : IDisposable
    {
        enum State { Prepared, Playing, Stopped }

        string name;
        AudioEngine audioEngine;
        State state = State.Prepared;
        bool isDisposed;

        internal Cue(string name, AudioEngine audioEngine)
        {
            this.name = name;
            this.audioEngine = audioEngine;
        }

        #region Properties
        public bool IsStopped { get { lock (AudioEngine.sync) return state == State.Stopped; } }
        public bool IsDisposed { get { lock (AudioEngine.sync) return isDisposed; } }
        #endregion

        public void Play()
        {
            lock (AudioEngine.sync)
            {
                state = State.Playing;
                audioEngine.Started(this);
                Console.WriteLine("sound: " + name);
            }
        }

        /// <summary>
        /// options is ignored and the cue always stops at once, whereas XNA's AsAuthored lets the
        /// cue play its authored release before stopping.
        /// </summary>
        public void Stop(AudioStopOptions options)
        {
            lock (AudioEngine.sync)
            {
                state = State.Stopped;
            }
        }

        /// <summary>
        /// Does nothing in this stub; XNA positions the cue's sound from the listener and emitter.
        /// </summary>
        public void Apply3D(AudioListener listener, AudioEmitter emitter) { }

        public void Dispose()
        {
            lock (AudioEngine.sync)
            {
                state = State.Stopped;
                isDisposed = true;
            }
        }
    }

    public enum AudioStopOptions
    {
        AsAuthored,
        Immediate
    }

    public class AudioListener
    {
        public AudioListener()
        {
            Forward = new Vector3(0, 0, -1);
            Up = new Vector3(0, 1, 0);
        }

        public Vector3 Position { get; set; }
        public Vector3 Forward { get; set; }
        public Vector3 Up { get; set; }
        public Vector3 Velocity { get; set; }
    }

    public class AudioEmitter
    {
        public AudioEmitter()
        {
            Forward = new Vector3(0, 0, -1);
            Up = new Vector3(0, 1, 0);
        }

        public Vector3 Position { get; set; }
        public Vector3 Forward { get; set; }
        public Vector3 Up { get; set; }
        public Vector3 Velocity { get; set; }
    }
}
