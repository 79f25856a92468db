/*
 * Owns one instance of every screen and forwards each Update and Draw to the screen matching
 * Game1.gameCurState; states with no case do nothing. Audio runs on its own background thread in
 * lockstep with the frame. Update hands over the GameTime and wakes that thread, runs the screen
 * update while audio updates in parallel, then blocks until the audio pass ends. Static fields
 * share the player who pressed start, the audio manager, and scratch values for DrawCommonSprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using House_Of_Cockroach.Sound;
using House_Of_Cockroach.Storage;
using House_Of_Cockroach.GamePlay;
using House_Of_Cockroach.GamePlay.Enemy;
using fernEngine.physics;
using fernEngine.utils;
using fernEngine.camera;

using System.Threading;
namespace House_Of_Cockroach.Screen
{
    public class ScreenManager
    {
        protected Game game;

        /// <summary>
        /// Not assigned in this class. StorageManager reads it to pick the signed-in gamer whose
        /// files are loaded and saved.
        /// </summary>
        public static PlayerIndex pressStartPlayer;

        #region Fields
        protected LogoScreen logoScreen;
        protected PressStartScreen pressStartScreen;
        protected MainMenuScreen mainMenuScreen;
        protected CreditScreen creditScreen;
        protected LevelSelectScreen levelScreen;
        protected PlayerSelectScreen playerSelectScreen;

        public OptionScreen optionScreen;

        public GamePlayScreen gamePlayScreen;

        /// <summary>
        /// Shared scratch values for DrawCommonSprite. Because they are static, every caller
        /// overwrites the same copies.
        /// </summary>
        public static Color screenColor;
        public static Vector2 screenPos;
        public static Vector2 screenOrigin;
        public static Rectangle screenRec;
        #endregion

        #region Background Thread
        private Thread audioThread;
        /// <summary>
        /// The start event wakes the audio thread for one pass, and the stop event tells Update
        /// that the pass is done. Both are auto-reset, so each Set releases a single wait.
        /// </summary>
        private AutoResetEvent audioUpdateStart;
        private AutoResetEvent audioUpdateStop;
        /// <summary>
        /// Update writes this before setting the start event, so the audio thread reads the current
        /// frame's time.
        /// </summary>
        private GameTime gamePlayGameTime;

        private bool _stopThreads = false;
        #endregion

        #region Audio Manager
        public static AudioManager audioManager;
        #endregion

        public ScreenManager(Game game)
        {
            this.game = game;
            InitData();
        }

        protected void InitData()
        {
            // Created before the audio thread starts, since that thread calls its Update.
            audioManager = new AudioManager(game);
            logoScreen = new LogoScreen(game);
            pressStartScreen = new PressStartScreen(game);
            mainMenuScreen = new MainMenuScreen(game);
            creditScreen = new CreditScreen(game);
            levelScreen = new LevelSelectScreen(game);
            playerSelectScreen = new PlayerSelectScreen(game);
            gamePlayScreen = new GamePlayScreen(game);
            optionScreen = new OptionScreen(game);

            screenColor = new Color(new Vector4(1f, 1f, 1f, 1f));
            screenPos = Vector2.Zero;
            screenOrigin = Vector2.Zero;
            screenRec = Rectangle.Empty;
            
            _stopThreads = false;

            audioUpdateStart = new AutoResetEvent(false);
            audioUpdateStop = new AutoResetEvent(false);

            // The thread starts at once, then sleeps on audioUpdateStart until the first Update.
            audioThread = new Thread(UpdateAudio);
            audioThread.Start();
        }

        private void UpdateAudio() 
        {
            // An XNA on Xbox 360 call that pins this thread to hardware thread 3.
            Thread.CurrentThread.SetProcessorAffinity(3);

            while (!_stopThreads)
            {
                audioUpdateStart.WaitOne();
                
                // Runs at the same time as the screen update on the main thread, so any data both
                // touch is shared across threads.
                audioManager.Update(gamePlayGameTime);
                
                audioUpdateStop.Set();
            }
        }

        public void Update(GameTime gameTime)
        {
            gamePlayGameTime = gameTime;
            audioUpdateStart.Set();

            switch (Game1.gameCurState)
            {
                case GameState.LogoScreen:
                    logoScreen.Update(gameTime);
                    break;
                case GameState.PressStartScreen:
                    pressStartScreen.Update(gameTime);
                    break;
                case GameState.MainMenuScreen:
                    mainMenuScreen.Update(gameTime);
                    break;
                case GameState.LevelScreen:
                    levelScreen.Update(gameTime);
                    break;
                case GameState.PlayerSelectScreen:
                    playerSelectScreen.Update(gameTime);
                    break;
                case GameState.GamePlayScreen:
                    gamePlayScreen.Update(gameTime);
                    break;
                case GameState.OptionScreen:
                    optionScreen.Update(gameTime);
                    break;
                case GameState.CreditScreen:
                    creditScreen.Update(gameTime);
                    break;

                default:
                    break;
            }
            // Waits for the audio pass started above, so exactly one audio update finishes per
            // call before Update returns.
            audioUpdateStop.WaitOne();
        }

        public void UnloadContent()
        {
            this.gamePlayScreen.UnloadContent();

            // Only the gameplay screen's content is unloaded here. Both events are closed before
            // the thread is aborted.
            if (audioThread != null)
            {
                audioUpdateStart.Close();
                audioUpdateStop.Close();

                audioThread.Abort();
            }
        }

        /// <summary>
        /// Copies the arguments into the static scratch fields, then draws the source rectangle
        /// tinted with whatever screenColor holds (opaque white from InitData), with no flip and
        /// layer depth 1.
        /// </summary>
        public static void DrawCommonSprite(SpriteBatch sprite, Texture2D texture, float posX, float posY, int recX, int recY, int recWidth, int recHight, float oriX, float oriY, float scale, float rot)
        {
            ScreenManager.screenPos.X = posX;
            ScreenManager.screenPos.Y = posY;

            ScreenManager.screenRec.X = recX;
            ScreenManager.screenRec.Y = recY;
            ScreenManager.screenRec.Width = recWidth;
            ScreenManager.screenRec.Height = recHight;

            ScreenManager.screenOrigin.X = oriX;
            ScreenManager.screenOrigin.Y = oriY;

            sprite.Draw(texture, ScreenManager.screenPos, ScreenManager.screenRec, ScreenManager.screenColor, rot, ScreenManager.screenOrigin, scale, SpriteEffects.None, 1f);
        }

        public void Draw(GameTime gameTime)
        {
            switch (Game1.gameCurState)
            {
                case GameState.LogoScreen:
                    logoScreen.Draw(gameTime);
                    break;
                case GameState.PressStartScreen:
                    pressStartScreen.Draw(gameTime);
                    break;
                case GameState.MainMenuScreen:
                    mainMenuScreen.Draw(gameTime);
                    break;
                case GameState.LevelScreen:
                    levelScreen.Draw(gameTime);
                    break;
                case GameState.PlayerSelectScreen:
                    playerSelectScreen.Draw(gameTime);
                    break;
                case GameState.GamePlayScreen:
                    gamePlayScreen.Draw(gameTime);
                    break;
                case GameState.OptionScreen:
                    optionScreen.Draw(gameTime);
                    break;
                case GameState.CreditScreen:
                    creditScreen.Draw(gameTime);
                    break;
                
                default:
                    break;
            }
        }
    }
}
