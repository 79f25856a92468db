/*
 * Draws an integer as sprite digits cut from one number texture, right-aligned at a given
 * position. The texture is a grid of 60×58 cells: the column is the digit and YLine picks the row.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using House_Of_Cockroach.Sound;
using Microsoft.Xna.Framework.Audio;

using Microsoft.Xna.Framework.Content;

namespace House_Of_Cockroach.GamePlay
{
    public class NumberManager
    {
        public Texture2D numberTxt;
        public SpriteBatch sprite;

        private Rectangle numRec;
        private Vector2 oriPos;
        private Vector2 myPos;
        private int x;
        private Color myColor;

        public NumberManager(ContentManager content, SpriteBatch sprite)
        {
            numberTxt = content.Load<Texture2D>("HUD\\number");
            this.sprite = sprite;
            
            // One 60×58 cell. oriPos (30,30) puts each digit's origin near the cell centre, and
            // the origin is scaled with the sprite.
            numRec = new Rectangle(0, 0, 60, 58);
            oriPos = new Vector2(30, 30);
            myPos = Vector2.Zero;

            myColor = Color.White;
        }

        public void DrawGameScore(ref Vector2 rightPos, short YLine, float scale, int Value)
        {
            DrawGameScore(ref rightPos, YLine, scale, Value, Color.White);
        }

        /// <summary>
        /// Draws the ones digit at rightPos, then steps left 37*scale pixels for each further
        /// digit, stopping once no higher digits remain. At most four digits are drawn, so 12345
        /// shows 2345. For example, Value 305 at scale 1 draws 5 from source X 300, then 0 from X 0
        /// at 37 px left, then 3 from X 180 at 74 px left, and stops because 305/1000 is 0.
        /// rightPos is only read.
        /// </summary>
        public void DrawGameScore(ref Vector2 rightPos, short YLine, float scale, int Value, Color myColor)
        {
            myPos.X = rightPos.X;
            myPos.Y = rightPos.Y;

            numRec.Y = YLine * 58;

            x = Value % 10;
            numRec.X = 60 * x;
            sprite.Draw(numberTxt, myPos, numRec, myColor, 0f, oriPos, scale, SpriteEffects.None, 1f);

            if (Value / 10 == 0)
                return;

            x = Value % 100 / 10;
            numRec.X = 60 * x;
            myPos.X -= 37 * scale;
            sprite.Draw(numberTxt, myPos, numRec, myColor, 0f, oriPos, scale, SpriteEffects.None, 1f);

            if (Value / 100 == 0)
                return;

            x = Value % 1000 / 100;
            numRec.X = 60 * x;
            myPos.X -= 37 * scale;
            sprite.Draw(numberTxt, myPos, numRec, myColor, 0f, oriPos, scale, SpriteEffects.None, 1f);

            if (Value / 1000 == 0)
                return;

            x = Value % 10000 / 1000;
            numRec.X = 60 * x;
            myPos.X -= 37 * scale;
            sprite.Draw(numberTxt, myPos, numRec, myColor, 0f, oriPos, scale, SpriteEffects.None, 1f);
        }
    }
}
