using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace fernEngine.utils
{
    /// <summary>
    /// Wire sphere for showing bounding spheres: three unit circles (XY, XZ, YZ planes) as a line
    /// list, scaled and moved onto a sphere when drawn.
    /// </summary>
    public static class BoundingSphereRenderer
    {
        static Vector3[] vertices;

        public static void InitializeGraphics(GraphicsDevice graphicsDevice, int segments)
        {
            vertices = new Vector3[segments * 6];

            float step = MathHelper.TwoPi / segments;
            int v = 0;
            for (int i = 0; i < segments; i++)
            {
                float cos0 = (float)Math.Cos(i * step), sin0 = (float)Math.Sin(i * step);
                float cos1 = (float)Math.Cos((i + 1) * step), sin1 = (float)Math.Sin((i + 1) * step);

                vertices[v++] = new Vector3(cos0, sin0, 0);
                vertices[v++] = new Vector3(cos1, sin1, 0);
                vertices[v++] = new Vector3(cos0, 0, sin0);
                vertices[v++] = new Vector3(cos1, 0, sin1);
                vertices[v++] = new Vector3(0, cos0, sin0);
                vertices[v++] = new Vector3(0, cos1, sin1);
            }
        }
    }
}
