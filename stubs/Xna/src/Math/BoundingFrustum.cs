// Stand-in for XNA Game Studio 3.1 (math): Microsoft.Xna.Framework.BoundingFrustum.
// The six planes come from the view * projection matrix, normals pointing out.
namespace Microsoft.Xna.Framework
{
    public class BoundingFrustum
    {
        #region Fields
        Matrix matrix;
        Plane[] planes = new Plane[6];
        #endregion

        public BoundingFrustum(Matrix value)
        {
            Matrix = value;
        }

        #region Properties
        public Matrix Matrix
        {
            get { return matrix; }
            set
            {
                matrix = value;
                Matrix m = value;
                // near, far, left, right, top, bottom
                planes[0] = new Plane(-m.M13, -m.M23, -m.M33, -m.M43);
                planes[1] = new Plane(m.M13 - m.M14, m.M23 - m.M24, m.M33 - m.M34, m.M43 - m.M44);
                planes[2] = new Plane(-m.M14 - m.M11, -m.M24 - m.M21, -m.M34 - m.M31, -m.M44 - m.M41);
                planes[3] = new Plane(m.M11 - m.M14, m.M21 - m.M24, m.M31 - m.M34, m.M41 - m.M44);
                planes[4] = new Plane(m.M12 - m.M14, m.M22 - m.M24, m.M32 - m.M34, m.M42 - m.M44);
                planes[5] = new Plane(-m.M14 - m.M12, -m.M24 - m.M22, -m.M34 - m.M32, -m.M44 - m.M42);
                for (int i = 0; i < planes.Length; i++)
                {
                    planes[i].Normalize();
                }
            }
        }
        #endregion

        /// <summary>Disjoint when wholly outside one plane, Contains when inside all six.</summary>
        public ContainmentType Contains(BoundingSphere sphere)
        {
            int inside = 0;
            for (int i = 0; i < planes.Length; i++)
            {
                float distance = planes[i].DotCoordinate(sphere.Center);
                if (distance > sphere.Radius)
                    return ContainmentType.Disjoint;
                if (distance < -sphere.Radius)
                    inside++;
            }
            return (inside == planes.Length) ? ContainmentType.Contains : ContainmentType.Intersects;
        }
    }
}
