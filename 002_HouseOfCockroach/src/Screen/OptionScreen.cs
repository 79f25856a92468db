using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using House_Of_Cockroach.MyGamePad;
using House_Of_Cockroach.Storage;

namespace House_Of_Cockroach.Screen
{
    /// <summary>
    /// Options for the sound and for one player's cursor: invert, speed and icon. Reached from the
    /// main menu and from the pause menu; B saves the config and fades back to where it came from.
    /// </summary>
    public class OptionScreen
    {
        #region Fields
        /// <summary>
        /// The pad that opened the screen. Only its settings are shown, and only it moves the
        /// choice.
        /// </summary>
        public static PlayerIndex playerIn;

        /// <summary>
        /// False when opened from the pause menu; the screen then returns to game play, where the
        /// pause menu is still the current stage.
        /// </summary>
        public static bool isFromMainMenu;

        Game game;

        Texture2D backGround;
        Texture2D textMenu;
        Texture2D textPopUp;
        /// <summary>
        /// The cursor sheet of the game play HUD: icons 44 by 48 side by side.
        /// </summary>
        Texture2D cursorTex;
        SpriteFont font;

        Color textColor;
        Vector2 textPos;
        Vector2 textOrigin;

        float scale;
        float scaleAdd;
        byte alpha;
        bool changeState;

        short curIndex;
        string[] menuText;

        /// <summary>
        /// Number of cursor icons in the cursor sheet.
        /// </summary>
        const short cursorCount = 4;
        #endregion

        /// <summary>
        /// Reuses the main menu art, the HUD cursor sheet and the game play font.
        /// </summary>
        public OptionScreen(Game game)
        {
            this.game = game;
            backGround = game.Content.Load<Texture2D>("HUD\\Menu_Play_option_credits");
            textMenu = game.Content.Load<Texture2D>("HUD\\text_menu icon");
            textPopUp = game.Content.Load<Texture2D>("HUD\\popup");
            cursorTex = game.Content.Load<Texture2D>("HUD\\All_White");
            font = game.Content.Load<SpriteFont>("Impact");

            // In the same order as curIndex.
            menuText = new string[4];
            menuText[0] = "Sound";
            menuText[1] = "Invert";
            menuText[2] = "Speed";
            menuText[3] = "Cursor";

            textPos = Vector2.Zero;
            textOrigin = Vector2.Zero;

            scaleAdd = 0.005f;
            scale = 1.0f;
        }

        /// <summary>
        /// The chosen line pulses between 1.0 and 1.2, like the main menu's choice.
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

        /// <summary>
        /// The config slot of playerIn. The game play reads the same object, so changes made from
        /// the pause menu are used as soon as play resumes. It is looked up on each use: Draw runs
        /// once before the first Update of this state, and Y on the main menu reloads the config.
        /// </summary>
        PlayerDataXML GetPlayerData()
        {
            if (playerIn == PlayerIndex.One)
                return StorageManager.myConfig.player1;
            else if (playerIn == PlayerIndex.Two)
                return StorageManager.myConfig.player2;
            else if (playerIn == PlayerIndex.Three)
                return StorageManager.myConfig.player3;
            else
                return StorageManager.myConfig.player4;
        }

