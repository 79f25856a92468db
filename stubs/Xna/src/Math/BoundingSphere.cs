// Stand-in for XNA Game Studio 3.1 (math): Microsoft.Xna.Framework.BoundingSphere.
using System;

namespace Microsoft.Xna.Framework
{
    public struct BoundingSphere
    {
        #region Fields
        public Vector3 Center;
        public float Radius;
        #endregion

        public BoundingSphere(Vector3 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        #region Methods
        /// <summary>Centre moved by the matrix, radius grown by its largest axis scale.</summary>
        public BoundingSphere Transform(Matrix matrix)
        {
            float scaleX = matrix.M11 * matrix.M11 + matrix.M12 * matrix.M12 + matrix.M13 * matrix.M13;
            float scaleY = matrix.M21 * matrix.M21 + matrix.M22 * matrix.M22 + matrix.M23 * matrix.M23;
            float scaleZ = matrix.M31 * matrix.M31 + matrix.M32 * matrix.M32 + matrix.M33 * matrix.M33;
            float maxScale = Math.Max(scaleX, Math.Max(scaleY, scaleZ));
            return new BoundingSphere(Vector3.Transform(Center, matrix), Radius * (float)Math.Sqrt(maxScale));
        }

        /// <summary>The smallest sphere holding both.</summary>
        public static BoundingSphere CreateMerged(BoundingSphere original, BoundingSphere additional)
        {
            Vector3 offset = additional.Center - original.Center;
            float distance = offset.Length();
            float radius1 = original.Radius;
            float radius2 = additional.Radius;

            if (radius1 + radius2 >= distance)
            {
                if (radius1 - radius2 >= distance)
                    return original;
                if (radius2 - radius1 >= distance)
                    return additional;
            }

            Vector3 direction = offset * (1f / distance);
            float min = Math.Min(-radius1, distance - radius2);
            float max = (Math.Max(radius1, distance + radius2) - min) * 0.5f;
            return new BoundingSphere(original.Center + direction * (max + min), max);
        }

        public bool Intersects(BoundingSphere sphere)
        {
            float radii = Radius + sphere.Radius;
            return (Center - sphere.Center).LengthSquared() < radii * radii;
        }
        #endregion
    }
}
