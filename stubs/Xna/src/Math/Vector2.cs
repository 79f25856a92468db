// Stand-in for XNA Game Studio 3.1 (math): Microsoft.Xna.Framework.Vector2.

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        #region Fields
        public float X;
        public float Y;
        #endregion

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        #region Constants
        public static Vector2 Zero { get { return new Vector2(0f, 0f); } }
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return (obj is Vector2) && this == (Vector2)obj;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() + Y.GetHashCode();
        }
        #endregion

        #region Operators
        public static Vector2 operator *(Vector2 value, float scaleFactor)
        {
            return new Vector2(value.X * scaleFactor, value.Y * scaleFactor);
        }

        public static bool operator ==(Vector2 value1, Vector2 value2)
        {
            return value1.X == value2.X && value1.Y == value2.Y;
        }

        public static bool operator !=(Vector2 value1, Vector2 value2)
        {
            return !(value1 == value2);
        }
        #endregion
    }
}
