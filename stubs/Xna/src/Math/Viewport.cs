// Stand-in for XNA Game Studio 3.1 (math): Microsoft.Xna.Framework.Graphics.Viewport and its
// screen-to-world Unproject.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Viewport
    {
        #region Fields
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public float MinDepth;
        public float MaxDepth;
        #endregion

        /// <summary>
        /// Screen point (pixels, depth MinDepth..MaxDepth) back to object space through the
        /// inverse of world * view * projection.
        /// </summary>
        public Vector3 Unproject(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Matrix inverse = Matrix.Invert(world * view * projection);
            source.X = (source.X - X) / Width * 2f - 1f;
            source.Y = -((source.Y - Y) / Height * 2f - 1f);
            source.Z = (source.Z - MinDepth) / (MaxDepth - MinDepth);

            Vector3 result = Vector3.Transform(source, inverse);
            float w = source.X * inverse.M14 + source.Y * inverse.M24 + source.Z * inverse.M34 + inverse.M44;
            if (Math.Abs(w - 1f) > float.Epsilon)
                result = result / w;
            return result;
        }
    }
}
