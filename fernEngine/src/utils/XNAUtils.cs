using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace fernEngine.utils
{
    public static class XNAUtils
    {
        /// <summary>
        /// The depth format for the back buffer: 24-bit depth with an 8-bit stencil, which the
        /// Xbox 360 and every Direct3D 9 card the game targets provide.
        /// </summary>
        public static DepthFormat SelectStencilMode()
        {
            return DepthFormat.Depth24Stencil8;
        }

        /// <summary>
        /// Called before a level loads. The helpers below keep no state between calls, so there is
        /// nothing to reset.
        /// </summary>
        public static void Init()
        {
        }

        #region Bounding spheres
        // One entry per calling thread (bullets, level, enemies); each is a plain function of its
        // arguments, so they may run at the same time.

        /// <summary>The sphere under the matrix: centre transformed, radius times the largest axis scale.</summary>
        public static void TransformBoundingSphere(BoundingSphere sphere, ref Matrix matrix, ref BoundingSphere result)
        {
            result = sphere.Transform(matrix);
        }

        public static void TransformBoundingSphere1(BoundingSphere sphere, ref Matrix matrix, ref BoundingSphere result)
        {
            result = sphere.Transform(matrix);
        }

        public static void TransformBoundingSphere2(BoundingSphere sphere, ref Matrix matrix, ref BoundingSphere result)
        {
            result = sphere.Transform(matrix);
        }
        #endregion
    }
}
