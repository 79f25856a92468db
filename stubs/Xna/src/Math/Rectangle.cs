// Stand-in for XNA Game Studio 3.1 (math): Microsoft.Xna.Framework.Rectangle.
namespace Microsoft.Xna.Framework
{
    public struct Rectangle
    {
        #region Fields
        public int X;
        public int Y;
        public int Width;
        public int Height;
        #endregion

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public static Rectangle Empty
        {
            get { return new Rectangle(); }
        }
    }
}
