/*
 * A serializable list of normal-map texture names, stored as a string array.
 */
using Microsoft.Xna.Framework.Content;
namespace HOCData.ShareData.Model
{
    public class NormalTextureData
    {
        [ContentSerializer]
        public string[] textureName;
        public NormalTextureData(){}
    }
}
