using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;

namespace fernEngine.physics.skinnedModel
{
    /// <summary>
    /// A clip: the keyframes of all bones, sorted by time (content XML: Duration, Keyframes).
    /// </summary>
    public class AnimationClip
    {
        private AnimationClip()
        {
        }

        #region Properties
        [ContentSerializer]
        public TimeSpan Duration { get; private set; }

        [ContentSerializer]
        public List<Keyframe> Keyframes { get; private set; }
        #endregion
    }
}
