/*
 * Runs the in-game screen as a state machine over the static gamePlayStage. Update handles input,
 * timers and fades for the current stage, and Draw renders it; Draw alone moves the stages
 * playToPause, playToFinish and returnToGame along. When play pauses or a level is cleared, one
 * frame of the game is resolved from the back buffer, blurred in two passes through render targets
 * and greyed, and it becomes the backdrop for the pause menu, its popups and the result or trial
 * purchase screen. A byte alpha fades these overlays in steps of three. When changeState is set,
 * the fade-out ends by writing nextState into Game1.gameCurState and raising
 * Game1.gameStateFirstTimeEnter.
 */
#region Using Statements
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using fernEngine.utils;
using fernEngine;
using fernEngine.MyEffect;
using House_Of_Cockroach.Storage;
using House_Of_Cockroach.GamePlay;
using House_Of_Cockroach.MyGamePad;
#endregion

namespace House_Of_Cockroach.Screen
{
    /// <summary>
    /// The game play screen with its pause, result and trial purchase screens
    /// </summary>
    public class GamePlayScreen
    {
        #region Fields
        /// <summary>
        /// 게임플레이 메니져
        /// </summary>
        public GamePlayManager gamePlayMenager;

        /// <summary>
        /// 현제 게임 플레이 상태
        /// </summary>
        public static GamePlayStage gamePlayStage;

        /// <summary>
        /// 게임 플레이 도중에 
        /// </summary>
        protected PlayerIndex pressStartBy;

        /// <summary>
        /// 게임 자원
        /// </summary>
        private Game game;

        /// <summary>
        /// 일시정지시 그레이 효과를 낸다.
        /// </summary>
        private Effect grey;

        /// <summary>
        /// 일시정지시 블러효과를 낸다.
        /// </summary>
        private BloomEffect blom;

        /// <summary>
        /// 배경에 효과를 주기 위해 텍스쳐에 담는다.
        /// </summary>
        private Texture2D bloomResult;

        /// <summary>
        /// 게임에 사용되는 텍스쳐 
        /// menu
        /// </summary>
        private Texture2D textMenu;

        /// <summary>
        /// 게임에 사용되는 텍스쳐 
        /// popup menu
        /// </summary>
        private Texture2D textPopUp;

        /// <summary>
        /// 게임에 사용되는 텍스쳐 
        /// controller setting
        /// </summary>
        private Texture2D textController;

        /// <summary>
        /// 게임에 사용되는 텍스쳐 
        /// cockroach list
        /// </summary>
        private Texture2D textCList;

        /// <summary>
        /// 게임에 사용되는 텍스쳐 
        /// score compatle
        /// </summary>
        private Texture2D scoreComplateLevel;

        /// <summary>
        /// 게임에 사용되는 텍스쳐 
        /// 구매유도
        /// </summary>
        private Texture2D sorry;

        /// <summary>
        /// 게임에 사용되는 폰트
        /// 플레이어의 점수
        /// </summary>
        private SpriteFont font;

        /// <summary>
        /// 게임에 사용되는 폰트
        /// 점수정보 표시
        /// </summary>
        private SpriteFont font2;

        /// <summary>
        /// 게임에 사용되는 폰트
        /// </summary>
        private SpriteFont font3;

        /// <summary>
        /// 폰트로 표현될 색상
        /// </summary>
        private Color myColor;

        /// <summary>
        /// 리쏠브 텍스쳐ㅏ
        /// </summary>
        private ResolveTexture2D res;

        /// <summary>
        /// 렌더 텍스쳐
        /// </summary>
        private RenderTarget2D rt;

        /// <summary>
        /// 렌더 텍스쳐 2
        /// </summary>
        private RenderTarget2D rt2;

        /// <summary>
        /// 이미지가 나타나는 알파값
        /// </summary>
        private byte alpha;

        /// <summary>
        /// 블러값
        /// </summary>
        private float blurSum;

        /// <summary>
        /// pause menu idnex
        /// </summary>
        private short pauseIndex;

        /// <summary>
        /// pause menu scale
        /// </summary>
        private float pauseMenuScale;

        /// <summary>
        /// pause menu buffer
        /// </summary>
        private float pauseMenuBufScale;

        /// <summary>
        /// scale add value
        /// </summary>
        private float pauseMenuscaleAdd;

        /// <summary>
        /// do change state
        /// </summary>
        private bool changeState;

        /// <summary>
        /// next state
        /// </summary>
        private short nextState;

        /// <summary>
        /// pop up menu index
        /// </summary>
        private short popUpMenuIndex;

        /// <summary>
        /// pop up scale
        /// </summary>
        private float popUpScale;

        /// <summary>
        /// new record scale
        /// </summary>
        private float newRecordScale;

        /// <summary>
        /// number manager
        /// </summary>
        private NumberManager numberManager;

        /// <summary>
        /// score position
        /// </summary>
        private Vector2 scorePos;

        /// <summary>
        /// total score on game
        /// </summary>
        private int totalScore;

        /// <summary>
        /// find max player score
        /// </summary>
        private PlayerIndex maxPlayerScore;

        /// <summary>
        /// max score
        /// </summary>
        private int maxScore;

        /// <summary>
        /// saving time setting
        /// </summary>
        private int SaveTime;

        /// <summary>
        /// cannot buy by content
        /// </summary>
        private bool cannotByContent;

        /// <summary>
        /// is cancel buy content
        /// </summary>
        private bool isCancelBuyContent;

        /// <summary>
        /// active player
        /// </summary>
        private PlayerIndex activePlayer;
        #endregion

