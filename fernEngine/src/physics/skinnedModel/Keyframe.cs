using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace fernEngine.physics.skinnedModel
{
    /// <summary>
    /// One bone's local transform from Time on (content XML: Bone, Time, Transform).
    /// </summary>
    public class Keyframe
    {
        private Keyframe()
        {
        }

        #region Properties
        /// <summary>Index of the bone in the skeleton.</summary>
        [ContentSerializer]
        public int Bone { get; private set; }

        /// <summary>From the start of the clip.</summary>
        [ContentSerializer]
        public TimeSpan Time { get; private set; }

        /// <summary>Relative to the bone's parent.</summary>
        [ContentSerializer]
        public Matrix Transform { get; private set; }
        #endregion
    }
}
