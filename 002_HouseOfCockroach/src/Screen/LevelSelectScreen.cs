/*
 * Runs the level select menu: seven stage columns, each opening a popup with two options that map
 * to level IDs curIndex and curIndex + 7. Update drives a small state machine. In norMal the menu
 * fades in and reads the pad; showPopUp grows the popup and reads option input; hidePopUp shrinks
 * it back to norMal. changeStage fades out and then hands Game1.gameCurState the chosen next
 * state. Draw uses the fade alpha through the shared ScreenManager.screenColor. It paints the
 * background, then either a scrolling stage strip or a high score panel, then a frame overlay, and
 * then each column, lit when selected and greyed otherwise, with the trial lock and popup on top.
 */
#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using House_Of_Cockroach.MyGamePad;
using House_Of_Cockroach.GamePlay;
using House_Of_Cockroach.Storage;

#endregion

namespace House_Of_Cockroach.Screen
{
    #region My Comment
    // Name : Level Select Screen
    // Note : สำหรับเมนูเลือเลเวล
    #endregion

    public class LevelSelectScreen
    {
        #region Data
        Game game;

        Texture2D backGround, backGround2, textMenu;
        Texture2D textPopUp;
        Texture2D textLevelSlide;

        /// <summary>
        /// Fade level for every sprite. It only changes in steps of 3 or is set to 0 or 255, all
        /// multiples of 3, so counting down in changeStage reaches exactly 0 and never wraps the
        /// byte.
        /// </summary>
        byte alpha;
        /// <summary>
        /// curIndex is the selected column, 0 to 6; nextSate is the game state to switch to once
        /// the fade out ends.
        /// </summary>
        short curIndex, nextSate;
        Effect greyEffect; // the only effect to apply

        LevelSelectStage stage;
        /// <summary>
        /// Source x offset into the stage strip texture; Update adds 1 every frame and Draw wraps
        /// it to 0 when it reaches 2177.
        /// </summary>
        int slidePos;

        // for popUp animation
        float scale, scaleAdd;
        /// <summary>
        /// Popup size, grown or shrunk by 0.05 per frame, so it takes about 20 frames to open or
        /// close.
        /// </summary>
        float popUpScale;
        /// <summary>
        /// Popup option, 0 or 1; it selects level curIndex or curIndex + 7.
        /// </summary>
        short popUpMenuIndex;

        /// <summary>
        /// Each rectangle is used both as the source region in backGround and as the screen
        /// position, so a column is redrawn exactly over its place in the background; the seven
        /// columns sit side by side from x 77 to 1203.
        /// </summary>
        Rectangle[] menuLogRec;
        NumberManager numberManager;
        /// <summary>
        /// Bottom area mode: 0 shows the scrolling stage strip, 1 shows the high score panel.
        /// </summary>
        short lowMenuIndex;
        Song mySong;
        #endregion

        #region Init
        public LevelSelectScreen(Game game)
        {
            this.game = game;

            // load Content
            backGround = game.Content.Load<Texture2D>(@"HUD\Menu_Stage_Select");
            backGround2 = game.Content.Load<Texture2D>(@"HUD\Menu_Stage_Select_score_mode");
            textMenu = game.Content.Load<Texture2D>(@"HUD\text_menu icon");
            textPopUp = game.Content.Load<Texture2D>(@"HUD\popup");
            textLevelSlide = game.Content.Load<Texture2D>(@"HUD\Stage_show");
            greyEffect = game.Content.Load<Effect>(@"Effect\Grey");

            curIndex = 0;
            alpha = 0;

            this.scaleAdd = 0.003f;

            menuLogRec = new Rectangle[7];
            menuLogRec[0] = new Rectangle(77, 71, 156, 443);
            menuLogRec[1] = new Rectangle(234, 71, 168, 443);
            menuLogRec[2] = new Rectangle(403, 71, 153, 443);
            menuLogRec[3] = new Rectangle(557, 71, 163, 443);
            menuLogRec[4] = new Rectangle(720, 71, 161, 443);
            menuLogRec[5] = new Rectangle(881, 71, 161, 443);
            menuLogRec[6] = new Rectangle(1043, 71, 160, 443);

            // in case trial mode left right button should be disable
            lowMenuIndex = 0;
            if (Guide.IsTrialMode)
                lowMenuIndex = 0;

            mySong = game.Content.Load<Song>(@"Song\Menu");

            // The cast to Game1 needs spriteBatch to exist, so this screen must be built after
            // Game1.LoadContent has created it.
            numberManager = new NumberManager(game.Content, ((Game1)game).spriteBatch);
        }
        #endregion

