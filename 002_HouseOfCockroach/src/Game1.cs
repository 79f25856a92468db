using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using House_Of_Cockroach.MyGamePad;
using fernEngine.utils;
using House_Of_Cockroach.Screen;

namespace House_Of_Cockroach
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        public SpriteBatch spriteBatch;

        public ScreenManager screenManager;

        public static int gameCurState;
        public static bool gameStateFirstTimeEnter;

        public static Random random;
		
		/// <summary>
		/// Sets up a 1280x720 back buffer; the menu's hard-coded pixel positions assume this size.
		/// </summary>
		public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            // High Definition support device xbox and PC
            // 16:9 ratio 
            graphics.PreferMultiSampling = true; 

            Content.RootDirectory = "Content";

            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // select the stenncil mode
            graphics.PreferredDepthStencilFormat = XNAUtils.SelectStencilMode();

            // update all setting
            graphics.ApplyChanges();

            Components.Add(new GamerServicesComponent(this));

            // Starts in state 1 with the entry flag set, so the first screen runs its one-time
            // setup.
            gameCurState = 1;
            gameStateFirstTimeEnter = true;
        }

        //
        // Called when the game should initialize the required data such as screen etc. 
        // 
        protected override void Initialize()
        {
            base.Initialize();
        }

        //
        // Called when the game first time start to setup content
        //
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            random = new Random();

            screenManager = new ScreenManager(this);

            // always last one
            GamePadManager.InitData();
        }

        // Called when high score data has been loaded 
        private static void LoadHighScoresCallback(IAsyncResult result)
        {

        }

        //
        // Called on unload content 
        //
        protected override void UnloadContent()
        {
            screenManager.UnloadContent();
        }

        //
        // Called when the game should update itself 
        // 
        protected override void Update(GameTime gameTime)
        {            
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            base.Update(gameTime);

            screenManager.Update(gameTime);

            // The previous pad state is saved only after screens update, so the press checks made
            // this frame compare against last frame.
            GamePadManager.SaveOldState();          
        }

        //
        // Called when the game should draw itself. 
        // 
        protected override void Draw(GameTime gameTime) 
        { 
            GraphicsDevice.Clear(Color.White);

            base.Draw(gameTime);

            screenManager.Draw(gameTime);

            // SpriteBatch changes device render states, so the 3D defaults are restored after all
            // 2D drawing has finished.
            FernRenderState.SetDefault3D(GraphicsDevice); // must set to 3D state to all 2D done drawing else 2D rendering will changed understate of 3D state
        }
    }
}
