/*
 * A skinned, animated enemy built on FernAnimModel. LoadModelData must run first: it loads the
 * render and hit models, sets modelID, creates the animation player and starts the "Take 001"
 * clip, and Update relies on that player. Each Update advances the animation and tests the
 * world-placed bounding sphere against the camera frustum. Draw renders nothing when that test
 * found the enemy fully outside the view, and non-zero shadowAlpha gates both the base update and
 * the shadow pass.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using fernEngine.physics;
using fernEngine.physics.skinnedModel;
using fernEngine.utils;
using fernEngine.camera;
using House_Of_Cockroach.Sound;
using Microsoft.Xna.Framework.Audio;

using Microsoft.Xna.Framework.Content;

namespace House_Of_Cockroach.GamePlay.Enemy
{
    public class BasicEnemy : FernAnimModel
    {
        protected const float movingFactor = 0.062f;

        protected ContentManager gamePlayContent;
        private BoundingSphere basicCollisBB;
        /// <summary>
        /// Holds the result of the last frustum test. It starts false, so Draw shows nothing until
        /// Update has run once.
        /// </summary>
        private bool insideCam;

        protected Matrix matTran;

        public short modelID;

        public BasicEnemy(Game game, ContentManager gamePlayContent)
            : base(game)
        {
            this.gamePlayContent = gamePlayContent;

            basicCollisBB = new BoundingSphere();
            matTran = new Matrix();
        }

        public void SetShadowMatrix(float dis)
        {
            // Projects along (0,1,0) onto the plane y = -dis, since Plane(n, d) holds the points
            // with n·p + d = 0. For example, dis = 0 flattens onto y = 0 and dis = 2 flattens onto
            // y = -2.
            base.shadow = Matrix.CreateShadow(new Vector3(0, 1, 0), new Plane(0, 1, 0, dis));
        }

        public void SetShadowAlpha(float alpha)
        {
            base.shadowAlpha = alpha;
        }

        public void LoadLocalClip(int start, int end, bool isLooping)
        {
            animationPlayer.LoadLocalClip(start, end, isLooping);
        }

        public void LoadModelData(string modelName)
        {
            base.model = gamePlayContent.Load<Model>(@"Models\Anim\" + modelName);
            // Cockroach2 is given Cockroach1_hit as its collision model; every other name loads
            // "<name>_hit".
            if (modelName == "Cockroach2")
            {
                base.collisModel = gamePlayContent.Load<Model>(@"Models\Anim\" + @"Cockroach1_hit");
            }
            else
            {
                base.collisModel = gamePlayContent.Load<Model>(@"Models\Anim\" + modelName + @"_hit");
            }
            base.TechniqueSelection(ModelAnimTechnique.Basic);

            // modelID follows the names Cockroach1 to Cockroach6. Any other name leaves modelID
            // unchanged, which is 0 on a new instance.
            if (modelName == "Cockroach1")
                modelID = 1;
            if (modelName == "Cockroach2")
                modelID = 2;
            if (modelName == "Cockroach3")
                modelID = 3;
            if (modelName == "Cockroach4")
                modelID = 4;
            if (modelName == "Cockroach5")
                modelID = 5;
            if (modelName == "Cockroach6")
                modelID = 6;

            SkinningData skinningData = base.model.Tag as SkinningData;
            if (skinningData == null)
                throw new InvalidOperationException
                    ("This model does not contain a SkinningData tag.");

            // Create an animation player, and start decoding an animation clip.
            animationPlayer = new AnimationPlayer(skinningData);

            AnimationClip clip = skinningData.AnimationClips["Take 001"];
            Matrix[] bones = animationPlayer.GetBoneTransforms();
            base.shadowBones = new Matrix[bones.Length];
            animationPlayer.StartClip(clip);

            base.InitTotalBoundingSphere();
        }

        public void SetWorld(Matrix world)
        {
            this.world = world;
        }

        public override void Update(Camera camera, GameTime gameTime)
        {
            animationPlayer.Update(gameTime.ElapsedGameTime, true, Matrix.Identity);

            BoundingFrustum camFrus = camera.cameraSight;
            // The frustum test uses the sphere placed by world, so SetWorld must come before
            // Update for the test to match where the enemy is drawn.
            XNAUtils.TransformBoundingSphere2(this.totalBoundingSphere, ref world, ref basicCollisBB);
            ContainmentType camHit = camFrus.Contains(basicCollisBB);

            // Any intersection or containment counts as visible; only a sphere entirely outside
            // the frustum hides the enemy.
            if (camHit == ContainmentType.Disjoint)
            {
                insideCam = false;
            }
            else
            {
                insideCam = true;
            }

            // With shadowAlpha at 0, the whole base Update is skipped, not only the shadow.
            if(shadowAlpha != 0)
                base.Update(camera, gameTime);
        }

        public override void Draw(Camera camera)
        {
            if (!insideCam)
                return;

            base.Draw(camera);

            if(shadowAlpha != 0)
                base.DrawShadow(camera);
        }

    }
}
