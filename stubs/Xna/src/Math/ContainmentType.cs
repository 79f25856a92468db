// Stand-in for XNA Game Studio 3.1 (math): Microsoft.Xna.Framework.ContainmentType.
namespace Microsoft.Xna.Framework
{
    public enum ContainmentType
    {
        Disjoint,
        Contains,
        Intersects
    }
}
