using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace fernEngine.partical.ms.system
{
    /// <summary>
    /// What a particle system looks like: each particle picks its values between the Min and Max
    /// of each range when it is added.
    /// </summary>
    public class ParticleSettings
    {
        /// <summary>Texture asset name.</summary>
        public string TextureName;

        /// <summary>Size of the ring: no more particles can live at once.</summary>
        public int MaxParticles;

        /// <summary>How long a particle lives.</summary>
        public TimeSpan Duration;
        /// <summary>Handed to the effect, which lets particles age faster by up to this fraction.</summary>
        public float DurationRandomness;

        /// <summary>How much of the velocity given to AddParticle a particle keeps.</summary>
        public float EmitterVelocitySensitivity;

        public float MinHorizontalVelocity;
        public float MaxHorizontalVelocity;
        public float MinVerticalVelocity;
        public float MaxVerticalVelocity;

        public Vector3 Gravity;
        /// <summary>Velocity at the end of the life, as a fraction of the start velocity.</summary>
        public float EndVelocity;

        public Color MinColor;
        public Color MaxColor;

        /// <summary>Radians per second.</summary>
        public float MinRotateSpeed;
        public float MaxRotateSpeed;

        public float MinStartSize;
        public float MaxStartSize;
        public float MinEndSize;
        public float MaxEndSize;
    }
}
