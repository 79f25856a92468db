using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using House_Of_Cockroach.MyGamePad;
using House_Of_Cockroach.Storage;

namespace House_Of_Cockroach.Screen
{
    /// <summary>
    /// Title screen after the logo. It waits for Start or A on any pad, keeps that pad as the
    /// player whose storage is used, loads config and high scores, then fades to the main menu.
    /// </summary>
    public class PressStartScreen
    {
        #region Fields
        Game game;

        Texture2D backGround;
        Texture2D textMenu;

        /// <summary>
        /// A byte moving in steps of 3 between 0 and 252, so the fade-out lands exactly on 0.
        /// </summary>
        byte alpha;
        bool changeState;

        /// <summary>
        /// Set once a pad has pressed; from then on the screen only waits for the load to end.
        /// </summary>
        bool isPressed;

        float scale;
        float scaleAdd;
        float rot;
        #endregion

        /// <summary>
        /// The logo art and the start prompt and spinner of the menu sheet are reused, so this
        /// screen needs no art of its own.
        /// </summary>
        public PressStartScreen(Game game)
        {
            this.game = game;
            backGround = game.Content.Load<Texture2D>("HUD\\Logo title");
            textMenu = game.Content.Load<Texture2D>("HUD\\text_menu icon");

            scaleAdd = 0.005f;
            scale = 1.0f;
        }

        /// <summary>
        /// The start prompt pulses between 1.0 and 1.2, like the main menu's choice.
        /// </summary>
        void UpdateScale()
        {
            scale += scaleAdd;
            if (scale > 1.2f)
            {
                scale = 1.2f;
                scaleAdd *= -1;
            }
            else if (scale < 1.0f)
            {
                scale = 1.0f;
                scaleAdd *= -1;
            }
        }

        public void Update(GameTime gameTime)
        {
            #region Check Game state status, firsttime entering
            if (Game1.gameStateFirstTimeEnter == true)
            {
                alpha = 0;
                rot = 0;
                changeState = false;
                isPressed = false;
                Game1.gameStateFirstTimeEnter = false;
            }
            #endregion

            UpdateScale();

            if (!changeState)
                UpdateHandler(gameTime);
            else
            {
                alpha -= 3;
                if (alpha < 3)
                {
                    Game1.gameCurState = GameState.MainMenuScreen;
                    Game1.gameStateFirstTimeEnter = true;
                }
            }
        }

        private void UpdateHandler(GameTime gameTime)
        {
            if (alpha < 252)
            {
                alpha += 3;
            }

            if (!isPressed)
            {
                // The first pad pressing Start or A becomes the player whose gamer names the save
                // files. The load needs the Guide, so it waits while the Guide is open.
                for (int i = 0; i < GamePadManager.allPlayer.Length; i++)
                {
                    if ((GamePadManager.IsPressStart(GamePadManager.allPlayer[i]) || GamePadManager.IsPressA(GamePadManager.allPlayer[i]))
                        && !Guide.IsVisible)
                    {
                        ScreenManager.pressStartPlayer = GamePadManager.allPlayer[i];
                        isPressed = true;

                        // LoadHiscore loads the config as well; the flag is set first, since the
                        // storage selector may finish on another thread.
                        StorageManager.isLoading = true;
                        StorageManager.LoadHiscore();
                        break;
                    }
                }
            }
            else
            {
                rot += 0.1f;

                // The menu sounds read the config, so the sound only plays once it is loaded.
                if (!StorageManager.isLoading)
                {
                    ScreenManager.audioManager.PlayMenuSound("A Button");
                    changeState = true;
                }
            }
        }

        public void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ((Game1)game).spriteBatch;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // Shares the global screen colour; only its alpha is changed here.
            ScreenManager.screenColor.A = alpha;

            ScreenManager.screenPos.X = 0;
            ScreenManager.screenPos.Y = 0;
            spriteBatch.Draw(backGround, ScreenManager.screenPos, ScreenManager.screenColor);

            // The start prompt until a pad presses, then the loading spinner of the player select
            // screen.
            if (!isPressed)
            {
                ScreenManager.DrawCommonSprite
                    (spriteBatch, textMenu, 640, 600, 4, 118, 290, 74, 145, 37, scale, 0.0f);
            }
            else
            {
                ScreenManager.DrawCommonSprite
                    (spriteBatch, textMenu, 640, 600, 1717, 586, 253, 254, 127, 127, 0.5f, rot);
            }

            spriteBatch.End();
        }
    }
}
