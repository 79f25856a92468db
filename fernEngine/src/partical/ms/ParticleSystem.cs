using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using fernEngine.partical.ms.system;

namespace fernEngine.partical.ms
{
    /// <summary>
    /// A fixed ring of MaxParticles point sprites: AddParticle fills the next free slot, Update
    /// retires the oldest ones once their life is over, Draw hands the living ones to the particle
    /// effect, which moves, grows, turns and fades them by their age.
    /// </summary>
    public abstract class ParticleSystem
    {
        #region Particle
        /// <summary>One particle, as the effect reads it.</summary>
        struct ParticleVertex
        {
            public Vector3 Position;
            public Vector3 Velocity;
            public Color Color;
            public float StartSize;
            public float EndSize;
            public float RotateSpeed;
            /// <summary>Seconds of the system's clock when the particle was added.</summary>
            public float Time;
        }
        #endregion

        #region Fields
        protected Game game;
        protected ContentManager content;

        ParticleSettings settings = new ParticleSettings();
        Effect particleEffect;
        Texture2D texture;

        /// <summary>The ring: count living particles from firstActive on, wrapping round.</summary>
        ParticleVertex[] particles;
        int firstActive;
        int count;

        /// <summary>Seconds since the system started.</summary>
        float currentTime;

        static Random random = new Random();
        #endregion

        #region Init
        public void Initialize()
        {
            InitializeSettings(settings);

            particles = new ParticleVertex[settings.MaxParticles];
        }

        public void LoadContent()
        {
            texture = content.Load<Texture2D>(settings.TextureName);
            particleEffect = content.Load<Effect>("Effect\\ParticleEffect");
        }

        protected abstract void InitializeSettings(ParticleSettings settings);

        /// <summary>How many particles are living.</summary>
        public int ParticleCount
        {
            get { return count; }
        }
        #endregion

        #region Update
        /// <summary>
        /// Adds a particle when a slot is free (else nothing): the given velocity, scaled by the
        /// emitter sensitivity, plus a random horizontal and vertical push from the settings.
        /// </summary>
        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            if (count == particles.Length)
                return;

            velocity *= settings.EmitterVelocitySensitivity;

            float horizontal = MathHelper.Lerp(settings.MinHorizontalVelocity,
                settings.MaxHorizontalVelocity, (float)random.NextDouble());
            double angle = random.NextDouble() * MathHelper.TwoPi;
            velocity.X += horizontal * (float)Math.Cos(angle);
            velocity.Z += horizontal * (float)Math.Sin(angle);
            velocity.Y += MathHelper.Lerp(settings.MinVerticalVelocity,
                settings.MaxVerticalVelocity, (float)random.NextDouble());

            float amount = (float)random.NextDouble();
            Color color = new Color(
                (byte)MathHelper.Lerp(settings.MinColor.R, settings.MaxColor.R, amount),
                (byte)MathHelper.Lerp(settings.MinColor.G, settings.MaxColor.G, amount),
                (byte)MathHelper.Lerp(settings.MinColor.B, settings.MaxColor.B, amount));
            color.A = (byte)MathHelper.Lerp(settings.MinColor.A, settings.MaxColor.A, amount);

            int slot = (firstActive + count) % particles.Length;
            particles[slot].Position = position;
            particles[slot].Velocity = velocity;
            particles[slot].Color = color;
            particles[slot].StartSize = MathHelper.Lerp(settings.MinStartSize, settings.MaxStartSize, (float)random.NextDouble());
            particles[slot].EndSize = MathHelper.Lerp(settings.MinEndSize, settings.MaxEndSize, (float)random.NextDouble());
            particles[slot].RotateSpeed = MathHelper.Lerp(settings.MinRotateSpeed, settings.MaxRotateSpeed, (float)random.NextDouble());
            particles[slot].Time = currentTime;
            count++;
        }

        /// <summary>
        /// Moves the clock on and retires, oldest first, the particles that have lived their
        /// Duration.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            float duration = (float)settings.Duration.TotalSeconds;
            while (count > 0 && currentTime - particles[firstActive].Time >= duration)
            {
                firstActive = (firstActive + 1) % particles.Length;
                count--;
            }
        }
        #endregion

        #region Draw
        public void SetCamera(Matrix view, Matrix projection)
        {
            particleEffect.Parameters["View"].SetValue(view);
            particleEffect.Parameters["Projection"].SetValue(projection);
        }

        /// <summary>
        /// Draws the living particles as points through the particle effect; a run that wraps
        /// round the end of the ring takes two draws.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            // Update runs on another thread: work on one snapshot of the ring.
            int first = firstActive;
            int living = count;
            if (living == 0)
                return;

            GraphicsDevice device = game.GraphicsDevice;

            particleEffect.Parameters["ViewportHeight"].SetValue((float)device.Viewport.Height);
            particleEffect.Parameters["CurrentTime"].SetValue(currentTime);
            particleEffect.Parameters["Duration"].SetValue((float)settings.Duration.TotalSeconds);
            particleEffect.Parameters["DurationRandomness"].SetValue(settings.DurationRandomness);
            particleEffect.Parameters["Gravity"].SetValue(settings.Gravity);
            particleEffect.Parameters["EndVelocity"].SetValue(settings.EndVelocity);
            particleEffect.Parameters["Texture"].SetValue(texture);

            int firstRun = Math.Min(living, particles.Length - first);

            particleEffect.Begin();
            foreach (EffectPass pass in particleEffect.CurrentTechnique.Passes)
            {
                pass.Begin();
                device.DrawUserPrimitives(PrimitiveType.PointList, particles, first, firstRun);
                if (firstRun < living)
                    device.DrawUserPrimitives(PrimitiveType.PointList, particles, 0, living - firstRun);
                pass.End();
            }
            particleEffect.End();
        }
        #endregion
    }
}
