/*
 * Serializable particle definitions. ParticleData describes one particle system: a texture, a
 * count limit, timing, gravity, velocity and rotation ranges, size ranges, and start and end RGBA
 * colours. ParticleGroupMain names a group and lists ParticleGroupDetail entries, each naming a
 * particle with a round count and a velocity. ParticleGroupDataCollector wraps an array of groups,
 * and ParticleDateCollector wraps an array of ParticleData. Links between groups and particles are
 * plain name strings, and no type here resolves them.
 */
using Microsoft.Xna.Framework.Content;
namespace HOCData.ShareData.Particle
{
    public class ParticleData
    {


        [ContentSerializer]
        public string name;
        [ContentSerializer]
        public string texture;
        [ContentSerializer]
        public int max;
        [ContentSerializer]
        public float duration;
        [ContentSerializer]
        public float gravityX;
        [ContentSerializer]
        public float gravityY;
        [ContentSerializer]
        public float gravityZ;
        [ContentSerializer]
        public float endVelocity;
        [ContentSerializer]
        public float durationRandom;
        [ContentSerializer]
        public float emitterVelocitySensitivity;
        /// <summary>
        /// Each min/max pair, such as hMin/hMax and vMin/vMax, is stored as two plain floats;
        /// nothing in this type keeps the min at or below the max.
        /// </summary>
        [ContentSerializer]
        public float hMin;
        [ContentSerializer]
        public float hMax;
        [ContentSerializer]
        public float vMin;
        [ContentSerializer]
        public float vMax;
        [ContentSerializer]
        public float minRotate;
        [ContentSerializer]
        public float maxRotate;
        [ContentSerializer]
        public float minStartSize;
        [ContentSerializer]
        public float maxStartSize;
        [ContentSerializer]
        public float minEndSize;
        [ContentSerializer]
        public float maxEndSize;
        /// <summary>
        /// Colours are stored as four separate floats for the start and four for the end, rather
        /// than as a Color value.
        /// </summary>
        [ContentSerializer]
        public float startColorR;
        [ContentSerializer]
        public float startColorG;
        [ContentSerializer]
        public float startColorB;
        [ContentSerializer]
        public float startColorA;
        [ContentSerializer]
        public float endColorR;
        [ContentSerializer]
        public float endColorG;
        [ContentSerializer]
        public float endColorB;
        [ContentSerializer]
        public float endColorA;

        public ParticleData() { }
        /// <summary>
        /// Parameter order differs from field order: endVelocity, durationRandom and
        /// emitterVelocitySensitivity come before the three gravity values. Positional callers must
        /// follow this parameter list, not the field layout; for example, the fifth argument lands
        /// in endVelocity, not gravityX.
        /// </summary>
        public ParticleData(string name, string texture, int max, float duration, float endVelocity, float durationRandom, float emitterVelocitySensitivity, float gravityX, float gravityY, float gravityZ, float hMin, float hMax, float vMin, float vMax, float minRotate, float maxRotate, float minStartSize, float maxStartSize, float minEndSize, float maxEndSize, float startColorR, float startColorG, float startColorB, float startColorA, float endColorR, float endColorG, float endColorB, float endColorA)
        {
            this.name = name;
            this.texture = texture;
            this.max = max;
            this.duration = duration;
            this.gravityX = gravityX;
            this.gravityY = gravityY;
            this.gravityZ = gravityZ;
            this.endVelocity = endVelocity;
            this.durationRandom = durationRandom;
            this.emitterVelocitySensitivity = emitterVelocitySensitivity;
            this.hMin = hMin;
            this.hMax = hMax;
            this.vMin = vMin;
            this.vMax = vMax;
            this.minRotate = minRotate;
            this.maxRotate = maxRotate;
            this.minStartSize = minStartSize;
            this.maxStartSize = maxStartSize;
            this.minEndSize = minEndSize;
            this.maxEndSize = maxEndSize;
            this.startColorR = startColorR;
            this.startColorG = startColorG;
            this.startColorB = startColorB;
            this.startColorA = startColorA;
            this.endColorR = endColorR;
            this.endColorG = endColorG;
            this.endColorB = endColorB;
            this.endColorA = endColorA;
        }
    }
    public class ParticleGroupDetail
    {
        [ContentSerializer]
        public string name;
        [ContentSerializer]
        public int particleRound;
        [ContentSerializer]
        public float velocityX;
        [ContentSerializer]
        public float velocityY;
        [ContentSerializer]
        public float velocityZ;

        public ParticleGroupDetail() { }
        public ParticleGroupDetail(string name, int particleRound, float velocityX, float velocityY, float velocityZ)
        {
            this.name = name;
            this.particleRound = particleRound;
            this.velocityX = velocityX;
            this.velocityY = velocityY;
            this.velocityZ = velocityZ;
        }
    }
    /// <summary>
    /// Has only the compiler-supplied parameterless constructor, so particleList stays null until
    /// it is filled.
    /// </summary>
    public class ParticleGroupDataCollector
    {
        [ContentSerializer]
        public ParticleGroupMain[] particleList;
    }

    /// <summary>
    /// Its array carries no ContentSerializer mark, unlike the other collectors; as a public field
    /// it is still picked up by the XNA intermediate serializer's default rules.
    /// </summary>
    public class ParticleDateCollector
    {
        public ParticleData[] particleData;
        public ParticleDateCollector() { }
    }

    public class ParticleGroupMain 
    {
        [ContentSerializer]
        public string name;
        [ContentSerializer]
        public string detail;
        [ContentSerializer]
        public ParticleGroupDetail[] particleDetail;

        public ParticleGroupMain() { }
        /// <summary>
        /// Leaves particleDetail null, so code reading a group built this way must allocate or
        /// check the array first.
        /// </summary>
        public ParticleGroupMain(string name, string detail) 
        {
            this.name = name;
            this.detail = detail;
        }
    }
}
