/*
 * Plain records for the XNA content serializer that describe per-enemy animation setup. They nest
 * as a list of enemies, each holding one animation record, and that record holds an array of named
 * key-frame ranges plus scale, colour and roll-off values. Every field is public and marked for
 * the serializer, so the shape of these classes is the shape of the stored data. None of the
 * classes holds logic, and fields not set by a constructor keep their defaults (zero, false or
 * null).
 */
using Microsoft.Xna.Framework.Content;
namespace HOCData.ShareData.Animation
{
    public class KeyFrameData
    {
        [ContentSerializer]
        public string name;
        [ContentSerializer]
        public int keyStart;
        [ContentSerializer]
        public int keyEnd;
        [ContentSerializer]
        public bool isLooping;
        public KeyFrameData() { }
        /// <summary>
        /// Fills all four serialized fields in one call; the parameterless constructor above is the
        /// one a serializer can use to create an empty instance.
        /// </summary>
        public KeyFrameData(string name, int keyStart, int keyEnd, bool isLooping)
        {
            this.name = name;
            this.keyStart = keyStart;
            this.keyEnd = keyEnd;
            this.isLooping = isLooping;
        }
        
    }
    public class AnimationEffectData
    {
        [ContentSerializer]
        public short effectID;
        [ContentSerializer]
        public float kd;
        [ContentSerializer]
        public float ks;
        [ContentSerializer]
        public float kr;
        [ContentSerializer]
        public float specPow;
        public AnimationEffectData() { }
    }
    public class AnimationData
    {
        [ContentSerializer]
        public float scale;

        [ContentSerializer]
        public KeyFrameData[] keyFrameData;

        /// <summary>
        /// Diffuse, specular and sub colours are kept as three separate floats each rather than as
        /// a vector type.
        /// </summary>
        [ContentSerializer]
        public float difuseR;
        [ContentSerializer]
        public float difuseG;
        [ContentSerializer]
        public float difuseB;

        [ContentSerializer]
        public float specR;
        [ContentSerializer]
        public float specG;
        [ContentSerializer]
        public float specB;

        [ContentSerializer]
        public float subR;
        [ContentSerializer]
        public float subG;
        [ContentSerializer]
        public float subB;

        [ContentSerializer]
        public float rollOff;
        public AnimationData() { }
    }

    public class EnemyAnimData
    {
        [ContentSerializer]
        public int enemyID;
        [ContentSerializer]
        public string enemyName;
        [ContentSerializer]
        public AnimationData animationData;
        public EnemyAnimData() { }
    }
    public class EnemyAnimListData
    {
        [ContentSerializer]
        public EnemyAnimData[] enemyList;
        public EnemyAnimListData() { }
    }
}
