/*
 * Runs the player-join screen: each update reads the pads, lets players join with A and leave with
 * B, and on Start from a joined player either loads a single-player game or opens a coop/vs pop-up
 * when more than one player has joined. Update drives a small state machine held in stage (normal,
 * showing pop-up, hiding pop-up, changing screen), and Draw renders from the same fields plus the
 * static GamePlayManager player flags. Level data is built on a worker thread started by
 * LoadingData. That thread finishes by setting stage to changeStage, after which Update fades
 * alpha to zero and hands Game1 the next state. Draw reuses the static ScreenManager position,
 * source-rectangle and origin values for every sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using House_Of_Cockroach.GamePlay;
using House_Of_Cockroach.MyGamePad;
using fernEngine.utils;
using System.Threading;

namespace House_Of_Cockroach.Screen
{
    /// <summary>
    /// Built once with the running Game; Update and Draw are meant to run once per frame, and both
    /// Draw and the loader cast the game to Game1.
    /// </summary>
    public class PlayerSelectScreen
    {
        /// <summary>
        /// Used for content loading and the graphics device, and cast to Game1 to reach the sprite
        /// batch and the gameplay screen's level loader.
        /// </summary>
        Game game;
        /// <summary>
        /// Full-screen backdrop drawn first, at the top-left corner.
        /// </summary>
        Texture2D backGround;
        /// <summary>
        /// Atlas texture: every slot panel, icon, prompt, spinner and pop-up button is cut from it
        /// with a source rectangle.
        /// </summary>
        Texture2D textMenu;
        /// <summary>
        /// Pop-up panel, drawn whole, centred, and scaled by popUpScale.
        /// </summary>
        Texture2D textPopUp;
        /// <summary>
        /// Shader applied to a copy of the finished frame to grey out everything behind the fully
        /// opened pop-up.
        /// </summary>
        Effect greyEffect;

        /// <summary>
        /// Current step of the screen's state machine; written by Update, by the input handlers
        /// and, once per load, by the loading thread.
        /// </summary>
        PlayerSelectStage stage;
        
        /// <summary>
        /// Receives the back buffer when the pop-up is fully open, so the frame can be redrawn
        /// through greyEffect; created once in the constructor with the back buffer's format.
        /// </summary>
        protected ResolveTexture2D res; 

        /// <summary>
        /// Fade level copied into the alpha of ScreenManager.screenColor on each Draw, so every
        /// sprite fades together; rises by 3 per update up to 252 in the normal stage and falls by
        /// 3 while changing screen.
        /// </summary>
        byte alpha;
        /// <summary>
        /// Spinner angle in radians, advanced 0.07 per update while loading, so a full turn takes
        /// about 90 updates (2π / 0.07 ≈ 89.8).
        /// </summary>
        float rot;
        /// <summary>
        /// Set when a load starts and cleared only when the screen is entered again; while it is
        /// set, join and leave input is skipped and the spinner replaces the prompt.
        /// </summary>
        bool isLoading;
        /// <summary>
        /// Game state handed to Game1 when the fade-out ends: the main menu after B from an
        /// unjoined pad, or the gameplay screen after a load starts.
        /// </summary>
        short nextSate;

        /// <summary>
        /// Pulse scale for the slot icons and the prompt, bounced between 0.8 and 0.85 by
        /// UpdateScale; the sign of scaleAdd gives the direction.
        /// </summary>
        float scale;
        float scaleAdd;

        /// <summary>
        /// Size of the pop-up panel: set to 0 when it opens, grown to 1 while shown, and shrunk
        /// toward 0 while hiding.
        /// </summary>
        float popUpScale;
        /// <summary>
        /// Step added to popUpMenuScale on each update while the pop-up is shown; its sign flips at
        /// the 1 and 1.2 limits.
        /// </summary>
        float popUpScaleAdd;

        /// <summary>
        /// Pulse applied only to the selected pop-up button; the other button draws at scale 1.
        /// </summary>
        float popUpMenuScale;
        /// <summary>
        /// Selected pop-up entry: confirming with 0 picks coop and with 1 picks vs.
        /// </summary>
        short popUpMenuIndex;

        /// <summary>
        /// Worker that runs the level loader; held in a field so the worker can reach its own
        /// Thread object.
        /// </summary>
        Thread loadingThread;

        /// <summary>
        /// Loads all content up front and sets starting values; the player flags and the fade are
        /// reset again in Update on each entry to the screen, not here.
        /// </summary>
        public PlayerSelectScreen(Game game)
        {
            this.game = game;

            backGround = game.Content.Load<Texture2D>(@"HUD\menu_joy_4_player");
            textMenu = game.Content.Load<Texture2D>(@"HUD\text_menu icon");
            textPopUp = game.Content.Load<Texture2D>(@"HUD\popup");
            greyEffect = game.Content.Load<Effect>(@"Effect\Grey");

            // Pulse steps: the icons move 0.002 per update over a 0.05 range, and the selected
            // button moves 0.008 over a 0.2 range, so both take about 25 updates each way.
            scaleAdd = 0.002f;
            popUpScaleAdd = 0.008f;
            alpha = 0;
            rot = 0;
            isLoading = false;
            scale = 0.8f;
            popUpScale = 1;
            activeCount = 0;
            popUpMenuIndex = 0;

            stage = PlayerSelectStage.norMal;

            // Taken from the current presentation parameters, so the resolve target matches the
            // back buffer format in use when the screen is built.
            PresentationParameters pp = game.GraphicsDevice.PresentationParameters;
            res = GfxComponent.CreateResolveTexture(game.GraphicsDevice, 1, pp.BackBufferFormat);
            
        }

        /// <summary>
        /// Ping-pong animation: adds scaleAdd, and when the value passes a limit it clamps back to
        /// that limit and flips the step's sign. For example, a step that would reach about 0.852
        /// is clamped to 0.85 and the step becomes -0.002.
        /// </summary>
        void UpdateScale(GameTime gameTime)
        {
            scale += scaleAdd;
            if (scale > 0.85f)
            {
                scale = 0.85f;
                scaleAdd *= -1;
            }
            else if (scale < 0.8f)
            {
                scale = 0.8f;
                scaleAdd *= -1;
            }
        }

        /// <summary>
        /// The pulse always advances. The first update after entry resets shared state, then one
        /// stage handler runs. The normal handler is skipped while loading, so players cannot join
        /// or leave mid-load.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            UpdateScale(gameTime);

            // Game1 sets this flag on a state change; clearing it here makes the reset run once
            // per entry. All four join flags are cleared, so each visit starts with nobody joined.
            if(Game1.gameStateFirstTimeEnter)
            {
                isLoading = false;
                alpha = 0;
                rot = 0;
                GamePlayManager.player1Active = false;
                GamePlayManager.player2Active = false;
                GamePlayManager.player3Active = false;
                GamePlayManager.player4Active = false;
                Game1.gameStateFirstTimeEnter = false;
                stage = PlayerSelectStage.norMal;
            }

            // The spinner also turns while the pop-up is hiding, because a coop/vs choice starts
            // the load before the hide finishes.
            if (isLoading)
            {
                rot += 0.07f;
            }
            
            // After a single-player start, stage stays normal while loading, so no handler runs
            // and the screen only spins until the worker sets changeStage.
            if (stage == PlayerSelectStage.norMal && !isLoading)
            {
                UpdateNormalStageHandler(gameTime);
            }
            else if (stage == PlayerSelectStage.showPopUp)
            {
                updateShowPopUp(gameTime);
            }
            else if (stage == PlayerSelectStage.hidePopUp)
            {
                updateHidePopUp(gameTime);
            }
            else if(stage == PlayerSelectStage.changeStage)
            {
                // Fade-out: alpha falls by 3 per update. From 252 that takes 84 updates to reach
                // 0, where alpha < 3 holds and the switch happens. Setting the first-time flag
                // makes the next screen run its own entry reset.
                alpha -= 3;
                if (alpha < 3)
                {
                    Game1.gameCurState = nextSate;
                    Game1.gameStateFirstTimeEnter = true;
                }
            }
        }

        /// <summary>
        /// Shrinks the pop-up by 0.05 per update, about 20 updates from 1, and returns to the
        /// normal stage once the scale is no longer positive; Draw keeps drawing the panel until
        /// then.
        /// </summary>
        void updateHidePopUp(GameTime gameTime)
        {
            if (popUpScale > 0)
                popUpScale -= 0.05f;
            else
                stage = PlayerSelectStage.norMal;
        }

        /// <summary>
        /// On each update it grows the pop-up, pulses the selected button and reads pop-up input. B
        /// closes without choosing, up or down switch the entry, and A or Start picks a mode and
        /// starts loading.
        /// </summary>
        void updateShowPopUp(GameTime gameTime)
        {
            // Growth stops once the scale reaches 1, about 20 updates after JoinIN set it to 0;
            // only from then on does Draw grey the background and show the buttons.
            if (popUpScale < 1)
                popUpScale += 0.05f;

            // Same bounce as UpdateScale but between 1 and 1.2; a starting value below 1, such as
            // an untouched 0, is clamped up to 1 on its first step.
            popUpMenuScale += popUpScaleAdd;
            if (popUpMenuScale > 1.2f)
            {
                popUpMenuScale = 1.2f;
                popUpScaleAdd *= -1;
            }
            else if (popUpMenuScale < 1)
            {
                popUpMenuScale = 1;
                popUpScaleAdd *= -1;
            }

            // B also ends the pop-up without changing gamePlayMode, and the normal stage resumes
            // once the panel has shrunk.
            if (GamePadManager.IsPressB())
            {
                ScreenManager.audioManager.PlayMenuSound("B Button");
                stage = PlayerSelectStage.hidePopUp;
            }

            // With only two entries, up and down do the same thing: (0 + 1) % 2 = 1 and (1 + 1) %
            // 2 = 0. The pulse restarts at 1, so the new choice grows from normal size.
            if (GamePadManager.IsDPadPressUp() || GamePadManager.IsLeftStickUp())
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                popUpMenuScale = 1;
                popUpMenuIndex = (short)((popUpMenuIndex + 1) % 2);
            }

            if (GamePadManager.IsDPadPressDown() || GamePadManager.IsLeftStickDown())
            {
                ScreenManager.audioManager.PlayMenuSound("up down corsor");
                popUpMenuScale = 1;
                popUpMenuIndex = (short)((popUpMenuIndex + 1) % 2);
            }

            // This input is read even while the panel is still growing, so a choice can be
            // confirmed before the buttons are drawn.
            if (GamePadManager.IsPressStart() || GamePadManager.IsPressA())
            {
                ScreenManager.audioManager.PlayMenuSound("A Button");
                if (popUpMenuIndex == 0)
                    GamePlayManager.gamePlayMode = GamePlayMode.coop;
                else
                    GamePlayManager.gamePlayMode = GamePlayMode.vs;
                // The close animation is set before the load starts, so the worker's change of
                // stage is not overwritten; the pop-up shrinks while the spinner runs.
                stage = PlayerSelectStage.hidePopUp;
                LoadingData();
            }
        }

        /// <summary>
        /// Normal stage: fades in, then routes B and A/Start to the per-player handlers. The
        /// no-argument checks gate the per-pad checks, and the pads are tried in order from One to
        /// Four.
        /// </summary>
        void UpdateNormalStageHandler(GameTime gameTime)
        {
            if (alpha < 252)
            {
                alpha += 3;
            }

            //1 player leave.
            if (GamePadManager.IsPressB())
            {
                ScreenManager.audioManager.PlayMenuSound("B Button");
                DisJoin(PlayerIndex.One);
                DisJoin(PlayerIndex.Two);
                DisJoin(PlayerIndex.Three);
                DisJoin(PlayerIndex.Four);
            }

            if (GamePadManager.IsPressA() || GamePadManager.IsPressStart())
            {
                ScreenManager.audioManager.PlayMenuSound("A Button");
                JoinIN(PlayerIndex.One);
                JoinIN(PlayerIndex.Two);
                JoinIN(PlayerIndex.Three);
                JoinIN(PlayerIndex.Four);
            }
        }

        /// <summary>
        /// B on a given pad removes that player if they have joined. If that pad's player has not
        /// joined, the screen starts fading back to the main menu, even while other players remain
        /// joined.
        /// </summary>
        void DisJoin(PlayerIndex playerIndex)
        {
            if (GamePadManager.IsPressB(playerIndex))
            {
                if (GamePlayManager.IsPlayerActive(playerIndex) && !isLoading)
                    GamePlayManager.SetPlayerActive(playerIndex, false);
                else
                {
                    stage = PlayerSelectStage.changeStage;
                    nextSate = (short)GameState.MainMenuScreen;
                }
            }
        }

        /// <summary>
        /// Shared by CountActive and Draw; each recounts it from zero, so it holds the count from
        /// whichever ran last.
        /// </summary>
        short activeCount = 0;

        /// <summary>
        /// Counts the four player flags; for example, with players 1 and 3 joined it returns 2.
        /// </summary>
        int CountActive()
        {
            activeCount = 0;
            if (GamePlayManager.player1Active)
                activeCount++;
            if(GamePlayManager.player2Active)
                activeCount++;
            if(GamePlayManager.player3Active)
                activeCount++;
            if(GamePlayManager.player4Active)
                activeCount++;
            return activeCount;
        }

        /// <summary>
        /// Start from a joined pad begins the game, and A on a pad joins that player. A is checked
        /// after Start, so an unjoined pad pressing both in one update joins but does not start
        /// until a later Start.
        /// </summary>
        void JoinIN(PlayerIndex playerIndex)
        {
            
            if (GamePadManager.IsPressStart(playerIndex))
            {
                if (GamePlayManager.IsPlayerActive(playerIndex) && !isLoading)
                {
                    // The count includes the pressing player, so a value above 1 means at least
                    // one other player has joined as well.
                    if (CountActive()>1)
                    {
                        // The pop-up always opens from zero size, so it grows in.
                        popUpScale = 0;
                        stage = PlayerSelectStage.showPopUp;
                    }
                    else
                    {
                        
                        // With only the pressing player joined, no mode choice is offered: single
                        // mode is set and the load begins at once.
                        GamePlayManager.gamePlayMode = GamePlayMode.single;
                        LoadingData();
                    }
                    
                }
            }
            if (GamePadManager.IsPressA(playerIndex) )
            {
                GamePlayManager.SetPlayerActive(playerIndex, true);

            }          

        }

        /// <summary>
        /// Runs on the worker thread: it sets the thread's affinity to hardware thread 3 through
        /// the XNA call, then builds the level data through the gameplay screen's manager. The
        /// memory barrier orders the loader's writes before the stage write on this thread. The
        /// changeStage write is what starts Update's fade-out, and the thread then aborts itself.
        /// </summary>
        void LoadingDataDelegate()
        {
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });
            ((Game1)game).screenManager.gamePlayScreen.gamePlayMenager.initLevelData();
            Thread.MemoryBarrier();
            stage = PlayerSelectStage.changeStage;
            loadingThread.Abort();
        }

        /// <summary>
        /// Called from both the single-player start and the pop-up confirm. It marks the screen as
        /// loading, starts the worker, then sets the state and gameplay stage that the fade-out
        /// hands over to.
        /// </summary>
        void LoadingData()
        {
            isLoading = true;
            loadingThread = new Thread(new ThreadStart(LoadingDataDelegate));
            loadingThread.Start();
            nextSate = (short)GameState.GamePlayScreen;
            GamePlayScreen.gamePlayStage = GamePlayStage.play;
        }

        /// <summary>
        /// Draws the backdrop, four player slots, the prompt or spinner, and then the pop-up when
        /// shown, all in one alpha-blended batch that is split only for the grey pass. Origins are
        /// reset to 0 after each centred sprite because the next sprites are drawn from their
        /// top-left corner.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ((Game1)game).spriteBatch;

            // Every draw uses this colour, so one alpha value fades the whole screen in and out.
            ScreenManager.screenColor.A = alpha;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);


            //Back ground.
            ScreenManager.screenPos.X = 0;
            ScreenManager.screenPos.Y = 0;
            spriteBatch.Draw(backGround, ScreenManager.screenPos, ScreenManager.screenColor);

            ScreenManager.screenOrigin.X = 0;
            ScreenManager.screenOrigin.Y = 0;

            // Recounted while the slots are drawn, so the prompt below reflects this frame's
            // joined players.
            activeCount = 0;

            // Joined slot: a panel at 0.8 and a label at 0.7, both anchored at the top-left, plus
            // a pulsing icon scaled around its centre through origin (32, 32). The other three
            // slots repeat this layout with their x positions shifted.
            if (GamePlayManager.player1Active)
            {
                activeCount++;
                ScreenManager.screenPos.X = 157;
                ScreenManager.screenPos.Y = 230;
                ScreenManager.screenRec.X = 1170;
                ScreenManager.screenRec.Y = 78;
                ScreenManager.screenRec.Width = 221;
                ScreenManager.screenRec.Height = 151;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.8f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 150;
                ScreenManager.screenPos.Y = 345;
                ScreenManager.screenRec.X = 1754;
                ScreenManager.screenRec.Y = 117;
                ScreenManager.screenRec.Width = 176;
                ScreenManager.screenRec.Height = 72;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.7f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 296;
                ScreenManager.screenPos.Y = 370;
                ScreenManager.screenRec.X = 969;
                ScreenManager.screenRec.Y = 1244;
                ScreenManager.screenRec.Width = 64;
                ScreenManager.screenRec.Height = 63;
                
                ScreenManager.screenOrigin.X = 32;
                ScreenManager.screenOrigin.Y = 32;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);
                ScreenManager.screenOrigin.X = 0;
                ScreenManager.screenOrigin.Y = 0;
            }
            else
            {
                // Unjoined slot: a smaller panel region and a different icon, with the same pulse.
                ScreenManager.screenPos.X = 187;
                ScreenManager.screenPos.Y = 255;
                ScreenManager.screenRec.X = 1493;
                ScreenManager.screenRec.Y = 114;
                ScreenManager.screenRec.Width = 137;
                ScreenManager.screenRec.Height = 82;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.8f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 246;
                ScreenManager.screenPos.Y = 340;
                ScreenManager.screenRec.X = 691;
                ScreenManager.screenRec.Y = 1244;
                ScreenManager.screenRec.Width = 64;
                ScreenManager.screenRec.Height = 64;
                
                ScreenManager.screenOrigin.X = 32;
                ScreenManager.screenOrigin.Y = 32;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);
                ScreenManager.screenOrigin.X = 0;
                ScreenManager.screenOrigin.Y = 0;
            }

            // Slot 2 is the slot 1 layout moved 263 pixels right (157 to 420); slots 3 and 4 start
            // at 688 and 954.
            if (GamePlayManager.player2Active)
            {
                activeCount ++;
                ScreenManager.screenPos.X = 420;
                ScreenManager.screenPos.Y = 230;
                ScreenManager.screenRec.X = 1170;
                ScreenManager.screenRec.Y = 78;
                ScreenManager.screenRec.Width = 221;
                ScreenManager.screenRec.Height = 151;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.8f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 413;
                ScreenManager.screenPos.Y = 345;
                ScreenManager.screenRec.X = 1754;
                ScreenManager.screenRec.Y = 117;
                ScreenManager.screenRec.Width = 176;
                ScreenManager.screenRec.Height = 72;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.7f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 559;
                ScreenManager.screenPos.Y = 370;
                ScreenManager.screenRec.X = 969;
                ScreenManager.screenRec.Y = 1244;
                ScreenManager.screenRec.Width = 64;
                ScreenManager.screenRec.Height = 63;
                
                ScreenManager.screenOrigin.X = 32;
                ScreenManager.screenOrigin.Y = 32;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);
                ScreenManager.screenOrigin.X = 0;
                ScreenManager.screenOrigin.Y = 0;
            }
            else
            {
                ScreenManager.screenPos.X = 450;
                ScreenManager.screenPos.Y = 255;
                ScreenManager.screenRec.X = 1493;
                ScreenManager.screenRec.Y = 114;
                ScreenManager.screenRec.Width = 137;
                ScreenManager.screenRec.Height = 82;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.8f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 509;
                ScreenManager.screenPos.Y = 340;
                ScreenManager.screenRec.X = 691;
                ScreenManager.screenRec.Y = 1244;
                ScreenManager.screenRec.Width = 64;
                ScreenManager.screenRec.Height = 64;
                
                ScreenManager.screenOrigin.X = 32;
                ScreenManager.screenOrigin.Y = 32;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);
                ScreenManager.screenOrigin.X = 0;
                ScreenManager.screenOrigin.Y = 0;
            }

            if (GamePlayManager.player3Active)
            {
                activeCount ++;
                ScreenManager.screenPos.X = 688;
                ScreenManager.screenPos.Y = 230;
                ScreenManager.screenRec.X = 1170;
                ScreenManager.screenRec.Y = 78;
                ScreenManager.screenRec.Width = 221;
                ScreenManager.screenRec.Height = 151;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.8f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 681;
                ScreenManager.screenPos.Y = 345;
                ScreenManager.screenRec.X = 1754;
                ScreenManager.screenRec.Y = 117;
                ScreenManager.screenRec.Width = 176;
                ScreenManager.screenRec.Height = 72;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.7f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 827;
                ScreenManager.screenPos.Y = 370;
                ScreenManager.screenRec.X = 969;
                ScreenManager.screenRec.Y = 1244;
                ScreenManager.screenRec.Width = 64;
                ScreenManager.screenRec.Height = 63;
                
                ScreenManager.screenOrigin.X = 32;
                ScreenManager.screenOrigin.Y = 32;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);
                ScreenManager.screenOrigin.X = 0;
                ScreenManager.screenOrigin.Y = 0;
            }
            else
            {
                ScreenManager.screenPos.X = 718;
                ScreenManager.screenPos.Y = 255;
                ScreenManager.screenRec.X = 1493;
                ScreenManager.screenRec.Y = 114;
                ScreenManager.screenRec.Width = 137;
                ScreenManager.screenRec.Height = 82;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.8f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 777;
                ScreenManager.screenPos.Y = 340;
                ScreenManager.screenRec.X = 691;
                ScreenManager.screenRec.Y = 1244;
                ScreenManager.screenRec.Width = 64;
                ScreenManager.screenRec.Height = 64;
                
                ScreenManager.screenOrigin.X = 32;
                ScreenManager.screenOrigin.Y = 32;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);
                ScreenManager.screenOrigin.X = 0;
                ScreenManager.screenOrigin.Y = 0;
            }

            if (GamePlayManager.player4Active)
            {
                activeCount ++;
                ScreenManager.screenPos.X = 954;
                ScreenManager.screenPos.Y = 230;
                ScreenManager.screenRec.X = 1170;
                ScreenManager.screenRec.Y = 78;
                ScreenManager.screenRec.Width = 221;
                ScreenManager.screenRec.Height = 151;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.8f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 947;
                ScreenManager.screenPos.Y = 345;
                ScreenManager.screenRec.X = 1754;
                ScreenManager.screenRec.Y = 117;
                ScreenManager.screenRec.Width = 176;
                ScreenManager.screenRec.Height = 72;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.7f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 1093;
                ScreenManager.screenPos.Y = 370;
                ScreenManager.screenRec.X = 969;
                ScreenManager.screenRec.Y = 1244;
                ScreenManager.screenRec.Width = 64;
                ScreenManager.screenRec.Height = 63;
                
                ScreenManager.screenOrigin.X = 32;
                ScreenManager.screenOrigin.Y = 32;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);
                ScreenManager.screenOrigin.X = 0;
                ScreenManager.screenOrigin.Y = 0;
            }
            else
            {
                ScreenManager.screenPos.X = 984;
                ScreenManager.screenPos.Y = 255;
                ScreenManager.screenRec.X = 1493;
                ScreenManager.screenRec.Y = 114;
                ScreenManager.screenRec.Width = 137;
                ScreenManager.screenRec.Height = 82;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, 0.8f, SpriteEffects.None, 1);

                ScreenManager.screenPos.X = 1043;
                ScreenManager.screenPos.Y = 340;
                ScreenManager.screenRec.X = 691;
                ScreenManager.screenRec.Y = 1244;
                ScreenManager.screenRec.Width = 64;
                ScreenManager.screenRec.Height = 64;
                
                ScreenManager.screenOrigin.X = 32;
                ScreenManager.screenOrigin.Y = 32;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);
                ScreenManager.screenOrigin.X = 0;
                ScreenManager.screenOrigin.Y = 0;
            }

            // The prompt shows only when someone has joined and no load is running. While loading,
            // the spinner replaces it and rotates by rot around its centre (127, 127) at half
            // size.
            if (activeCount > 0 && !isLoading)
            {
                ScreenManager.screenPos.X = 1070;
                ScreenManager.screenPos.Y = 590;
                ScreenManager.screenRec.X = 4;
                ScreenManager.screenRec.Y = 118;
                ScreenManager.screenRec.Width = 290;
                ScreenManager.screenRec.Height = 74;
                
                ScreenManager.screenOrigin.X = 145;
                ScreenManager.screenOrigin.Y = 37;
                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);
            }
            if (isLoading)
            {
                ScreenManager.screenPos.X = 1100;
                ScreenManager.screenPos.Y = 590;
                ScreenManager.screenRec.X = 1717;
                ScreenManager.screenRec.Y = 586;
                ScreenManager.screenRec.Width = 253;
                ScreenManager.screenRec.Height = 254;
                ScreenManager.screenOrigin.X = 127;
                ScreenManager.screenOrigin.Y = 127;

                spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, rot, ScreenManager.screenOrigin, 0.5f, SpriteEffects.None, 1);
            }

            // Drawn during both pop-up stages so the hide animation can be seen; centred on 640 x
            // 360, half of the 1280 x 720 layout used throughout.
            if(stage == PlayerSelectStage.showPopUp || stage== PlayerSelectStage.hidePopUp)
            {
                //Draw popUp
                ScreenManager.screenPos.X = 1280 / 2;
                ScreenManager.screenPos.Y = 720 / 2;
                ScreenManager.screenRec.X = 0;
                ScreenManager.screenRec.Y = 0;
                ScreenManager.screenRec.Width = textPopUp.Width;
                ScreenManager.screenRec.Height = textPopUp.Height;
                ScreenManager.screenOrigin.X = 468/2;
                ScreenManager.screenOrigin.Y = 360/2;
                // Once the pop-up is fully open, the batch is ended so the back buffer holds
                // everything drawn so far. That image is resolved into res and redrawn through
                // greyEffect, and a new batch starts so the pop-up lands on top of the greyed
                // copy.
                if (popUpScale >= 1)
                {
                    spriteBatch.End();
                    game.GraphicsDevice.ResolveBackBuffer(res);
                    SpriteBatchHelper.DrawQuad(spriteBatch, res, greyEffect);
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                }
                spriteBatch.Draw(textPopUp, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, popUpScale, SpriteEffects.None, 1);

                //Draw button
                if (popUpScale >= 1)
                {
                    // This local shadows the field scale, so the buttons ignore the slot pulse and
                    // use popUpMenuScale only for the selected entry.
                    float scale = 1;
                    //Coop
                    ScreenManager.screenPos.X = 1280 / 2;
                    // The coop button is centred at y 300 and the vs button below it at y 400,
                    // both on the horizontal centre line.
                    ScreenManager.screenPos.Y = 300;
                    ScreenManager.screenRec.X = 57;
                    ScreenManager.screenRec.Y = 948;
                    ScreenManager.screenRec.Width = 160;
                    ScreenManager.screenRec.Height = 80;
                    ScreenManager.screenOrigin.X = 160 / 2;
                    ScreenManager.screenOrigin.Y = 80 / 2;
                    if (popUpMenuIndex == 0)
                        scale = popUpMenuScale;
                    else
                        scale = 1;
                    spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);

                    //VS
                    ScreenManager.screenPos.X = 1280 / 2;
                    ScreenManager.screenPos.Y = 400;
                    ScreenManager.screenRec.X = 372;
                    ScreenManager.screenRec.Y = 946;
                    ScreenManager.screenRec.Width = 95;
                    ScreenManager.screenRec.Height = 87;
                    ScreenManager.screenOrigin.X = 95 / 2;
                    ScreenManager.screenOrigin.Y = 87 / 2;
                    if (popUpMenuIndex == 1)
                        scale = popUpMenuScale;
                    else
                        scale = 1;
                    spriteBatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1);
                }
            }

            // Closes the batch opened at the top, or the one reopened after the grey pass.
            spriteBatch.End();
        }

        
    }
}