        /// <summary>
        /// Constructs a new screen using content from the given game.
        /// </summary>
        public GamePlayScreen(Game game)
        {
            // The game reference supplies the content manager and the graphics device, and its
            // sprite batch is reached by casting to Game1, so this screen only works when it is
            // given a Game1 instance.
            this.game = game;

            // The manager owns the level, the players and their weapons. Every stage below reads
            // its scores and flags, and the play stage passes Update and Draw straight to it.
            gamePlayMenager = new GamePlayManager(game);

            // Grey is the shader drawn over the blurred snapshot once the blur has fully built up
            // in DrawPause and DrawFinish.
            grey = game.Content.Load<Effect>("Effect\\Grey");
            // textMenu is a sheet of many sprites. Every menu item, button icon and player icon
            // below picks its part of the sheet with a source rectangle.
            textMenu = game.Content.Load<Texture2D>("HUD\\text_menu icon");
            textPopUp = game.Content.Load<Texture2D>("HUD\\popup");
            textController = game.Content.Load<Texture2D>("HUD\\popup_joy");
            textCList = game.Content.Load<Texture2D>("HUD\\Cockroach Lists");
            scoreComplateLevel = game.Content.Load<Texture2D>("HUD\\Score_complete_level");
            // sorry and scoreComplateLevel are each drawn at the top-left at their own size: sorry
            // as the backdrop of the trial purchase screen, scoreComplateLevel as the backdrop of
            // the score table.
            sorry = game.Content.Load<Texture2D>("HUD\\BuyCockroach");

            if (Guide.IsTrialMode)
            {

            }
            // Initial state: no blur, no pending state change and no declined purchase offer.
            blurSum = 0.0f;
            // At 0.005 per update, the menu pulse takes 30 updates to grow from 1.0 to its 1.15
            // cap and 30 more to shrink back.
            pauseMenuscaleAdd = 0.005f;
            pauseMenuScale = 1f;
            changeState = false;
            isCancelBuyContent = false;

            // gamePlayStage is static, so constructing a screen resets the stage shared by every
            // GamePlayScreen to play.
            gamePlayStage = GamePlayStage.play;

            // The resolve texture captures the back buffer for the snapshot. rt receives the
            // horizontal blur pass and rt2 the vertical one, and all three use the back buffer's
            // format so the copies match it.
            PresentationParameters pp = game.GraphicsDevice.PresentationParameters;
            res = GfxComponent.CreateResolveTexture(game.GraphicsDevice, 1, pp.BackBufferFormat);
            rt = GfxComponent.CreateRenderTarget(game.GraphicsDevice, 1, pp.BackBufferFormat);
            rt2 = GfxComponent.CreateRenderTarget(game.GraphicsDevice, 1, pp.BackBufferFormat);

            // The bloom component is used only for its Gaussian blur shader and
            // SetBlurEffectParameters. It is initialised and given content here because DrawBlur
            // calls it from the first paused frame.
            blom = new BloomEffect(game);
            blom.Initialize();
            blom.LoadContent(game.Content);

            // font draws the table labels and numbers, font2 the totals and the trial messages,
            // and font3 the trial headline.
            font = game.Content.Load<SpriteFont>("Impact"); ;
            font2 = game.Content.Load<SpriteFont>("Impact2"); ;
            font3 = game.Content.Load<SpriteFont>("Impact3"); ;
            // myColor starts as an all-zero colour, but every draw sets its R, G, B and A before
            // using it.
            myColor = new Color();
            scorePos = Vector2.Zero;
            // NumberManager draws the large score digits on the result screen. It shares Game1's
            // sprite batch, so its draws fall inside the Begin and End pair opened by DrawFinish.
            numberManager = new NumberManager(game.Content, ((Game1)game).spriteBatch);
            cannotByContent = false;
        }
        /// <summary>
        /// GamePlay state의 Unload
        /// </summary>
        public void UnloadContent()
        {
            // Only the manager's content is released here; the textures, fonts, effects and render
            // targets created by the constructor are not touched by this method.
            gamePlayMenager.UnloadContent();
        }
        public void Update(GameTime gameTime)
        {
            // Dispatches by stage. playToPause, playToFinish and returnToGame have no branch here,
            // so nothing is updated during them and Draw moves them on; the manager is not updated
            // in any stage other than play.
            if (gamePlayStage == GamePlayStage.play)
            {
                UpdateGamePlay(gameTime);
                // A cleared level goes to playToFinish with alpha at 255 and the blur at zero. The
                // next Draw captures the last frame of play and turns the stage into finish.
                if (GamePlayManager.isStageClear == true)
                {
                    gamePlayStage = GamePlayStage.playToFinish;
                    alpha = 255;
                    changeState = false;
                    blurSum = 0.0f;
                }
            }
            else if (gamePlayStage == GamePlayStage.pause || gamePlayStage == GamePlayStage.showPopUp)
            {
                // pause and showPopUp share one handler because the quit popup lies over the pause
                // menu and uses the same fade and pulse.
                UpdatePause(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.hidePopUp)
            {
                updateHidePopUp(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.showController)
            {
                UpdateShowController(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.hideController)
            {
                UpdateHideController(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.showCList)
            {
                UpdateShowCList(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.hideCList)
            {
                UpdateHideCList(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.finish)
            {
                // finish also decides whether to divert to the trial purchase screen, so in trial
                // mode every result screen passes through here first.
                UpdateFinish(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.saveToContinue)
            {
                UpdateSaveToContinue(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.saveToRestart)
            {
                UpdateSaveToRestart(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.trial)
            {
                UpdateTrail(gameTime);
            }
        }
        /// <summary>
        /// play
        /// </summary>
        #region UpdatePlay
        /// <summary>
        /// Update game play
        /// </summary>
        private void UpdateGamePlay(GameTime gameTime)
        {
            // Game1.gameStateFirstTimeEnter is raised when another game state hands over. The
            // level is set up once, the flag is cleared, and any earlier decline of the purchase
            // offer is forgotten.
            if (Game1.gameStateFirstTimeEnter == true)
            {
                gamePlayMenager.initLevel();
                changeState = false;
                Game1.gameStateFirstTimeEnter = false;
                isCancelBuyContent = false;
            }
            // Input is read before the manager updates, so when a pause is requested the manager
            // still runs one more update in the same call before the stage change takes effect.
            UpdatePlayHandler(gameTime);
            gamePlayMenager.Update(gameTime);
        }
        /// <summary>
        /// 게임플레이 일시정지로 변경하기 위한 설정
        /// </summary>
        private void UpdatePlayToPausePara()
        {
            // Before the stage changes, rumble is stopped on every pad and the music is paused.
            // The selection returns to the first menu item, and alpha is set to 255, so the menu
            // is drawn opaque unless UpdatePause sees a fresh game-state entry.
            VibrationManager.StopAllVibration();
            MediaPlayer.Pause();
            pauseIndex = 0;
            gamePlayStage = GamePlayStage.playToPause;
            alpha = 255;
        }
        /// <summary>
        /// 게임중에 일시정지를 입력한 플레이어를 정한다.
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdatePlayHandler(GameTime gameTime)
        {
            //중간에 시스템큐가 발생했다면...((마이크로소프트 IO))
            if (Guide.IsVisible == true)
            {
                // When the system guide opens, the pause goes to the first active player in the
                // order One to Four. If no player is active, pressStartBy keeps its last value.
                if (GamePlayManager.player1Active)
                {
                    pressStartBy = PlayerIndex.One;
                }
                else if (GamePlayManager.player2Active)
                {
                    pressStartBy = PlayerIndex.Two;
                }
                else if (GamePlayManager.player3Active)
                {
                    pressStartBy = PlayerIndex.Three;
                }
                else if (GamePlayManager.player4Active)
                {
                    pressStartBy = PlayerIndex.Four;
                }
                UpdatePlayToPausePara();
            }
            //컨트롤러가 끊겼다면...
            if (GamePlayManager.IsPlayerActive(PlayerIndex.One) && !GamePadManager.testControllerConnection(PlayerIndex.One))
            {
                // Only the first active player, in the order One to Four, whose controller test
                // fails is chosen. A Start press checked later in the same update overwrites
                // pressStartBy.
                pressStartBy = PlayerIndex.One;
                UpdatePlayToPausePara();

            }
            else if (GamePlayManager.IsPlayerActive(PlayerIndex.Two) && !GamePadManager.testControllerConnection(PlayerIndex.Two))
            {
                pressStartBy = PlayerIndex.Two;
                UpdatePlayToPausePara();
            }
            else if (GamePlayManager.IsPlayerActive(PlayerIndex.Three) && !GamePadManager.testControllerConnection(PlayerIndex.Three))
            {
                pressStartBy = PlayerIndex.Three;
                UpdatePlayToPausePara();
            }
            else if (GamePlayManager.IsPlayerActive(PlayerIndex.Four) && !GamePadManager.testControllerConnection(PlayerIndex.Four))
            {
                pressStartBy = PlayerIndex.Four;
                UpdatePlayToPausePara();
            }


            // IsPressStart with no argument reacts to any pad. The per-player checks then find
            // which pad pressed it, and if none of the four matches, the method returns without
            // pausing.
            if (GamePadManager.IsPressStart())
            {
                //소리내기: ACTION SOUND FX 16
                ScreenManager.audioManager.PlayMenuSound("A Button");
                //게임 PAUSE 상태 전환
                if (GamePadManager.IsPressStart(PlayerIndex.One))
                {
                    pressStartBy = PlayerIndex.One;
                }
                else if (GamePadManager.IsPressStart(PlayerIndex.Two))
                {
                    pressStartBy = PlayerIndex.Two;
                }
                else if (GamePadManager.IsPressStart(PlayerIndex.Three))
                {
                    pressStartBy = PlayerIndex.Three;
                }
                else if (GamePadManager.IsPressStart(PlayerIndex.Four))
                {
                    pressStartBy = PlayerIndex.Four;
                }
                else
                {
                    return;
                }
                UpdatePlayToPausePara();
            }
        }
        #endregion
        /// <summary>
        /// pause
        /// </summary>
        #region UpdatePause
        /// <summary>
        /// 게임 진행중 스케일을 조절
        /// </summary>
        private void UpdatePauseMenuScale()
        {
            // The pulse ping-pongs. The scale moves by pauseMenuscaleAdd, and a step that passes
            // 1.15 or falls below 1.0 is clamped to that bound and flips the step's sign. After
            // the clamp at 1.15, for example, the next steps run down by 0.005.
            pauseMenuScale += pauseMenuscaleAdd;

            if (pauseMenuScale > 1.15f)
            {
                pauseMenuScale = 1.15f;
                pauseMenuscaleAdd *= -1.0f;
            }
            else if (pauseMenuScale < 1.0f)
            {
                pauseMenuScale = 1.0f;
                pauseMenuscaleAdd *= -1.0f;
            }
        }
        /// <summary>
        /// Update pause menu
        /// </summary>
        private void UpdatePause(GameTime gameTime)
        {
            // When another game state has just handed over, the fade-in restarts from zero and no
            // change is pending.
            if (Game1.gameStateFirstTimeEnter == true)
            {
                alpha = 0;
                changeState = false;
                Game1.gameStateFirstTimeEnter = false;

            }

            // The pulse runs on every update, including during the fade-out, so the highlighted
            // item keeps throbbing until the state switches.
            UpdatePauseMenuScale();

            // While no change is pending, input goes to the popup or to the menu. If that input
            // sets changeState, the fade-in is skipped this update and the fade-out starts from
            // the current alpha.
            if (changeState == false)
            {
                if (gamePlayStage == GamePlayStage.showPopUp)
                {
                    UpdateShowPopUp(gameTime);
                }
                else
                {
                    UpdatePauseHandle(gameTime);
                }
                if (changeState == false)
                {
                    // The fade-in is capped by the < 252 test: from 0, alpha climbs 0, 3, … 252 in
                    // 84 updates and stops. DrawPause adds its own steps of three under the same
                    // cap, so alpha can rise by six per frame.
                    if (alpha < 252)
                    {
                        alpha += 3;
                    }
                }
            }
            else
            {
                // Every value this class gives alpha is a multiple of three, so the fade-out lands
                // exactly on 0, after 84 updates from 252 or 85 from 255. At that point nextState
                // goes to Game1 with the first-entry flag raised.
                alpha -= 3;
                if (alpha < 3)
                {
                    Game1.gameCurState = nextState;
                    Game1.gameStateFirstTimeEnter = true;

                }
            }
        }
        /// <summary>
        /// update pause handle
        /// </summary>
        private void UpdatePauseHandle(GameTime gameTime)
        {
            // B from any pad resumes play. returnToGame is then carried by DrawReturnToGame, which
            // removes the blur from the snapshot and restarts the music.
            if (GamePadManager.IsPressB())
            {
                //소리내기: ACTION SOUND FX 17

                ScreenManager.audioManager.PlayMenuSound("B Button");

                gamePlayStage = GamePlayStage.returnToGame;
            }
            // Navigation listens only to the pad that opened the pause. Up steps back with
            // wrap-around: (0 + 4) % 5 = 4, so from the top item the selection jumps to the fifth.
            // The pulse restarts at 1.0 on the newly selected item.
            if (GamePadManager.IsDPadPressUp(pressStartBy) || GamePadManager.IsLeftStickUp(pressStartBy))
            {
                //소리내기: ACTION SOUND FX 18
                ScreenManager.audioManager.PlayMenuSound("up down corsor");

                pauseMenuScale = 1.0f;
                pauseIndex = (short)((pauseIndex + 4) % 5);

            }
            if (GamePadManager.IsDPadPressDown(pressStartBy) || GamePadManager.IsLeftStickDown(pressStartBy))
            {
                //소리내기: ACTION SOUND FX 18
                ScreenManager.audioManager.PlayMenuSound("up down corsor");

                pauseMenuScale = 1.0f;
                // Down wraps forward: (4 + 1) % 5 = 0.
                pauseIndex = (short)((pauseIndex + 1) % 5);
            }

            //done
            if (GamePadManager.IsPressStart(pressStartBy) || GamePadManager.IsPressA(pressStartBy))
            {
                //소리내기: ACTION SOUND FX 17
                ScreenManager.audioManager.PlayMenuSound("A Button");

                // Confirming takes Start or A from the pausing pad. The five indices match the
                // five items that DrawPause lays out from top to bottom.
                if (pauseIndex == 0)
                {
                    gamePlayStage = GamePlayStage.returnToGame;
                    //진동 종료 - 작동중인 진동 모두 종료
                    for (int p = 0; p < gamePlayMenager.playerWeapons.Count; p++)
                    {
                        // Each player weapon's vibration is reset before play continues, on top of
                        // the StopAllVibration call made when the pause began.
                        gamePlayMenager.playerWeapons[p].vibration.resetVibration();
                    }
                }
                else if (pauseIndex == 1)
                {
                    // This choice leaves by fade-out. OptionScreen's two static fields are set to
                    // false and to the pausing player before the switch, and nextState is the
                    // value Game1 receives when alpha reaches zero.
                    changeState = true;
                    OptionScreen.isFromMainMenu = false;
                    OptionScreen.playerIn = pressStartBy;
                    nextState = 7;
                }
                else if (pauseIndex == 2)
                {
                    // Each popup opens from scale 0 and grows by 0.05 per update, reaching full
                    // size after about 20 updates.
                    popUpScale = 0.0f;
                    gamePlayStage = GamePlayStage.showCList;
                }
                else if (pauseIndex == 3)
                {
                    popUpScale = 0.0f;
                    gamePlayStage = GamePlayStage.showController;
                }
                else if (pauseIndex == 4)
                {
                    // The quit popup starts on its second item, index 1, which in UpdateShowPopUp
                    // only hides the popup again. A confirm without moving therefore does not
                    // leave the game.
                    popUpMenuIndex = 1;
                    popUpScale = 0.0f;
                    gamePlayStage = GamePlayStage.showPopUp;
                }
            }
        }
        /// <summary>
        /// update show control
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateShowController(GameTime gameTime)
        {
            // The picture grows to full size in steps of 0.05, and B from any pad starts the
            // shrink stage.
            if (popUpScale < 1.0f)
                popUpScale += 0.05f;

            if (GamePadManager.IsPressB())
            {
                //소리내기: ACTION SOUND FX 17
                ScreenManager.audioManager.PlayMenuSound("B Button");

                gamePlayStage = GamePlayStage.hideController;
            }
        }
        /// <summary>
        /// update hide controller
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateHideController(GameTime gameTime)
        {
            // The picture shrinks by 0.05 per update and returns to the pause menu once the scale
            // is no longer above zero.
            if (popUpScale > 0.0f)
                popUpScale -= 0.05f;
            else
                gamePlayStage = GamePlayStage.pause;
        }


        //cockroach list 를 관리하다
        /// <summary>
        /// update show cokcroach list
        /// </summary>
        private void UpdateShowCList(GameTime gameTime)
        {
            // Same grow-and-close logic as the controller picture, but for the cockroach list,
            // which returns to the pause menu through hideCList.
            if (popUpScale < 1.0f)
                popUpScale += 0.05f;

            if (GamePadManager.IsPressB())
            {
                //소리내기: ACTION SOUND FX 17
                ScreenManager.audioManager.PlayMenuSound("B Button");

                gamePlayStage = GamePlayStage.hideCList;
            }
        }
        /// <summary>
        /// update hide cockroach list
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateHideCList(GameTime gameTime)
        {
            // Same shrink as UpdateHideController, but for the list.
            if (popUpScale > 0.0f)
                popUpScale -= 0.05f;
            else
                gamePlayStage = GamePlayStage.pause;
        }


        //종료후 다시 메인 menu 로 돌아가는것을 관리
        //팝업창 기능
        /// <summary>
        /// update show option option
        /// </summary>
        private void UpdateShowPopUp(GameTime gameTime)
        {
            // Unlike the pause menu, the popup takes input from any pad, not only from
            // pressStartBy.
            if (popUpScale < 1.0f)
                popUpScale += 0.05f;

            if (GamePadManager.IsPressB())
            {
                //소리내기: ACTION SOUND FX 17
                ScreenManager.audioManager.PlayMenuSound("B Button");

                gamePlayStage = GamePlayStage.hidePopUp;
            }
            if (GamePadManager.IsDPadPressUp() || GamePadManager.IsLeftStickUp())
            {
                //소리내기: ACTION SOUND FX 18
                ScreenManager.audioManager.PlayMenuSound("up down corsor");

                pauseMenuScale = 1.0f;
                // With two items, up and down both toggle the selection: (0 + 1) % 2 = 1 and (1 +
                // 1) % 2 = 0.
                popUpMenuIndex = (short)((popUpMenuIndex + 1) % 2);

            }
            if (GamePadManager.IsDPadPressDown() || GamePadManager.IsLeftStickDown())
            {
                //소리내기: ACTION SOUND FX 18
                ScreenManager.audioManager.PlayMenuSound("up down corsor");

                pauseMenuScale = 1.0f;
                popUpMenuIndex = (short)((popUpMenuIndex + 1) % 2);
            }
            //done

            if (GamePadManager.IsPressStart() || GamePadManager.IsPressA())
            {
                //소리내기: ACTION SOUND FX 17
                ScreenManager.audioManager.PlayMenuSound("A Button");

                // Item 0 quits: the manager's thread is closed and its start flag cleared, then
                // the fade-out hands nextState to Game1. Any other index just hides the popup.
                if (popUpMenuIndex == 0)
                {
                    gamePlayMenager.CloseThread();
                    gamePlayMenager.isFlagStart = false;
                    changeState = true;
                    nextState = 4;
                }
                else
                    gamePlayStage = GamePlayStage.hidePopUp;



            }
        }
        /// <summary>
        /// update hide popUp option
        /// </summary>
        /// <param name="gameTime"></param>
        private void updateHidePopUp(GameTime gameTime)
        {
            // Shrinks the quit popup, then falls back to the pause stage, where UpdatePause and
            // UpdatePauseHandle take over again.
            if (popUpScale > 0.0f)
                popUpScale -= 0.05f;
            else
                gamePlayStage = GamePlayStage.pause;

        }
        
        #endregion

        /// <summary>
        /// finish
        /// </summary>
        #region UpdateFinish
        /// <summary>
        /// 플레이어 구매가 가능한지 판할할수 있다.
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public bool CanPurchaseContent(PlayerIndex player)
        {
            // SignedInGamers is indexed by pad and holds null for a pad with no signed-in profile,
            // which counts here as unable to buy.
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            return gamer != null && gamer.Privileges.AllowPurchaseContent;
        }
        /// <summary>
        /// 구매가능한지 확인하고 마켓 플레이슬 보여줌
        /// </summary>
        /// <param name="player"></param>
        public void ToMatketPlace(PlayerIndex player)
        {
            // When buying is allowed, the marketplace opens only if the guide is not already on
            // screen, and the flag is cleared either way. Otherwise the flag set here switches the
            // trial screen to its sign-in message and its Y action.
            if (CanPurchaseContent(player))
            {
                if (Guide.IsVisible == false)
                    Guide.ShowMarketplace(player);
                cannotByContent = false;
            }
            else
            {
                cannotByContent = true;
            }
        }
        /// <summary>
        /// Update finish
        /// </summary>
        private void UpdateFinish(GameTime gameTime)
        {

            // The pulse also drives the result screen's button icons, the saving indicator and the
            // new-record badge.
            UpdatePauseMenuScale();
            // In trial mode, with the guide closed and the offer not declined, the stage moves to
            // trial and the first active player, in the order One to Four, gets the purchase
            // controls; if no player is active, activePlayer keeps its old value. After B
            // declines, isCancelBuyContent keeps finish from coming back here.
            if (Guide.IsTrialMode == true && Guide.IsVisible == false && isCancelBuyContent == false)
            {
                if (GamePlayManager.player1Active)
                    activePlayer = PlayerIndex.One;
                else if (GamePlayManager.player2Active)
                    activePlayer = PlayerIndex.Two;
                else if (GamePlayManager.player3Active)
                    activePlayer = PlayerIndex.Three;
                else if (GamePlayManager.player4Active)
                    activePlayer = PlayerIndex.Four;
                cannotByContent = false;
                gamePlayStage = GamePlayStage.trial;

            }
            else if (changeState == false)
            {
                // Same fade pattern as UpdatePause: input first, a fade-in only if that input did
                // not start a change, otherwise a step down to zero that hands nextState to Game1.
                UpdateFinishHandle(gameTime);
                if (changeState == false)
                {
                    if (alpha < 252)
                    {
                        alpha += 3;
                    }
                }
            }
            else
            {
                alpha -= 3;
                if (alpha < 3)
                {
                    Game1.gameCurState = nextState;
                    Game1.gameStateFirstTimeEnter = true;

                }
            }
        }

        /// <summary>
        /// update finish handle
        /// </summary>
        private void UpdateFinishHandle(GameTime gameTime)
        {
            // Start or A from any pad closes the manager's thread, saves the high scores and goes
            // to saveToContinue. Both paths clear SaveTime and raise StorageManager.isSaving,
            // which the save stages check before they move on.
            if (GamePadManager.IsPressStart() || GamePadManager.IsPressA())
            {
                gamePlayMenager.CloseThread();
                gamePlayMenager.isFlagStart = false;
                StorageManager.isSaving = true;
                StorageManager.SaveHiscore();
                //소리내기: ACTION SOUND FX 17
                ScreenManager.audioManager.PlayMenuSound("A Button");
                SaveTime = 0;
                gamePlayStage = GamePlayStage.saveToContinue;
            }
            else if (GamePadManager.IsPressX())
            {
                // X takes the same save path but leads to saveToRestart, and unlike the continue
                // path it leaves the manager's thread open.
                gamePlayMenager.isFlagStart = false;
                StorageManager.isSaving = true;
                StorageManager.SaveHiscore();
                //소리내기: ACTION SOUND FX 17
                ScreenManager.audioManager.PlayMenuSound("B Button");
                SaveTime = 0;
                gamePlayStage = GamePlayStage.saveToRestart;
            }
        }
        /// <summary>
        /// update trail state
        /// </summary>
        private void UpdateTrail(GameTime gameTime)
        {
            //trail mode가 아니면 리젼창으로 넘어간다.
            if (Guide.IsTrialMode == false)
            {
                // Once Guide.IsTrialMode is false, the purchase screen gives way to the normal
                // result screen.
                gamePlayStage = GamePlayStage.finish;
            }
            else
            {
                // Alpha is pinned at 255, so the purchase screen is drawn fully opaque for as long
                // as this stage lasts.
                alpha = 255;
                // X from the active player opens the marketplace when that player can buy. A from
                // any pad hands the purchase controls to the first of the four pads pressing A. Y,
                // shown only when buying is not allowed, opens the sign-in guide with four panes
                // and online profiles only. B declines the offer.
                if (cannotByContent == false && GamePadManager.IsPressX(activePlayer))
                {
                    ToMatketPlace(activePlayer);
                }
                else if (GamePadManager.IsPressA())
                {
                    ScreenManager.audioManager.PlayMenuSound("A Button");
                    if (GamePadManager.IsPressA(PlayerIndex.One))
                    {
                        activePlayer = PlayerIndex.One;
                    }
                    else if (GamePadManager.IsPressA(PlayerIndex.Two))
                    {
                        activePlayer = PlayerIndex.Two;
                    }
                    else if (GamePadManager.IsPressA(PlayerIndex.Three))
                    {
                        activePlayer = PlayerIndex.Three;
                    }
                    else if (GamePadManager.IsPressA(PlayerIndex.Four))
                    {
                        activePlayer = PlayerIndex.Four;
                    }
                }
                else if (cannotByContent == true && GamePadManager.IsPressY(activePlayer))
                {

                    ScreenManager.audioManager.PlayMenuSound("A Button");
                    if (Guide.IsVisible == false)
                        Guide.ShowSignIn(4, true);
                }
                else if (GamePadManager.IsPressB())
                {
                    // isCancelBuyContent stays set until UpdateGamePlay's next first entry clears
                    // it, so the offer does not come back for this result screen.
                    ScreenManager.audioManager.PlayMenuSound("B Button");
                    gamePlayStage = GamePlayStage.finish;
                    isCancelBuyContent = true;
                }
                // The buy flag is refreshed on every update for the current active player, so
                // signing in or switching pads changes the message DrawFinish shows on the next
                // frame.
                if (CanPurchaseContent(activePlayer))
                {
                    cannotByContent = false;
                }
                else
                {
                    cannotByContent = true;
                }

            }
        }
        /// <summary>
        /// update saving to continue
        /// </summary>
        private void UpdateSaveToContinue(GameTime gameTime)
        {
            // ElapsedRealTime.Milliseconds is only the millisecond part of the frame's elapsed
            // time, which is the whole frame as long as frames last under a second. After 3500 ms
            // the fade-out is armed, about 210 updates at 60 per second.
            SaveTime += gameTime.ElapsedRealTime.Milliseconds;
            UpdatePauseMenuScale();
            if (SaveTime > 3500)
            {
                changeState = true;
                nextState = 4;
            }
            // The fade does not begin until the save has finished, so the saving indicator stays
            // on screen for as long as storage needs it.
            if (changeState == true && StorageManager.isSaving == false)
            {
                alpha -= 3;
                if (alpha < 3)
                {
                    Game1.gameCurState = nextState;
                    Game1.gameStateFirstTimeEnter = true;

                }
            }
        }
        /// <summary>
        /// update saving to restart
        /// </summary>
        private void UpdateSaveToRestart(GameTime gameTime)
        {
            SaveTime += gameTime.ElapsedRealTime.Milliseconds;
            UpdatePauseMenuScale();
            // Restarting needs both the 3.5 seconds and a finished save. The manager then resets
            // its data, the stage returns to play, and one manager update runs in this same call.
            if (SaveTime > 3500 && StorageManager.isSaving == false)
            {
                gamePlayMenager.RestartData();
                gamePlayStage = GamePlayStage.play;
                gamePlayMenager.Update(gameTime);
            }
        }
        #endregion
        /// <summary>
        /// drow
        /// </summary>
        #region Draw
        /// <summary>
        /// Draws the current game play stage.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            // The play stage draws only the manager's scene; no snapshot is taken until a
            // transition stage.
            if (gamePlayStage == GamePlayStage.play)
            {
                //플레이 스테이트인 경우
                gamePlayMenager.Draw(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.playToPause || gamePlayStage == GamePlayStage.playToFinish)
            {
                // On the transition frame the scene is drawn once more, resolved from the back
                // buffer into res and put back on screen unchanged, so the frame looks the same.
                // res then serves as the still backdrop for every pause, return and result draw.
                gamePlayMenager.Draw(gameTime);
                game.GraphicsDevice.ResolveBackBuffer(res);
                bloomResult = res;
                SpriteBatch spritebatch = ((Game1)game).spriteBatch;
                //rendering the scene to the blur texture
                SpriteBatchHelper.DrawNoEffectQuad(spritebatch, bloomResult);
                // The blur restarts from zero for the new overlay, and the stage moves on here
                // because Update has no branch for these two stages. newRecordScale starts at 2.0
                // for the shrinking new-record badge.
                blurSum = 0.0f;
                if (gamePlayStage == GamePlayStage.playToPause)
                    gamePlayStage = GamePlayStage.pause;
                else if (gamePlayStage == GamePlayStage.playToFinish)
                {
                    newRecordScale = 2.0f;
                    gamePlayStage = GamePlayStage.finish;
                }
            }
            else if (gamePlayStage == GamePlayStage.pause || gamePlayStage == GamePlayStage.showPopUp || gamePlayStage == GamePlayStage.hidePopUp || gamePlayStage == GamePlayStage.showController || gamePlayStage == GamePlayStage.hideController || gamePlayStage == GamePlayStage.showCList || gamePlayStage == GamePlayStage.hideCList)
            {
                // Every pause-menu stage, including the popups as they open or close, shares one
                // draw path that chooses the popup by stage.
                DrawPause(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.returnToGame)
            {
                // returnToGame is handled only here: the blur shrinks back, and the stage becomes
                // play once it reaches zero.
                DrawReturnToGame(gameTime);
            }
            else if (gamePlayStage == GamePlayStage.finish || gamePlayStage == GamePlayStage.saveToContinue || gamePlayStage == GamePlayStage.saveToRestart || gamePlayStage == GamePlayStage.trial)
            {
                // The result screen and its save and trial stages share one draw path, in which
                // DrawFinish picks either the purchase layout or the score table.
                DrawFinish(gameTime);
            }
        }
        /// <summary>
        /// 일시정지 배경을 저장
        /// </summary>
        /// <param name="gameTime"></param>
        private void DrawBlur(GameTime gameTime)
        {
            // Each call adds 0.08 to the blur until it is no longer below 1.5. Eighteen steps give
            // about 1.44 and the nineteenth about 1.52, after which DrawPause and DrawFinish
            // switch to the greyed layout.
            SpriteBatch spritebatch = ((Game1)game).spriteBatch;
            if (blurSum < 1.5f)
                blurSum += 0.08f;
            //draw blurred horizontal
            game.GraphicsDevice.SetRenderTarget(0, rt);
            // This is a two-pass blur: horizontal into rt, then vertical from rt into rt2.
            // Dividing blurSum by the width, then the height, turns it into a texel-sized offset,
            // since texture coordinates run 0–1.
            blom.SetBlurEffectParameters(blurSum / bloomResult.Width, 0.0f);
            SpriteBatchHelper.DrawQuad(spritebatch, bloomResult, blom.gaussianBlurEffect);
            //draw vertical
            game.GraphicsDevice.SetRenderTarget(0, rt2);
            blom.SetBlurEffectParameters(0.0f, blurSum / rt.Height);
            // rt's texture is read only after the target has moved to rt2, because in this XNA API
            // a render target's content becomes readable once another target replaces it. Setting
            // the target to null returns drawing to the back buffer.
            SpriteBatchHelper.DrawQuad(spritebatch, rt.GetTexture(), blom.gaussianBlurEffect);
            game.GraphicsDevice.SetRenderTarget(0, null);
        }
        /// <summary>
        /// 일시정지
        /// </summary>
        /// <param name="gameTime"></param>
        private void DrawPause(GameTime gameTime)
        {

            SpriteBatch spritebatch = ((Game1)game).spriteBatch;
            DrawBlur(gameTime);
            if (blurSum < 1.5f)
            {
                // While the blur is still building, only the blurred snapshot is shown, with no
                // grey and no menu.
                SpriteBatchHelper.DrawNoEffectQuad(spritebatch, rt2.GetTexture());
            }
            else
            {
                // Once fully blurred, the snapshot is drawn through the grey shader, and the menu
                // fades in through the alpha of ScreenManager.screenColor, which every sprite
                // below uses.
                if (changeState == false)
                {
                    if (alpha < 252)
                    {
                        alpha += 3;

                    }
                }
                ScreenManager.screenColor.A = alpha;
                SpriteBatchHelper.DrawQuad(spritebatch, rt2.GetTexture(), grey);
                spritebatch.Begin(SpriteBlendMode.AlphaBlend);
                // ScreenManager's screenPos, screenRec and screenOrigin are shared scratch fields,
                // so each item rewrites its source rectangle in textMenu and an origin near that
                // rectangle's middle, letting the item scale about its centre. screenPos.X stays
                // 640 for all five items and only Y changes.
                ScreenManager.screenPos.X = 640.0f;
                ScreenManager.screenPos.Y = 150.0f;
                ScreenManager.screenRec.X = 1732;
                ScreenManager.screenRec.Y = 1798;
                ScreenManager.screenRec.Width = 228;
                ScreenManager.screenRec.Height = 134;

                ScreenManager.screenOrigin.X = 114.0f;
                ScreenManager.screenOrigin.Y = 77.0f;
                // Only the item at pauseIndex takes the pulsing scale; the others are drawn at
                // 1.0.
                pauseMenuBufScale = 1.0f;
                if (pauseIndex == 0)
                    pauseMenuBufScale = pauseMenuScale;
                spritebatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0f, ScreenManager.screenOrigin, pauseMenuBufScale, SpriteEffects.None, 1.0f);

                ScreenManager.screenPos.Y = 220.0f;
                ScreenManager.screenRec.X = 881;
                ScreenManager.screenRec.Y = 1805;
                ScreenManager.screenRec.Width = 232;
                ScreenManager.screenRec.Height = 69;
                ScreenManager.screenOrigin.X = 116.0f;
                ScreenManager.screenOrigin.Y = 34.0f;
                pauseMenuBufScale = 1.0f;
                if (pauseIndex == 1)
                    pauseMenuBufScale = pauseMenuScale;
                spritebatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0f, ScreenManager.screenOrigin, pauseMenuBufScale, SpriteEffects.None, 1.0f);

                ScreenManager.screenPos.Y = 330.0f;
                ScreenManager.screenRec.X = 847;
                ScreenManager.screenRec.Y = 2870;
                ScreenManager.screenRec.Width = 290;
                ScreenManager.screenRec.Height = 221;
                ScreenManager.screenOrigin.X = 145.0f;
                ScreenManager.screenOrigin.Y = 110.0f;
                pauseMenuBufScale = 1.0f;
                if (pauseIndex == 2)
                    pauseMenuBufScale = pauseMenuScale;
                // The third item is always drawn 0.1 larger than the others, for example at 1.1
                // when not selected.
                spritebatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0f, ScreenManager.screenOrigin, pauseMenuBufScale + 0.1f, SpriteEffects.None, 1.0f);

                ScreenManager.screenPos.Y = 450.0f;
                ScreenManager.screenRec.X = 598;
                ScreenManager.screenRec.Y = 1794;
                ScreenManager.screenRec.Width = 250;
                ScreenManager.screenRec.Height = 124;
                ScreenManager.screenOrigin.X = 125.0f;
                ScreenManager.screenOrigin.Y = 62.0f;
                pauseMenuBufScale = 1.0f;
                if (pauseIndex == 3)
                    pauseMenuBufScale = pauseMenuScale;
                spritebatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0f, ScreenManager.screenOrigin, pauseMenuBufScale, SpriteEffects.None, 1.0f);

                ScreenManager.screenPos.Y = 550.0f;
                ScreenManager.screenRec.X = 1204;
                ScreenManager.screenRec.Y = 2087;
                ScreenManager.screenRec.Width = 154;
                ScreenManager.screenRec.Height = 103;
                ScreenManager.screenOrigin.X = 77.0f;
                ScreenManager.screenOrigin.Y = 51.0f;
                pauseMenuBufScale = 1.0f;
                if (pauseIndex == 4)
                    pauseMenuBufScale = pauseMenuScale;
                spritebatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0f, ScreenManager.screenOrigin, pauseMenuBufScale, SpriteEffects.None, 1.0f);

                // The quit popup is placed at (640, 360) and scaled by popUpScale. Its two choices
                // appear only once it has grown to full size, each drawn 0.2 above the shared
                // scale, with the selected one pulsing.
                if (gamePlayStage == GamePlayStage.showPopUp || gamePlayStage == GamePlayStage.hidePopUp)
                {
                    //팝업업!!
                    ScreenManager.screenPos.X = 640.0f;
                    ScreenManager.screenPos.Y = 360.0f;
                    ScreenManager.screenRec.X = 0;
                    ScreenManager.screenRec.Y = 0;
                    ScreenManager.screenRec.Width = textPopUp.Width;
                    ScreenManager.screenRec.Height = textPopUp.Height;
                    ScreenManager.screenOrigin.X = 234.0f;
                    ScreenManager.screenOrigin.Y = 180.0f;

                    spritebatch.Draw(textPopUp, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0f, ScreenManager.screenOrigin, popUpScale, SpriteEffects.None, 1.0f);
                    if (popUpScale >= 1.0f)
                    {
                        ScreenManager.screenPos.X = 640.0f;
                        ScreenManager.screenPos.Y = 300.0f;
                        ScreenManager.screenRec.X = 953;
                        ScreenManager.screenRec.Y = 2084;
                        ScreenManager.screenRec.Width = 86;
                        ScreenManager.screenRec.Height = 67;
                        ScreenManager.screenOrigin.X = 43.0f;
                        ScreenManager.screenOrigin.Y = 33.0f;
                        // Index 0 is the choice that quits in UpdateShowPopUp.
                        if (popUpMenuIndex == 0)
                            pauseMenuBufScale = pauseMenuScale;
                        else
                            pauseMenuBufScale = 1.0f;
                        spritebatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0f, ScreenManager.screenOrigin, pauseMenuBufScale + 0.2f, SpriteEffects.None, 1.0f);

                        ScreenManager.screenPos.X = 640.0f;
                        ScreenManager.screenPos.Y = 400.0f;
                        ScreenManager.screenRec.X = 1754;
                        ScreenManager.screenRec.Y = 119;
                        ScreenManager.screenRec.Width = 176;
                        ScreenManager.screenRec.Height = 72;
                        ScreenManager.screenOrigin.X = 70.0f;
                        ScreenManager.screenOrigin.Y = 27.0f;
                        if (popUpMenuIndex == 1)
                            pauseMenuBufScale = pauseMenuScale;
                        else
                            pauseMenuBufScale = 1.0f;
                        spritebatch.Draw(textMenu, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0f, ScreenManager.screenOrigin, pauseMenuBufScale + 0.2f, SpriteEffects.None, 1.0f);
                    }
                }
                else if (gamePlayStage == GamePlayStage.showController || gamePlayStage == GamePlayStage.hideController)
                {
                    ScreenManager.screenPos.X = 640.0f;
                    ScreenManager.screenPos.Y = 360.0f;
                    ScreenManager.screenRec.X = 0;
                    ScreenManager.screenRec.Y = 0;
                    ScreenManager.screenRec.Width = textController.Width;
                    ScreenManager.screenRec.Height = textController.Height;
                    // The origin equals the draw position, so the controller picture grows and
                    // shrinks about that point; the cockroach list below uses the same setup.
                    ScreenManager.screenOrigin.X = 640.0f;
                    ScreenManager.screenOrigin.Y = 360.0f;

                    spritebatch.Draw(textController, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0f, ScreenManager.screenOrigin, popUpScale, SpriteEffects.None, 1.0f);
                }
                else if (gamePlayStage == GamePlayStage.showCList || gamePlayStage == GamePlayStage.hideCList)
                {
                    //cockroach list 창
                    ScreenManager.screenPos.X = 640.0f;
                    ScreenManager.screenPos.Y = 360.0f;
                    ScreenManager.screenRec.X = 0;
                    ScreenManager.screenRec.Y = 0;
                    ScreenManager.screenRec.Width = textCList.Width;
                    ScreenManager.screenRec.Height = textCList.Height;
                    ScreenManager.screenOrigin.X = 640.0f;
                    ScreenManager.screenOrigin.Y = 360.0f;

                    spritebatch.Draw(textCList, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, 0f, ScreenManager.screenOrigin, popUpScale, SpriteEffects.None, 1.0f);
                }
                // A single End closes the batch opened for the menu and for whichever popup was
                // drawn.
                spritebatch.End();
            }
        }
        /// <summary>
        /// 일시정지 상태에서 게임플레이로 되돌리기
        /// </summary>
        /// <param name="gameTime"></param>
        private void DrawReturnToGame(GameTime gameTime)
        {
            SpriteBatch spritebatch = ((Game1)game).spriteBatch;

            // The blur is removed in steps of 0.08, the reverse of DrawBlur. Once it is no longer
            // above zero, the mute state is read again from the stored sound setting, the paused
            // music resumes and play returns.
            if (blurSum > 0.0f)
            {
                blurSum -= 0.08f;
            }
            else
            {
                if (StorageManager.myConfig.SoundEnable == true)
                {
                    MediaPlayer.IsMuted = false;
                }
                else
                {
                    MediaPlayer.IsMuted = true;
                }
                MediaPlayer.Resume();
                gamePlayStage = GamePlayStage.play;
            }
            //draw blurred horizontal
            game.GraphicsDevice.SetRenderTarget(0, rt);
            // The same two passes as DrawBlur still run on the final frame, so the screen keeps
            // showing the snapshot until the play stage draws the live scene.
            blom.SetBlurEffectParameters(blurSum / bloomResult.Width, 0.0f);
            SpriteBatchHelper.DrawQuad(spritebatch, bloomResult, blom.gaussianBlurEffect);

            //draw vertical
            game.GraphicsDevice.SetRenderTarget(0, rt2);
            blom.SetBlurEffectParameters(0.0f, blurSum / rt.Height);
            SpriteBatchHelper.DrawQuad(spritebatch, rt.GetTexture(), blom.gaussianBlurEffect);

            game.GraphicsDevice.SetRenderTarget(0, null);
            SpriteBatchHelper.DrawNoEffectQuad(spritebatch, rt2.GetTexture());
        }
        /// <summary>
        /// 게임끝낼때
        /// </summary>
        /// <param name="gameTime"></param>
        private void DrawFinish(GameTime gameTime)
        {
            SpriteBatch spritebatch = ((Game1)game).spriteBatch;
            DrawBlur(gameTime);
            // While the blur builds, alpha is held at 0, so UpdateFinish's fade-in starts from
            // zero once the greyed result appears; rising from 0 to 252 takes 84 updates.
            if (blurSum < 1.5f)
            {
                SpriteBatchHelper.DrawNoEffectQuad(spritebatch, rt2.GetTexture());
                alpha = 0;
            }
            else
            {
                // Both ScreenManager.screenColor and myColor carry the fade alpha, so the sprites
                // and the text fade together.
                ScreenManager.screenColor.A = alpha;
                myColor.A = alpha;
                SpriteBatchHelper.DrawQuad(spritebatch, rt2.GetTexture(), grey);

                // The purchase screen shows in trial mode until the offer is declined. This
                // includes the finish frame just before UpdateFinish switches the stage to trial.
                if (Guide.IsTrialMode == true && isCancelBuyContent == false)
                {
                    //트라이얼 판매

                    spritebatch.Begin(SpriteBlendMode.AlphaBlend);
                    ScreenManager.DrawCommonSprite(spritebatch, sorry, 0, 0, 0, 0, sorry.Width, sorry.Height, 0.0f, 0.0f, 1.0f, 0);


                    ScreenManager.screenPos.X = 200.0f;
                    ScreenManager.screenPos.Y = 250.0f;

                    spritebatch.DrawString(font3, "Need to kill more cockroaches ? Please purchase game. ", ScreenManager.screenPos, Color.White);

                    // The message shown follows cannotByContent, which UpdateTrail refreshes on
                    // every update from CanPurchaseContent for the active player.
                    if (cannotByContent == false)
                    {
                        ScreenManager.screenPos.X = 200.0f;
                        ScreenManager.screenPos.Y = 340.0f;
                        spritebatch.DrawString(font2, "Press", ScreenManager.screenPos, Color.Black);
                        ScreenManager.DrawCommonSprite(spritebatch, textMenu, 295, 350, 108, 1246, 61, 58, 30, 29, 0.7f, 0);

                        ScreenManager.screenPos.X = 330.0f;
                        ScreenManager.screenPos.Y = 340.0f;
                        spritebatch.DrawString(font2, "to purchase game.", ScreenManager.screenPos, Color.Black);
                    }
                    else
                    {

                        ScreenManager.screenPos.X = 200.0f;
                        ScreenManager.screenPos.Y = 330.0f;
                        spritebatch.DrawString(font2, "Sorry, you are not login to live or your account cannot purchase game.", ScreenManager.screenPos, Color.Salmon);
                        ScreenManager.screenPos.X = 200.0f;
                        ScreenManager.screenPos.Y = 370.0f;
                        spritebatch.DrawString(font2, "Press", ScreenManager.screenPos, Color.Salmon);
                        ScreenManager.DrawCommonSprite(spritebatch, textMenu, 295, 380, 373, 1247, 60, 60, 30, 30, 0.7f, 0);

                        ScreenManager.screenPos.X = 330.0f;
                        ScreenManager.screenPos.Y = 370.0f;
                        spritebatch.DrawString(font2, "to change your account or login to live.", ScreenManager.screenPos, Color.Salmon);

                    }

                    ScreenManager.screenPos.X = 200.0f;
                    ScreenManager.screenPos.Y = 440.0f;
                    spritebatch.DrawString(font2, "To activate purchasing controller , please press ", ScreenManager.screenPos, Color.Black);

                    ScreenManager.DrawCommonSprite(spritebatch, textMenu, 830, 450, 692, 1244, 63, 63, 31, 31, 0.7f, 0);
                    ScreenManager.screenPos.X = 850.0f;
                    ScreenManager.screenPos.Y = 440.0f;
                    spritebatch.DrawString(font2, ".", ScreenManager.screenPos, Color.Black);

                    ScreenManager.screenPos.X = 200.0f;
                    ScreenManager.screenPos.Y = 480.0f;
                    // The activation line is built in three pieces, each placed after the measured
                    // width of the pieces before it. If tmp measures 150 px and the name 80 px,
                    // the name starts at x 355 and the closing text at x 435.
                    string tmp = "Controller " + activePlayer.ToString() + " [";
                    spritebatch.DrawString(font2, tmp, ScreenManager.screenPos, Color.Black);
                    string tmpName = "";
                    // tmpName stays empty when no profile is signed in on the active pad, so the
                    // brackets close around nothing.
                    if (Gamer.SignedInGamers[activePlayer] != null)
                    {
                        tmpName = Gamer.SignedInGamers[activePlayer].ToString();
                    }

                    ScreenManager.screenPos.X = 205.0f + font2.MeasureString(tmp).X;
                    ScreenManager.screenPos.Y = 480.0f;

                    spritebatch.DrawString(font2, tmpName, ScreenManager.screenPos, Color.Blue);
                    ScreenManager.screenPos.X = font2.MeasureString(tmpName).X + 205.0f + font2.MeasureString(tmp).X;
                    ScreenManager.screenPos.Y = 480.0f;
                    spritebatch.DrawString(font2, "] is activated at the moment. ", ScreenManager.screenPos, Color.Black);

                    ScreenManager.screenPos.X = 550.0f;
                    ScreenManager.screenPos.Y = 540.0f;
                    spritebatch.DrawString(font2, "Press", ScreenManager.screenPos, Color.Black);
                    ScreenManager.DrawCommonSprite(spritebatch, textMenu, 640, 550, 971, 1245, 59, 61, 30, 30, 0.7f, 0);

                    ScreenManager.screenPos.X = 670.0f;
                    ScreenManager.screenPos.Y = 540.0f;
                    spritebatch.DrawString(font2, "to continue trial game.", ScreenManager.screenPos, Color.Black);




                    spritebatch.End();
                }
                else
                {
                    //일반
                    spritebatch.Begin(SpriteBlendMode.AlphaBlend);

                    // The result layout has three weapon blocks of four rows each (shots, hits,
                    // hit percentage and score), then the per-player total. The labels are drawn
                    // once at x 250, and each player gets a column of right-aligned numbers.
                    ScreenManager.DrawCommonSprite(spritebatch, scoreComplateLevel, 0, 0, 0, 0, scoreComplateLevel.Width, scoreComplateLevel.Height, 0.0f, 0.0f, 1.0f, 0);

                    //플레이어 카운터 아이콘
                    ScreenManager.DrawCommonSprite(spritebatch, textMenu, 170, 230, 1422, 2325, 285, 185, 142, 92, 0.55f, 0);
                    ScreenManager.DrawCommonSprite(spritebatch, textMenu, 170, 350, 1140, 2265, 278, 278, 139, 139, 0.55f, 0);
                    ScreenManager.DrawCommonSprite(spritebatch, textMenu, 170, 490, 839, 2266, 295, 269, 147, 134, 0.55f, 0);

                    //score text
                    myColor.R = 0;
                    // Each weapon block gets its own label colour. Only R, G and B change between
                    // blocks, while myColor's alpha keeps the fade value.
                    myColor.G = 233;
                    myColor.B = 239;
                    myColor.A = alpha;
                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 150.0f;
                    spritebatch.DrawString(font, "Shoot", ScreenManager.screenPos, myColor);

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 180.0f;
                    spritebatch.DrawString(font, "Hit", ScreenManager.screenPos, myColor);

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 210.0f;
                    spritebatch.DrawString(font, "%", ScreenManager.screenPos, myColor);

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 240.0f;
                    spritebatch.DrawString(font, "Score", ScreenManager.screenPos, myColor);

                    myColor.R = 255;
                    myColor.G = 15;
                    myColor.B = 177;

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 285.0f;
                    spritebatch.DrawString(font, "Shoot", ScreenManager.screenPos, myColor);

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 315.0f;
                    spritebatch.DrawString(font, "Hit", ScreenManager.screenPos, myColor);

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 345.0f;
                    spritebatch.DrawString(font, "%", ScreenManager.screenPos, myColor);

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 375.0f;
                    spritebatch.DrawString(font, "Score", ScreenManager.screenPos, myColor);


                    myColor.R = 255;
                    myColor.G = 255;
                    myColor.B = 223;

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 420.0f;
                    spritebatch.DrawString(font, "Shoot", ScreenManager.screenPos, myColor);

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 450.0f;
                    spritebatch.DrawString(font, "Hit", ScreenManager.screenPos, myColor);

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 480.0f;
                    spritebatch.DrawString(font, "%", ScreenManager.screenPos, myColor);

                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 510.0f;
                    spritebatch.DrawString(font, "Score", ScreenManager.screenPos, myColor);

                    myColor.R = 255;
                    myColor.G = 255;
                    myColor.B = 255;
                    ScreenManager.screenPos.X = 250.0f;
                    ScreenManager.screenPos.Y = 550.0f;
                    spritebatch.DrawString(font2, "Total", ScreenManager.screenPos, myColor);
                    //find player max score as 1P
                    for (int p = 0; p < GamePlayManager.totalPlayer; p++)
                    {
                        // This finds the top scorer among the first totalPlayer weapons. The first
                        // sets the baseline, and later ones replace it only when strictly higher,
                        // so a tie goes to the earlier entry: scores 300, 500, 500 pick the
                        // second.
                        if (p == 0)
                        {
                            maxPlayerScore = gamePlayMenager.playerWeapons[p].playerIndex;
                            maxScore = gamePlayMenager.playerWeapons[p].playerScore;
                        }
                        else
                        {
                            if (gamePlayMenager.playerWeapons[p].playerScore > maxScore)
                            {
                                maxPlayerScore = gamePlayMenager.playerWeapons[p].playerIndex;
                                maxScore = gamePlayMenager.playerWeapons[p].playerScore;
                            }
                        }
                    }
                    //draw player score
                    int spaceBufx = 600;
                    // totalScore is rebuilt from zero on every draw by summing each player's
                    // playerScore in the loop below.
                    totalScore = 0;

                    for (int p = 0; p < GamePlayManager.totalPlayer; p++)
                    {
                        // Each column's right edge depends on the player count: one player at 750;
                        // two at 700 and 990; three at 500, 750 and 1000; four at 480, 660, 840
                        // and 1020.
                        if (GamePlayManager.totalPlayer == 1)
                        {
                            spaceBufx = 750;
                        }
                        else if (GamePlayManager.totalPlayer == 2)
                        {
                            if (p == 0)
                                spaceBufx = 700;
                            else if (p == 1)
                                spaceBufx = 990;
                        }
                        else if (GamePlayManager.totalPlayer == 3)
                        {
                            if (p == 0)
                                spaceBufx = 500;
                            else if (p == 1)
                                spaceBufx = 750;
                            else if (p == 2)
                                spaceBufx = 1000;
                        }
                        else if (GamePlayManager.totalPlayer == 4)
                        {
                            if (p == 0)
                                spaceBufx = 480;
                            else if (p == 1)
                                spaceBufx = 660;
                            else if (p == 2)
                                spaceBufx = 840;
                            else if (p == 3)
                                spaceBufx = 1020;

                        }
                        // Each pad index picks its own icon from textMenu and its text colour. In
                        // vs mode the top scorer also gets the large icon at (650, 80), with its
                        // score beside it at (850, 80).
                        if (gamePlayMenager.playerWeapons[p].playerIndex == PlayerIndex.One)
                        {
                            if (GamePlayManager.gamePlayMode == GamePlayMode.vs && gamePlayMenager.playerWeapons[p].playerIndex == maxPlayerScore)
                            {

                                ScreenManager.DrawCommonSprite(spritebatch, textMenu, 650, 80, 93, 1523, 85, 83, 42, 41, 1.1f, 0);
                                scorePos.X = 850;
                                scorePos.Y = 80;

                                myColor.R = 255;
                                myColor.G = 255;
                                myColor.B = 255;
                                // DrawGameScore takes scorePos by reference, and the position is
                                // set again before every call.
                                numberManager.DrawGameScore(ref scorePos, 2, 1.1f, gamePlayMenager.playerWeapons[p].playerScore, myColor);

                            }
                            // The small player icon sits 80 px left of the column's right edge, at
                            // the height of the first row.
                            ScreenManager.DrawCommonSprite(spritebatch, textMenu, spaceBufx - 80, 150, 93, 1523, 85, 83, 42, 41, 0.7f, 0);
                            myColor.R = 0;
                            myColor.G = 128;
                            myColor.B = 255;
                        }
                        else if (gamePlayMenager.playerWeapons[p].playerIndex == PlayerIndex.Two)
                        {
                            if (GamePlayManager.gamePlayMode == GamePlayMode.vs && gamePlayMenager.playerWeapons[p].playerIndex == maxPlayerScore)
                            {

                                ScreenManager.DrawCommonSprite(spritebatch, textMenu, 650, 80, 377, 1523, 87, 84, 43, 42, 1.1f, 0);
                                scorePos.X = 850;
                                scorePos.Y = 80;

                                myColor.R = 255;
                                myColor.G = 255;
                                myColor.B = 255;
                                numberManager.DrawGameScore(ref scorePos, 3, 1.1f, gamePlayMenager.playerWeapons[p].playerScore, myColor);

                            }

                            ScreenManager.DrawCommonSprite(spritebatch, textMenu, spaceBufx - 80, 150, 377, 1523, 87, 84, 43, 42, 0.7f, 0);
                            myColor.R = 233;
                            myColor.G = 13;
                            myColor.B = 233;
                        }

                        else if (gamePlayMenager.playerWeapons[p].playerIndex == PlayerIndex.Three)
                        {

                            if (GamePlayManager.gamePlayMode == GamePlayMode.vs && gamePlayMenager.playerWeapons[p].playerIndex == maxPlayerScore)
                            {
                                ScreenManager.DrawCommonSprite(spritebatch, textMenu, 650, 80, 674, 1522, 91, 88, 45, 44, 1.1f, 0);
                                scorePos.X = 850;
                                scorePos.Y = 80;

                                myColor.R = 255;
                                myColor.G = 255;
                                myColor.B = 255;
                                numberManager.DrawGameScore(ref scorePos, 4, 1.1f, gamePlayMenager.playerWeapons[p].playerScore, myColor);
                            }
                            ScreenManager.DrawCommonSprite(spritebatch, textMenu, spaceBufx - 80, 150, 674, 1522, 91, 88, 45, 44, 0.7f, 0);
                            myColor.R = 179;
                            myColor.G = 239;
                            myColor.B = 14;

                        }
                        else if (gamePlayMenager.playerWeapons[p].playerIndex == PlayerIndex.Four)
                        {
                            if (GamePlayManager.gamePlayMode == GamePlayMode.vs && gamePlayMenager.playerWeapons[p].playerIndex == maxPlayerScore)
                            {
                                ScreenManager.DrawCommonSprite(spritebatch, textMenu, 650, 80, 954, 1522, 87, 86, 43, 43, 1.1f, 0);
                                scorePos.X = 850;
                                scorePos.Y = 80;

                                myColor.R = 255;
                                myColor.G = 255;
                                myColor.B = 255;
                                numberManager.DrawGameScore(ref scorePos, 5, 1.1f, gamePlayMenager.playerWeapons[p].playerScore, myColor);
                            }
                            ScreenManager.DrawCommonSprite(spritebatch, textMenu, spaceBufx - 80, 150, 954, 1522, 87, 86, 43, 43, 0.7f, 0);
                            myColor.R = 254;
                            myColor.G = 15;
                            myColor.B = 255;

                        }

                        string tmpText = gamePlayMenager.playerWeapons[p].weapon01.totalShot.ToString();
                        // Numbers are right-aligned: each one starts at the column edge minus its
                        // measured width, so a number 40 px wide in the 750 column starts at x
                        // 710.
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 150.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);

                        tmpText = gamePlayMenager.playerWeapons[p].weapon01.shotHit.ToString();
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 180.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);

                        // The hit rate is shown in percent with three decimals. With zero shots
                        // the float division gives NaN or infinity, so the value is replaced by 0.
                        // For example, 7 hits from 20 shots gives 35.000.
                        float per1w1 = ((float)gamePlayMenager.playerWeapons[p].weapon01.shotHit / (float)gamePlayMenager.playerWeapons[p].weapon01.totalShot) * 100;
                        if (gamePlayMenager.playerWeapons[p].weapon01.totalShot == 0)
                            per1w1 = 0;
                        tmpText = string.Format("{0:0.000}", per1w1);
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 210.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);

                        tmpText = gamePlayMenager.playerWeapons[p].weapon01.score.ToString();
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 240.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);

                        //player 1 weapon 1 score done
                        //player 1 weapon 2 score
                        tmpText = gamePlayMenager.playerWeapons[p].weapon02.totalShot.ToString();
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 285.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);

                        tmpText = gamePlayMenager.playerWeapons[p].weapon02.shotHit.ToString();
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 315.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);

                        float per1w2 = ((float)gamePlayMenager.playerWeapons[p].weapon02.shotHit / (float)gamePlayMenager.playerWeapons[p].weapon02.totalShot) * 100;
                        if (gamePlayMenager.playerWeapons[p].weapon02.totalShot == 0)
                            per1w2 = 0;
                        tmpText = string.Format("{0:0.000}", per1w2);
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 345.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);

                        tmpText = gamePlayMenager.playerWeapons[p].weapon02.score.ToString();
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 375.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);


