using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace fernEngine.physics.skinnedModel
{
    /// <summary>
    /// The Tag of a skinned model: its clips by name and its skeleton (content XML:
    /// AnimationClips, BindPose, InverseBindPose, SkeletonHierarchy).
    /// </summary>
    public class SkinningData
    {
        private SkinningData()
        {
        }

        #region Properties
        [ContentSerializer]
        public Dictionary<string, AnimationClip> AnimationClips { get; private set; }

        /// <summary>Each bone's transform relative to its parent, at rest.</summary>
        [ContentSerializer]
        public List<Matrix> BindPose { get; private set; }

        /// <summary>Each bone's inverse world transform at rest (mesh space to bone space).</summary>
        [ContentSerializer]
        public List<Matrix> InverseBindPose { get; private set; }

        /// <summary>Parent index of each bone, -1 for the root; parents come before children.</summary>
        [ContentSerializer]
        public List<int> SkeletonHierarchy { get; private set; }
        #endregion
    }
}
