using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace fernEngine.camera
{
    public static class CameraHelper
    {
        /// <summary>
        /// Turns a screen point (pixels) into a world ray: the point is unprojected at the near
        /// (depth 0) and far (depth 1) planes; the ray starts at the near point and points,
        /// normalized, to the far one.
        /// </summary>
        public static void GetRayPointInModel(GraphicsDevice device, Camera camera, ref Ray ray,
            ref Vector3 nearPoint, ref Vector3 farPoint, ref Vector2 pointer)
        {
            Viewport viewport = device.Viewport;

            nearPoint = viewport.Unproject(new Vector3(pointer.X, pointer.Y, 0),
                camera.projection, camera.view, Matrix.Identity);
            farPoint = viewport.Unproject(new Vector3(pointer.X, pointer.Y, 1),
                camera.projection, camera.view, Matrix.Identity);

            ray.Position = nearPoint;
            ray.Direction = Vector3.Normalize(farPoint - nearPoint);
        }
    }
}