                        //player 1 weapon 2 score done
                        //player 1 weapon 3 score
                        tmpText = gamePlayMenager.playerWeapons[p].weapon03.totalShot.ToString();
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 420.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);

                        tmpText = gamePlayMenager.playerWeapons[p].weapon03.shotHit.ToString();
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 450.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);

                        float per1w3 = ((float)gamePlayMenager.playerWeapons[p].weapon03.shotHit / (float)gamePlayMenager.playerWeapons[p].weapon03.totalShot) * 100;
                        if (gamePlayMenager.playerWeapons[p].weapon03.totalShot == 0)
                            per1w3 = 0;
                        tmpText = string.Format("{0:0.000}", per1w3);
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 480.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);

                        tmpText = gamePlayMenager.playerWeapons[p].weapon03.score.ToString();
                        ScreenManager.screenPos.X = spaceBufx - font.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 510.0f;
                        spritebatch.DrawString(font, tmpText, ScreenManager.screenPos, myColor);


                        //player 1 weapon 3 score done
                        //player 1 total score

                        tmpText = gamePlayMenager.playerWeapons[p].playerScore.ToString();
                        // The total row uses the larger font2 and is measured with that same font,
                        // so it still lines up on the column edge.
                        ScreenManager.screenPos.X = spaceBufx - font2.MeasureString(tmpText).X;
                        ScreenManager.screenPos.Y = 550.0f;
                        spritebatch.DrawString(font2, tmpText, ScreenManager.screenPos, myColor);

                        totalScore += gamePlayMenager.playerWeapons[p].playerScore;
                        //player 1 total score done

                    }
                    // In single and coop modes, the combined total of all players is shown at the
                    // top in place of the vs winner.
                    if (GamePlayManager.gamePlayMode == GamePlayMode.single || GamePlayManager.gamePlayMode == GamePlayMode.coop)
                    {
                        ScreenManager.DrawCommonSprite(spritebatch, textMenu, 600, 80, 294, 1788, 281, 102, 140, 51, 0.8f, 0);
                        scorePos.X = 900;
                        scorePos.Y = 85;

                        myColor.R = 255;
                        myColor.G = 255;
                        myColor.B = 255;
                        numberManager.DrawGameScore(ref scorePos, 1, 1.1f, totalScore, myColor);
                    }

                    //continue button
                    ScreenManager.DrawCommonSprite(spritebatch, textMenu, 250, 635, 108, 1243, 60, 63, 30, 31, pauseMenuScale - 0.3f, 0);
                    // The button icon just drawn pulses at pauseMenuScale − 0.3, between 0.7 and
                    // 0.85, while its label stays at 0.7; the second button below follows the same
                    // rule.
                    ScreenManager.DrawCommonSprite(spritebatch, textMenu, 390, 640, 27, 2613, 243, 84, 121, 42, 0.7f, 0);

                    //to continue save and exit
                    ScreenManager.DrawCommonSprite(spritebatch, textMenu, 750, 635, 690, 1244, 66, 65, 33, 32, pauseMenuScale - 0.3f, 0);
                    ScreenManager.DrawCommonSprite(spritebatch, textMenu, 890, 640, 290, 2615, 272, 81, 136, 40, 0.7f, 0);

                    // The saving indicator appears only during the two save stages and pulses at
                    // pauseMenuScale − 0.2, between 0.8 and 0.95.
                    if (gamePlayStage == GamePlayStage.saveToRestart || gamePlayStage == GamePlayStage.saveToContinue)
                    {
                        //show saving scaling
                        ScreenManager.DrawCommonSprite(spritebatch, textMenu, 1100, 650, 1156, 628, 228, 192, 114, 96, pauseMenuScale - 0.2f, 0);
                    }

                    //show new record
                    if (GamePlayManager.isNewRecord)
                    {
                        // The new-record badge shrinks from 2.0 by 0.1 per frame until it is no
                        // longer above 0.8, which takes about twelve frames. Its drawn scale
                        // subtracts the pulse, so it starts near 2.0 and then swings between
                        // roughly 0.65 and 0.8.
                        if (newRecordScale > 0.8f)
                        {
                            newRecordScale -= 0.1f;
                        }
                        ScreenManager.DrawCommonSprite(spritebatch, textMenu, 1050, 90, 566, 2944, 276, 70, 138, 35, newRecordScale + 1.0f - pauseMenuScale, 0);
                    }

                    //menu_Score complete
                    spritebatch.End();
                }
            }
        }
        #endregion
    }
}
