/*
 * Builds a particle system whose settings all come from a ParticleData record rather than fixed
 * values. The constructor stores the game, content manager and data, then runs Initialize and
 * LoadContent. InitializeSettings copies each data field into the matching setting, so
 * particleData has to be assigned before those two calls.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using fernEngine.partical.ms;
using fernEngine.partical.ms.system;
using HOCData.ShareData.Particle;
#endregion

namespace House_Of_Cockroach.GamePlay.Particle
{
    public class CustomEffect01:ParticleSystem
    {
        #region Variables
        private ParticleData particleData;
        #endregion

        #region Constructor
        public CustomEffect01(Game game, ContentManager content, ParticleData particleData)
        {
            this.game = game;

            this.content = content;

            this.particleData = particleData;

            Initialize();
            LoadContent();
        }
        #endregion

        #region Properties
        protected override void InitializeSettings(ParticleSettings settings)
        {
            // Texture names are resolved under Textures\Particle in the content folder.
            settings.TextureName = "Textures\\Particle\\" + particleData.texture;

            settings.MaxParticles = particleData.max;            

            // The duration field is read as seconds.
            settings.Duration = TimeSpan.FromSeconds(particleData.duration);

            settings.DurationRandomness = particleData.durationRandom;

            settings.EmitterVelocitySensitivity = particleData.emitterVelocitySensitivity;

            settings.MinHorizontalVelocity = particleData.hMin;
            settings.MaxHorizontalVelocity = particleData.hMax;

            settings.MinVerticalVelocity = particleData.vMin;
            settings.MaxVerticalVelocity = particleData.vMax;

            // The three gravity fields form one vector, so gravity can point along any axis.
            settings.Gravity = new Vector3(particleData.gravityX, particleData.gravityY, particleData.gravityZ);

            settings.EndVelocity = particleData.endVelocity;

            settings.MinRotateSpeed = particleData.minRotate;
            settings.MaxRotateSpeed = particleData.maxRotate;

            settings.MinStartSize = particleData.minStartSize;
            settings.MaxStartSize = particleData.maxStartSize;

            settings.MinEndSize = particleData.minEndSize;
            settings.MaxEndSize = particleData.maxEndSize;

            // Colour components are floats that Color(Vector4) reads on the 0 to 1 scale; the
            // start fields feed MinColor and the end fields feed MaxColor.
            settings.MinColor = new Color(new Vector4(
                particleData.startColorR, particleData.startColorG,
                particleData.startColorB, particleData.startColorA));
            settings.MaxColor = new Color(new Vector4(
                particleData.endColorR, particleData.endColorG,
                particleData.endColorB, particleData.endColorA));
        }
        #endregion
    }
}
