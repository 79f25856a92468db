namespace fernEngine.MyEffect
{
    /// <summary>
    /// How bright parts of the scene glow: what counts as bright, how far the glow spreads and how
    /// the glow and the scene are mixed.
    /// </summary>
    public class BloomSetting
    {
        #region Fields
        /// <summary>Brightness (0 to 1) below which a pixel does not glow.</summary>
        public float BloomThreshold;
        /// <summary>Standard deviation of the blur, in texels of the half-size glow image.</summary>
        public float BlurAmount;
        public float BloomIntensity;
        public float BaseIntensity;
        public float BloomSaturation;
        public float BaseSaturation;
        #endregion

        public BloomSetting(float bloomThreshold, float blurAmount, float bloomIntensity,
            float baseIntensity, float bloomSaturation, float baseSaturation)
        {
            BloomThreshold = bloomThreshold;
            BlurAmount = blurAmount;
            BloomIntensity = bloomIntensity;
            BaseIntensity = baseIntensity;
            BloomSaturation = bloomSaturation;
            BaseSaturation = baseSaturation;
        }

        /// <summary>
        /// The settings a level picks by index. Entry 6 is the level's own: the game writes the
        /// level data's values into it.
        /// </summary>
        public static BloomSetting[] PresetSettings =
        {
            //               threshold blur  bloom  base  bloomSat baseSat
            new BloomSetting(0.3f,     4,    1.2f,  1,    1,       1),     // 0 plain
            new BloomSetting(0.1f,     3,    0.8f,  1,    1,       1),     // 1 soft
            new BloomSetting(0.4f,     6,    1.5f,  1,    0,       1),     // 2 grey glow
            new BloomSetting(0.3f,     4,    1.6f,  1,    1.8f,    0.5f),  // 3 vivid
            new BloomSetting(0,        2.5f, 1,     0.3f, 1,       1),     // 4 dream
            new BloomSetting(0.5f,     2,    0.8f,  1,    1,       1),     // 5 light
            new BloomSetting(0.3f,     4,    1.2f,  1,    1,       1),     // 6 the level's
        };
    }
}
