// Stand-in for XNA 3.1: SpriteBatch and SpriteFont. Sprites and strings are recorded (see DrawRecord).
namespace Microsoft.Xna.Framework.Graphics
{
    public class SpriteBatch
    {
        GraphicsDevice graphicsDevice;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            this.graphicsDevice = graphicsDevice;
        }

        public GraphicsDevice GraphicsDevice { get { return graphicsDevice; } }

        #region Begin and End
        public void Begin() { }

        public void Begin(SpriteBlendMode blendMode) { }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode) { }

        /// <summary>
        /// Nothing is batched: each Draw is recorded at once, whereas XNA draws the batch at End.
        /// </summary>
        public void End() { }
        #endregion

        #region Draw
        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            DrawRecord.AddSprite(texture, position.X, position.Y, new Rectangle(0, 0, texture.Width, texture.Height), 1f, color.A);
        }

        /// <summary>Recorded at the rectangle's corner with the scale its width gives.</summary>
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            // Only the width sets one scale; XNA stretches the texture to the rectangle's width
            // and height separately.
            float scale = texture.Width == 0 ? 1f : destinationRectangle.Width / (float)texture.Width;
            DrawRecord.AddSprite(texture, destinationRectangle.X, destinationRectangle.Y, new Rectangle(0, 0, texture.Width, texture.Height), scale, color.A);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Rectangle source = sourceRectangle.HasValue ? sourceRectangle.Value : new Rectangle(0, 0, texture.Width, texture.Height);
            // Rotation, origin, effects, layer depth and all of the colour but alpha are ignored.
            DrawRecord.AddSprite(texture, position.X, position.Y, source, scale, color.A);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            DrawRecord.Add("text \"" + text + "\" pos=(" + DrawRecord.Number(position.X) + "," + DrawRecord.Number(position.Y) + ")");
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            DrawString(spriteFont, text, position, color);
        }
        #endregion
    }

    /// <summary>
    /// A font with no glyphs: every character is half the font size wide and the size high.
    /// </summary>
    public class SpriteFont
    {
        float size;

        internal SpriteFont(float size)
        {
            this.size = size;
        }

        public Vector2 MeasureString(string text)
        {
            return new Vector2(text.Length * size / 2f, size);
        }
    }

    #region Enums
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend
    }

    public enum SpriteSortMode
    {
        Deferred,
        Immediate
    }

    public enum SaveStateMode
    {
        None,
        SaveState
    }

    public enum SpriteEffects
    {
        None = 0
    }
    #endregion
}
