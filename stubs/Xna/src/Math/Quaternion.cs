// Stand-in for XNA Game Studio 3.1 (math): Microsoft.Xna.Framework.Quaternion, as far as the
// content reader builds one from its four floats.
namespace Microsoft.Xna.Framework
{
    public struct Quaternion
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Quaternion(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }
}
