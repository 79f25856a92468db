// Stand-in for XNA 3.1: GraphicsDeviceManager and GameWindow. The device records draws only.
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public class GraphicsDeviceManager
    {
        GraphicsDevice device;

        public GraphicsDeviceManager(Game game)
        {
            game.graphicsDeviceManager = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
            PreferredDepthStencilFormat = DepthFormat.Depth24;
        }

        public bool PreferMultiSampling { get; set; }
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public DepthFormat PreferredDepthStencilFormat { get; set; }

        public GraphicsDevice GraphicsDevice { get { return device; } }

        /// <summary>
        /// Creates the device with the preferred back-buffer size, or resizes the existing one.
        /// </summary>
        public void ApplyChanges()
        {
            if (device == null)
                device = new GraphicsDevice();
            device.Reset(PreferredBackBufferWidth, PreferredBackBufferHeight, PreferredDepthStencilFormat);
        }
    }

    public class GameWindow
    {
        Game game;

        internal GameWindow(Game game)
        {
            this.game = game;
        }

        /// <summary>The back-buffer size, since the stand-in window is never resized.</summary>
        public Rectangle ClientBounds
        {
            get
            {
                GraphicsDevice device = game.GraphicsDevice;
                if (device == null) return new Rectangle(0, 0, 800, 600);
                return new Rectangle(0, 0, device.PresentationParameters.BackBufferWidth, device.PresentationParameters.BackBufferHeight);
            }
        }
    }

    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }

    public static class ThreadExtensions
    {
        /// <summary>Xbox 360 hardware-thread pinning; these machines have none, so it does nothing.</summary>
        public static void SetProcessorAffinity(this System.Threading.Thread thread, params int[] hardwareThreads)
        {
        }
    }
}
