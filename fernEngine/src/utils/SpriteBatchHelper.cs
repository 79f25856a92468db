/*
 * Fills the viewport with a texture in one sprite batch, either through the first pass of an
 * effect's current technique or with no effect, unblended so the texture replaces what the target
 * held.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace fernEngine.utils
{
    /// <summary>Draws a texture over the whole viewport, the way post-processing passes need.</summary>
    public static class SpriteBatchHelper
    {
        /// <summary>Through the effect's first pass, unblended.</summary>
        public static void DrawQuad(SpriteBatch spriteBatch, Texture2D texture, Effect effect)
        {
            Viewport viewport = spriteBatch.GraphicsDevice.Viewport;
            EffectPass pass = effect.CurrentTechnique.Passes[0];

            // Immediate sorting sends the sprite to the device inside Draw while the pass is
            // begun; a deferred mode would draw it at End, after pass.End.
            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.None);
            effect.Begin();
            pass.Begin();
            spriteBatch.Draw(texture, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White);
            pass.End();
            effect.End();
            spriteBatch.End();
        }

        public static void DrawNoEffectQuad(SpriteBatch spriteBatch, Texture2D texture)
        {
            Viewport viewport = spriteBatch.GraphicsDevice.Viewport;

            spriteBatch.Begin(SpriteBlendMode.None);
            spriteBatch.Draw(texture, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White);
            spriteBatch.End();
        }
    }
}
