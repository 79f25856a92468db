/*
 * Serializable per-level settings: a world scale, a far-plane distance, a model name and nested
 * bloom settings. It also holds an optional dome with its scale and position, and light, ambient
 * and eye colours stored as separate RGB floats. LoadDump fills only scale and farPlanDis with
 * fixed numbers and leaves every other field at its default.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using HOCData.ShareData.PostProcess;
namespace HOCData.ShareData
{
    public class LevelData
    {
        [ContentSerializer]
        public float scale;
        [ContentSerializer]
        public float farPlanDis;
        
        [ContentSerializer]
        public string modelName;

        /// <summary>
        /// Stays null unless the loaded data or the caller supplies it; LoadDump does not create
        /// it.
        /// </summary>
        [ContentSerializer]
        public BloomData bloomData;

        [ContentSerializer]
        public bool isDomeEnable;
        [ContentSerializer]
        public float domeScale;
        [ContentSerializer]
        public float domePosX;
        [ContentSerializer]
        public float domePosY;
        [ContentSerializer]
        public float domePosZ;
        [ContentSerializer]
        public float farBump;

        [ContentSerializer]
        public float lcLight1R;
        [ContentSerializer]
        public float lcLight1G;
        [ContentSerializer]
        public float lcLight1B;
        [ContentSerializer]
        public float lcLight2R;
        [ContentSerializer]
        public float lcLight2G;
        [ContentSerializer]
        public float lcLight2B;
        [ContentSerializer]
        public float lcLight3R;
        [ContentSerializer]
        public float lcLight3G;
        [ContentSerializer]
        public float lcLight3B;

        [ContentSerializer]
        public float lcAmbientR;
        [ContentSerializer]
        public float lcAmbientG;
        [ContentSerializer]
        public float lcAmbientB;

        [ContentSerializer]
        public float lcEyeR;
        [ContentSerializer]
        public float lcEyeG;
        [ContentSerializer]
        public float lcEyeB;
        

        public LevelData()
        { }

        /// <summary>
        /// Sets scale to 100 and farPlanDis to 5000 without touching any other field, so on a fresh
        /// instance modelName stays null and all colours stay zero.
        /// </summary>
        public void LoadDump()
        {
            scale = 100.0f;
            farPlanDis = 5000;
        }
    }
}
