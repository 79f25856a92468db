// Stand-in for XNA 3.1: Microsoft.Xna.Framework.Game, the fixed-step game loop.
// Run starts the game, then runs one frame every 1/60 s until Exit; Tick runs exactly one frame.
// A background thread started by Run feeds standard input lines to ReadLine.
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        #region Fields
        /// <summary>XNA's default TargetElapsedTime: one frame at 60 Hz.</summary>
        static readonly TimeSpan frameTime = TimeSpan.FromTicks(166667);
        static Thread consoleThread;

        internal GraphicsDeviceManager graphicsDeviceManager;
        GameServiceContainer services;
        ContentManager content;
        GameComponentCollection components;
        GameWindow window;
        TimeSpan totalTime;
        bool started, unloaded, exitRequested;
        #endregion

        public Game()
        {
            services = new GameServiceContainer();
            content = new ContentManager(services);
            components = new GameComponentCollection();
            window = new GameWindow(this);
        }

        #region Properties
        public GameServiceContainer Services { get { return services; } }
        public ContentManager Content { get { return content; } }
        public GameComponentCollection Components { get { return components; } }
        public GameWindow Window { get { return window; } }

        public GraphicsDevice GraphicsDevice
        {
            get { return graphicsDeviceManager == null ? null : graphicsDeviceManager.GraphicsDevice; }
        }
        #endregion

        #region Loop
        /// <summary>
        /// Starts the game, then runs one frame every 1/60 s until Exit is called, then unloads.
        /// </summary>
        public void Run()
        {
            StartConsole();
            if (!started) Start();

            Stopwatch clock = Stopwatch.StartNew();
            long frames = 0;
            while (!exitRequested)
            {
                Tick();
                frames++;
                TimeSpan wait = TimeSpan.FromTicks(frames * frameTime.Ticks) - clock.Elapsed;
                if (wait > TimeSpan.Zero)
                    Thread.Sleep(wait);
            }
            Unload();
        }

        /// <summary>
        /// Runs exactly one frame: the pad input due, Update, Draw. Starts the game first if needed.
        /// </summary>
        public void Tick()
        {
            if (!started) Start();

            GamePad.NextFrame();
            totalTime += frameTime;
            GameTime gameTime = new GameTime(totalTime, frameTime, totalTime, frameTime);
            Update(gameTime);
            Draw(gameTime);
            DrawRecord.EndFrame();
        }

        public void Exit()
        {
            exitRequested = true;
        }

        /// <summary>The game counts as started once Initialize (and so LoadContent) has returned.</summary>
        void Start()
        {
            if (graphicsDeviceManager != null && graphicsDeviceManager.GraphicsDevice == null)
                graphicsDeviceManager.ApplyChanges();
            Initialize();
            started = true;
        }

        void Unload()
        {
            if (started && !unloaded)
            {
                unloaded = true;
                UnloadContent();
            }
        }

        public void Dispose()
        {
            Unload();
            content.Unload();
        }
        #endregion

        #region Overridables
        /// <summary>
        /// Initializes the components, then loads the content, as XNA does.
        /// </summary>
        protected virtual void Initialize()
        {
            foreach (IGameComponent component in components)
                component.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }

        protected virtual void UnloadContent() { }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (IGameComponent component in components)
            {
                GameComponent updateable = component as GameComponent;
                if (updateable != null)
                    updateable.Update(gameTime);
            }
        }

        protected virtual void Draw(GameTime gameTime) { }
        #endregion

        #region Input lines
        static void StartConsole()
        {
            if (consoleThread != null) return;
            consoleThread = new Thread(ReadConsole);
            consoleThread.IsBackground = true;
            consoleThread.Start();
        }

        static void ReadConsole()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
                ReadLine(line);
        }

        /// <summary>
        /// Takes one input line: "[pad] NAME [frames]" holds a button, "[pad] STICK x y [frames]"
        /// holds the left thumbstick, "show" prints the last finished frame's draw record.
        /// Anything else prints one line of usage and changes nothing.
        /// </summary>
        public static void ReadLine(string line)
        {
            string[] words = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 1 && words[0].ToLowerInvariant() == "show")
                DrawRecord.Show();
            else if (!GamePad.Hold(words))
                Console.WriteLine("usage: [pad 1-4] A|B|X|Y|START|BACK|LB|RB|LT|RT|UP|DOWN|LEFT|RIGHT [frames] | [pad] STICK x y [frames] | show");
        }
        #endregion
    }
}