        #region Method
        /// <summary>
        /// Makes the highlighted popup option pulse between 1 and 1.15: at 0.003 per frame each
        /// direction takes 50 frames, and the step flips sign at either bound after clamping.
        /// </summary>
        private void UpdateScale()
        {
            this.scale += this.scaleAdd;

            if (this.scale > 1.15f)
            {
                this.scale = 1.15f;
                this.scaleAdd *= -1.0f;
            }
            else if (this.scale < 1f)
            {
                this.scale = 1f;
                this.scaleAdd *= -1.0f;
            }
        }
        #endregion

        #region Update & Draw
        public void Update(GameTime gameTime)
        {
            // This is incremented before the first-entry check below, so a fresh entry still
            // starts the strip at offset 0.
            slidePos++;//เเถบเลื่อนทุกๆเฟรม

            // Game1 raises this flag on every switch of game state, so the reset runs once each
            // time the screen is entered and then clears the flag.
            if (Game1.gameStateFirstTimeEnter)
            {
                slidePos = 0;
                alpha = 0;
                Game1.gameStateFirstTimeEnter = false;

                MediaPlayer.IsRepeating = true;
                if (StorageManager.myConfig.SoundEnable) MediaPlayer.Play(mySong);

                this.stage = LevelSelectStage.norMal;
            }

            if (this.stage == LevelSelectStage.norMal)
            {
                // Keeps the popup size at 0 while no popup is open, so the next open always grows
                // from nothing.
                popUpScale = 0;
                UpdateHandler(gameTime);
            }
            else if (this.stage == LevelSelectStage.showPopUp)
                updateShowPopUp(gameTime);
            else if (this.stage == LevelSelectStage.hidePopUp)
                updateHidePopUp(gameTime);
            else if (this.stage == LevelSelectStage.changeStage)
            {
                // Fade out one step per frame; from 255 this takes 85 frames to reach 0.
                alpha -= 3;
                // Since alpha is always a multiple of 3, this test is only true at 0. Raising
                // gameStateFirstTimeEnter lets the next screen run its own entry reset.
                if (alpha < 3)//ไกเกือบใสแล้ว ใสพอนี่เป็น0มันช้าไม่ดี
                {
                    Game1.gameCurState = nextSate;
                    Game1.gameStateFirstTimeEnter = true;
                }
            }
        }
        private void UpdateHandler(GameTime gameTime)
        {
            // Fade in stops at 252, the last multiple of 3 below 255.
            if (alpha < 252)
            {
                alpha += 3;
            }

            if (GamePadManager.IsLeftStickLeft() || GamePadManager.IsDPadPressLeft())
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                // Adding 6 and taking the remainder by 7 moves one column left with wraparound,
                // for example 0 becomes 6.
                curIndex = (short) ((curIndex + 6) % 7);
            }
            if (GamePadManager.IsLeftStickRight() || GamePadManager.IsDPadPressRight())
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");  
                // Moves one column right with wraparound, for example 6 becomes 0.
                curIndex = (short) ((curIndex + 1) % 7);
            }

            // Back out to state 3 after the fade; the music stops at once, not when the fade ends.
            if (GamePadManager.IsPressB())
            {
                ScreenManager.audioManager.PlayMenuSound("B Button");
                this.stage = LevelSelectStage.changeStage;
                nextSate = 3;
                MediaPlayer.Stop();
            }

