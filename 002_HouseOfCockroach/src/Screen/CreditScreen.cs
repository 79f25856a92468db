/*
 * Shows the credits image with a fade. It fades in, waits for Start, A, B, X or Y, plays a menu
 * sound, fades out and then sets Game1.gameCurState to 3. Entry is detected through the shared
 * gameStateFirstTimeEnter flag, which it clears on entry and sets again when leaving so the next
 * state can initialize.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace House_Of_Cockroach.Screen
{
    public class CreditScreen
    {
        Game game;
        
        Texture2D backGround;

        /// <summary>
        /// Opacity of the image; it only moves in steps of 3 from 0, so it is always a multiple of
        /// 3.
        /// </summary>
        byte alpha;
        bool changeState;

        public CreditScreen(Game game)
        {
            this.game = game;
            backGround = this.game.Content.Load<Texture2D>("HUD\\Credits");
        }

       
        
        
        public void Update(GameTime gameTime)
        {
            #region Check Game state status, firsttime entering
            if (Game1.gameStateFirstTimeEnter == true)
            {
                alpha = 0;
                Game1.gameStateFirstTimeEnter = false;
                changeState = false;
            }
            #endregion

            if(!changeState)
                UpdateHandler(gameTime);
            else if(changeState)
            {
                // Because alpha is a multiple of 3, the fade down from 252 lands exactly on 0 and
                // meets alpha < 3 before the byte could wrap below zero.
                alpha -= 3;
                if (alpha < 3)
                {
                    Game1.gameCurState = 3;
                    Game1.gameStateFirstTimeEnter = true;
                }
            }

           
               
        }

        private void UpdateHandler(GameTime gameTime)
        {

            // Fading in from 0 stops at 252, since 249 is the last value below the limit.
            if (!changeState && alpha < 252)
            {
               
                alpha += 3;
                
            }

            if (MyGamePad.GamePadManager.IsPressStart() || MyGamePad.GamePadManager.IsPressA() ||
               MyGamePad.GamePadManager.IsPressB() ||
            MyGamePad.GamePadManager.IsPressX() ||
            MyGamePad.GamePadManager.IsPressY() 
               )
            {
                ScreenManager.audioManager.PlayMenuSound("A Button");
                changeState = true;
            }
        }

        public void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ((Game1)game).spriteBatch;



            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // Overwrites the static ScreenManager color alpha and position before the image is
            // drawn at the top-left corner.
            ScreenManager.screenColor.A = alpha;

            ScreenManager.screenPos.X = 0;
            ScreenManager.screenPos.Y = 0;

            spriteBatch.Draw(backGround, ScreenManager.screenPos, ScreenManager.screenColor);

            spriteBatch.End();
        }
    }
}
