/*
 * Keeps rumble state for one controller: a strength and a remaining time in milliseconds for each
 * motor. SetVibration adds to both values, clamps them to 0.65 strength and 1000 ms, and sends the
 * result to the pad. Update counts the timers down each frame and switches off any motor whose
 * time has run out. Both methods take the same lock, so a request and a countdown never interleave
 * on these fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace House_Of_Cockroach.GamePlay
{
    public class VibrationManager
    {
        PlayerIndex myPlayerIndex;

        float leftMotor;
        float rightMotor;

        int leftTime;
        int rightTime;


        object lockObject;


        public VibrationManager(PlayerIndex playerIndex)
        {
            myPlayerIndex = playerIndex;
            lockObject = new object();

            leftMotor = 0;
            rightMotor = 0;
            leftTime = 0;
            rightTime = 0;
            
        }

        /// <summary>
        /// Clears only the stored values and leaves the pad as it is; the next Update with elapsed
        /// time finds both timers below zero and sends 0, 0 to the pad.
        /// </summary>
        public void resetVibration()
        {
             leftMotor = 0;
             rightMotor = 0;
             leftTime = 0;
             rightTime = 0;
        }
       
       
        /// <summary>
        /// turn off all controllers' vibration.
        /// </summary>
        public static void StopAllVibration()
        {
            // Static and independent of any instance, so stored strengths and timers are left
            // unchanged.
            GamePad.SetVibration(PlayerIndex.One, 0, 0);
            GamePad.SetVibration(PlayerIndex.Two, 0, 0);
            GamePad.SetVibration(PlayerIndex.Three, 0, 0);
            GamePad.SetVibration(PlayerIndex.Four, 0, 0);
        }

        public void SetVibration(float left, float right, int leftTime, int rightTime)
        {
            lock (lockObject)
            {

                // A weak request while the motor already runs adds only a tenth and resets that
                // side's timer, so the timer ends up equal to the new duration. Example: leftMotor
                // 0.4, left 0.3, leftTime 200 gives 0.43 for 200 ms; left 0.5 instead gives 0.9,
                // clamped to 0.65.
                if (left < 0.5f && leftMotor > 0)
                {
                    leftMotor += left / 10f;
                    this.leftTime = 0;

                }
                else
                    leftMotor += left;

                if (leftMotor > 0.65f)
                    leftMotor = 0.65f;


                if (right < 0.5f && rightMotor > 0)
                {
                    rightMotor += right / 10f;
                    this.rightTime = 0;
                }
                else
                    rightMotor += right;

                if (rightMotor > 0.65f)
                    rightMotor = 0.65f;




                this.leftTime += leftTime;
                this.rightTime += rightTime;

                if (this.leftTime > 1000)
                    this.leftTime = 1000;
                if (this.rightTime > 1000)
                    this.rightTime = 1000;

                GamePad.SetVibration(myPlayerIndex, leftMotor, rightMotor);
            }
       
		}
		
		public void Update(GameTime gameTime)
		{
            lock (lockObject)
            {

                this.leftTime -= gameTime.ElapsedRealTime.Milliseconds;
                this.rightTime -= gameTime.ElapsedRealTime.Milliseconds;
                // When both timers run out, both motors stop and their strengths are cleared.
                if (this.leftTime < 0 && this.rightTime < 0)
                {
                    this.leftTime = 0;
                    this.rightTime = 0;
                    leftMotor = 0;
                    rightMotor = 0;
                    GamePad.SetVibration(myPlayerIndex, 0, 0);
                }
                else
                    if (this.leftTime < 0)
                    {
                        // Only the left timer ran out, so the right motor keeps going at half its
                        // stored strength. rightMotor itself is not halved, and because leftTime
                        // drops below zero again on the next frame, this branch resends the same
                        // value until the right timer also expires.
                        this.leftTime = 0;

                        leftMotor = 0;

                        GamePad.SetVibration(myPlayerIndex, 0, this.rightMotor / 2f);
                    }
                    else if (this.rightTime < 0)
                    {
                        this.rightTime = 0;
                        rightMotor = 0;
                        GamePad.SetVibration(myPlayerIndex, this.leftMotor / 2f, 0);
                    }
            }
		}
		
		public void Draw(GameTime gameTime)
		{
		}
	}
}
