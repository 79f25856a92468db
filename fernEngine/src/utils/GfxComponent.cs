/*
 * Creates resolve textures and render targets as wide and high as the back buffer, read from the
 * device's presentation parameters at call time; one made before the back buffer is resized keeps
 * the old size.
 */
using Microsoft.Xna.Framework.Graphics;

namespace fernEngine.utils
{
    /// <summary>Targets the size of the back buffer.</summary>
    public static class GfxComponent
    {
        public static ResolveTexture2D CreateResolveTexture(GraphicsDevice device, int numberLevels, SurfaceFormat format)
        {
            PresentationParameters pp = device.PresentationParameters;
            return new ResolveTexture2D(device, pp.BackBufferWidth, pp.BackBufferHeight, numberLevels, format);
        }

        public static RenderTarget2D CreateRenderTarget(GraphicsDevice device, int numberLevels, SurfaceFormat format)
        {
            PresentationParameters pp = device.PresentationParameters;
            return new RenderTarget2D(device, pp.BackBufferWidth, pp.BackBufferHeight, numberLevels, format);
        }
    }
}
