using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using fernEngine.camera;
using fernEngine.physics.skinnedModel;

namespace fernEngine.physics
{
    /// <summary>
    /// A skinned model played by an AnimationPlayer under a world matrix, with a planar shadow
    /// and a collision model whose meshes carry Triangle[] tags in model space.
    /// </summary>
    public class FernAnimModel
    {
        #region Fields
        public Model model;
        public Model collisModel;
        public AnimationPlayer animationPlayer;

        public Matrix world;

        /// <summary>Flattens world space onto the shadow plane.</summary>
        public Matrix shadow;
        /// <summary>0 means no shadow.</summary>
        public float shadowAlpha;
        /// <summary>Skin transforms times world times shadow, one per bone.</summary>
        public Matrix[] shadowBones;

        public Texture2D bumpMap;

        /// <summary>All mesh spheres of the model merged, in model space.</summary>
        public BoundingSphere totalBoundingSphere;
        #endregion

        public FernAnimModel(Game game)
        {
            world = Matrix.Identity;
            shadow = Matrix.Identity;
        }

        #region Init
        public void TechniqueSelection(ModelAnimTechnique technique)
        {
            string name = technique.ToString();
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.CurrentTechnique = effect.Techniques[name];
                }
            }
        }

        public void InitTotalBoundingSphere()
        {
            totalBoundingSphere = model.Meshes[0].BoundingSphere;
            foreach (ModelMesh mesh in model.Meshes)
            {
                totalBoundingSphere = BoundingSphere.CreateMerged(totalBoundingSphere, mesh.BoundingSphere);
            }
        }
        #endregion

        #region Collision
        public Matrix GetWorld()
        {
            return world;
        }

        /// <summary>Whether the given world-space sphere touches the model's sphere under world.</summary>
        public bool MeshBoundingSphereCollidesSphere(BoundingSphere sphere)
        {
            return totalBoundingSphere.Transform(world).Intersects(sphere);
        }

        /// <summary>
        /// The nearest hit of the world ray among the collision model's triangles under world.
        /// The ray is taken into model space, which keeps its parameter, so distance is in the
        /// ray's own units (world units for a normalized direction).
        /// </summary>
        public bool ModelRayTriangleCollision(Ray ray, ref float distance)
        {
            Matrix inverseWorld = Matrix.Invert(world);
            Vector3 position = Vector3.Transform(ray.Position, inverseWorld);
            Vector3 direction = Vector3.TransformNormal(ray.Direction, inverseWorld);

            return Triangle.NearestHit(collisModel, ref position, ref direction, ref distance) != null;
        }

        /// <summary>
        /// As above, but first rejects the model when the ray does not reach its sphere within
        /// maxDistance. noTriangleHit tells whether the sphere was reached but no triangle hit.
        /// </summary>
        public bool ModelRayTriangleCollision(Ray ray, ref float distance, float maxDistance, ref bool noTriangleHit)
        {
            noTriangleHit = false;

            float? sphereDistance = ray.Intersects(totalBoundingSphere.Transform(world));
            if (sphereDistance == null || sphereDistance.Value > maxDistance)
                return false;

            bool isHit = ModelRayTriangleCollision(ray, ref distance);
            noTriangleHit = !isHit;
            return isHit;
        }
        #endregion

        #region Update & Draw
        /// <summary>
        /// Shadow bones from the current skin transforms: skin, then world, then flattened.
        /// </summary>
        public virtual void Update(Camera camera, GameTime gameTime)
        {
            Matrix[] skinTransforms = animationPlayer.GetSkinTransforms();
            Matrix worldShadow = world * shadow;
            for (int i = 0; i < shadowBones.Length; i++)
            {
                shadowBones[i] = skinTransforms[i] * worldShadow;
            }
        }

        /// <summary>Skin transforms, world and camera into each mesh's effects, then the mesh.</summary>
        public virtual void Draw(Camera camera)
        {
            Matrix[] skinTransforms = animationPlayer.GetSkinTransforms();

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.Parameters["Bones"].SetValue(skinTransforms);
                    effect.Parameters["World"].SetValue(world);
                    effect.Parameters["View"].SetValue(camera.view);
                    effect.Parameters["Projection"].SetValue(camera.projection);
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Draws the model flattened by the shadow bones with the effects' Shadow technique, then
        /// gives each effect its technique back.
        /// </summary>
        public void DrawShadow(Camera camera)
        {
            foreach (ModelMesh mesh in model.Meshes)
            {
                EffectTechnique[] techniques = new EffectTechnique[mesh.Effects.Count];
                for (int i = 0; i < mesh.Effects.Count; i++)
                {
                    Effect effect = mesh.Effects[i];
                    techniques[i] = effect.CurrentTechnique;
                    effect.CurrentTechnique = effect.Techniques["Shadow"];
                    effect.Parameters["Bones"].SetValue(shadowBones);
                    effect.Parameters["World"].SetValue(Matrix.Identity);
                    effect.Parameters["ShadowAlpha"].SetValue(shadowAlpha);
                }
                mesh.Draw();
                for (int i = 0; i < mesh.Effects.Count; i++)
                {
                    mesh.Effects[i].CurrentTechnique = techniques[i];
                }
            }
        }
        #endregion
    }
}
