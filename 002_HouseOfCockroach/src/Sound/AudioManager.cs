using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using fernEngine;
using House_Of_Cockroach.Storage;

namespace House_Of_Cockroach.Sound
{
    /// <summary>
    /// Loads the XACT engine, one wave bank and two sound banks (menu and gameplay), and plays
    /// pooled 3D cues on the next Update so the listener position set that frame applies.
    /// </summary>
    public class AudioManager
    {
        Game game;
        AudioEngine audioEngine;
        WaveBank waveBank;
        public SoundBank soundBank, soundBankGamePlay;
        object lockObject;
        public AudioListener Listener
        {
            get
            {
                return listener;
            }
        }
        AudioListener listener = new AudioListener();
        AudioEmitter emitter = new AudioEmitter();
        List<Cue3D> activeCues = new List<Cue3D>();
        /// <summary>
        /// Reused Cue3D holders; it starts with 200, and Play3DCueCopy allocates a new one when it
        /// is empty, so the pool is not a hard cap on cues.
        /// </summary>
        Stack<Cue3D> cuePool = new Stack<Cue3D>();

        public AudioManager(Game game)
        {
            this.game = game;
            // The wave bank and both sound banks need this engine, so it is created first; Dispose
            // releases them in the reverse order.
            audioEngine = new AudioEngine("Content/SoundFX/Sound_FX.xgs");
            waveBank = new WaveBank(audioEngine, "Content/SoundFX/Wave Bank.xwb");
            soundBankGamePlay = new SoundBank(audioEngine, "Content/SoundFX/Game play.xsb");
            soundBank = new SoundBank(audioEngine, "Content/SoundFX/Menu.xsb");
            for (int i = 0; i < 200; i++)
            {
                cuePool.Push(new Cue3D());
            }
            emitter.Forward = Vector3.Zero;
            emitter.Up = Vector3.Up;
            emitter.Velocity = Vector3.Zero;
            lockObject = new object();
        }

        public void Dispose()
        {
            soundBankGamePlay.Dispose();
            soundBank.Dispose();
            waveBank.Dispose();
            audioEngine.Dispose();
        }

        /// <summary>
        /// Call once per frame after the listener is updated; queued 3D cues get positioned and
        /// started here, and audioEngine.Update runs last so XACT processes that frame's changes.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            int i = 0;
            // The index only advances when an entry is kept, because RemoveAt shifts the next
            // entry into slot i.
            while (i < activeCues.Count)
            {
                Cue3D cueCurrent;
                // Gets the 3D cue object.
                lock (lockObject)
                {
                    // The lock is taken per entry because Play3DCueCopy may add to activeCues from
                    // another thread while this loop runs.
                    cueCurrent = activeCues[i];
                    if (cueCurrent == null)
                    {
                        cueCurrent = new Cue3D();
                        cuePool.Push(cueCurrent);
                        activeCues.RemoveAt(i);
                        continue;
                    }
                    // If the cue is disposed, the Cue3D object is released.
                    if (cueCurrent.Cue.IsDisposed)
                    {
                        cuePool.Push(cueCurrent);
                        activeCues.RemoveAt(i);
                        continue;
                    }

                    // If the cue has stopped, then the cue is deallocated.
                    if (cueCurrent.Cue.IsStopped)
                    {
                        cueCurrent.Cue.Dispose();
                        ++i;
                        continue;
                    }

                    // isPlay is cleared after starting so the cue is played only once, however
                    // many frames it stays active.
                    if (cueCurrent.isPlay)
                    {
                        // To position within the scope of the cue
                        // combines the acoustic process that applies.
                        Apply3D(cueCurrent);
                        // Plays the cue.
                        cueCurrent.Cue.Play();

                        cueCurrent.isPlay = false;
                    }
                    ++i;
                }
            }
            // Update the engine.
            audioEngine.Update();
        }

        // Play the 2D sound of the menu.
        public void PlayMenuSound(string cueName)
        {
            if (StorageManager.myConfig.SoundEnable)
                soundBank.PlayCue(cueName);
        }
        // To return Cue sound of the menu.
        public Cue GetCueMenuSound(string cueName)
        {
            return soundBank.GetCue(cueName);
        }

        // Play the sound of the game scene in 2D.
        public void Play2DCueGamePlay(string cueName)
        {
            if (StorageManager.myConfig.SoundEnable)
                soundBankGamePlay.PlayCue(cueName);
        }

        // Play the sound of the game scene in 3D.
        public void Play3DCueCopy(string cueName, Vector3 position)
        {
            if (!StorageManager.myConfig.SoundEnable)
                return;

            Cue3D cue;
            lock (lockObject)
            {
                // To retrieve the cue object from the Pull.
                if (cuePool.Count > 0)
                {
                    cue = cuePool.Pop();
                }
                else
                {
                    cue = new Cue3D();
                }

                if (cue == null)
                    cue = new Cue3D();

                // The holder's Cue is replaced with a new one from the gameplay bank, so a pooled
                // holder never replays an older cue.
                cue.Cue = soundBankGamePlay.GetCue(cueName);
                // 3D cues to register the location of the information.
                cue.position = position;
                cue.isPlay = true;
                activeCues.Add(cue);
            }
        }

        // Acoustic processing to obtain the sound source.
        void Apply3D(Cue3D cue3D)
        {
            emitter.Position = cue3D.position;
            cue3D.Cue.Apply3D(listener, emitter);
        }
    }
}
