using Microsoft.Xna.Framework;

namespace fernEngine.camera
{
    /// <summary>
    /// Look-at camera: a position, a direction and an up vector give the view; the sight is the
    /// frustum of view times projection that culling tests against.
    /// </summary>
    public class Camera : GameComponent
    {
        #region Fields
        protected Game game;

        public Matrix view;
        public Matrix projection;
        public Vector3 cameraPosition;
        /// <summary>
        /// The frustum of view * projection. It is replaced, never changed in place, so the
        /// threads that read it always see a whole frustum.
        /// </summary>
        public BoundingFrustum cameraSight;

        protected Vector3 cameraDirection;
        protected Vector3 cameraUp;
        protected float speed;
        #endregion

        #region Constructor
        public Camera(Game game, Vector3 pos, Vector3 target, Vector3 up)
            : base(game)
        {
            this.game = game;

            cameraPosition = pos;
            cameraDirection = Vector3.Normalize(target - pos);
            cameraUp = up;
            speed = 1.0f;

            // Until a subclass sets its own, a 45 degree lens over the window with planes at 1 and
            // 10000.
            Rectangle bounds = game.Window.ClientBounds;
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4,
                (float)bounds.Width / (float)bounds.Height, 1, 10000);

            CreateLookAt();
            CreateCameraSight();
        }
        #endregion

        #region Properties
        public Vector3 GetCameraDirection
        {
            get { return Vector3.Normalize(cameraDirection); }
        }

        public Vector3 GetCameraUp
        {
            get { return cameraUp; }
        }
        #endregion

        #region Methods
        public void CreateLookAt()
        {
            view = Matrix.CreateLookAt(cameraPosition, cameraPosition + cameraDirection, cameraUp);
        }

        public void CreateCameraSight()
        {
            cameraSight = new BoundingFrustum(view * projection);
        }

        public override void Update(GameTime gameTime)
        {
            CreateLookAt();
            CreateCameraSight();
        }
        #endregion
    }
}
