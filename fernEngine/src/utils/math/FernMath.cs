using Microsoft.Xna.Framework;

namespace fernEngine.utils.math
{
    public static class FernMath
    {
        /// <summary>
        /// The vector mirrored about the plane of the (unit) normal: v - 2 (v . n) n. Its length is
        /// kept.
        /// </summary>
        public static void ReflectionVector3(Vector3 vector, Vector3 normal, ref Vector3 result)
        {
            float dot = Vector3.Dot(vector, normal);
            result.X = vector.X - 2 * dot * normal.X;
            result.Y = vector.Y - 2 * dot * normal.Y;
            result.Z = vector.Z - 2 * dot * normal.Z;
        }
    }
}