            // Both bumpers toggle the bottom area between its two modes, so either one flips it.
            if (GamePadManager.IsPressRB())  
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                lowMenuIndex = (short)((lowMenuIndex + 1) % 2);
            }

            if (GamePadManager.IsPressLB())  
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                lowMenuIndex = (short)((lowMenuIndex + 1) % 2);
            }

            if (GamePadManager.IsPressA() || GamePadManager.IsPressStart())
            {
                // In trial mode only the first column can open its popup; the others play the lock
                // sound.
                if (curIndex > 0 && Guide.IsTrialMode)
                {
                    ScreenManager.audioManager.PlayMenuSound("Lock");
                }
                else{
                    ScreenManager.audioManager.PlayMenuSound("A Button");
                    this.stage = LevelSelectStage.showPopUp;
                    popUpScale = 0;
                    popUpMenuIndex = 0;
                }
            }
        }
        /// <summary>
        /// Runs each frame while the popup is open; the menu behind it is held at full alpha.
        /// </summary>
        private void updateShowPopUp(GameTime gameTime)
        {
            UpdateScale();

            alpha = 255;
            if (popUpScale < 1) popUpScale += 0.05f;

            if (GamePadManager.IsPressB())
            {
                ScreenManager.audioManager.PlayMenuSound("B Button");
                this.stage = LevelSelectStage.hidePopUp;
            }

            // With only two options, up and down both toggle the option. Resetting scale to 1
            // restarts the pulse on the newly highlighted option.
            if (GamePadManager.IsDPadPressUp() || GamePadManager.IsLeftStickUp())
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                this.scale = 1;
                popUpMenuIndex = (short)((popUpMenuIndex + 1) % 2);
            }
            if (GamePadManager.IsDPadPressDown() || GamePadManager.IsLeftStickDown())
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                this.scale = 1;
                popUpMenuIndex = (short)((popUpMenuIndex + 1) % 2);
            }

            if (GamePadManager.IsPressRB())  
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                lowMenuIndex = (short)((lowMenuIndex + 1) % 2);
            }

            if (GamePadManager.IsPressLB())
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                lowMenuIndex = (short)((lowMenuIndex + 1) % 2);
            }

            if (GamePadManager.IsPressStart() || GamePadManager.IsPressA())
            {
                // In trial mode only the first option can be started, which together with the
                // column check leaves level 0 as the only playable one.
                if (popUpMenuIndex > 0 && Guide.IsTrialMode)
                {
                    ScreenManager.audioManager.PlayMenuSound("Lock");
                }
                else{
                    ScreenManager.audioManager.PlayMenuSound("A Button");
                    
                    // Column plus 7 times the option gives level IDs 0 to 13; for example column 3
                    // with option 1 gives 10.
                    GamePlayManager.LevelID = (int) (curIndex + 7 * popUpMenuIndex );
                    this.nextSate = 5;// game play

                    MediaPlayer.Stop();
                    this.stage = LevelSelectStage.changeStage;
                }
            }
        }
        /// <summary>
        /// The size can end a little below 0; norMal then sets it back to 0 on the next Update.
        /// </summary>
        private void updateHidePopUp(GameTime gameTime)
        {
            if (popUpScale > 0)
                popUpScale -= 0.05f;
            else
                this.stage = LevelSelectStage.norMal;
        }

        public void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ((Game1)game).spriteBatch;

            float popUpScaleVal;

            // screenColor is shared through ScreenManager, so setting its alpha here fades every
            // sprite drawn with it below, and the grey effect gets the same value.
            ScreenManager.screenColor.A = alpha;
            spriteBatch.Begin();

            //Draw BackBround
            spriteBatch.Draw(backGround, Vector2.Zero, ScreenManager.screenColor);

            // The strip row for the selected column starts at curIndex * 128 + 5 and is 122 px
            // tall.
            if (lowMenuIndex == 0)
            {
                if (slidePos >= 2177) slidePos = 0;
                // Up to 1050 a full 1126-px window fits inside the strip, since 1050 + 1126 is
                // 2176.
                if (slidePos <= 1050)
                {
                    ScreenManager.DrawCommonSprite(spriteBatch, textLevelSlide,//texture
                                           78, 517,//pos
                                           slidePos, curIndex * 128 + 5,//Rec
                                           1126, 122,//rec width height
                                           0, 0,//orgin
                                           1, 0);
                }
                else
                {
                    // Past 1050 the 1126 px window runs off the strip's end, so it is drawn in two
                    // pieces: the tail from slidePos, then the head from x 0 placed right after
                    // it. For slidePos 1500 the tail is 676 px at screen x 78 and the head is 450
                    // px at x 754, which adds back up to 1126.
                    ScreenManager.DrawCommonSprite(spriteBatch, textLevelSlide,//texture
                                          78, 517,//pos
                                          slidePos, curIndex * 128 + 5,//Rec
                                          2176 - slidePos, 122,//rec width height
                                          0, 0,//orgin
                                          1, 0);
                    ScreenManager.DrawCommonSprite(spriteBatch, textLevelSlide,//texture
                                      2254 - slidePos, 517,//pos
                                      0, curIndex * 128 + 5,//Rec
                                      1126 - (2176 - slidePos), 122,//rec width height
                                      0, 0,//orgin
                                      1, 0);
                }
            }
            else if (lowMenuIndex == 1)
            {
                // Score panel: the upper row (y 551) shows level curIndex and the lower row (y
                // 601) shows level curIndex + 7; the left figures at x 690 are single scores and
                // the right ones at x 1040 are coop scores.
                ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                           305, 551,//pos
                                           590, 2528,//Rec
                                           231, 254,//rec width height
                                           115, 127,//orgin
                                           0.6f, 0);
                ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                           305, 601,//pos
                                           881, 2526,//Rec
                                           230, 261,//rec width height
                                           115, 130,//orgin
                                           0.6f, 0);

                ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                           500, 579,//pos
                                           1178, 2945,//Rec
                                           202, 118,//rec width height
                                           101, 59,//orgin
                                           0.7f, 0);

                ScreenManager.screenPos.X = 690;
                ScreenManager.screenPos.Y = 551;
                numberManager.DrawGameScore(ref ScreenManager.screenPos, 6, 0.75f, GetHiscoreSingle(curIndex), ScreenManager.screenColor);
                ScreenManager.screenPos.X = 690;
                ScreenManager.screenPos.Y = 601;
                numberManager.DrawGameScore(ref ScreenManager.screenPos, 7, 0.75f, GetHiscoreSingle(curIndex + 7), ScreenManager.screenColor);

                ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                           850, 576,//pos
                                           1465, 2948,//Rec
                                           180, 103,//rec width height
                                           90, 51,//orgin
                                           0.7f, 0);

                ScreenManager.screenPos.X = 1040;
                ScreenManager.screenPos.Y = 551;
                numberManager.DrawGameScore(ref ScreenManager.screenPos, 6, 0.75f, GetHiscoreCoop(curIndex), ScreenManager.screenColor);
                ScreenManager.screenPos.X = 1040;
                ScreenManager.screenPos.Y = 601;
                numberManager.DrawGameScore(ref ScreenManager.screenPos, 7, 0.75f, GetHiscoreCoop(curIndex + 7), ScreenManager.screenColor);
            }
            //Draw frame backGround2
            ScreenManager.DrawCommonSprite(spriteBatch, backGround2,//texture
                                           0, 0,//pos
                                           0, 0,//Rec
                                           backGround2.Width, backGround2.Height,//rec width height
                                           0, 0,//orgin
                                           1, 0);
            spriteBatch.End();

            // Each column gets its own batches because the grey columns need the effect active
            // while their sprites are sent, and the lit column must not be drawn with it.
            for (int i = 0; i < this.menuLogRec.Length; i++)
            {
                if (i == curIndex)
                {
                    spriteBatch.Begin(); // saparate 1 shot must start batch base one new 1 shot to prevent from bright

                    ScreenManager.screenPos.X = menuLogRec[i].X;
                    ScreenManager.screenPos.Y = menuLogRec[i].Y;
                    ScreenManager.screenOrigin.X = 0;
                    ScreenManager.screenOrigin.Y = 0;
                    // Redraws the selected column's part of the background over itself in full
                    // color.
                    spriteBatch.Draw(backGround, ScreenManager.screenPos, menuLogRec[i], ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 1, SpriteEffects.None, 1f);

                    // The column label comes from a 283 by 200 cell in row y 320 of textMenu, at x
                    // i * 283; the selected label is drawn at y 340, 10 px above the grey ones at
                    // 350.
                    ScreenManager.screenPos.X = menuLogRec[i].X - 60;
                    ScreenManager.screenPos.Y = 340;
                    ScreenManager.screenRec.X = i * 283;
                    ScreenManager.screenRec.Y = 320;
                    ScreenManager.screenRec.Width = 283;
                    ScreenManager.screenRec.Height = 200;
                    spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.9f, SpriteEffects.None, 1f);

                    spriteBatch.End();
                }
                else
                {
                    greyEffect.Begin();
                    // Passes the fade as 0 to 1 so the grey columns fade in and out with the rest
                    // of the screen.
                    greyEffect.Parameters["alpha"].SetValue(alpha / 255.0f);

                    // Immediate sorting sends each sprite while the grey pass is on. SaveState
                    // restores the device state after the effect pass, so later plain batches are
                    // not affected.
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

                    foreach (EffectPass pass in greyEffect.CurrentTechnique.Passes)
                    {
                        pass.Begin();

                        ScreenManager.screenPos.X = menuLogRec[i].X;
                        ScreenManager.screenPos.Y = menuLogRec[i].Y;
                        ScreenManager.screenOrigin.X = 0;
                        ScreenManager.screenOrigin.Y = 0;
                        spriteBatch.Draw(backGround, ScreenManager.screenPos, menuLogRec[i], ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 1, SpriteEffects.None, 1f);

                        ScreenManager.screenPos.X = menuLogRec[i].X - 60;
                        ScreenManager.screenPos.Y = 350;
                        ScreenManager.screenRec.X = i * 283;
                        ScreenManager.screenRec.Y = 320;
                        ScreenManager.screenRec.Width = 283;
                        ScreenManager.screenRec.Height = 200;
                        spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.9f, SpriteEffects.None, 1f);

                        pass.End();
                    }

                    spriteBatch.End();

                    greyEffect.End();
                }

                // A third batch per column for the overlays. The popup test does not depend on i,
                // so the board is drawn on every pass and ends up above all columns once the loop
                // is done.
                spriteBatch.Begin();
                // trial mode lock 
                if (i > 0 && Guide.IsTrialMode)
                {
                    ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                               menuLogRec[i].X + 80, menuLogRec[i].Y + 250,//pos
                                               1440, 1966,//Rec
                                               218, 298,//rec width height
                                               218 / 2, 298 / 2,//orgin
                                               0.5f, 0);
                }

                // pop up board
                if (stage == LevelSelectStage.showPopUp || stage == LevelSelectStage.hidePopUp || stage == LevelSelectStage.changeStage)
                {
                    // The board is placed at the middle of the 1280 by 720 screen, with origin
                    // 234,180 as the point it scales around.
                    ScreenManager.screenPos.X = 640;
                    ScreenManager.screenPos.Y = 360;
                    ScreenManager.screenRec.X = 0;
                    ScreenManager.screenRec.Y = 0;
                    ScreenManager.screenRec.Width = textPopUp.Width;
                    ScreenManager.screenRec.Height = textPopUp.Height;
                    ScreenManager.screenOrigin.X = 234;
                    ScreenManager.screenOrigin.Y = 180;
                    spriteBatch.Draw(textPopUp, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0,
                                     ScreenManager.screenOrigin, popUpScale, SpriteEffects.None, 1f);

                    // Option text appears only once the board has fully grown, not while it opens
                    // or closes.
                    if (popUpScale >= 1)
                    {
                        //Draw text
                        popUpScaleVal = 1;
                        // Only the highlighted option uses the pulsing scale; the other stays at
                        // 1. Subtracting 0.2 gives icon sizes from 0.8 to 0.95.
                        if (popUpMenuIndex == 0)
                        {
                            popUpScaleVal = scale;
                        }

                        ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                                   530, 300,//pos
                                                   590, 2528,//Rec
                                                   231, 254,//rec width height
                                                   115, 127,//orgin
                                                   popUpScaleVal - 0.2f, 0);
                        DrawDifficult(GetLevelDifficult(curIndex), 300, popUpScaleVal);

                        popUpScaleVal = 1;
                        if (popUpMenuIndex == 1)
                        {
                            popUpScaleVal = scale;
                        }

                        ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                                   530, 400,//pos
                                                   881, 2526,//Rec
                                                   230, 261,//rec width height
                                                   115, 130,//orgin
                                                   popUpScaleVal - 0.2f, 0);
                        DrawDifficult(GetLevelDifficult(curIndex + 7), 400, popUpScaleVal);
                        
                        // In trial mode only column 0 can open the popup, so the lock is shown
                        // here on its second option.
                        if (curIndex == 0 && Guide.IsTrialMode)
                        {
                            ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                                       650, 400,//pos
                                                       1440, 1966,//Rec
                                                       218, 298,//rec width height
                                                       218 / 2, 298 / 2,//orgin
                                                       0.35f, 0);
                        }
                    }
                }

                spriteBatch.End();
            }
        }
        #endregion

        #region Other Method
        /// <summary>
        /// Takes a level ID in the range 0 to 13 built as in the popup; any other value falls
        /// through to normal.
        /// </summary>
        private LevelDifficult GetLevelDifficult(int LevelIndex)
        {
            // **************************************************

            // Single Mode
            // level 1 == normal
            // level 2 == easy
            // level 3 == normal
            // level 4 == normal
            // level 5 == normal
            // level 6 == hard
            // level 7 == hard

            // Double Mode
            // level 1 == normal
            // level 2 == normal
            // level 3 == normal
            // level 4 == hard
            // level 5 == hard
            // level 6 == hard
            // level 7 == extra_hard

            // **************************************************

            if (LevelIndex == 0)
                return LevelDifficult.normal;
            else if (LevelIndex == 1)
                return LevelDifficult.easy;
            else if (LevelIndex == 2)
                return LevelDifficult.normal;
            else if (LevelIndex == 3)
                return LevelDifficult.normal;
            else if (LevelIndex == 4)
                return LevelDifficult.normal;
            else if (LevelIndex == 5)
                return LevelDifficult.hard;
            else if (LevelIndex == 6)
                return LevelDifficult.hard;
            else if (LevelIndex == 7)
                return LevelDifficult.normal;
            else if (LevelIndex == 8)
                return LevelDifficult.normal;
            else if (LevelIndex == 9)
                return LevelDifficult.normal;
            else if (LevelIndex == 10)
                return LevelDifficult.hard;
            else if (LevelIndex == 11)
                return LevelDifficult.hard;
            else if (LevelIndex == 12)
                return LevelDifficult.hard;
            else if (LevelIndex == 13)
                return LevelDifficult.extra_hard;

            return LevelDifficult.normal;
        }
        /// <summary>
        /// Draws the difficulty label at x 750 on the given row, each level picking its own region
        /// of textMenu. Easy and normal are shrunk by 0.5 and hard and extra hard by 0.4, so a
        /// highlighted hard label at the pulse peak of 1.15 is drawn at 0.75.
        /// </summary>
        private void DrawDifficult(LevelDifficult difficult, int y, float curScale)
        {
            SpriteBatch spriteBatch = ((Game1)this.game).spriteBatch;

            int xPos = 750;

            if (difficult == LevelDifficult.easy)
            {
                ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                           xPos, y,//pos
                                           1196, 2616,//Rec
                                           175, 94,//rec width height
                                           86, 94 / 2,//orgin
                                           curScale - 0.5f, 0);
            }
            else if (difficult == LevelDifficult.normal)
            {
                ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                           xPos, y,//pos
                                           1443, 2616,//Rec
                                           245, 98,//rec width height
                                           127, 98 / 2,//orgin
                                           curScale - 0.5f, 0);
            }
            else if (difficult == LevelDifficult.hard)
            {
                ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                           xPos, y,//pos
                                           1749, 2604, //Rec
                                           190, 141,//rec width height
                                           190 / 2, 141 / 2,//orgin
                                           curScale - 0.4f, 0); 
            }
            else if (difficult == LevelDifficult.extra_hard)
            {
                ScreenManager.DrawCommonSprite(spriteBatch, textMenu,//texture
                                         xPos, y,//pos
                                         308, 2898,//Rec
                                         254, 166,//rec width height
                                         254 / 2, 166 / 2,//orgin
                                         curScale - 0.4f, 0);
            }
        }
        /// <summary>
        /// Maps level IDs 0 to 13 to the stored single player high scores; any other index gives 0.
        /// </summary>
        private int GetHiscoreSingle(int index)
        {
            int Score = 0;

            if (index == 0) Score = StorageManager.myHiscore.level1single;
            else if (index == 1) Score = StorageManager.myHiscore.level2single;
            else if (index == 2) Score = StorageManager.myHiscore.level3single;
            else if (index == 3) Score = StorageManager.myHiscore.level4single;
            else if (index == 4) Score = StorageManager.myHiscore.level5single;
            else if (index == 5) Score = StorageManager.myHiscore.level6single;
            else if (index == 6) Score = StorageManager.myHiscore.level7single;
            else if (index == 7) Score = StorageManager.myHiscore.level8single;
            else if (index == 8) Score = StorageManager.myHiscore.level9single;
            else if (index == 9) Score = StorageManager.myHiscore.level10single;
            else if (index == 10) Score = StorageManager.myHiscore.level11single;
            else if (index == 11) Score = StorageManager.myHiscore.level12single;
            else if (index == 12) Score = StorageManager.myHiscore.level13single;
            else if (index == 13) Score = StorageManager.myHiscore.level14single;

            return Score;
        }
        /// <summary>
        /// Maps level IDs 0 to 13 to the stored coop high scores; any other index gives 0.
        /// </summary>
        private int GetHiscoreCoop(int index)
        {
            int Score = 0;

            if (index == 0) Score = StorageManager.myHiscore.lrbrl1coop;
            else if (index == 1) Score = StorageManager.myHiscore.lrbrl2coop;
            else if (index == 2) Score = StorageManager.myHiscore.lrbrl3coop;
            else if (index == 3) Score = StorageManager.myHiscore.lrbrl4coop;
            else if (index == 4) Score = StorageManager.myHiscore.lrbrl5coop;
            else if (index == 5) Score = StorageManager.myHiscore.lrbrl6coop;
            else if (index == 6) Score = StorageManager.myHiscore.lrbrl7coop;
            else if (index == 7) Score = StorageManager.myHiscore.lrbrl8coop;
            else if (index == 8) Score = StorageManager.myHiscore.lrbrl9coop;
            else if (index == 9) Score = StorageManager.myHiscore.lrbrl10coop;
            else if (index == 10) Score = StorageManager.myHiscore.lrbrl11coop;
            else if (index == 11) Score = StorageManager.myHiscore.lrbrl12coop;
            else if (index == 12) Score = StorageManager.myHiscore.lrbrl13coop;
            else if (index == 13) Score = StorageManager.myHiscore.lrbrl14coop;

            return Score;
        }
        #endregion
    }
}
