using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace fernEngine.physics.skinnedModel
{
    /// <summary>
    /// Plays a clip of a skinned model: bone (local), world and skin transforms for the current
    /// time. A local clip limits playback to a stretch of the clip between two of its keys.
    /// </summary>
    public class AnimationPlayer
    {
        #region Fields
        SkinningData skinningData;

        AnimationClip currentClip;
        TimeSpan currentTime;
        int currentKeyframe;

        /// <summary>The distinct keyframe times of the current clip, in order: key k is keyTimes[k].</summary>
        List<TimeSpan> keyTimes;
        TimeSpan localStart;
        TimeSpan localEnd;
        bool isLooping;

        Matrix[] boneTransforms;
        Matrix[] worldTransforms;
        Matrix[] skinTransforms;
        #endregion

        public AnimationPlayer(SkinningData skinningData)
        {
            this.skinningData = skinningData;

            boneTransforms = new Matrix[skinningData.BindPose.Count];
            worldTransforms = new Matrix[skinningData.BindPose.Count];
            skinTransforms = new Matrix[skinningData.BindPose.Count];

            skinningData.BindPose.CopyTo(boneTransforms);
        }

        #region Clip
        /// <summary>
        /// Starts the clip from its beginning; the whole clip plays, looping.
        /// </summary>
        public void StartClip(AnimationClip clip)
        {
            currentClip = clip;
            currentTime = TimeSpan.Zero;
            currentKeyframe = 0;
            skinningData.BindPose.CopyTo(boneTransforms);

            keyTimes = new List<TimeSpan>();
            foreach (Keyframe keyframe in clip.Keyframes)
            {
                if (keyTimes.Count == 0 || keyframe.Time != keyTimes[keyTimes.Count - 1])
                    keyTimes.Add(keyframe.Time);
            }

            localStart = TimeSpan.Zero;
            localEnd = clip.Duration;
            isLooping = true;
        }

        /// <summary>
        /// From now on only the stretch of the current clip from key keyStart to key keyEnd plays,
        /// starting at keyStart, then looping back to it or holding on keyEnd.
        /// A key is an index into the clip's distinct keyframe times in order: key 0 is the time of
        /// the first keyframe, key k the k-th later time at which any bone has a keyframe; a key past
        /// the last one means the last time.
        /// </summary>
        public void LoadLocalClip(int keyStart, int keyEnd, bool isLooping)
        {
            localStart = KeyTime(keyStart);
            localEnd = KeyTime(keyEnd);
            this.isLooping = isLooping;

            UpdateBoneTransforms(localStart, false);
        }

        TimeSpan KeyTime(int key)
        {
            if (keyTimes.Count == 0)
                return TimeSpan.Zero;
            if (key < 0) key = 0;
            if (key >= keyTimes.Count) key = keyTimes.Count - 1;
            return keyTimes[key];
        }
        #endregion

        #region Update
        /// <summary>
        /// Advances (relativeToCurrentTime) or sets the time, then recomputes the bone, world and
        /// skin transforms; rootTransform places the root bone.
        /// </summary>
        public void Update(TimeSpan time, bool relativeToCurrentTime, Matrix rootTransform)
        {
            UpdateBoneTransforms(time, relativeToCurrentTime);
            UpdateWorldTransforms(rootTransform);
            UpdateSkinTransforms();
        }

        void UpdateBoneTransforms(TimeSpan time, bool relativeToCurrentTime)
        {
            if (relativeToCurrentTime)
                time += currentTime;

            // Keep the time inside the playing stretch.
            if (time > localEnd)
            {
                if (isLooping && localEnd > localStart)
                    time = localStart + TimeSpan.FromTicks((time - localStart).Ticks % (localEnd - localStart).Ticks);
                else
                    time = localEnd;
            }
            if (time < localStart)
                time = localStart;

            // Going back in time: replay the keyframes from the rest pose.
            if (time < currentTime)
            {
                currentKeyframe = 0;
                skinningData.BindPose.CopyTo(boneTransforms);
            }
            currentTime = time;

            List<Keyframe> keyframes = currentClip.Keyframes;
            while (currentKeyframe < keyframes.Count)
            {
                Keyframe keyframe = keyframes[currentKeyframe];
                if (keyframe.Time > currentTime)
                    break;

                boneTransforms[keyframe.Bone] = keyframe.Transform;
                currentKeyframe++;
            }
        }

        void UpdateWorldTransforms(Matrix rootTransform)
        {
            worldTransforms[0] = boneTransforms[0] * rootTransform;

            for (int bone = 1; bone < worldTransforms.Length; bone++)
            {
                int parent = skinningData.SkeletonHierarchy[bone];
                worldTransforms[bone] = boneTransforms[bone] * worldTransforms[parent];
            }
        }

        void UpdateSkinTransforms()
        {
            for (int bone = 0; bone < skinTransforms.Length; bone++)
            {
                skinTransforms[bone] = skinningData.InverseBindPose[bone] * worldTransforms[bone];
            }
        }
        #endregion

        #region Get
        public Matrix[] GetBoneTransforms()
        {
            return boneTransforms;
        }

        public Matrix[] GetSkinTransforms()
        {
            return skinTransforms;
        }
        #endregion
    }
}
