/*
 * Shows the logo image full screen while the LOGO cue plays, then fades it out and switches to the
 * press-start screen. The fade starts after 6 seconds or on Start, X or A, and Update lowers alpha
 * on each call. Draw writes that alpha into the shared ScreenManager.screenColor.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using House_Of_Cockroach.MyGamePad;

namespace House_Of_Cockroach.Screen
{
    public class LogoScreen
    {
        Game game;
        Texture2D backGround;
        Byte alpha;
        bool changeState;
        float timeCount;

        Cue cueLOGO;

        public LogoScreen(Game game)
        {
            this.game = game;
            backGround = game.Content.Load<Texture2D>("HUD\\Logo title");
            changeState = false;
            alpha = 255;
            timeCount = 0;

            cueLOGO = ScreenManager.audioManager.soundBank.GetCue("LOGO");
            cueLOGO.Play();
        }

        public void Update(GameTime gameTime)
        {
            // Uses real elapsed time rather than game time.
            timeCount += gameTime.ElapsedRealTime.Milliseconds;
            if (timeCount > 6000)
            {
                changeState = true;
            }

            

            if (GamePadManager.IsPressStart() || GamePadManager.IsPressX() || GamePadManager.IsPressA())
                changeState = true;


            if (changeState)
            {
                // Byte alpha goes 255, 252, ... in steps of 3; after 85 steps it reaches 0, the
                // first value below 3, and the switch happens.
                alpha -= 3;

                if (alpha < 3)
                {
                    cueLOGO.Stop(AudioStopOptions.AsAuthored);
                    cueLOGO.Dispose();
                    Game1.gameCurState = (int)GameState.PressStartScreen;
                    Game1.gameStateFirstTimeEnter = true;
                }
            }
        }

        public void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ((Game1)game).spriteBatch;

            // Draw 2D Stuff

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // screenColor is shared through ScreenManager and its alpha is overwritten here every
            // frame, so with AlphaBlend the logo fades as alpha drops.
            ScreenManager.screenColor.A = alpha;
            ScreenManager.screenPos.X = 0;
            ScreenManager.screenPos.Y = 0;
            spriteBatch.Draw(backGround, ScreenManager.screenPos, ScreenManager.screenColor);
          
            spriteBatch.End();
        }
    }
}