        public void Update(GameTime gameTime)
        {
            #region Check Game state status, firsttime entering
            if (Game1.gameStateFirstTimeEnter == true)
            {
                alpha = 0;
                curIndex = 0;
                changeState = false;
                Game1.gameStateFirstTimeEnter = false;
            }
            #endregion

            UpdateScale();

            if (!changeState)
                UpdateHandler(gameTime);
            else
            {
                // alpha moves in steps of 3 from 252, so it reaches 0 instead of wrapping.
                alpha -= 3;
                if (alpha < 3)
                {
                    // Game play keeps its pause stage while this screen is shown, so entering it
                    // again only fades the pause menu back in; the level is not restarted.
                    if (isFromMainMenu)
                        Game1.gameCurState = GameState.MainMenuScreen;
                    else
                        Game1.gameCurState = GameState.GamePlayScreen;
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

            if (GamePadManager.IsDPadPressUp(playerIn) || GamePadManager.IsLeftStickUp(playerIn))
            {
                scale = 1.0f;
                curIndex = (short)((curIndex + 3) % 4);
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
            }
            if (GamePadManager.IsDPadPressDown(playerIn) || GamePadManager.IsLeftStickDown(playerIn))
            {
                scale = 1.0f;
                curIndex = (short)((curIndex + 1) % 4);
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
            }

            // A steps the value like right does.
            if (GamePadManager.IsDPadPressLeft(playerIn) || GamePadManager.IsLeftStickLeft(playerIn))
            {
                ChangeValue(-1);
            }
            if (GamePadManager.IsDPadPressRight(playerIn) || GamePadManager.IsLeftStickRight(playerIn) || GamePadManager.IsPressA(playerIn))
            {
                ChangeValue(1);
            }

            // Any pad leaves, as in the pause menu. SaveConfig writes nothing when storage is not
            // used; the changes then last until the game ends.
            if (GamePadManager.IsPressB())
            {
                ScreenManager.audioManager.PlayMenuSound("B Button");
                StorageManager.SaveConfig();
                changeState = true;
            }
        }

        /// <summary>
        /// Steps the chosen value by dir (1 or -1). The speed goes from 0.5 to 2 in quarters, the
        /// cursor icon wraps round.
        /// </summary>
        void ChangeValue(int dir)
        {
            PlayerDataXML playerData = GetPlayerData();

            if (curIndex == 0)
            {
                StorageManager.myConfig.SoundEnable = !StorageManager.myConfig.SoundEnable;
            }
            else if (curIndex == 1)
            {
                playerData.isInvert = !playerData.isInvert;
            }
            else if (curIndex == 2)
            {
                playerData.curSpeed += 0.25f * dir;
                if (playerData.curSpeed < 0.5f)
                    playerData.curSpeed = 0.5f;
                else if (playerData.curSpeed > 2.0f)
                    playerData.curSpeed = 2.0f;
            }
            else if (curIndex == 3)
            {
                playerData.curIndex = (short)((playerData.curIndex + cursorCount + dir) % cursorCount);
            }

            // Played after the change, so switching the sound on is heard and switching it off is
            // not.
            ScreenManager.audioManager.PlayMenuSound("up down corsor");
        }

        public void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ((Game1)game).spriteBatch;
            PlayerDataXML playerData = GetPlayerData();

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // Every sprite and string fades with the same alpha.
            ScreenManager.screenColor.A = alpha;
            textColor = Color.Black;
            textColor.A = alpha;

            spriteBatch.Draw(backGround, Vector2.Zero, ScreenManager.screenColor);

            // The main menu's popup, enlarged to hold the four lines, with the options label of
            // the main menu as its title.
            ScreenManager.DrawCommonSprite
                (spriteBatch, textPopUp, 640, 360, 0, 0, textPopUp.Width, textPopUp.Height, 468 * 0.5f, 360 * 0.5f, 1.3f, 0.0f);
            ScreenManager.DrawCommonSprite
                (spriteBatch, textMenu, 640, 190, 617, 106, 217, 86, 108, 43, 1.0f, 0.0f);

            float temp = 1.0f;
            string value = "";
            for (int i = 0; i < menuText.Length; i++)
            {
                if (i == curIndex)
                    temp = scale;
                else
                    temp = 1.0f;

                // Names centred on the left column, values on the right one.
                textPos.X = 520;
                textPos.Y = 290 + i * 70;
                textOrigin = font.MeasureString(menuText[i]) * 0.5f;
                spriteBatch.DrawString(font, menuText[i], textPos, textColor, 0.0f, textOrigin, temp, SpriteEffects.None, 1.0f);

                if (i == 3)
                {
                    // The icon as the HUD cuts it: frame curIndex of the cursor sheet.
                    ScreenManager.DrawCommonSprite
                        (spriteBatch, cursorTex, 780, textPos.Y, playerData.curIndex * 44, 0, 44, 48, 22, 24, temp, 0.0f);
                }
                else
                {
                    if (i == 0)
                        value = StorageManager.myConfig.SoundEnable ? "On" : "Off";
                    else if (i == 1)
                        value = playerData.isInvert ? "On" : "Off";
                    else if (i == 2)
                        value = playerData.curSpeed.ToString("0.00");

                    textPos.X = 780;
                    textOrigin = font.MeasureString(value) * 0.5f;
                    spriteBatch.DrawString(font, value, textPos, textColor, 0.0f, textOrigin, temp, SpriteEffects.None, 1.0f);
                }
            }

            spriteBatch.End();
        }
    }
}
