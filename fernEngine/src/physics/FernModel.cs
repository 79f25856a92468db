using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using fernEngine.camera;

namespace fernEngine.physics
{
    /// <summary>
    /// A static model drawn under a world matrix, with an optional collision model whose meshes
    /// carry Triangle[] tags for ray tests.
    /// </summary>
    public class FernModel
    {
        #region Fields
        protected Game game;

        public Model model;
        public Model collisModel;

        public Matrix world;
        public Matrix[] modelTransforms;
        public Matrix[] collisModelTransforms;
        /// <summary>Bone transform times world of the mesh being drawn.</summary>
        public Matrix worldTransform;

        /// <summary>All mesh spheres of the model merged, in model space.</summary>
        public BoundingSphere totalBoundingSphere;
        /// <summary>totalBoundingSphere under world, for subclasses that cull.</summary>
        public BoundingSphere transFormBoundingSphere;

        public Vector4 ambientLightColor1;

        /// <summary>The triangle of the last hit found by ModelRayTriangleCollision.</summary>
        public Triangle collisionTriangle;
        #endregion

        public FernModel(Game game)
        {
            this.game = game;
            world = Matrix.Identity;
        }

        #region Init
        /// <summary>
        /// Absolute bone transforms of the model and, when there is one, of the collision model;
        /// the mesh spheres, each under its bone, merged into totalBoundingSphere.
        /// </summary>
        public void InitCommonData()
        {
            modelTransforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(modelTransforms);

            if (collisModel != null)
            {
                collisModelTransforms = new Matrix[collisModel.Bones.Count];
                collisModel.CopyAbsoluteBoneTransformsTo(collisModelTransforms);
            }

            bool first = true;
            foreach (ModelMesh mesh in model.Meshes)
            {
                BoundingSphere sphere = mesh.BoundingSphere.Transform(modelTransforms[mesh.ParentBone.Index]);
                totalBoundingSphere = first ? sphere : BoundingSphere.CreateMerged(totalBoundingSphere, sphere);
                first = false;
            }
            transFormBoundingSphere = totalBoundingSphere;
        }

        /// <summary>
        /// Sets every mesh effect's technique to the one named like the enum value; NONE leaves
        /// them as they are.
        /// </summary>
        public void TechniqueSelection(Technique technique)
        {
            if (technique == Technique.NONE)
                return;

            string name = technique.ToString();
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.CurrentTechnique = effect.Techniques[name];
                }
            }
        }
        #endregion

        #region Collision
        /// <summary>
        /// The nearest hit of the ray among the collision model's triangles, taken as stored (the
        /// caller bakes any transform into them). On a hit, distance is the ray parameter of the hit
        /// (world units for a normalized direction) and collisionTriangle the triangle.
        /// </summary>
        public bool ModelRayTriangleCollision(Ray ray, ref float distance)
        {
            if (collisModel == null)
                return false;

            Triangle hit = Triangle.NearestHit(collisModel, ref ray.Position, ref ray.Direction, ref distance);
            if (hit == null)
                return false;
            collisionTriangle = hit;
            return true;
        }
        #endregion

        #region Update & Draw
        public virtual void Update(Camera camera, GameTime gameTime)
        {
        }

        /// <summary>
        /// Sets the matrices, eye and ambient colour on each mesh's effects and draws the mesh.
        /// </summary>
        public virtual void Draw(Camera camera)
        {
            foreach (ModelMesh mesh in model.Meshes)
            {
                Matrix.Multiply(ref modelTransforms[mesh.ParentBone.Index], ref world, out worldTransform);

                foreach (Effect effect in mesh.Effects)
                {
                    effect.Parameters["World"].SetValue(worldTransform);
                    effect.Parameters["View"].SetValue(camera.view);
                    effect.Parameters["Projection"].SetValue(camera.projection);
                    effect.Parameters["EyePosition"].SetValue(camera.cameraPosition);
                    effect.Parameters["AmbientLightColor"].SetValue(ambientLightColor1);
                }
                mesh.Draw();
            }
        }
        #endregion
    }
}
