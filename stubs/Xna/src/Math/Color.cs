// Stand-in for XNA Game Studio 3.1 (math): Microsoft.Xna.Framework.Graphics.Color, the packed
// 8-bit RGBA colour.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        #region Fields
        byte r, g, b, a;
        #endregion

        #region Constructors
        public Color(byte r, byte g, byte b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = 255;
        }

        /// <summary>Components on the 0 to 1 scale, clamped and rounded to bytes.</summary>
        public Color(Vector4 vector)
        {
            r = ToByte(vector.X);
            g = ToByte(vector.Y);
            b = ToByte(vector.Z);
            a = ToByte(vector.W);
        }
        #endregion

        #region Properties
        public byte R { get { return r; } set { r = value; } }
        public byte G { get { return g; } set { g = value; } }
        public byte B { get { return b; } set { b = value; } }
        public byte A { get { return a; } set { a = value; } }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Blue { get { return new Color(0, 0, 255); } }
        public static Color Salmon { get { return new Color(250, 128, 114); } }
        #endregion

        #region Methods
        public Vector4 ToVector4()
        {
            return new Vector4(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        static byte ToByte(float value)
        {
            value = MathHelper.Clamp(value, 0f, 1f) * 255f;
            return (byte)Math.Round(value);
        }
        #endregion
    }
}
