/*
 * Reads Xbox 360 gamepads through static helpers that report button, d-pad, trigger and left-stick
 * input. Most queries detect a fresh change by comparing the state polled now with a snapshot
 * stored by SaveOldState, so they are true only on the frame the input changes. The methods ending
 * in 2 read the current state alone and stay true while the input is held. InitData must run
 * before any query that reads allPlayer or oldKeyState, and SaveOldState is meant to run once per
 * frame after that frame's queries. Queries without a PlayerIndex check all four pads and are true
 * if any one of them shows the change.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace House_Of_Cockroach.MyGamePad
{
    public class GamePadManager
    {

        /// <summary>
        /// Previous-frame state per pad, stored in slot order One, Two, Three, Four; this order
        /// must match allPlayer and GetIndexOfPlayerIndex, because the loops use one index for both
        /// arrays.
        /// </summary>
        public static GamePadState[] oldKeyState;

        /// <summary>
        /// The four pad indices that the any-pad queries walk through.
        /// </summary>
        public static PlayerIndex[] allPlayer;

        /// <summary>
        /// Polls the pad at the moment of the call and needs no prior InitData call.
        /// </summary>
        public static bool testControllerConnection(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).IsConnected)
                return true;
            else return false;
        }

        /// <summary>
        /// Creates both arrays. Until SaveOldState runs, every oldKeyState slot holds a default
        /// GamePadState, so the edge queries compare against that default.
        /// </summary>
        public static void InitData()
        {
            allPlayer = new PlayerIndex[4];
            allPlayer[0] = PlayerIndex.One;
            allPlayer[1] = PlayerIndex.Two;
            allPlayer[2] = PlayerIndex.Three;
            allPlayer[3] = PlayerIndex.Four;
            oldKeyState = new GamePadState[4];
        }

        /// <summary>
        /// Snapshots all four pads, whether connected or not. If this ran just before the frame's
        /// queries, the stored state and the current state would almost always match and the edge
        /// queries would rarely fire, so it belongs after them.
        /// </summary>
        public static void SaveOldState()
        {
            oldKeyState[0] = GamePad.GetState(PlayerIndex.One);
            oldKeyState[1] = GamePad.GetState(PlayerIndex.Two);
            oldKeyState[2] = GamePad.GetState(PlayerIndex.Three);
            oldKeyState[3] = GamePad.GetState(PlayerIndex.Four);
        }

        /// <summary>
        /// Maps a PlayerIndex to its oldKeyState slot; any value other than One to Four falls back
        /// to slot 0.
        /// </summary>
        private static short GetIndexOfPlayerIndex(PlayerIndex playerIndex)
        {
            if (playerIndex == PlayerIndex.One)
                return 0;
            else if (playerIndex == PlayerIndex.Two)
                return 1;
            else if (playerIndex == PlayerIndex.Three)
                return 2;
            else if (playerIndex == PlayerIndex.Four)
                return 3;
            else return 0;
        }

        #region static XBox 360 Control
        /// <summary>
        /// Checks the pads in order One to Four and returns at the first one showing Start newly
        /// pressed; each check polls that pad again.
        /// </summary>
        public static bool IsPressStart()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).Buttons.Start == ButtonState.Pressed
                    && oldKeyState[i].Buttons.Start != ButtonState.Pressed)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Per-pad version: true only if Start is pressed now and was not pressed in this pad's
        /// stored snapshot.
        /// </summary>
        public static bool IsPressStart(PlayerIndex playerIndex)
        {

            if (GamePad.GetState(playerIndex).Buttons.Start == ButtonState.Pressed
                   && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].Buttons.Start != ButtonState.Pressed)
                return true;
            else return false;
        }

        /// <summary>
        /// Same any-pad edge pattern as IsPressStart, applied to d-pad up.
        /// </summary>
        public static bool IsDPadPressUp()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).DPad.Up == ButtonState.Pressed && oldKeyState[i].DPad.Up != ButtonState.Pressed)
                    return true;
            }
            return false;
        }

        public static bool IsDPadPressUp(PlayerIndex playerIndex)
        {

            if (GamePad.GetState(playerIndex).DPad.Up == ButtonState.Pressed
                && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].DPad.Up != ButtonState.Pressed)
                return true;
            else return false;
        }

        /// <summary>
        /// Any upward deflection counts: true when Y is above zero now but was zero or below in the
        /// snapshot. Example: Y going from 0.0 to 0.1 returns true, while 0.1 to 0.9 returns false.
        /// </summary>
        public static bool IsLeftStickUp()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).ThumbSticks.Left.Y > 0.0 && oldKeyState[i].ThumbSticks.Left.Y <= 0.0)
                    return true;
            }
            return false;
        }

        public static bool IsLeftStickUp(PlayerIndex playerIndex)
        {

            if (GamePad.GetState(playerIndex).ThumbSticks.Left.Y > 0.0 && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].ThumbSticks.Left.Y <= 0.0)
                return true;
            else return false;
        }

        public static bool IsDPadPressDown()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).DPad.Down == ButtonState.Pressed
                    && oldKeyState[i].DPad.Down != ButtonState.Pressed)
                    return true;
            }
            return false;
        }

        public static bool IsDPadPressDown(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).DPad.Down == ButtonState.Pressed &&
                oldKeyState[GetIndexOfPlayerIndex(playerIndex)].DPad.Down != ButtonState.Pressed)
                return true;
            else return false;
        }

        /// <summary>
        /// Mirror of IsLeftStickUp: true when Y is below zero now and was zero or above in the
        /// snapshot.
        /// </summary>
        public static bool IsLeftStickDown()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).ThumbSticks.Left.Y < 0.0
                    && oldKeyState[i].ThumbSticks.Left.Y >= 0.0)
                    return true;
            }
            return false;
        }

        public static bool IsLeftStickDown(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).ThumbSticks.Left.Y < 0.0
                && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].ThumbSticks.Left.Y >= 0.0)
                return true;
            else return false;
        }

        /// <summary>
        /// Edge test on d-pad left for any pad; IsDPadPressRight below follows the same pattern.
        /// </summary>
        public static bool IsDPadPressLeft()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).DPad.Left == ButtonState.Pressed &&
                    oldKeyState[i].DPad.Left != ButtonState.Pressed)
                    return true;
            }
            return false;
        }

        public static bool IsDPadPressLeft(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).DPad.Left == ButtonState.Pressed &&
                oldKeyState[GetIndexOfPlayerIndex(playerIndex)].DPad.Left != ButtonState.Pressed)
                return true;
            else return false;
        }

        /// <summary>
        /// Left and right use a 0.5 threshold instead of zero, so small sideways drift does not
        /// count. Example: X moving from -0.3 to -0.6 returns true; a following frame at -0.8
        /// returns false because the snapshot is already below -0.5.
        /// </summary>
        public static bool IsLeftStickLeft()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).ThumbSticks.Left.X < -(0.5f)
                    && oldKeyState[i].ThumbSticks.Left.X >= -(0.5f))
                    return true;
            }
            return false;
        }

        public static bool IsLeftStickLeft(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).ThumbSticks.Left.X < -(0.5f)
                && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].ThumbSticks.Left.X >= -(0.5f))
                return true;
            else return false;
        }

        public static bool IsDPadPressRight()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).DPad.Right == ButtonState.Pressed
                    && oldKeyState[i].DPad.Right != ButtonState.Pressed)
                    return true;
            }
            return false;
        }

        public static bool IsDPadPressRight(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).DPad.Right == ButtonState.Pressed
                && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].DPad.Right != ButtonState.Pressed)
                return true;
            else return false;
        }

        /// <summary>
        /// Same 0.5 crossing test as IsLeftStickLeft, on the positive side.
        /// </summary>
        public static bool IsLeftStickRight()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).ThumbSticks.Left.X > (0.5f)
                    && oldKeyState[i].ThumbSticks.Left.X <= (0.5f))
                    return true;
            }
            return false;
        }

        public static bool IsLeftStickRight(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).ThumbSticks.Left.X > (0.5f)
                && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].ThumbSticks.Left.X <= (0.5f))
                return true;
            else return false;
        }

        /// <summary>
        /// Any-pad edge test on the A button; the B, Y and X variants below follow the same
        /// pattern.
        /// </summary>
        public static bool IsPressA()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).Buttons.A == ButtonState.Pressed && oldKeyState[i].Buttons.A != ButtonState.Pressed)
                    return true;
            }
            return false;
        }

        public static bool IsPressA(PlayerIndex playerIndex)
        {

            if (GamePad.GetState(playerIndex).Buttons.A == ButtonState.Pressed
                   && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].Buttons.A != ButtonState.Pressed)
                return true;
            else return false;
        }

        /// <summary>
        /// Level check that ignores the snapshot: true on every frame A is held, and usable without
        /// InitData.
        /// </summary>
        public static bool IsPressA2(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).Buttons.A == ButtonState.Pressed)
                return true;
            else return false;
        }

        public static bool IsPressB()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).Buttons.B == ButtonState.Pressed && oldKeyState[i].Buttons.B != ButtonState.Pressed)
                    return true;
            }
            return false;

        }

        public static bool IsPressB(PlayerIndex playerIndex)
        {

            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed
                   && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].Buttons.B != ButtonState.Pressed)
                return true;
            else return false;

        }

        public static bool IsPressB2(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
                return true;
            else return false;
        }

        public static bool IsPressY()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).Buttons.Y == ButtonState.Pressed && oldKeyState[i].Buttons.Y != ButtonState.Pressed)
                    return true;
            }
            return false;
        }

        public static bool IsPressY(PlayerIndex playerIndex)
        {

            if (GamePad.GetState(playerIndex).Buttons.Y == ButtonState.Pressed
                   && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].Buttons.Y != ButtonState.Pressed)
                return true;
            else return false;
        }

        public static bool IsPressY2(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).Buttons.Y == ButtonState.Pressed)
                return true;
            else return false;
        }

        public static bool IsPressX()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).Buttons.X == ButtonState.Pressed && oldKeyState[i].Buttons.X != ButtonState.Pressed)
                    return true;
            }
            return false;
        }

        public static bool IsPressX(PlayerIndex playerIndex)
        {

            if (GamePad.GetState(playerIndex).Buttons.X == ButtonState.Pressed
                   && oldKeyState[GetIndexOfPlayerIndex(playerIndex)].Buttons.X != ButtonState.Pressed)
                return true;
            else return false;
        }

        public static bool IsPressX2(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).Buttons.X == ButtonState.Pressed)
                return true;
            else return false;
        }

        /// <summary>
        /// Any trigger value above zero counts as pressed, however light the pull.
        /// </summary>
        public static bool IsPressRT2(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).Triggers.Right > 0.0f)
                return true;
            else return false;
        }

        public static bool IsPressLT2(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).Triggers.Left > 0.0f)
                return true;
            else return false;
        }

        /// <summary>
        /// Any-pad edge test on the left shoulder button.
        /// </summary>
        public static bool IsPressLB()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).Buttons.LeftShoulder == ButtonState.Pressed &&
                    oldKeyState[i].Buttons.LeftShoulder != ButtonState.Pressed)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Level check on the left shoulder button for one pad, without the snapshot.
        /// </summary>
        public static bool IsPressLB2(PlayerIndex playerIndex)
        {
            if (GamePad.GetState(playerIndex).Buttons.LeftShoulder == ButtonState.Pressed)
                return true;
            else return false;
        }

        /// <summary>
        /// Any-pad edge test on the right shoulder button.
        /// </summary>
        public static bool IsPressRB()
        {
            for (int i = 0; i < allPlayer.Length; i++)
            {
                if (GamePad.GetState(allPlayer[i]).Buttons.RightShoulder == ButtonState.Pressed && oldKeyState[i].Buttons.RightShoulder != ButtonState.Pressed)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Raw horizontal axis of the left stick, polled now; negative values mean left and
        /// positive values mean right.
        /// </summary>
        public static float getThumbStickLeftStickMoveX(PlayerIndex playerIndex)
        {
            return GamePad.GetState(playerIndex).ThumbSticks.Left.X;
        }

        /// <summary>
        /// Raw vertical axis of the left stick, polled now; positive values mean up.
        /// </summary>
        public static float getThumbStickLeftStickMoveY(PlayerIndex playerIndex)
        {
            return GamePad.GetState(playerIndex).ThumbSticks.Left.Y;
        }

        #endregion

    }
}
