using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace fernEngine
{
    /// <summary>
    /// One collision triangle. Collision models carry a Triangle[] as each mesh's Tag; the
    /// content reader fills points (and plane, when given) without calling a constructor.
    /// </summary>
    public class Triangle
    {
        public Vector3[] points;
        public Plane plane;

        public Triangle(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            points = new Vector3[] { p0, p1, p2 };
            plane = new Plane(p0, p1, p2);
        }

        #region Properties
        public Vector3 P0 { get { return points[0]; } }
        public Vector3 P1 { get { return points[1]; } }
        public Vector3 P2 { get { return points[2]; } }
        #endregion

        /// <summary>
        /// The nearest triangle ahead of the ray among the Triangle[] tags of the model's meshes,
        /// or null; on a hit, distance is its ray parameter.
        /// </summary>
        internal static Triangle NearestHit(Model collisModel, ref Vector3 position, ref Vector3 direction, ref float distance)
        {
            Triangle nearest = null;
            float nearestT = float.MaxValue;
            float t;

            foreach (ModelMesh mesh in collisModel.Meshes)
            {
                Triangle[] triangles = mesh.Tag as Triangle[];
                if (triangles == null)
                    continue;

                for (int i = 0; i < triangles.Length; i++)
                {
                    if (triangles[i].RayHit(ref position, ref direction, out t) && t < nearestT)
                    {
                        nearestT = t;
                        nearest = triangles[i];
                    }
                }
            }

            if (nearest != null)
                distance = nearestT;
            return nearest;
        }

        /// <summary>
        /// Möller–Trumbore: where the ray position + t * direction crosses the triangle, either
        /// face. t is in units of the direction's length; hits behind the position (t &lt; 0) do
        /// not count.
        /// </summary>
        internal bool RayHit(ref Vector3 position, ref Vector3 direction, out float t)
        {
            t = 0;
            Vector3 edge1 = points[1] - points[0];
            Vector3 edge2 = points[2] - points[0];

            Vector3 p = Vector3.Cross(direction, edge2);
            float det = Vector3.Dot(edge1, p);
            if (det > -1e-8f && det < 1e-8f)
                return false; // parallel to the triangle
            float invDet = 1.0f / det;

            Vector3 s = position - points[0];
            float u = Vector3.Dot(s, p) * invDet;
            if (u < 0 || u > 1)
                return false;

            Vector3 q = Vector3.Cross(s, edge1);
            float v = Vector3.Dot(direction, q) * invDet;
            if (v < 0 || u + v > 1)
                return false;

            t = Vector3.Dot(edge2, q) * invDet;
            return t >= 0;
        }
    }
}
