using Microsoft.Xna.Framework.Graphics;

namespace fernEngine.utils
{
    public static class FernRenderState
    {
        /// <summary>
        /// Puts back the states 3D drawing expects after SpriteBatch changed them: depth test and
        /// write on, blending and alpha test off, back faces culled.
        /// </summary>
        public static void SetDefault3D(GraphicsDevice device)
        {
            device.RenderState.DepthBufferEnable = true;
            device.RenderState.DepthBufferWriteEnable = true;
            device.RenderState.AlphaBlendEnable = false;
            device.RenderState.AlphaTestEnable = false;
            device.RenderState.CullMode = CullMode.CullCounterClockwiseFace;
        }
    }
}
