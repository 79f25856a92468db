using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using fernEngine.utils;

namespace fernEngine.MyEffect
{
    /// <summary>
    /// Bloom post-process: the bright parts of the scene are extracted into a half-size target,
    /// blurred across and then down, and added back onto the scene.
    /// </summary>
    public class BloomEffect
    {
        #region Constants
        /// <summary>Taps of the blur: the centre and seven either side; the effect expects as many.</summary>
        const int sampleCount = 15;
        #endregion

        #region Fields
        Game game;
        BloomSetting setting;

        Effect bloomExtractEffect;
        Effect bloomCombineEffect;
        public Effect gaussianBlurEffect;

        RenderTarget2D halfTarget1;
        RenderTarget2D halfTarget2;
        RenderTarget2D resultTarget;

        float[] sampleWeights = new float[sampleCount];
        Vector2[] sampleOffsets = new Vector2[sampleCount];
        #endregion

        public BloomEffect(Game game)
        {
            this.game = game;
        }

        #region Init
        public void Initialize()
        {
            setting = BloomSetting.PresetSettings[0];
        }

        public void LoadContent(ContentManager content)
        {
            bloomExtractEffect = content.Load<Effect>("Effect\\BloomExtract");
            gaussianBlurEffect = content.Load<Effect>("Effect\\GaussianBlur");
            bloomCombineEffect = content.Load<Effect>("Effect\\BloomCombine");

            GraphicsDevice device = game.GraphicsDevice;
            PresentationParameters pp = device.PresentationParameters;
            int width = pp.BackBufferWidth / 2;
            int height = pp.BackBufferHeight / 2;

            halfTarget1 = new RenderTarget2D(device, width, height, 1, pp.BackBufferFormat);
            halfTarget2 = new RenderTarget2D(device, width, height, 1, pp.BackBufferFormat);
            resultTarget = GfxComponent.CreateRenderTarget(device, 1, pp.BackBufferFormat);
        }

        /// <summary>Uses BloomSetting.PresetSettings[index] (the entry itself, so later changes to it count).</summary>
        public void SetBloomSetting(int index)
        {
            setting = BloomSetting.PresetSettings[index];
        }
        #endregion

        #region Passes
        /// <summary>
        /// The bloomed scene: extract, blur across, blur down, combine with the scene.
        /// </summary>
        public Texture2D GenBloomResult(SpriteBatch spriteBatch, Texture2D scene)
        {
            GraphicsDevice device = game.GraphicsDevice;

            // Extract the parts brighter than the threshold.
            bloomExtractEffect.Parameters["BloomThreshold"].SetValue(setting.BloomThreshold);
            device.SetRenderTarget(0, halfTarget1);
            SpriteBatchHelper.DrawQuad(spriteBatch, scene, bloomExtractEffect);

            // Blur across, then down.
            SetBlurEffectParameters(1.0f / halfTarget1.Width, 0);
            device.SetRenderTarget(0, halfTarget2);
            SpriteBatchHelper.DrawQuad(spriteBatch, halfTarget1.GetTexture(), gaussianBlurEffect);

            SetBlurEffectParameters(0, 1.0f / halfTarget1.Height);
            device.SetRenderTarget(0, halfTarget1);
            SpriteBatchHelper.DrawQuad(spriteBatch, halfTarget2.GetTexture(), gaussianBlurEffect);

            // Glow plus scene.
            bloomCombineEffect.Parameters["BloomIntensity"].SetValue(setting.BloomIntensity);
            bloomCombineEffect.Parameters["BaseIntensity"].SetValue(setting.BaseIntensity);
            bloomCombineEffect.Parameters["BloomSaturation"].SetValue(setting.BloomSaturation);
            bloomCombineEffect.Parameters["BaseSaturation"].SetValue(setting.BaseSaturation);
            bloomCombineEffect.Parameters["BaseTexture"].SetValue(scene);
            device.SetRenderTarget(0, resultTarget);
            SpriteBatchHelper.DrawQuad(spriteBatch, halfTarget1.GetTexture(), bloomCombineEffect);

            device.SetRenderTarget(0, null);
            return resultTarget.GetTexture();
        }

        /// <summary>
        /// Blur taps along (dx, dy), one texel step: the centre and k = 1..7 steps either side,
        /// weighted by a Gaussian of standard deviation BlurAmount, the weights normalized to sum
        /// to one.
        /// </summary>
        public void SetBlurEffectParameters(float dx, float dy)
        {
            float sigma = setting.BlurAmount;
            float total = 0;

            sampleWeights[0] = 1;
            sampleOffsets[0] = Vector2.Zero;
            total += sampleWeights[0];

            for (int k = 1; k <= sampleCount / 2; k++)
            {
                float weight = (float)Math.Exp(-(k * k) / (2 * sigma * sigma));

                sampleWeights[k * 2 - 1] = weight;
                sampleWeights[k * 2] = weight;
                sampleOffsets[k * 2 - 1] = new Vector2(dx * k, dy * k);
                sampleOffsets[k * 2] = new Vector2(-dx * k, -dy * k);
                total += weight * 2;
            }

            for (int i = 0; i < sampleCount; i++)
            {
                sampleWeights[i] /= total;
            }

            gaussianBlurEffect.Parameters["SampleWeights"].SetValue(sampleWeights);
            gaussianBlurEffect.Parameters["SampleOffsets"].SetValue(sampleOffsets);
        }
        #endregion
    }
}
