// Stand-in for XNA 3.1: textures, render targets, resolve targets and depth buffers.
// They hold a size and a name (the asset name for loaded textures) but no pixels.
namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class Texture
    {
        public string Name { get; internal set; }
    }

    public class Texture2D : Texture
    {
        int width, height;

        internal Texture2D(string name, int width, int height)
        {
            Name = name;
            this.width = width;
            this.height = height;
        }

        public int Width { get { return width; } }
        public int Height { get { return height; } }
    }

    public class ResolveTexture2D : Texture2D
    {
        /// <summary>
        /// numberLevels and format are ignored, and there are no pixels, so resolving into this
        /// texture copies nothing.
        /// </summary>
        public ResolveTexture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
            : base("ResolveTexture2D", width, height)
        {
        }
    }

    public class RenderTarget2D
    {
        Texture2D texture;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
        {
            texture = new Texture2D("RenderTarget2D", width, height);
        }

        public int Width { get { return texture.Width; } }
        public int Height { get { return texture.Height; } }

        public Texture2D GetTexture()
        {
            return texture;
        }
    }

    public class DepthStencilBuffer
    {
        public DepthStencilBuffer(GraphicsDevice graphicsDevice, int width, int height, DepthFormat format)
        {
        }
    }
}
