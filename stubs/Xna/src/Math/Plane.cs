// Stand-in for XNA Game Studio 3.1 (math): Microsoft.Xna.Framework.Plane.
// Points p on the plane satisfy Dot(Normal, p) + D = 0.
namespace Microsoft.Xna.Framework
{
    public struct Plane
    {
        #region Fields
        public Vector3 Normal;
        public float D;
        #endregion

        #region Constructors
        public Plane(float a, float b, float c, float d)
        {
            Normal = new Vector3(a, b, c);
            D = d;
        }

        /// <summary>Normal = normalized Cross(point2 - point1, point3 - point1).</summary>
        public Plane(Vector3 point1, Vector3 point2, Vector3 point3)
        {
            Normal = Vector3.Normalize(Vector3.Cross(point2 - point1, point3 - point1));
            D = -Vector3.Dot(Normal, point1);
        }
        #endregion

        #region Methods
        public void Normalize()
        {
            float inv = 1f / Normal.Length();
            Normal = Normal * inv;
            D *= inv;
        }

        public float DotCoordinate(Vector3 value)
        {
            return Vector3.Dot(Normal, value) + D;
        }
        #endregion
    }
}
