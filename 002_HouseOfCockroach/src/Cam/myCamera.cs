/*
 * Extends the base Camera with a mode flag and setters for position, direction, up vector and
 * speed. Update hands control to the base Update only in FreeFly mode; in the default Fixing mode
 * the fields change only through the setters, and RefreshLookAt reruns CreateLookAt and
 * CreateCameraSight after them.
 */
using fernEngine.camera;
using Microsoft.Xna.Framework;

namespace House_Of_Cockroach.Cam
{
    public class myCamera : Camera
    {
        protected CameraMode cameraMode;
        public Vector3 camVelocity;

        public myCamera(Game game, Vector3 pos, Vector3 target, Vector3 up) : base(game, pos, target, up)
        {
            cameraMode = CameraMode.Fixing;
            camVelocity = Vector3.Zero;
        }

        public void CreateProjection(float farPlaneDis)
        {
            // 45-degree field of view, aspect ratio from the window's client size (1280x720 gives
            // about 1.78), near plane at 1.
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, (float)game.Window.ClientBounds.Width / (float)game.Window.ClientBounds.Height, 1, farPlaneDis);
        }
            

        public void SetCamMode(CameraMode cameraMode)
        {
            this.cameraMode = cameraMode;
        }

        public CameraMode GetCamMode()
        {
            return cameraMode;
        }

        public void SetPos(ref Vector3 pos)
        {
            cameraPosition = pos;
        }

        public void SetDir(ref Vector3 dir)
        {
            cameraDirection = dir;
        }

        public void SetUp(ref Vector3 up)
        {
            cameraUp = up;
        }

        public void SetCameraSpeed(float speed)
        {
            this.speed = speed;
        }

        public void RefreshLookAt()
        {
            CreateLookAt();
            CreateCameraSight();
        }

        private void HandleInput()
        {
        }

        public override void Update(GameTime gameTime)
        {
           
            HandleInput();

            // Modes other than FreeFly fall through, so the base update is skipped.
            switch (cameraMode)
            {
                case CameraMode.FreeFly:
                    base.Update(gameTime);
                    break;
            }

        }
    }
}
