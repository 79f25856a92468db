/*
 * Serializable bloom post-process settings, read as a nested part of LevelData. It holds an enable
 * flag, a setting-type code, and threshold, blur, intensity and saturation values for both the
 * bloom and the base image.
 */
using Microsoft.Xna.Framework.Content;

namespace HOCData.ShareData.PostProcess
{
    public class BloomData
    {
        [ContentSerializer]
        public bool IsEnable;

        [ContentSerializer]
        public int settingType;

        [ContentSerializer]
        public float BloomThreshold;

        [ContentSerializer]
        public float BlurAmount;

        [ContentSerializer]
        public float BloomIntensity;

        [ContentSerializer]
        public float BaseIntensity;

        [ContentSerializer]
        public float BloomSaturation;

        [ContentSerializer]
        public float BaseSaturation;

        public BloomData() { }
    }
}
