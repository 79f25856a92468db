// Stand-in for XNA 3.1: Microsoft.Xna.Framework.Input.GamePad, four always-connected pads
// driven by input lines (see Game.ReadLine). Input given between frames applies from the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        #region Fields
        /// <summary>One held button or stick position on one pad for a number of frames.</summary>
        class HeldInput
        {
            public int pad;
            public string name;
            public Vector2 stick;
            public int frames;
        }

        static readonly string[] buttonNames = { "A", "B", "X", "Y", "START", "BACK", "LB", "RB", "LT", "RT", "UP", "DOWN", "LEFT", "RIGHT" };

        static readonly object sync = new object();
        static List<HeldInput> pending = new List<HeldInput>();
        static List<HeldInput> active = new List<HeldInput>();
        static GamePadState[] states = new GamePadState[4];
        static Vector2[] vibration = new Vector2[4];
        #endregion

        static GamePad()
        {
            for (int i = 0; i < 4; i++)
                states[i] = BuildState(i);
        }

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            lock (sync)
            {
                // Gives the state built at the last NextFrame call, whereas XNA polls the
                // controller on each call.
                return states[(int)playerIndex];
            }
        }

        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            lock (sync)
            {
                vibration[(int)playerIndex] = new Vector2(leftMotor, rightMotor);
            }
            // Always true; XNA returns false when the pad is not connected or cannot take the
            // vibration.
            return true;
        }

        /// <summary>
        /// Stand-in only: the motor values last given to SetVibration, X = left motor, Y = right motor.
        /// </summary>
        public static Vector2 GetVibration(PlayerIndex playerIndex)
        {
            lock (sync)
            {
                return vibration[(int)playerIndex];
            }
        }

        #region Input lines
        /// <summary>
        /// Reads "[pad] NAME [frames]" or "[pad] STICK x y [frames]"; false when it cannot.
        /// </summary>
        internal static bool Hold(string[] words)
        {
            int i = 0;
            int pad = 1;
            if (words.Length > 1 && int.TryParse(words[0], out pad))
            {
                if (pad < 1 || pad > 4) return false;
                i = 1;
            }
            else
                pad = 1;
            if (i >= words.Length) return false;

            HeldInput hold = new HeldInput();
            hold.pad = pad - 1;
            hold.name = words[i].ToUpperInvariant();
            hold.frames = 1;
            i++;

            if (hold.name == "STICK")
            {
                float x, y;
                if (i + 2 > words.Length || !ReadAxis(words[i], out x) || !ReadAxis(words[i + 1], out y))
                    return false;
                hold.stick = new Vector2(x, y);
                i += 2;
            }
            else if (Array.IndexOf(buttonNames, hold.name) < 0)
                return false;

            if (i < words.Length)
            {
                if (!int.TryParse(words[i], out hold.frames) || hold.frames < 1) return false;
                i++;
            }
            if (i != words.Length) return false;

            lock (sync)
            {
                pending.Add(hold);
            }
            return true;
        }

        static bool ReadAxis(string word, out float value)
        {
            return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                && value >= -1f && value <= 1f;
        }

        /// <summary>
        /// Called at the start of each frame: the lines given since the last frame start, the
        /// states for this frame are built, and each hold counts one frame down.
        /// </summary>
        internal static void NextFrame()
        {
            lock (sync)
            {
                active.AddRange(pending);
                pending.Clear();
                for (int i = 0; i < 4; i++)
                    states[i] = BuildState(i);
                for (int i = active.Count - 1; i >= 0; i--)
                {
                    active[i].frames--;
                    if (active[i].frames <= 0)
                        active.RemoveAt(i);
                }
            }
        }

        static GamePadState BuildState(int pad)
        {
            int buttons = 0;
            float leftTrigger = 0, rightTrigger = 0;
            ButtonState up = ButtonState.Released, down = ButtonState.Released;
            ButtonState left = ButtonState.Released, right = ButtonState.Released;
            Vector2 stick = new Vector2(0, 0);

            foreach (HeldInput hold in active)
            {
                if (hold.pad != pad) continue;
                switch (hold.name)
                {
                    case "A": buttons |= GamePadButtons.APressed; break;
                    case "B": buttons |= GamePadButtons.BPressed; break;
                    case "X": buttons |= GamePadButtons.XPressed; break;
                    case "Y": buttons |= GamePadButtons.YPressed; break;
                    case "START": buttons |= GamePadButtons.StartPressed; break;
                    case "BACK": buttons |= GamePadButtons.BackPressed; break;
                    case "LB": buttons |= GamePadButtons.LeftShoulderPressed; break;
                    case "RB": buttons |= GamePadButtons.RightShoulderPressed; break;
                    case "LT": leftTrigger = 1f; break;
                    case "RT": rightTrigger = 1f; break;
                    case "UP": up = ButtonState.Pressed; break;
                    case "DOWN": down = ButtonState.Pressed; break;
                    case "LEFT": left = ButtonState.Pressed; break;
                    case "RIGHT": right = ButtonState.Pressed; break;
                    case "STICK": stick = hold.stick; break;
                }
            }
            // The right stick is always zero and each trigger is 0 or 1, where a real pad gives
            // analog values.
            return new GamePadState(new GamePadThumbSticks(stick, new Vector2(0, 0)),
                new GamePadTriggers(leftTrigger, rightTrigger), new GamePadButtons(buttons),
                new GamePadDPad(up, down, left, right));
        }
        #endregion
    }
}
