/*
 * Plays a scripted camera flight for the current level. The keyframe list loaded in the
 * constructor is walked in pairs: segment c runs from keyframe c to c + 1 over keyframe c's bzTime
 * milliseconds, blending both position and target either linearly or with SmoothStep. Restart
 * rewinds to segment 0 and recomputes totalTime. Update then advances time each frame, moves to
 * the next segment when the current one is used up and stops after the last pair. GetCamEditorData
 * instead snaps the camera onto one keyframe and aims it at that keyframe's target.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using House_Of_Cockroach.Cam;

namespace House_Of_Cockroach.GamePlay
{
    public class FlyingCamEditor
    {
        /// <summary>
        /// Loaded once in the constructor; its flyingCamData array is the keyframe list that every
        /// other method indexes.
        /// </summary>
        protected HOCData.ShareData.FlyCam.FlyingCamDataCollector flyingCamDataCollector;
        protected Game game;
        protected ContentManager gamePlayContent;
        protected int camIndex;//0..maxflying cam
        protected myCamera camera;

        /// <summary>
        /// Interpolation mode of the current segment, taken from its start keyframe;
        /// GetCamEditorData also overwrites it, so the play and edit paths share this value.
        /// </summary>
        protected MovingCamType movingCamType;

        //-------------------------
        //edit cam data
        Vector3 camEditorPos;
        Vector3 camEditorTarget;
        float camEditorBztime;

        //--------------------------
        //normal play
        protected Vector3 camPosStart;//slot c
        protected Vector3 camPosEnd;//slot c + 1
        protected Vector3 camTarGetStart;//slot c
        protected Vector3 camTarGetEnd;//slot c + 1
        /// <summary>
        /// Milliseconds elapsed inside the current segment; it is reset to 0 on each segment
        /// change, so any overshoot past bzLineTime is dropped rather than carried over.
        /// </summary>
        protected float bzTime = 0;
        /// <summary>
        /// Duration in milliseconds of the current segment, read from the start keyframe's bzTime.
        /// </summary>
        protected float bzLineTime;
        
        
        /// <summary>
        /// Gates UpdateRunning; Restart sets it, and it is cleared once the last segment has
        /// finished, which leaves the camera at its last pose.
        /// </summary>
        protected bool startRun = false;

        //runtine data path

        Vector3 camDir;
        float smoothValue;
        float timeElapse;
        Vector3 newCampos;
        Vector3 newTarget;

        /// <summary>
        /// Rough length of the whole flight in milliseconds: the keyframe times summed by Restart
        /// plus a 1000 ms margin.
        /// </summary>
        public int totalTime;

        public FlyingCamEditor(Game game, myCamera camera, ContentManager gamePlayContent)
        {
            this.game = game;
            this.gamePlayContent = gamePlayContent;
            this.camera = camera;
            // The asset is chosen by the current GamePlayManager.LevelID, so the level must be set
            // before this object is constructed.
            flyingCamDataCollector = gamePlayContent.Load<HOCData.ShareData.FlyCam.FlyingCamDataCollector>("Data\\flycam\\camera" + GamePlayManager.LevelID);

            Restart();

        }

        public void Restart()
        {
           
            camIndex = 0;
            bzTime = 0;
            bzLineTime = 0;
            camPosStart = Vector3.Zero;
            camPosEnd = Vector3.Zero;
            camTarGetStart = Vector3.Zero;
            camTarGetEnd = Vector3.Zero;
            camDir = Vector3.Zero;

            // Loads segment 0, from keyframe 0 to keyframe 1, before running starts.
            GetFlyingCamdata(camIndex);

            startRun = true;

            totalTime = 0;

            // The last keyframe's bzTime is skipped because that keyframe only ends the final
            // segment and never starts one. Example: times 2000, 3000 and 500 give 2000 + 3000 +
            // 1000 = 6000.
            for(int i = 0; i < flyingCamDataCollector.flyingCamData.Length -1 ; i++)
            {
                totalTime += (int)flyingCamDataCollector.flyingCamData[i].bzTime;
            }

            totalTime += 1000;
        }

        private void HandleInput(GameTime gameTime)
        { }
       
        
        public void Update(GameTime gameTime)
        {
            HandleInput(gameTime);
           
            if (startRun)
            {
                UpdateRunning(gameTime);
            }
        }

        protected  void UpdateRunning(GameTime gameTime)
        {
            HOCData.ShareData.FlyCam.FlyingCamData[] flyingCamDatas = flyingCamDataCollector.flyingCamData;
               
                timeElapse = (float)gameTime.ElapsedGameTime.Milliseconds;
                bzTime += timeElapse;

                // This check runs before interpolation, so on frames that stay inside a segment
                // bzTime / bzLineTime is at most 1. With 3 keyframes the segments are 0 and 1;
                // when segment 1 ends, camIndex becomes 2, fails the test below and the run stops.
                if (bzTime > bzLineTime)
                {
                    //go to next cam
                    camIndex = camIndex + 1;
                    if (camIndex < flyingCamDatas.Length - 1)//c + 1 dont over flying cam list
                    {
                        bzTime = 0;
                        GetFlyingCamdata(camIndex);
                    }
                    else//for sure c + 1 allways over flying cam list
                    {
                        startRun = false;
                        return;
                    }

                }
                    

                // If the mode is neither smooth nor linear, the value stays 0 and the camera holds
                // at the segment start. Example with bzLineTime 2000 and bzTime 500: linear gives
                // 0.25, smooth gives 0.15625.
                smoothValue = 0;
                

                if (movingCamType == MovingCamType.smooth)
                    smoothValue = MathHelper.SmoothStep(0, 1, bzTime / bzLineTime);
                else if (movingCamType == MovingCamType.linear)
                    smoothValue = bzTime / bzLineTime;

                Vector3.Lerp(ref camPosStart, ref camPosEnd, smoothValue, out newCampos);
                Vector3.Lerp(ref camTarGetStart, ref camTarGetEnd, smoothValue, out newTarget);

                camDir = newTarget - newCampos;


                // The velocity receives the unnormalized vector, whose length is the distance from
                // position to target, so it has to be copied before the Normalize below.
                camera.camVelocity.X = camDir.X;
                camera.camVelocity.Y = camDir.Y;
                camera.camVelocity.Z = camDir.Z;

                camDir.Normalize();


                camera.SetPos(ref newCampos);
                camera.SetDir(ref camDir);

                camera.RefreshLookAt();

        }

        protected  void GetFlyingCamdata(int thisIndex)
        {
            HOCData.ShareData.FlyCam.FlyingCamData[] flyingCamDatas = flyingCamDataCollector.flyingCamData;

            //will overflow, if thisIndex > thisLenght -2;
            if (thisIndex > flyingCamDatas.Length - 2)
                return;

            camPosStart.X = flyingCamDatas[camIndex].camPosX;
            camPosStart.Y = flyingCamDatas[camIndex].camPosY;
            camPosStart.Z = flyingCamDatas[camIndex].camPosZ;

            camPosEnd.X = flyingCamDatas[camIndex + 1].camPosX;
            camPosEnd.Y = flyingCamDatas[camIndex + 1].camPosY;
            camPosEnd.Z = flyingCamDatas[camIndex + 1].camPosZ;

            camTarGetStart.X = flyingCamDatas[camIndex].camTargetX;
            camTarGetStart.Y = flyingCamDatas[camIndex].camTargetY;
            camTarGetStart.Z = flyingCamDatas[camIndex].camTargetZ;

            camTarGetEnd.X = flyingCamDatas[camIndex + 1].camTargetX;
            camTarGetEnd.Y = flyingCamDatas[camIndex + 1].camTargetY;
            camTarGetEnd.Z = flyingCamDatas[camIndex + 1].camTargetZ;

            bzLineTime = flyingCamDatas[camIndex].bzTime;

           movingCamType = (MovingCamType)flyingCamDatas[camIndex].movingType;

        }

        #region GetEdit data
        /// <summary>
        /// Use for Edit mode
        /// </summary>
        /// <param name="camIndex"></param>
        protected void GetCamEditorData(int camIndex)
        {

            HOCData.ShareData.FlyCam.FlyingCamData[] flyingCamDatas = flyingCamDataCollector.flyingCamData;


            camEditorPos.X = flyingCamDatas[camIndex].camPosX;
            camEditorPos.Y = flyingCamDatas[camIndex].camPosY;
            camEditorPos.Z = flyingCamDatas[camIndex].camPosZ;

            camEditorTarget.X = flyingCamDatas[camIndex].camTargetX;
            camEditorTarget.Y = flyingCamDatas[camIndex].camTargetY;
            camEditorTarget.Z = flyingCamDatas[camIndex].camTargetZ;

            camEditorBztime = flyingCamDatas[camIndex].bzTime;

            movingCamType = (MovingCamType)flyingCamDatas[camIndex].movingType;
           


            // Puts the camera on the chosen keyframe, then SetDefaultCamtaget turns it toward that
            // keyframe's target.
            camera.SetPos(ref camEditorPos);
            SetDefaultCamtaget(camIndex);
        }

        /// <summary>
        /// Aims from whatever camera.cameraPosition holds when called toward the target of the
        /// given keyframe, then refreshes the look-at.
        /// </summary>
        protected  void SetDefaultCamtaget(int prevCamIndex)
        {
            HOCData.ShareData.FlyCam.FlyingCamData[] flyingCamDatas = flyingCamDataCollector.flyingCamData;


            Vector3 targetCam = new Vector3(flyingCamDatas[prevCamIndex].camTargetX, flyingCamDatas[prevCamIndex].camTargetY, flyingCamDatas[prevCamIndex].camTargetZ);
            camDir = targetCam - camera.cameraPosition;
            camDir.Normalize();
            camera.SetDir(ref camDir);
            camera.RefreshLookAt();
        }
        #endregion
    }
}
