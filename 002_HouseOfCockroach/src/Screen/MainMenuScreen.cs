/*
 * Runs the main menu: fades the screen in, moves a pulsing highlight over four text items, and on
 * confirm fades out and hands a new state id to Game1 or opens an exit popup that grows and
 * shrinks. Update picks a handler from the stage field, and Draw reads the same alpha, scale,
 * index and popup fields to render the frame. Screen changes go through the static
 * Game1.gameCurState and Game1.gameStateFirstTimeEnter flags, and drawing mutates ScreenManager's
 * shared colour, position, rectangle and origin fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using House_Of_Cockroach.MyGamePad;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using House_Of_Cockroach.Storage;

namespace House_Of_Cockroach.Screen
{
    public class MainMenuScreen
    {
        Game game;

        Texture2D backGround;
        Texture2D textMenu;
        Texture2D textSelectStorage;
        Texture2D textPopUp;

        float scale;
        float scaleAdd;
        /// <summary>
        /// Fade level written into ScreenManager.screenColor.A on every Draw, so every sprite on
        /// this screen fades together.
        /// </summary>
        byte alpha;

        short curIndex;
        /// <summary>
        /// State id handed to Game1.gameCurState once the fade-out reaches the bottom.
        /// </summary>
        short nextSate;

        /// <summary>
        /// Selects which handler Update runs and whether Draw shows the popup.
        /// </summary>
        MainMenuStage stage;

        //pop up
        float popUpScale;
        /// <summary>
        /// Popup choice: 0 calls game.Exit, 1 closes the popup.
        /// </summary>
        short popUpMenuIndex;

        /// <summary>
        /// Parallel arrays indexed by curIndex: source region inside textMenu, screen position, and
        /// the origin that the item scales about.
        /// </summary>
        Rectangle[] textMenuRec;
        Vector2[] textMenuPos;
        Vector2[] textMenuCenter;

        Cue test;
        /// <summary>
        /// Loads the four textures through the game's ContentManager, then fills the layout tables.
        /// </summary>
        public MainMenuScreen(Game game)
        {
            this.game = game;
            backGround = game.Content.Load<Texture2D>("HUD\\Menu_Play_option_credits");
            textMenu = game.Content.Load<Texture2D>("HUD\\text_menu icon");
            textSelectStorage = game.Content.Load<Texture2D>("HUD\\select_storage");
            textPopUp = game.Content.Load<Texture2D>("HUD\\popup");
            InitData();
        
        }

        void InitData()
        {
            textMenuRec = new Rectangle[4];
            textMenuRec[0] = new Rectangle(354, 110, 142, 79);
            textMenuRec[1] = new Rectangle(617, 106, 217, 86);
            textMenuRec[2] = new Rectangle(901, 118, 195, 72);
            textMenuRec[3] = new Rectangle(1208, 2092, 146, 64);

            textMenuCenter = new Vector2[4];
            textMenuCenter[0] = new Vector2(71, 40);
            textMenuCenter[1] = new Vector2(108, 43);
            textMenuCenter[2] = new Vector2(97, 36);
            textMenuCenter[3] = new Vector2(73, 47);

            textMenuPos = new Vector2[4];
            textMenuPos[0] = new Vector2(200, 130);
            textMenuPos[1] = new Vector2(200, 240);
            textMenuPos[2] = new Vector2(200, 350);
            textMenuPos[3] = new Vector2(200, 460);

            // The pulse starts at its minimum and grows first.
            scaleAdd = 0.005f;
            scale = 1.0f;

            test = ScreenManager.audioManager.GetCueMenuSound("up down corsor");
        }
        /// <summary>
        /// Moves scale back and forth between 1.0 and 1.2 by 0.005 per call, which is 40 calls each
        /// way; crossing a bound clamps it and flips the direction.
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
            // Entering the screen resets the fade to transparent and returns to the normal stage,
            // whatever stage was left from the last visit.
            if (Game1.gameStateFirstTimeEnter)
            {
                alpha = 0;
                Game1.gameStateFirstTimeEnter = false;
                stage = MainMenuStage.norMal;
            }
            UpdateScale();
            if (stage == MainMenuStage.norMal)
            {
                UpdateHandler(gameTime);
            }
            else if (stage == MainMenuStage.showPopUp)
            {
                updateShowPopUp(gameTime);
            }
            else if (stage == MainMenuStage.hidePopUp)
            {
                updateHidePopUp(gameTime);
            }
            else if (stage == MainMenuStage.changeStage)
            {
                // The fade-in stops at 252 and moves in steps of 3, so alpha is always a multiple
                // of 3 here and reaches 0 exactly, e.g. 252, 249, ..., 3, 0, which passes the test
                // below.
                alpha -= 3;
                if (alpha < 3)
                {
                    Game1.gameCurState = nextSate;
                    Game1.gameStateFirstTimeEnter = true;
                }
           }
        }


        void UpdateHandler(GameTime gameTime)
        {
            // Fade-in: starting from 0, alpha reaches 252 after 84 updates and then stops.
            if (alpha < 252)
            {
                alpha += 3;
            }
            if (GamePadManager.IsDPadPressUp() || GamePadManager.IsLeftStickUp())
            {
                // Resetting the scale starts the pulse fresh on the newly selected item.
                scale = 1.0f;
                // Adding 3 modulo 4 steps back one with wrap-around, e.g. 0 becomes 3.
                curIndex = (short)((curIndex + 3) % 4);
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
            }
            if (GamePadManager.IsDPadPressDown() || GamePadManager.IsLeftStickDown())
            {
                scale = 1.0f;
                curIndex = (short)((curIndex + 1) % 4);
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
            }

            if (GamePadManager.IsPressStart() || GamePadManager.IsPressA())
            {
                ScreenManager.audioManager.PlayMenuSound("A Button");
                if (curIndex == 0)
                {
                    nextSate = (short)GameState.LevelScreen;
                    stage = MainMenuStage.changeStage;
                }
                else if (curIndex == 1)
                {
                    // Records which pad pressed confirm so the option screen knows its player; if
                    // no single pad matches, playerIn keeps its earlier value.
                    if (GamePadManager.IsPressStart(PlayerIndex.One) || GamePadManager.IsPressA(PlayerIndex.One))
                        OptionScreen.playerIn = Microsoft.Xna.Framework.PlayerIndex.One;
                    else if (GamePadManager.IsPressStart(PlayerIndex.Two) || GamePadManager.IsPressA(PlayerIndex.Two))
                        OptionScreen.playerIn = Microsoft.Xna.Framework.PlayerIndex.Two;
                    else if (GamePadManager.IsPressStart(PlayerIndex.Three) || GamePadManager.IsPressA(PlayerIndex.Three))
                        OptionScreen.playerIn = Microsoft.Xna.Framework.PlayerIndex.Three;
                    else if (GamePadManager.IsPressStart(PlayerIndex.Four) || GamePadManager.IsPressA(PlayerIndex.Four))
                        OptionScreen.playerIn = Microsoft.Xna.Framework.PlayerIndex.Four;
                    
                    OptionScreen.isFromMainMenu = true;
                    nextSate = (short)GameState.OptionScreen;
                    stage = MainMenuStage.changeStage;
                }
                else if (curIndex == 2)
                {
                    nextSate = (short)GameState.CreditScreen;
                    stage = MainMenuStage.changeStage;
                }
                else if (curIndex == 3)
                {
                    stage = MainMenuStage.showPopUp;
                    popUpScale = 0.0f;
                    // The popup opens on choice 1, so an immediate confirm closes it instead of
                    // exiting.
                    popUpMenuIndex = 1;
                }
            }

            // Y starts a hiscore load only when none is running and the Guide is hidden; isLoading
            // is set before the call so later frames don't start a second load.
            if (GamePadManager.IsPressY() && !StorageManager.isLoading)
            {
                if (!Guide.IsVisible)
                {
                    StorageManager.isLoading = true;
                    StorageManager.LoadHiscore();
                }
            }
        }

        void updateShowPopUp(GameTime gameTime)
        {
            // Grows the popup by 0.05 per update; Draw adds the choices only once the scale
            // reaches 1.0.
            if (popUpScale < 1.0f)
                popUpScale += 0.05f;
            if (GamePadManager.IsPressB())
            {
                ScreenManager.audioManager.PlayMenuSound("B Button");
                stage = MainMenuStage.hidePopUp;
            }

            // With two choices, both up and down simply toggle the index between 0 and 1.
            if (GamePadManager.IsDPadPressUp() || GamePadManager.IsLeftStickUp())
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                scale = 1;
                popUpMenuIndex = (short)((popUpMenuIndex + 1) % 2);       
            }
            if (GamePadManager.IsDPadPressDown() || GamePadManager.IsLeftStickDown())
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                scale = 1;
                popUpMenuIndex = (short)((popUpMenuIndex + 1) % 2);           
            }
            if (GamePadManager.IsPressStart() || GamePadManager.IsPressA())
            {
                ScreenManager.audioManager.PlayMenuSound("A Button");
                if (popUpMenuIndex == 0)
                {
                    game.Exit();
                }
                else if (popUpMenuIndex == 1)
                {

                    stage = MainMenuStage.hidePopUp;
                }
            }
        }
        /// <summary>
        /// Shrinks the popup by 0.05 per update and returns to normal input only after it reaches 0
        /// or less, so input is ignored during the shrink.
        /// </summary>
        void updateHidePopUp(GameTime gameTime)
        {
            if (popUpScale > 0.0f)
                popUpScale -= 0.05f;
            else
                stage = MainMenuStage.norMal;
        }

        public void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ((Game1)game).spriteBatch;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // Changes the shared colour object, so the fade also applies to every later draw in
            // this batch that uses it.
            ScreenManager.screenColor.A = alpha;

            spriteBatch.Draw(backGround, Vector2.Zero, ScreenManager.screenColor);

            float temp = 1.0f;
            for (int i = 0; i < textMenuRec.Length; i++)
            {
                // Only the highlighted item uses the pulsing scale; the rest draw at 1.0.
                if (i == curIndex)
                    temp = scale;
                else
                    temp = 1.0f;
                spriteBatch.Draw(textMenu, textMenuPos[i], textMenuRec[i], ScreenManager.screenColor , 0.0f, textMenuCenter[i], temp, SpriteEffects.None, 1.0f);
            }

            // Once any of these holds, notUseStorage is set and stays set, so the storage notice
            // keeps showing even if a device later connects.
            if (StorageManager.notUseStorage || StorageManager.StorageDevice == null || !StorageManager.StorageDevice.IsConnected)
            {
                StorageManager.notUseStorage = true;
                ScreenManager.DrawCommonSprite
                    (spriteBatch, textSelectStorage, 590, 80, 0, 0, textSelectStorage.Width, textSelectStorage.Height, 0.0f, 0.0f, 0.9f, 0.0f);
            }

            //pop up 
            if (stage == MainMenuStage.showPopUp || stage == MainMenuStage.hidePopUp)
            {
                // The popup is placed at (640, 360) and scaled about a fixed origin of (234, 180),
                // so it grows and shrinks around that point.
                ScreenManager.screenPos.X = 640;
                ScreenManager.screenPos.Y = 360;

                ScreenManager.screenRec.X = 0;
                ScreenManager.screenRec.Y = 0;
                ScreenManager.screenRec.Width = textPopUp.Width;
                ScreenManager.screenRec.Height = textPopUp.Height;

                ScreenManager.screenOrigin.X = 468 * 0.5f;
                ScreenManager.screenOrigin.Y = 360 * 0.5f;
                spriteBatch.Draw(textPopUp, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0.0f, ScreenManager.screenOrigin,
                    popUpScale,
                    SpriteEffects.None, 1.0f);

                // The choices appear only at full size, so none are drawn while the popup is
                // growing or shrinking.
                if (popUpScale >= 1.0f)
                {
                    temp = 1.0f;
                    if (popUpMenuIndex == 0)
                    {
                        temp = scale;
                    }
                    // Both choices draw at base 1.0 plus 0.2, so the highlighted one pulses
                    // between 1.2 and 1.4 while the other stays at 1.2.
                    ScreenManager.DrawCommonSprite
                        (spriteBatch, textMenu, 640, 300, 943, 2092, 101, 102, 101 / 2, 102 * 0.5f, temp + 0.2f, 0.0f);

                    temp = 1.0f;
                    if (popUpMenuIndex == 1)
                    {
                        temp = scale;
                    }
                    ScreenManager.DrawCommonSprite
                        (spriteBatch, textMenu, 640, 400, 1751, 116, 184, 78, 184 * 0.5f, 78 * 0.5f, temp + 0.2f, 0.0f);
                }
            }

            spriteBatch.End();
        }
    }
}
