/*
 * Loads a level's render model and collision model, prepares per-part lighting and normal-map
 * data, and draws the visible meshes with a technique chosen for each part. InitLevelData runs
 * once from the constructor. It scales the world, rotates three fixed light directions for each
 * mesh part, loads normal maps, and bakes the world transform into the collision triangles. Update
 * refreshes a visibility flag per mesh from the camera frustum about every 50 ms, and Draw skips
 * the hidden meshes. levelEffectData.rows and the three direction arrays are indexed by a running
 * part counter, Pc, which InitLevelData and Draw both advance in the same mesh-then-part order.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using fernEngine;
using fernEngine.utils;
using fernEngine.camera;
using fernEngine.physics;
using HOCData.ShareData;
using HOCData.ShareData.Model;

namespace House_Of_Cockroach.GamePlay
{
    public class Level : FernModel
    {
        #region Fields
        LevelData levelData;
        NormalTextureData normalTextureData;
        LevelPartEffectData levelEffectData;
        /// <summary>
        /// Normal maps in the order of normalTextureData.textureName; each row's normalMapIndex
        /// selects one.
        /// </summary>
        Texture2D[] bumpMap;
        /// <summary>
        /// Running index of a mesh part across all meshes; it is the key into levelEffectData.rows
        /// and the dirVect arrays.
        /// </summary>
        int Pc;
        /// <summary>
        /// Mesh counter used by Draw to index partShow.
        /// </summary>
        int MeshIndex;
        /// <summary>
        /// Milliseconds accumulated since the last frustum test.
        /// </summary>
        int timeCount;
        //frustum cull render-data
        bool[] partShow;
        #endregion

        #region Directional Light + light data
        /// <summary>
        /// Light directions are held as translation matrices, so multiplying by a Y rotation leaves
        /// the rotated direction in Translation.
        /// </summary>
        Matrix light1Dir;
        Matrix light2Dir;
        Matrix light3Dir;
        /// <summary>
        /// Per-part light directions after rotation by that part's rotY, indexed by Pc.
        /// </summary>
        Vector3[] dirVect1;
        Vector3[] dirVect2;
        Vector3[] dirVect3;
        Vector3 transP0;
        Vector3 transP1;
        Vector3 transP2;
        /// <summary>
        /// Reused output of the bounding-sphere transform in Update.
        /// </summary>
        BoundingSphere basicCollisBB; //for frustum culling
        #endregion
        ContentManager content;

        public Level(Game game, LevelData levelData, ContentManager gamePlayContent)
            : base(game)
        {

            this.levelData = levelData;
            content = gamePlayContent;
            model = content.Load<Model>(levelData.modelName);
            // The collision model is the asset named modelName + "_hit", loaded alongside the
            // render model.
            collisModel = content.Load<Model>(levelData.modelName + "_hit");

            InitCommonData();
            TechniqueSelection(Technique.NONE);

            InitLevelData();
        }

        #region methods
        private void InitLevelData()
        {
            // Scale only, with no rotation or translation, so the level stays centered on the
            // origin.
            world = Matrix.CreateScale(levelData.scale);

            light1Dir = Matrix.CreateTranslation(new Vector3(
                -0.5265408f,
                -0.5735765f,
                -0.6275069f));

            light2Dir = Matrix.CreateTranslation(new Vector3(
                0.7198464f,
                0.3420201f,
                0.6040227f));

            light3Dir = Matrix.CreateTranslation(new Vector3(
                0.4545195f,
                -0.766044f,
                0.4545195f));

            transP0 = Vector3.Zero;
            transP1 = Vector3.Zero;
            transP2 = Vector3.Zero;
            basicCollisBB = new BoundingSphere();

            // The normal-map list and the per-part effect rows are chosen by appending
            // GamePlayManager.LevelID to the asset path.
            normalTextureData = content.Load<NormalTextureData>(@"Data\model\Norm" +
                GamePlayManager.LevelID);

            levelEffectData =
                content.Load<LevelPartEffectData>(
                    @"Data\levelEffect\PartEffect" + GamePlayManager.LevelID);

            bumpMap = new Texture2D[normalTextureData.textureName.Length];

            for (int i = 0; i < normalTextureData.textureName.Length; i++)
            {
                bumpMap[i] = content.Load<Texture2D>(@"Textures\Bump\" +
                    normalTextureData.textureName[i]);
            }

            // Sized by the number of effect rows, which must be at least the total mesh-part count
            // because Pc runs over every part.
            dirVect1 = new Vector3[levelEffectData.rows.Length];
            dirVect2 = new Vector3[levelEffectData.rows.Length];
            dirVect3 = new Vector3[levelEffectData.rows.Length];

            //Init Frustum culling
            // assume every model-part need to compute the coliision
            partShow = new bool[model.Meshes.Count];
            // Every mesh starts visible, so a Draw before the first frustum test shows everything.
            for (int i = 0; i < partShow.Length; i++)
            {
                partShow[i] = true;
            }

            Pc = 0;

            timeCount = 0;

            // Sets the parameters that stay fixed across frames once per part; Draw sets the
            // per-frame ones.
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (ModelMeshPart meshpart in mesh.MeshParts)
                {
                    Effect effect = meshpart.Effect;

                    // Rows are consumed in mesh-then-part order, and Draw reads them in the same
                    // order, so the data rows must follow the model's part order.
                    LevelPartEffectRow pe = levelEffectData.rows[Pc];

                    effect.Parameters["LightColor"]
                        .SetValue(new Vector4(levelData.lcEyeR, levelData.lcEyeG,
                                                levelData.lcEyeB, 1));
                    effect.Parameters["AmbientLightColor"]
                        .SetValue(new Vector4(levelData.lcAmbientR, levelData.lcAmbientG,
                                                levelData.lcAmbientB, 1));

                    effect.Parameters["DirLight0DiffuseColor"]
                        .SetValue(new Vector3(levelData.lcLight1R, levelData.lcLight1G,
                                                levelData.lcLight1B));
                    effect.Parameters["DirLight1DiffuseColor"]
                        .SetValue(new Vector3(levelData.lcLight2R, levelData.lcLight2G,
                                                levelData.lcLight2B));
                    effect.Parameters["DirLight2DiffuseColor"]
                        .SetValue(new Vector3(levelData.lcLight3R, levelData.lcLight3G,
                                                levelData.lcLight3B));

                    effect.Parameters["BumpDis"].SetValue(levelData.farBump);

                    // Multiplying a translation by a Y rotation rotates its offset, so Translation
                    // gives the light direction turned by the part's rotY; normalizing keeps it a
                    // unit vector.
                    Vector3 dir1 = (light1Dir *
                        Matrix.CreateRotationY(pe.rotY)).Translation;
                    dir1.Normalize();

                    Vector3 dir2 = (light2Dir *
                            Matrix.CreateRotationY(pe.rotY)).Translation;
                    dir2.Normalize();

                    Vector3 dir3 = (light3Dir *
                            Matrix.CreateRotationY(pe.rotY)).Translation;
                    dir3.Normalize();

                    dirVect1[Pc] = dir1;
                    dirVect2[Pc] = dir2;
                    dirVect3[Pc] = dir3;

                    Pc++;
                }
            }

            //override the original vector information due to the affection of world matrix

            foreach (ModelMesh mesh in collisModel.Meshes)
            {
                // Bakes the bone and world transforms into each collision triangle in place, so
                // later collision tests can use world-space points directly. The plane is rebuilt
                // from the transformed points.
                Matrix transform = collisModelTransforms[mesh.ParentBone.Index] * world;
                // The triangle array is read from each collision mesh's Tag.
                Triangle[] triangles = (Triangle[])mesh.Tag;

                foreach (Triangle triangle in triangles)
                {
                    Vector3.Transform(ref triangle.points[0], ref transform, out transP0);
                    Vector3.Transform(ref triangle.points[1], ref transform, out transP1);
                    Vector3.Transform(ref triangle.points[2], ref transform, out transP2);

                    triangle.plane = new Plane(transP0, transP1, transP2);

                    // The transformed coordinates are written back into the same points arrays
                    // that the Tag holds.
                    triangle.points[0].X = transP0.X; triangle.points[0].Y = transP0.Y; triangle.points[0].Z = transP0.Z;
                    triangle.points[1].X = transP1.X; triangle.points[1].Y = transP1.Y; triangle.points[1].Z = transP1.Z;
                    triangle.points[2].X = transP2.X; triangle.points[2].Y = transP2.Y; triangle.points[2].Z = transP2.Z;
                }
            }
        }
        #endregion

        #region Draw
        public override void Update(Camera camera, GameTime gameTime)
        {
            timeCount += gameTime.ElapsedGameTime.Milliseconds;

            // The frustum test is throttled. At 16 ms per frame the counter reaches 64 on the
            // fourth frame, which passes 50, runs the test and resets the counter.
            if (timeCount > 50)
            {
                //using frustum culling 
                //to rule out the model-part that is not in the user's field of vision 
                int i = 0;
                // partShow is indexed by mesh order, the same order that Draw walks.
                foreach (ModelMesh mesh in model.Meshes)
                {
                    BoundingFrustum frust = camera.cameraSight;

                    // The bounding sphere is placed with the mesh bone transform, as Draw places
                    // the mesh.
                    Matrix.Multiply(
                        ref modelTransforms[mesh.ParentBone.Index], ref world,
                        out worldTransform);
                    XNAUtils.TransformBoundingSphere1(
                        mesh.BoundingSphere, ref worldTransform, ref basicCollisBB);

                    ContainmentType ct = frust.Contains(basicCollisBB);

                    // Only meshes fully outside the frustum are hidden; intersecting or contained
                    // meshes stay visible.
                    if (ct == ContainmentType.Disjoint)
                    {
                        partShow[i] = false;
                    }
                    else
                    {
                        partShow[i] = true;
                    }
                    i++;//interpret modelPart                            
                }
                timeCount = 0;
            }

        }

        //Draw 3D model !
        public override void Draw(Camera camera)
        {
            // Pc restarts at zero each Draw so it lines up with the rows and directions built in
            // InitLevelData.
            Pc = 0;
            MeshIndex = -1;
            foreach (ModelMesh mesh in model.Meshes)
            {
                MeshIndex++;
                if (!partShow[MeshIndex]) 
                {
                    // A hidden mesh still advances Pc by its part count; without this, the
                    // following parts would read the wrong effect rows and light directions.
                    Pc += mesh.MeshParts.Count;
                    continue; }

                // The index buffer is set once per mesh and shared by all of its parts.
                game.GraphicsDevice.Indices = mesh.IndexBuffer;

                Matrix.Multiply(
                    ref modelTransforms[mesh.ParentBone.Index], ref world,
                    out worldTransform);

                foreach (ModelMeshPart meshpart in mesh.MeshParts)
                {
                    Effect effect = meshpart.Effect;

                    LevelPartEffectRow pe = levelEffectData.rows[Pc];

                    // techID selects the shader technique; a value outside 0-2 leaves whatever
                    // technique the effect last had.
                    if (pe.techID == 0)
                    {
                        effect.CurrentTechnique = effect.Techniques["BasicDefuse"];
                    }
                    else if (pe.techID == 1)
                        effect.CurrentTechnique = effect.Techniques["Bump"];
                    else if (pe.techID == 2)
                    {
                        effect.CurrentTechnique = effect.Techniques["BumpDefualtLight"];
                    }

                    // Only techIDs 0 and 2 receive the per-part light directions.
                    if (pe.techID == 0 || pe.techID == 2)
                    {
                        effect.Parameters["DirLight0Direction"].SetValue(dirVect1[Pc]);
                        effect.Parameters["DirLight1Direction"].SetValue(dirVect2[Pc]);
                        effect.Parameters["DirLight2Direction"].SetValue(dirVect3[Pc]);
                    }

                    // Per-frame values: world placement, camera matrix and eye position.
                    effect.Parameters["World"].SetValue(worldTransform);
                    effect.Parameters["ViewProjection"].SetValue(
                        camera.cameraSight.Matrix);
                    effect.Parameters["EyePosition"].SetValue(camera.cameraPosition);
                    // normalMapIndex must fall within bumpMap's length.
                    effect.Parameters["NormalMap"].SetValue(bumpMap[pe.normalMapIndex]);
                    effect.Parameters["Shininess"].SetValue(pe.shininess);
                    effect.Parameters["SpecularPower"].SetValue(pe.specPow);
                    effect.Parameters["Ks"].SetValue(pe.ks);
                    effect.Parameters["Kd"].SetValue(pe.kd);

                    // Each pass is bracketed by Begin and End inside the effect's Begin and End,
                    // and the vertex stream is bound for the part before the indexed draw.
                    effect.Begin();

                    foreach (EffectPass pass in effect.CurrentTechnique.Passes)
                    {
                        pass.Begin();

                        game.GraphicsDevice.VertexDeclaration = meshpart.VertexDeclaration;
                        game.GraphicsDevice.Vertices[0].SetSource(mesh.VertexBuffer,
                                    meshpart.StreamOffset, meshpart.VertexStride);
                        game.GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList,
                                 meshpart.BaseVertex, 0, meshpart.NumVertices,
                                 meshpart.StartIndex, meshpart.PrimitiveCount);

                        pass.End();
                    }
                    effect.End();

                    // Moves on to the next part's row.
                    Pc++;
                }
            }
        }
        #endregion
    }
}
