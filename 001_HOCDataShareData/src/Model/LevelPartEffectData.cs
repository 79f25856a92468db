/*
 * A serializable table of per-part effect settings. LevelPartEffectData holds an array of rows,
 * and each row has a technique ID, a normal-map index, and shading factors such as shininess,
 * specular power and a Y rotation.
 */
using Microsoft.Xna.Framework.Content;
namespace HOCData.ShareData.Model
{
    public class LevelPartEffectRow
    {

        [ContentSerializer]
        public int techID;
        [ContentSerializer]
        public int normalMapIndex;
        [ContentSerializer]
        public float shininess;
        [ContentSerializer]
        public float specPow;
        [ContentSerializer]
        public float kd;
        [ContentSerializer]
        public float ks;
        [ContentSerializer]
        public float rotY;
        [ContentSerializer]
        public float rf;
        public LevelPartEffectRow() { }
    }

    public class LevelPartEffectData
    {
        [ContentSerializer]
        public LevelPartEffectRow[] rows;
        public LevelPartEffectData(){}
    }

}
