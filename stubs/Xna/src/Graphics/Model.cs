// Stand-in for XNA 3.1: Model, ModelMesh, ModelMeshPart, ModelBone. There is no vertex data:
// a model holds its bones, meshes, bounding spheres, part counts and tags; drawing only records
// "mesh MODEL tech=TECHNIQUE" per part (see DrawRecord).
//
// A model is content ".xml" (loaded with Load<Model>), in this format:
//
// <XnaContent>
//   <Asset Type="Microsoft.Xna.Framework.Graphics.Model">
//     <Bones>                                   (optional; without it there is one identity bone)
//       <Item>
//         <Parent>-1</Parent>                   (index of an earlier bone; -1 or absent = none)
//         <Transform>1 0 0 0 0 1 0 0 0 0 1 0 0 0 0 1</Transform>   (16 floats, row by row; absent = identity)
//       </Item>
//     </Bones>
//     <Meshes>
//       <Item>
//         <ParentBone>0</ParentBone>            (absent = 0)
//         <BoundingSphere>0 0 0 100</BoundingSphere>   (centre x y z, radius)
//         <MeshParts>                           (each part gets its own placeholder Effect)
//           <Item>
//             <PrimitiveCount>12</PrimitiveCount> <NumVertices>8</NumVertices> <StartIndex>0</StartIndex>
//             <BaseVertex>0</BaseVertex> <StreamOffset>0</StreamOffset> <VertexStride>32</VertexStride>
//           </Item>                             (each count optional, absent = 0)
//         </MeshParts>
//         <Tag Type="fernEngine.Triangle[]">...</Tag>   (optional, read like any content object)
//       </Item>
//     </Meshes>
//     <Tag Type="fernEngine.physics.skinnedModel.SkinningData">...</Tag>   (optional)
//   </Asset>
// </XnaContent>
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.Xna.Framework.Content;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Model
    {
        #region Fields
        ModelBoneCollection bones;
        ModelMeshCollection meshes;
        #endregion

        internal Model(List<ModelBone> bones, List<ModelMesh> meshes)
        {
            this.bones = new ModelBoneCollection(bones);
            this.meshes = new ModelMeshCollection(meshes);
        }

        public ModelBoneCollection Bones { get { return bones; } }
        public ModelMeshCollection Meshes { get { return meshes; } }
        public object Tag { get; set; }

        /// <summary>Each bone's transform times its parents' transforms, by bone index.</summary>
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            for (int i = 0; i < bones.Count; i++)
            {
                ModelBone bone = bones[i];
                if (bone.Parent == null)
                    destinationBoneTransforms[i] = bone.Transform;
                else
                    destinationBoneTransforms[i] = bone.Transform * destinationBoneTransforms[bone.Parent.Index];
            }
        }

        #region Reading
        /// <summary>Builds a model from the Asset element of its XML (format at the top of this file).</summary>
        internal static Model Read(XmlElement asset, string assetName, ContentManager content)
        {
            List<ModelBone> bones = new List<ModelBone>();
            foreach (XmlElement item in ContentManager.Children(asset["Bones"]))
            {
                int parent = item["Parent"] == null ? -1 : ReadInt(item["Parent"]);
                Matrix transform = item["Transform"] == null ? Matrix.Identity : (Matrix)content.ReadObject(item["Transform"], typeof(Matrix));
                bones.Add(new ModelBone(bones.Count, parent < 0 ? null : bones[parent], transform));
            }
            if (bones.Count == 0)
                bones.Add(new ModelBone(0, null, Matrix.Identity));

            List<ModelMesh> meshes = new List<ModelMesh>();
            foreach (XmlElement item in ContentManager.Children(asset["Meshes"]))
            {
                float[] sphere = ContentManager.ReadFloats(item["BoundingSphere"]);
                List<ModelMeshPart> parts = new List<ModelMeshPart>();
                foreach (XmlElement partItem in ContentManager.Children(item["MeshParts"]))
                {
                    ModelMeshPart part = new ModelMeshPart();
                    part.PrimitiveCount = ReadInt(partItem["PrimitiveCount"]);
                    part.NumVertices = ReadInt(partItem["NumVertices"]);
                    part.StartIndex = ReadInt(partItem["StartIndex"]);
                    part.BaseVertex = ReadInt(partItem["BaseVertex"]);
                    part.StreamOffset = ReadInt(partItem["StreamOffset"]);
                    part.VertexStride = ReadInt(partItem["VertexStride"]);
                    parts.Add(part);
                }
                ModelMesh mesh = new ModelMesh(assetName, bones[ReadInt(item["ParentBone"])],
                    new BoundingSphere(new Vector3(sphere[0], sphere[1], sphere[2]), sphere[3]), parts);
                if (item["Tag"] != null)
                    mesh.Tag = content.ReadObject(item["Tag"], typeof(object));
                meshes.Add(mesh);
            }

            Model model = new Model(bones, meshes);
            if (asset["Tag"] != null)
                model.Tag = content.ReadObject(asset["Tag"], typeof(object));
            return model;
        }

        static int ReadInt(XmlElement element)
        {
            return element == null ? 0 : int.Parse(element.InnerText.Trim(), System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion
    }

    public class ModelBone
    {
        int index;
        ModelBone parent;

        internal ModelBone(int index, ModelBone parent, Matrix transform)
        {
            this.index = index;
            this.parent = parent;
            Transform = transform;
        }

        public int Index { get { return index; } }
        public ModelBone Parent { get { return parent; } }
        public Matrix Transform { get; set; }
    }

    public class ModelMesh
    {
        #region Fields
        string modelName;
        ModelBone parentBone;
        BoundingSphere boundingSphere;
        ModelMeshPartCollection meshParts;
        ModelEffectCollection effects;
        IndexBuffer indexBuffer;
        VertexBuffer vertexBuffer = new VertexBuffer();
        #endregion

        internal ModelMesh(string modelName, ModelBone parentBone, BoundingSphere boundingSphere, List<ModelMeshPart> parts)
        {
            this.modelName = modelName;
            this.parentBone = parentBone;
            this.boundingSphere = boundingSphere;
            indexBuffer = new IndexBuffer(modelName);
            meshParts = new ModelMeshPartCollection(parts);
            List<Effect> partEffects = new List<Effect>();
            foreach (ModelMeshPart part in parts)
                partEffects.Add(part.Effect);
            effects = new ModelEffectCollection(partEffects);
        }

        #region Properties
        public ModelBone ParentBone { get { return parentBone; } }
        public BoundingSphere BoundingSphere { get { return boundingSphere; } }
        public ModelMeshPartCollection MeshParts { get { return meshParts; } }
        /// <summary>The effect of each part, in part order.</summary>
        public ModelEffectCollection Effects { get { return effects; } }
        public object Tag { get; set; }
        public IndexBuffer IndexBuffer { get { return indexBuffer; } }
        public VertexBuffer VertexBuffer { get { return vertexBuffer; } }
        #endregion

        public void Draw()
        {
            Draw(SaveStateMode.None);
        }

        public void Draw(SaveStateMode saveStateMode)
        {
            // saveStateMode is ignored, and parts are recorded without beginning their effects or
            // passes; XNA sets the mesh's buffers, draws each part through every pass of its
            // effect and, with SaveState, restores the device state after.
            foreach (ModelMeshPart part in meshParts)
                DrawRecord.AddMesh(modelName, part.Effect);
        }
    }

    public sealed class ModelMeshPart
    {
        /// <summary>
        /// This effect cannot be replaced, as the Effect property has no setter here, unlike XNA's.
        /// </summary>
        Effect effect = new Effect();
        VertexDeclaration vertexDeclaration = new VertexDeclaration();

        internal ModelMeshPart() { }

        /// <summary>The part's own placeholder effect.</summary>
        public Effect Effect { get { return effect; } }

        public int PrimitiveCount { get; internal set; }
        public int NumVertices { get; internal set; }
        public int StartIndex { get; internal set; }
        public int BaseVertex { get; internal set; }
        public int StreamOffset { get; internal set; }
        public int VertexStride { get; internal set; }
        public VertexDeclaration VertexDeclaration { get { return vertexDeclaration; } }
    }

    #region Collections
    public sealed class ModelBoneCollection : ReadOnlyCollection<ModelBone>
    {
        internal ModelBoneCollection(IList<ModelBone> list) : base(list) { }
    }

    public sealed class ModelMeshCollection : ReadOnlyCollection<ModelMesh>
    {
        internal ModelMeshCollection(IList<ModelMesh> list) : base(list) { }
    }

    public sealed class ModelMeshPartCollection : ReadOnlyCollection<ModelMeshPart>
    {
        internal ModelMeshPartCollection(IList<ModelMeshPart> list) : base(list) { }
    }

    public sealed class ModelEffectCollection : ReadOnlyCollection<Effect>
    {
        internal ModelEffectCollection(IList<Effect> list) : base(list) { }
    }
    #endregion
}
