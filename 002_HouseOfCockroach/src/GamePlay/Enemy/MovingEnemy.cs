/*
 * Moves an enemy model along a list of waypoints, one straight segment at a time, and hands the
 * resulting world matrix to BasicEnemy for update and drawing. The constructor and Restart both
 * set the segment index, clock and animation to the first waypoint. Update then adds up
 * milliseconds, waits out delayTime, and either steps along the current segment or jumps to the
 * next one. It marks the enemy dead after endTime or at the end of a path that does not loop. Each
 * waypoint supplies position, rotation, speed and an animation index into keyFrameData, and isDead
 * together with the delay gates Update, Draw and IsAbleToCheckCollis.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using fernEngine.camera;
using fernEngine.utils;
using fernEngine.physics;
using HOCData.ShareData;
using HOCData.ShareData.Waypoint;
using HOCData.ShareData.Animation;

namespace House_Of_Cockroach.GamePlay.Enemy
{
    public class MovingEnemy : BasicEnemy
    {
        #region Fields
        /// <summary>
        /// Path data read by most methods: waypointList entries indexed by curIndex, delayTime and
        /// endTime, looping settings and shadow settings.
        /// </summary>
        EnemyWaypoint enemyWaypoint;
        protected KeyFrameData[] keyFrameData;
        protected AnimationEffectData effectData;
        /// <summary>
        /// Index of the waypoint where the current segment starts; the segment ends at curIndex +
        /// 1, so this stays at most waypointList.Length - 2.
        /// </summary>
        int curIndex;
        /// <summary>
        /// Index into keyFrameData of the loaded clip; -1 means none, which forces the next
        /// LoadingCurKeyFrame call to load one.
        /// </summary>
        int curAnim;
        //-----interprelated to draw--
        public float curTime;
        Vector3 curPos;
        Vector3 nextPos;
        Vector3 direction;
        /// <summary>
        /// Orientation taken from the waypoint at curIndex, applied before the translation in the
        /// world matrix.
        /// </summary>
        Matrix rotageMat;
        float mulFactor;

        public bool isDead;
        #endregion

        public MovingEnemy(Game game, string modelName, EnemyWaypoint enemyWaypoint, KeyFrameData[] keyFrameData,
            AnimationEffectData effectData, ContentManager gamePlayContent)
            : base(game,gamePlayContent)
        {
            LoadModelData(modelName);

            this.effectData = effectData;
           
            this.enemyWaypoint = enemyWaypoint;
            this.keyFrameData = keyFrameData;

            curIndex = 0;
            curTime = 0.0f;
            curAnim = -1;

            // The first segment runs from waypoint 0 to waypoint 1, so waypointList needs at least
            // two entries here.
            GetPosition(curIndex, ref curPos);
            GetPosition(curIndex + 1, ref nextPos);
            LoadingCurKeyFrame(curIndex);

            isDead = false;

            // Cockroach1 and Cockroach2 share one bump texture; every other model name gets the
            // other texture.
            if (modelName == "Cockroach1" || modelName == "Cockroach2")
            {
                bumpMap = gamePlayContent.Load<Texture2D>(@"Textures\Bump\Cockroach1_bump");
            }
            else
            {
                bumpMap = gamePlayContent.Load<Texture2D>(@"Textures\Bump\Cockroach2_bump");
            }

            // Projects the model along the Y axis onto the plane y = -shadowDis, producing the
            // flattened shadow matrix.
            shadow = Matrix.CreateShadow(new Vector3(0, 1, 0), new Plane(0, 1, 0, enemyWaypoint.shadowDis));
            shadowAlpha = enemyWaypoint.shaDowAlpha; 

            InitMovingEnemyData();
        }

        #region public Ohters
        /// <summary>
        /// Resets the path, the clock and the rotation to the first segment; world keeps its last
        /// value until the next Update.
        /// </summary>
        public void Restart()
        {
            curIndex = 0;
            curTime = 0.0f;
            curAnim = -1;

            GetPosition(curIndex, ref curPos);
            GetPosition(curIndex + 1, ref nextPos);
            LoadingCurKeyFrame(curIndex);
            UpdateRotationMatrix(curIndex);

            isDead = false;
        }
        #endregion

        #region private Methods
        /// <summary>
        /// Sets the starting rotation and binds the loaded bump texture to every mesh effect's
        /// N_Texture parameter, so it must run after bumpMap is assigned.
        /// </summary>
        private void InitMovingEnemyData()
        {   
            UpdateRotationMatrix(curIndex);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.Parameters["N_Texture"].SetValue(bumpMap);
                }
            }
        }
        /// <summary>
        /// Builds Z * Y * X; with XNA's row-vector convention the Z rotation is applied to the
        /// model first, then Y, then X.
        /// </summary>
        private void UpdateRotationMatrix(int index)
        {
            rotageMat = Matrix.CreateRotationZ(enemyWaypoint.waypointList[index].rotZ) *
                                    Matrix.CreateRotationY(enemyWaypoint.waypointList[index].rotY) *
                                    Matrix.CreateRotationX(enemyWaypoint.waypointList[index].rotX);
        }

        private void GetPosition(int index, ref Vector3 pos)
        {
            pos.X = enemyWaypoint.waypointList[index].posX;
            pos.Y = enemyWaypoint.waypointList[index].posY;
            pos.Z = enemyWaypoint.waypointList[index].posZ;
        }

        /// <summary>
        /// Loads a clip only when the waypoint's animation index differs from the current one, so
        /// consecutive segments with the same animation keep playing without restarting.
        /// </summary>
        private void LoadingCurKeyFrame(int index)
        {
            if (enemyWaypoint.waypointList[index].anim == curAnim) return;

            curAnim = enemyWaypoint.waypointList[index].anim;
            LoadLocalClip(keyFrameData[curAnim].keyStart, keyFrameData[curAnim].keyEnd,
                keyFrameData[curAnim].isLooping);
        }
        #endregion

        #region PublicMethod
        /// <summary>
        /// Collision is refused for dead enemies and before delayTime, which matches when Draw
        /// hides the enemy.
        /// </summary>
        public bool IsAbleToCheckCollis()
        {
            bool isAble = true;
            
            if (isDead)                 isAble = false;
            else if(curTime < enemyWaypoint.delayTime) isAble = false;

            return isAble;
        }
        #endregion

        #region Update

        public override void Update(Camera camera, GameTime gameTime)
        {
            if (isDead) return;
            if (enemyWaypoint == null) return;
            if (enemyWaypoint.waypointList == null) return;
            // With fewer than two waypoints there is no segment, so the enemy is never moved.
            if (enemyWaypoint.waypointList.Length <= 1) return;

            // Adds the millisecond component of this frame's elapsed time.
            curTime += gameTime.ElapsedGameTime.Milliseconds;

            if (curTime < enemyWaypoint.delayTime) return;
            // Once endTime passes, the enemy is marked dead wherever it is on the path.
            if (curTime > enemyWaypoint.endTime)
            {
                isDead = true;
                return;
            }

            direction.X = nextPos.X - curPos.X;
            direction.Y = nextPos.Y - curPos.Y;
            direction.Z = nextPos.Z - curPos.Z;

            // If the distance left to nextPos is below the segment's speed value, the segment
            // counts as finished and the enemy snaps to the next segment's start; otherwise it
            // steps along direction. Example: with speed 2 and 1.5 units left, the segment ends
            // this frame.
            if (enemyWaypoint.waypointList[curIndex].speed > direction.Length())
            {
                // The last segment starts at Length - 2. A looping path jumps back to startIndex;
                // otherwise the enemy dies, though its position is still refreshed below.
                if (curIndex == enemyWaypoint.waypointList.Length - 2)
                {
                    if (enemyWaypoint.isLooping)
                    {
                        curIndex = enemyWaypoint.startIndex;
                    }
                    else
                    {
                        isDead = true;
                    }
                }
                else
                {
                    curIndex++;
                }

                // curPos jumps to the new starting waypoint, which is the old nextPos unless the
                // path just looped.
                GetPosition(curIndex, ref curPos);
                GetPosition(curIndex + 1, ref nextPos);
                LoadingCurKeyFrame(curIndex);

                UpdateRotationMatrix(curIndex);
            }
            else
            {
                //update the direction
                direction.Normalize();
                // Step length scales with frame time. For example, speed 0.1, a 16 ms frame and
                // movingFactor 1 move 1.6 units along the normalized direction.
                mulFactor = enemyWaypoint.waypointList[curIndex].speed *
                            gameTime.ElapsedGameTime.Milliseconds *
                            movingFactor;
                curPos.X = curPos.X + direction.X * mulFactor;
                curPos.Y = curPos.Y + direction.Y * mulFactor;
                curPos.Z = curPos.Z + direction.Z * mulFactor;               
            }     

            Matrix.CreateTranslation(ref curPos, out matTran);

            // Rotation comes first, then translation, so the model turns about its own origin
            // before being placed at curPos.
            Matrix.Multiply(ref rotageMat, ref matTran, out world);

            base.Update(camera, gameTime);
        }

        #endregion

        #region draw
        /// <summary>
        /// Uses the same guards as Update, so nothing is drawn while dead or before delayTime.
        /// </summary>
        public override void Draw(Camera camera)
        {
            if (isDead) return;
            if (enemyWaypoint == null) return;
            if (enemyWaypoint.waypointList == null) return;
            if (enemyWaypoint.waypointList.Length <= 1) return;
            if (curTime < enemyWaypoint.delayTime) return;
            base.Draw(camera);
        }
        #endregion
    }
}
