// Stand-in for XNA Game Studio 3.1 (math): Microsoft.Xna.Framework.Ray.
// Intersects returns the distance along Direction in units of its length, or null.
using System;

namespace Microsoft.Xna.Framework
{
    public struct Ray
    {
        #region Fields
        public Vector3 Position;
        public Vector3 Direction;
        #endregion

        public Ray(Vector3 position, Vector3 direction)
        {
            Position = position;
            Direction = direction;
        }

        #region Methods
        /// <summary>0 when the start lies inside the sphere.</summary>
        public float? Intersects(BoundingSphere sphere)
        {
            Vector3 toCenter = sphere.Center - Position;
            float lengthSquared = toCenter.LengthSquared();
            float radiusSquared = sphere.Radius * sphere.Radius;
            if (lengthSquared <= radiusSquared)
                return 0f;

            float along = Vector3.Dot(toCenter, Direction);
            if (along < 0f)
                return null;

            float missSquared = lengthSquared - along * along;
            if (missSquared > radiusSquared)
                return null;

            return along - (float)Math.Sqrt(radiusSquared - missSquared);
        }
        #endregion
    }
}
