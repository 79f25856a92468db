// Stand-in for XNA 3.1: Microsoft.Xna.Framework.Graphics.GraphicsDevice and its state objects.
// Keeps the states it is given and records mesh draws (see DrawRecord); draws no pixels.
namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        #region Fields
        PresentationParameters presentationParameters = new PresentationParameters();
        Viewport viewport;
        RenderState renderState = new RenderState();
        VertexStreamCollection vertices = new VertexStreamCollection();
        DepthStencilBuffer depthStencilBuffer;
        IndexBuffer indices;
        VertexDeclaration vertexDeclaration;
        #endregion

        internal GraphicsDevice() { }

        /// <summary>Sizes the back buffer, the viewport and the depth buffer.</summary>
        internal void Reset(int width, int height, DepthFormat depthFormat)
        {
            presentationParameters.BackBufferWidth = width;
            presentationParameters.BackBufferHeight = height;
            viewport = new Viewport();
            viewport.X = 0;
            viewport.Y = 0;
            viewport.Width = width;
            viewport.Height = height;
            viewport.MinDepth = 0;
            viewport.MaxDepth = 1;
            depthStencilBuffer = new DepthStencilBuffer(this, width, height, depthFormat);
        }

        #region Properties
        public PresentationParameters PresentationParameters { get { return presentationParameters; } }
        public Viewport Viewport { get { return viewport; } }
        public RenderState RenderState { get { return renderState; } }
        public DepthStencilBuffer DepthStencilBuffer { get { return depthStencilBuffer; } set { depthStencilBuffer = value; } }
        public IndexBuffer Indices { get { return indices; } set { indices = value; } }
        public VertexDeclaration VertexDeclaration { get { return vertexDeclaration; } set { vertexDeclaration = value; } }
        public VertexStreamCollection Vertices { get { return vertices; } }
        #endregion

        #region Methods
        /// <summary>
        /// Empty: XNA clears the render target to the colour.
        /// </summary>
        public void Clear(Color color) { }

        /// <summary>
        /// Empty: XNA binds the target, or the back buffer for null, for later draws.
        /// </summary>
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget) { }

        /// <summary>
        /// Empty: XNA copies the back buffer into the resolve target.
        /// </summary>
        public void ResolveBackBuffer(ResolveTexture2D resolveTarget) { }

        /// <summary>Records a mesh draw: the model owning the index buffer and the begun effect's technique.</summary>
        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primitiveCount)
        {
            // Only records; all drawing arguments and the vertex streams are ignored, where XNA
            // draws the primitives.
            DrawRecord.AddMesh(indices == null ? "none" : indices.modelName, DrawRecord.activeEffect);
        }

        /// <summary>Not recorded: the draw record lists sprites, strings and meshes only.</summary>
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct { }
        #endregion
    }

    public class PresentationParameters
    {
        public PresentationParameters()
        {
            BackBufferFormat = SurfaceFormat.Color;
        }

        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public SurfaceFormat BackBufferFormat { get; set; }
    }

    public class RenderState
    {
        public bool DepthBufferEnable { get; set; }
        public bool DepthBufferWriteEnable { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public bool AlphaTestEnable { get; set; }
        public CullMode CullMode { get; set; }
    }

    #region Buffers
    public class VertexStreamCollection
    {
        VertexStream[] streams = { new VertexStream(), new VertexStream() };

        internal VertexStreamCollection() { }

        public VertexStream this[int index] { get { return streams[index]; } }
    }

    public class VertexStream
    {
        internal VertexStream() { }

        /// <summary>
        /// Empty: XNA binds the buffer to this stream for later draws.
        /// </summary>
        public void SetSource(VertexBuffer vertexBuffer, int offsetInBytes, int vertexStride) { }
    }

    /// <summary>Placeholder: a model mesh's index buffer, naming its model for the draw record.</summary>
    public class IndexBuffer
    {
        internal string modelName;

        internal IndexBuffer(string modelName)
        {
            this.modelName = modelName;
        }
    }

    /// <summary>Placeholder: the stand-in has no vertex data.</summary>
    public class VertexBuffer
    {
        internal VertexBuffer() { }
    }

    /// <summary>Placeholder: the stand-in has no vertex data.</summary>
    public class VertexDeclaration
    {
        internal VertexDeclaration() { }
    }
    #endregion

    #region Enums
    public enum SurfaceFormat
    {
        Color = 1
    }

    public enum DepthFormat
    {
        Depth24Stencil8 = 48,
        Depth24 = 51
    }

    public enum PrimitiveType
    {
        PointList = 1,
        TriangleList = 4
    }

    public enum CullMode
    {
        CullCounterClockwiseFace = 3
    }
    #endregion
}
