/*
 * Runs one level of gameplay. It loads the level's content, creates one PlayerWeapon for each
 * active player slot, and drives the update and draw for each frame. The calls must come in this
 * order: the constructor, then initLevelData, then initLevel, which starts three worker threads
 * and the music. After that, Update and Draw run every frame, and RestartData replays the level.
 * Update wakes the enemy, weapon and particle workers through pairs of AutoResetEvents and does
 * camera, level, audio and HUD work on the calling thread. It joins only the enemy worker;
 * DrawGamePlay joins the other two before rendering and then applies bloom. Static fields hold the
 * level id and the player slots shared with other screens.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using fernEngine;
using fernEngine.MyEffect;
using fernEngine.utils;
using House_Of_Cockroach.Cam;
using House_Of_Cockroach.GamePlay.Enemy;
using House_Of_Cockroach.Screen;
using House_Of_Cockroach.Storage;

namespace House_Of_Cockroach.GamePlay
{
    public class GamePlayManager
    {
        /// <summary>
        /// Static, so it must be set before initLevelData. It picks the asset
        /// "Data\commonLevel\common"+LevelID (for example "common2") and the song number.
        /// </summary>
        public static int LevelID = 2;//level id

        public static GamePlayMode gamePlayMode = GamePlayMode.single;
        #region Variable

        /// <summary>
        /// initLevelData reads these slot flags to decide which PlayerWeapons to create, so they
        /// must be set before it runs.
        /// </summary>
        public static bool player1Active = false;
        public static bool player2Active = false;
        public static bool player3Active = false;
        public static bool player4Active = false;

        Game game;

        /// <summary>
        /// Recomputed by initLevelData. Afterwards it equals playerWeapons.Count.
        /// </summary>
        public static short totalPlayer;

        public static readonly int screenWidth = 1280; //management of camera for each player
        public static readonly int screenHeight = 720;


        /// //////////////////////MANAGEMENT GAMEPLAY ////////////
        public static bool isStageClear;
        public static bool isNewRecord;
        public myCamera camera;//camera ingame
        /// <summary>
        /// Gates both Update and Draw. It stays false until initLevel or RestartData sets it.
        /// </summary>
        public bool isFlagStart;//flag to start gameplay loop or not
        protected ContentManager gamePlayContent;// ingame contentmanager
        protected HOCData.Sky sky;// background sky
        protected Level level;//level of the game
        protected FlyingCamEditor flyCamEditor;//manage the game loop, this variable is legacy from level editor
        protected Enemy. WaypointMovingEnemy waypointMovingEnemy;//manage all moving enemy
        public List<PlayerWeapon> playerWeapons;//manage players

        protected HudGamePlay hudGamePlay;//manage hud of in game
        protected ParticleManager particleManager;//manage game particle

        /// <summary>
        /// Receives the resolved back buffer each frame and is the input to the bloom pass.
        /// </summary>
        protected ResolveTexture2D res;
        protected RenderTarget2D rt;
        protected RenderTarget2D rt2;
        
        private BloomEffect blom;
        private Texture2D bloomResult;
        private GameTime gamePlayGameTime;
        protected HOCData.ShareData.LevelData levelData;
        DepthStencilBuffer previousDepthStencil;
        #endregion

        #region for multithreading cpu
        /// <summary>
        /// These counters are fields, not locals. The collision worker loops with i (initLevelData
        /// also uses it, before the workers start), the particle worker uses j, and DrawGamePlay
        /// uses drawI.
        /// </summary>
        int i, j, drawI;
        private Thread movingEnemyThread;
        private Thread collistion;
        private Thread particleThread;
        /// <summary>
        /// Each worker has a start/stop event pair. The main thread Sets start, the worker's
        /// WaitOne returns, the worker runs one pass, and then it Sets stop. An AutoResetEvent
        /// resets after releasing one waiter, so each Set allows exactly one pass and each WaitOne
        /// on stop consumes one finished pass.
        /// </summary>
        private AutoResetEvent movingEnemyUpdateStart;
        private AutoResetEvent movingEnemyUpdateStop;
        private AutoResetEvent collistionUpdateStart;
        private AutoResetEvent collistionUpdateStop;
        private AutoResetEvent particleUpdateStart;
        private AutoResetEvent particleUpdateStop;
        /// <summary>
        /// The worker loops test this only at the top of each pass. A worker blocked in WaitOne
        /// does not see a change until it is signalled again.
        /// </summary>
        private bool _stopThreads;
        #endregion

        #region music

        Song mySong;
        #endregion

        /// <summary>
        /// Maps PlayerIndex to one of the four flags. Any other value changes nothing.
        /// </summary>
        public static void SetPlayerActive(PlayerIndex playerIndex, bool active)
        {
            if (playerIndex == PlayerIndex.One) player1Active = active;
            else if (playerIndex == PlayerIndex.Two) player2Active = active;
            else if (playerIndex == PlayerIndex.Three) player3Active = active;
            else if (playerIndex == PlayerIndex.Four) player4Active = active;
        }

        /// <summary>
        /// Returns false for any value outside One to Four.
        /// </summary>
        public static bool IsPlayerActive(PlayerIndex playerIndex)
        {
            if (playerIndex == PlayerIndex.One) return player1Active;
            else if (playerIndex == PlayerIndex.Two) return player2Active;
            else if (playerIndex == PlayerIndex.Three) return player3Active;
            else if (playerIndex == PlayerIndex.Four) return player4Active;
            else return false;
        }
        /// <summary>
        /// Level assets go through this separate ContentManager so initLevelData can unload them
        /// together without touching content loaded elsewhere.
        /// </summary>
        public GamePlayManager(Game game)
        {
            this.game = game;
            

            isFlagStart = false;
            gamePlayContent = new ContentManager(game.Services, "Content");

            // Initialize the Bounding Sphere Renderer
            BoundingSphereRenderer.InitializeGraphics(game.GraphicsDevice, 100);
        }

        public void initLevelData()
        {
            // Unloading first disposes every asset the previous level loaded through
            // gamePlayContent. The references are dropped after that, so nothing points at
            // disposed content.
            gamePlayContent.Unload();
            
            //if there is a data, set to null for memory efficiency and give the possibility to launch garbage collector if needed
            camera = null;
            level = null;
            sky = null;
            flyCamEditor = null;
            waypointMovingEnemy = null;
            if(playerWeapons!=null)
            playerWeapons.Clear();
            playerWeapons = null;
            // Forcing a collection after dropping the old objects lets the previous level be
            // reclaimed before the new one is loaded.
            GC.Collect();
            
            XNAUtils.Init();

            
            camera = new myCamera(game, new Vector3(100, 100, -100), new Vector3(100, 100, -200), Vector3.Up);

            levelData = gamePlayContent.Load<HOCData.ShareData.LevelData>
                                  ("Data\\commonLevel\\common"+LevelID);


            // Next(2) returns 0 or 1, so sky07 and sky08 are equally likely.
            int randomTexture = Game1.random.Next(2); //to create a texture for background sky
            if (randomTexture == 0)
                sky = gamePlayContent.Load<HOCData.Sky>("Textures\\sky07");
            else
            {
                sky = gamePlayContent.Load<HOCData.Sky>("Textures\\sky08");
            }


            
            // Level, the enemy manager and particleManager must exist before the weapons, because
            // each PlayerWeapon receives level, waypointMovingEnemy.movingEnemies and
            // particleManager.
            level = new Level(game, levelData, gamePlayContent);
            
            
            flyCamEditor = new FlyingCamEditor(game, camera, gamePlayContent);
 
            waypointMovingEnemy = new WaypointMovingEnemy(game, gamePlayContent);

            particleManager = new ParticleManager(game,gamePlayContent);
            playerWeapons = new List<PlayerWeapon>();
            
            //spawn weapon

            totalPlayer = 0; //how many player in the level
            // The slots are checked from One to Four, so list order follows slot order. For
            // example, with only players Two and Four active, playerWeapons[0] is Two,
            // playerWeapons[1] is Four, and totalPlayer is 2.
            if (player1Active)
            {
                playerWeapons.Add(
                    new PlayerWeapon(game, gamePlayContent, PlayerIndex.One, level, waypointMovingEnemy.movingEnemies, particleManager));
                totalPlayer += 1;
            }
            if (player2Active)
            {
                playerWeapons.Add(
                    new PlayerWeapon(game, gamePlayContent, PlayerIndex.Two, level, waypointMovingEnemy.movingEnemies, particleManager));
                totalPlayer += 1;
            }
            if (player3Active)
            {
               
                playerWeapons.Add(
                    new PlayerWeapon(game, gamePlayContent, PlayerIndex.Three, level, waypointMovingEnemy.movingEnemies, particleManager));
                totalPlayer += 1;
            }
            if (player4Active)
            {
                playerWeapons.Add(
                    new PlayerWeapon(game, gamePlayContent, PlayerIndex.Four, level, waypointMovingEnemy.movingEnemies, particleManager));
                totalPlayer += 1;
            }

            
            for (i = 0; i < playerWeapons.Count; i++)
            {
                playerWeapons[i].InitCurPoint();
            }

            // Needs the finished weapon list and flyCamEditor.totalTime, so it must come after
            // both are created.
            hudGamePlay = new HudGamePlay(game, gamePlayContent, playerWeapons, flyCamEditor.totalTime);

            gamePlayGameTime = new GameTime();
            PresentationParameters pp = game.GraphicsDevice.PresentationParameters;

            res = GfxComponent.CreateResolveTexture(game.GraphicsDevice, 1, pp.BackBufferFormat);

            rt = GfxComponent.CreateRenderTarget(game.GraphicsDevice, 1, pp.BackBufferFormat);

            rt2 = GfxComponent.CreateRenderTarget(game.GraphicsDevice, 1, pp.BackBufferFormat);
       

            
            blom = new BloomEffect(game);
            blom.Initialize();
            blom.LoadContent(gamePlayContent);
            // First the preset named by the level's settingType is selected. Then the level's own
            // bloom values are copied into PresetSettings[6].
            blom.SetBloomSetting(levelData.bloomData.settingType);

            BloomSetting.PresetSettings[6].BloomThreshold=levelData.bloomData.BloomThreshold;
            BloomSetting.PresetSettings[6].BlurAmount = levelData.bloomData.BlurAmount;
            BloomSetting.PresetSettings[6].BloomIntensity = levelData.bloomData.BloomIntensity;
            BloomSetting.PresetSettings[6].BaseIntensity = levelData.bloomData.BaseIntensity;
            BloomSetting.PresetSettings[6].BloomSaturation = levelData.bloomData.BloomSaturation;
            BloomSetting.PresetSettings[6].BaseSaturation = levelData.bloomData.BaseSaturation;

            //if it is boss fight, there is another bgm inside the game
            int mySongID;
            // Worked values: LevelID 2 or 8 plays song 0, 5 plays song 5, and 11 plays song 4 (11
            // % 7).
            if (LevelID < 4 ||(LevelID>=7 && LevelID<11))
                mySongID = 0;
            else
                mySongID = LevelID % 7;

            mySong = gamePlayContent.Load<Song>("Song\\"+ mySongID);


            #region multithreading cpu
            // The threads are only created here; initLevel starts them. A Thread can be started
            // only once, so initLevel must run exactly once after each initLevelData.
            movingEnemyUpdateStart = new AutoResetEvent(false);
            movingEnemyUpdateStop = new AutoResetEvent(false);
            movingEnemyThread = new Thread(UpdateMovingWaypoint);
            collistionUpdateStart = new AutoResetEvent(false);
            collistionUpdateStop = new AutoResetEvent(false);
            collistion = new Thread(UpdateCollistion);
            particleUpdateStart = new AutoResetEvent(false);
            particleUpdateStop = new AutoResetEvent(false);
            particleThread = new Thread(UpdateParticle);
            #endregion
            isStageClear = false;
            GC.Collect();

        }

        //initialize the level, and thread
        public void initLevel()
        {
            // The projection uses the level's far plane distance, so levelData must already be
            // loaded.
            camera.CreateProjection(levelData.farPlanDis);
            _stopThreads = false;
            movingEnemyThread.Start();
            collistion.Start();
            particleThread.Start();
            
            MediaPlayer.Volume = 1.0f;
            MediaPlayer.IsRepeating = true;
            // When sound is disabled the song is muted but Play still runs, so the song keeps
            // advancing while silent.
            if (!StorageManager.myConfig.SoundEnable)
                MediaPlayer.IsMuted = true;
            MediaPlayer.Play(mySong);
            isFlagStart = true;
        }

        //restart the level, if player failed
        public void RestartData()
        {
            // Keeps the running threads and restarts each component in place. hudGamePlay.Restart
            // reads flyCamEditor.totalTime, so flyCamEditor is restarted first.
            isStageClear = false;
            flyCamEditor.Restart();
            waypointMovingEnemy.Restart();
            for (int i = 0; i < playerWeapons.Count; i++)
            {
                playerWeapons[i].Restart();
            }
            hudGamePlay.Restart(flyCamEditor.totalTime);
            // Unlike initLevel, the song restarts only when sound is enabled.
            if (StorageManager.myConfig.SoundEnable)
                MediaPlayer.Play(mySong);

            // Resetting all six events clears any signal left over from the frame the restart
            // interrupted. Otherwise a stale signal could release a worker or satisfy a join
            // early.
            movingEnemyUpdateStart.Reset();
            movingEnemyUpdateStop.Reset();
            collistionUpdateStart.Reset();
            collistionUpdateStop.Reset();
            particleUpdateStart.Reset();
            particleUpdateStop.Reset();
            isFlagStart = true;
        }
        
        //clear all data when exit
        public void UnloadContent()
        {
            // Only the workers are stopped here; gamePlayContent is not unloaded.
            CloseThread();
        }

        private void UpdateParticle()
        {
            // Pins this worker to hardware thread 5. The three workers use threads 3, 4 and 5.
            Thread.CurrentThread.SetProcessorAffinity(new[] { 5 }); //CPU 5
            while (!_stopThreads)
            {
                particleUpdateStart.WaitOne();
                particleManager.Update(gamePlayGameTime);

                // Bullet-hit updates for each weapon's weapon01 run in this worker, alongside the
                // particle update, not in the collision worker.
                for (j = 0; j < playerWeapons.Count; j++)
                {
                    playerWeapons[j].weapon01.UpdateMovingBulletHit2(camera,gamePlayGameTime);
                }
                particleUpdateStop.Set();
            }
        }

        private void UpdateCollistion()
        {
            Thread.CurrentThread.SetProcessorAffinity(new[] { 4 }); //CPU 4
            while (!_stopThreads)
            {
                collistionUpdateStart.WaitOne();

                for (i = 0; i < playerWeapons.Count; i++)
                {
                    // Runs the full PlayerWeapon.Update for every weapon, against the camera the
                    // main thread updated before signalling.
                    playerWeapons[i].Update(camera, gamePlayGameTime);
                }
                collistionUpdateStop.Set();
            }
        }

        private void UpdateMovingWaypoint()
        {
            Thread.CurrentThread.SetProcessorAffinity(new[] { 3 }); //CPU 3
            while (!_stopThreads)
            {
                movingEnemyUpdateStart.WaitOne();
                waypointMovingEnemy.Update(camera, gamePlayGameTime);
                movingEnemyUpdateStop.Set();
            }
        }

        //close the thread manually, if game closed surely
        public void CloseThread()
        {
            // The null checks skip any thread that was never created, for example when CloseThread
            // runs before initLevelData.
            if (movingEnemyThread != null)
            {
                movingEnemyUpdateStart.Close();
                movingEnemyUpdateStop.Close();
                movingEnemyThread.Abort();
            }
            if (collistion != null)
            {
                collistionUpdateStart.Close();
                collistionUpdateStop.Close();
                collistion.Abort();
            }
            if (particleThread != null)
            {
                particleUpdateStart.Close();
                particleUpdateStop.Close();
                particleThread.Abort();
            }
        }
        /// <summary>
        /// Update the physic, using multithreadin cpu
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // Returns before touching camera or any worker event when the level has not started.
            if (!isFlagStart) return;
            // The workers read this field and the camera, so both must be updated before their
            // start events are signalled.
            gamePlayGameTime = gameTime;
            //management camera and level
            camera.Update(gamePlayGameTime);
            flyCamEditor.Update(gamePlayGameTime);

            //for multithreading cpu
            movingEnemyUpdateStart.Set();
            collistionUpdateStart.Set();
            particleUpdateStart.Set();

            // Runs on the main thread while the three workers process the same frame.
            level.Update(camera, gamePlayGameTime);
                

            //audio
            ScreenManager.audioManager.Listener.Forward = camera.GetCameraDirection;
            // The listener takes the camera's pose and velocity each frame, so 3D cues are heard
            // relative to the camera.
            ScreenManager.audioManager.Listener.Up = camera.GetCameraUp;
            ScreenManager.audioManager.Listener.Position = camera.cameraPosition;
            ScreenManager.audioManager.Listener.Velocity = camera.camVelocity;

            // Only the enemy worker is joined here. The weapon and particle workers keep running
            // past Update and are joined in DrawGamePlay, which must therefore follow each Update.
            hudGamePlay.Update(gamePlayGameTime);

            //wait threading for join
            movingEnemyUpdateStop.WaitOne();

        }
        /// <summary>
        /// Draw gameplay in 3D and HUD
        /// </summary>
        /// <param name="gameTime">updated via screen manager</param>
        public void DrawGamePlay(GameTime gameTime)
        {
            // Joining here, before the weapons and particles are drawn, keeps Draw from reading
            // them while their workers still update them.
            particleUpdateStop.WaitOne();
            collistionUpdateStop.WaitOne();

            // Draw order: sky as the background, then level, enemies, each weapon, and particles
            // last.
            sky.Draw(camera.view, camera.projection); //background
            level.Draw(camera);
            waypointMovingEnemy.Draw(camera, gameTime);
            drawI = 0;
            for (;drawI<playerWeapons.Count; drawI++)
            {
                playerWeapons[drawI].Draw(camera, gameTime);
            }
            particleManager.Draw(camera, gameTime);
            
            
            //Bloom Post Processing
            SpriteBatch batch = ((Game1)game).spriteBatch;

            // Copies the finished 3D frame into res. The bloom result built from it is then drawn
            // as a quad over the screen.
            game.GraphicsDevice.ResolveBackBuffer(res);
            
            // The depth stencil buffer is saved before bloom and put back at 421, so the HUD draws
            // with the same depth buffer as the 3D pass.
            previousDepthStencil = game.GraphicsDevice.DepthStencilBuffer;
            //set blom settings
            bloomResult = blom.GenBloomResult(batch, res);
            //end of set blom type
            SpriteBatchHelper.DrawNoEffectQuad(batch, bloomResult);
            game.GraphicsDevice.DepthStencilBuffer = previousDepthStencil;
            //end of Bloom Post Processing

            hudGamePlay.Draw(gameTime);
        }
        /// <summary>
        /// Draw gameplay in 3D and HUD check loading data has been executed
        /// </summary>
        /// <param name="gameTime">updated via screen manager</param>
        public void Draw(GameTime gameTime)
        {
            // DrawGamePlay has no guard of its own. Before initLevel no worker is running to Set
            // the stop events it waits on, so this check must stay in front of it.
            if (!isFlagStart) return;
            DrawGamePlay(gameTime);
        }
    }

}
