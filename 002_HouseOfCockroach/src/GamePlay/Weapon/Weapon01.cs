/*
 * Fires pooled bouncing bullets from the camera along the pointer ray and moves them on each
 * update. UpdateFire takes the first idle slot of 25. UpdateMovingBullet ages and steps every live
 * bullet, then hands it to the wall step, which keeps a distance to the next wall triangle and
 * reflects the bullet off it. Enemy kills are tested only in UpdateMovingBulletHit2, which Update
 * does not call, over the segment from lastPos to curPos that the move step left. The loop index
 * fields i and j are shared between methods, so loops that use them must not nest.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using fernEngine.camera;
using fernEngine.utils.math;
using House_Of_Cockroach.GamePlay.Enemy;
using fernEngine;
using fernEngine.utils;
using House_Of_Cockroach.GamePlay.Particle;
using House_Of_Cockroach.MyGamePad;
using House_Of_Cockroach.Screen;

#endregion

namespace House_Of_Cockroach.GamePlay.Weapon
{
    public class Weapon01 : BasicWeapon
    {
        #region Constant
        /// <summary>
        /// Size of the bullet pool. With steady fire at a 300 ms delay and a 4000 ms life, about 14
        /// bullets are alive at once.
        /// </summary>
        const short bulletNum = 25;    
        #endregion

        #region Variables
        //Bullet list
        private Bullet01[] bulletList;
        
        private Ray pointerRay;
        private PlayerIndex playerIndex;
        //Weapon Data
        const float lifeTime = 4000;
        /// <summary>
        /// Units moved per update, not scaled by elapsed time. It is also how far ahead of the ray
        /// origin a new bullet appears.
        /// </summary>
        const float shotSpeed = 20;
        /// <summary>
        /// Milliseconds between shots; the buttons are not read while shotCountdown is above zero.
        /// </summary>
        const int shotDelay = 300;
        int shotCountdown = 0;

        /// <summary>
        /// Reused as ref targets for CameraHelper.GetRayPointInModel.
        /// </summary>
        Vector3 nearScreenPoint;
        Vector3 farScreenPoint;
        /// <summary>
        /// Loop indices kept as fields: i is used for firing and moving, j for
        /// UpdateMovingBulletHit2, and drawI for Draw.
        /// </summary>
        int i, j, drawI;
        float distanceCovered;
        float disToEnemy;
        float distanceToWall;
        Vector3 direction;
        Vector3 reflect;
        Vector3 ab;
        Vector3 ac;
        Vector3 normal;
        /// <summary>
        /// Flips on every shot so the two vibration patterns alternate.
        /// </summary>
        bool shotOdd;

        bool triNoColis;
        float distanceCovered2;
        Vector3 direction2;
        Ray pointerRay2;
        Vector3 hitPos;
        #endregion

        #region Constructor
        public Weapon01(Game game, ContentManager gamePlayContent, PlayerIndex playerIndex,Level level,
            List<MovingEnemy> movingEnemy, ParticleManager particleManager, Color color,VibrationManager vibration)
            : base(game, gamePlayContent, level, movingEnemy, particleManager, vibration)
        {
            // All bullets are created once here and then reused; firing only picks an idle one.
            bulletList = new Bullet01[bulletNum];

            for (i = 0; i < bulletNum;i++)
            {
                bulletList[i] = new Bullet01(game, gamePlayContent, color, playerIndex);
            }

            #region Temporary Variables
            pointerRay = new Ray();
            distanceCovered = 0;
            distanceToWall = 0;
            this.playerIndex = playerIndex;
            direction = Vector3.Zero;
            reflect = Vector3.Zero;
            ab = Vector3.Zero;
            ac = Vector3.Zero;
            normal = Vector3.Zero;
            #endregion

            #region Screen Point
            nearScreenPoint = Vector3.Zero;
            farScreenPoint = Vector3.Zero;
            #endregion

            #region Create Two moving Bullet to check wether the bullet hits the enemy
            direction2 = Vector3.Zero;
            distanceCovered2 = 0;
            pointerRay2 = new Ray();
            disToEnemy = 0;
            #endregion
        }
        #endregion

        #region Methods
        public override void Restart()
        {
            for (int i = 0; i < bulletNum; i++)
            {
                bulletList[i].Restart();
            }

            nearScreenPoint = Vector3.Zero;
            farScreenPoint = Vector3.Zero;

            base.Restart();
        }

        /// <summary>
        /// Scores by enemy model ID: 1 or 2 give 3, 3 gives 4, 4 gives 5, 5 gives 10 and 6 gives 8.
        /// Any other ID adds nothing.
        /// </summary>
        private void Addpoint(short modelID)
        {
            if (modelID == 1 || modelID == 2)
                score += 3;
            else if (modelID == 3)
                score += 4;
            else if (modelID == 4)
                score += 5;
            else if (modelID == 5)
                score += 10;
            else if (modelID == 6)
                score += 8;
        }

        /// <summary>
        /// Bullets kill enemies only through this method, and Update does not call it. It relies on
        /// the lastPos and curPos left by the latest UpdateMovingBullet.
        /// </summary>
        public void UpdateMovingBulletHit2(Camera camera, GameTime gameTime)
        {
            for (j = 0; j < bulletNum; j++)
            {
                if (!bulletList[j].isAlive)
                    continue;

                UpdateMovingBulletToHitEnemy(gameTime, bulletList[j]);
            }
        }

        protected void UpdateMovingBulletToHitEnemy( GameTime gameTime, Bullet01 bullet)
        {
            // A bullet whose last wall cast found nothing is skipped, so once it flies into open
            // space it kills nothing more.
            if (bullet.isNeverHitWall)
                return;

            #region Set Direction2
            direction2.X = bullet.curPos.X - bullet.lastPos.X;
            direction2.Y = bullet.curPos.Y - bullet.lastPos.Y;
            direction2.Z = bullet.curPos.Z - bullet.lastPos.Z;

            // Length of this frame's step, used both as the ray's range and to drop hits beyond
            // the segment; it is 20 when the direction has unit length.
            distanceCovered2 = direction2.Length();
            #endregion

            #region Set PointerRay2 equal to bullet's info
            // The ray starts at lastPos and runs along the bullet's stored direction.
            pointerRay2.Position.X = bullet.lastPos.X;
            pointerRay2.Position.Y = bullet.lastPos.Y;
            pointerRay2.Position.Z = bullet.lastPos.Z;

            pointerRay2.Direction.X = bullet.direction.X;
            pointerRay2.Direction.Y = bullet.direction.Y;
            pointerRay2.Direction.Z = bullet.direction.Z;
            #endregion

            #region 检测和移动怪物的碰撞

                if (movingEnemy != null)
                {
                    // The bound is the static WaypointMovingEnemy.totalEnemy, not
                    // movingEnemy.Count. The local j shadows the field j of
                    // UpdateMovingBulletHit2, so that bullet loop is not disturbed.
                    for (int j = 0; j < WaypointMovingEnemy.totalEnemy; j++)
                    {
                        if (!movingEnemy[j].IsAbleToCheckCollis())
                            continue;

                        disToEnemy = 0;
                        if (movingEnemy[j].ModelRayTriangleCollision(pointerRay2, ref disToEnemy, distanceCovered2, ref triNoColis))
                        {
                            // A hit beyond this frame's step lies ahead of the bullet and is left
                            // for a later frame.
                            if (disToEnemy > distanceCovered2)
                                continue;
                            
                            // The hit point is kept apart, so the later enemies are still tested
                            // along this frame's whole segment.
                            hitPos.X = pointerRay2.Position.X + pointerRay2.Direction.X * disToEnemy;
                            hitPos.Y = pointerRay2.Position.Y + pointerRay2.Direction.Y * disToEnemy;
                            hitPos.Z = pointerRay2.Position.Z + pointerRay2.Direction.Z * disToEnemy;

                            particleManager.EnQueueShoot1(hitPos);
                            
                            // There is no break and the bullet stays alive, so every enemy crossed
                            // in the segment is killed and scored.
                            movingEnemy[j].isDead = true;
                            shotHit++;

                            Addpoint(movingEnemy[j].modelID);
                            isHit = true;

                            if (hitPos != null)
                                ScreenManager.audioManager.Play3DCueCopy("cock die", hitPos); 
                        }
                    }
                }
            #endregion
        }

        /// <summary>
        /// Keeps distanceToMainWall as the distance left to the wall ahead. Once a move uses it up,
        /// the bullet is placed on the wall, bounced and cast again. Example with a unit direction:
        /// a wall 50 ahead reads 30, 10 and then -10 after three moves, and the pull-back of -10
        /// leaves curPos on the hit point.
        /// </summary>
        protected void UpdateMovingBulletToHitTheWall(GameTime gameTime,Bullet01 bullet)
        {
            if (bullet.isNeverHitWall)
                return;

            direction.X = bullet.curPos.X - bullet.lastPos.X;
            direction.Y = bullet.curPos.Y - bullet.lastPos.Y;
            direction.Z = bullet.curPos.Z - bullet.lastPos.Z;

            distanceCovered = direction.Length();

            bullet.distanceToMainWall -= distanceCovered;

            if (bullet.distanceToMainWall <= 0)
            {
                // The distance is zero or negative here, so this steps back along the direction
                // onto the wall point. A fresh bullet starts at 0, so its first move lands here
                // and is pulled back to lastPos for its first cast.
                bullet.curPos.X = bullet.curPos.X + bullet.direction.X * bullet.distanceToMainWall;
                bullet.curPos.Y = bullet.curPos.Y + bullet.direction.Y * bullet.distanceToMainWall;
                bullet.curPos.Z = bullet.curPos.Z + bullet.direction.Z * bullet.distanceToMainWall;

                // The bounce needs a stored triangle whose P0 and P1 differ; a timed-out bullet
                // has its first two stored points zeroed.
                if (bullet.wallHitedTriangle.P0 != bullet.wallHitedTriangle.P1)
                {
                    ab.X = bullet.wallHitedTriangle.P1.X - bullet.wallHitedTriangle.P0.X;
                    ab.Y = bullet.wallHitedTriangle.P1.Y - bullet.wallHitedTriangle.P0.Y;
                    ab.Z = bullet.wallHitedTriangle.P1.Z - bullet.wallHitedTriangle.P0.Z;

                    ac.X = bullet.wallHitedTriangle.P2.X - bullet.wallHitedTriangle.P0.X;
                    ac.Y = bullet.wallHitedTriangle.P2.Y - bullet.wallHitedTriangle.P0.Y;
                    ac.Z = bullet.wallHitedTriangle.P2.Z - bullet.wallHitedTriangle.P0.Z;

                    // The cross product of the two edges from P0 gives the face normal.
                    Vector3.Cross(ref ab, ref ac, out normal);

                    normal.Normalize();

                    // Reflects the unit direction, so the bullet keeps its speed after the bounce.
                    FernMath.ReflectionVector3(bullet.direction, normal, ref reflect);

                    bullet.direction.X = reflect.X;
                    bullet.direction.Y = reflect.Y;
                    bullet.direction.Z = reflect.Z;

                    // The hit sound plays on the first bounce only; later bounces show just the
                    // particle.
                    if (!bullet.isHitWallYet)
                    {
                        ScreenManager.audioManager.Play3DCueCopy("Hit location", bullet.curPos);
                        bullet.isHitWallYet = true;
                    }

                    particleManager.EnQueueReflect(bullet.curPos);
                }

                // Moves 2 units off the wall along the new direction, so the next cast does not
                // start on the surface just hit.
                bullet.curPos.X = bullet.curPos.X + bullet.direction.X * 2;
                bullet.curPos.Y = bullet.curPos.Y + bullet.direction.Y * 2;
                bullet.curPos.Z = bullet.curPos.Z + bullet.direction.Z * 2;

                pointerRay.Position.X = bullet.curPos.X;
                pointerRay.Position.Y = bullet.curPos.Y;
                pointerRay.Position.Z = bullet.curPos.Z;

                pointerRay.Direction.X = bullet.direction.X;
                pointerRay.Direction.Y = bullet.direction.Y;
                pointerRay.Direction.Z = bullet.direction.Z;

                distanceToWall = 0;
                // Casts from the nudged point; on a hit, the new distance and triangle replace the
                // stored ones.
                bool isCollision = level.ModelRayTriangleCollision(pointerRay, ref distanceToWall);

                if (isCollision)
                {
                    Triangle t = level.collisionTriangle;
                    bullet.distanceToMainWall = distanceToWall;

                    bullet.wallHitedTriangle.points[0].X = t.P0.X;
                    bullet.wallHitedTriangle.points[0].Y = t.P0.Y;
                    bullet.wallHitedTriangle.points[0].Z = t.P0.Z;

                    bullet.wallHitedTriangle.points[1].X = t.P1.X;
                    bullet.wallHitedTriangle.points[1].Y = t.P1.Y;
                    bullet.wallHitedTriangle.points[1].Z = t.P1.Z;

                    bullet.wallHitedTriangle.points[2].X = t.P2.X;
                    bullet.wallHitedTriangle.points[2].Y = t.P2.Y;
                    bullet.wallHitedTriangle.points[2].Z = t.P2.Z;
                }
                else if (!isCollision)
                {
                    // With no wall ahead, wall and enemy tests stop for this bullet until it is
                    // fired again, because UpdateFire clears this flag.
                    bullet.isNeverHitWall = true;
                }
            }
        }

        /// <summary>
        /// Ages and moves each live bullet, then runs the wall step on the new segment. lastPos
        /// must be saved before curPos moves, because both the wall and enemy steps measure curPos
        /// minus lastPos.
        /// </summary>
        protected void UpdateMovingBullet(Camera camera, GameTime gameTime)
        {
            for (i = 0; i < bulletNum; i++)
            {
                if (!bulletList[i].isAlive)
                    continue;

                #region Move Bullet      

                // Milliseconds is the millisecond part of the frame time, which equals the whole
                // frame time for any frame shorter than one second.
                bulletList[i].timeLife -= gameTime.ElapsedGameTime.Milliseconds;

                // A bullet dies only once timeLife goes below zero.
                if (bulletList[i].timeLife < 0)
                {
                    bulletList[i].isAlive = false;
                    bulletList[i].wallHitedTriangle.points[0].X = 0;
                    bulletList[i].wallHitedTriangle.points[0].Y = 0;
                    bulletList[i].wallHitedTriangle.points[0].Z = 0;
                    bulletList[i].wallHitedTriangle.points[1].X = 0;
                    bulletList[i].wallHitedTriangle.points[1].Y = 0;
                    bulletList[i].wallHitedTriangle.points[1].Z = 0;
                }
                else
                {
                    bulletList[i].lastPos.X = bulletList[i].curPos.X;
                    bulletList[i].lastPos.Y = bulletList[i].curPos.Y;
                    bulletList[i].lastPos.Z = bulletList[i].curPos.Z;

                    bulletList[i].curPos.X = bulletList[i].curPos.X + bulletList[i].direction.X * shotSpeed;
                    bulletList[i].curPos.Y = bulletList[i].curPos.Y + bulletList[i].direction.Y * shotSpeed;
                    bulletList[i].curPos.Z = bulletList[i].curPos.Z + bulletList[i].direction.Z * shotSpeed;

                    UpdateMovingBulletToHitTheWall(gameTime, bulletList[i]);

                    // Runs after the wall step, so the bullet's own update comes after the
                    // position and direction are corrected.
                    bulletList[i].Update(camera, gameTime);
                }
                #endregion
            }
        }

        /// <summary>
        /// While the cooldown runs, this only counts it down and returns. The countdown may go
        /// below zero, and the next shot can come on the first update after that.
        /// </summary>
        protected void UpdateFire(Camera camera, GameTime gameTime,Vector2 pointer)
        {
            #region Set bullet pos and vector
            if (shotCountdown > 0)
            {
                shotCountdown -= gameTime.ElapsedGameTime.Milliseconds;
                return;
            }

            // Right trigger or B fires.
            if ((GamePadManager.IsPressRT2(playerIndex))||(GamePadManager.IsPressB2(playerIndex)))
            {
                // Alternates two vibration patterns, with the strengths and lengths swapped.
                if (shotOdd)
                {
                    vibration.SetVibration(0.3f, 0.2f, 350, 200);
                }
                else
                {
                    vibration.SetVibration(0.2f, 0.3f, 200, 350);
                }

                shotOdd = !shotOdd;

                // Fills pointerRay with a ray from the camera through the pointer position.
                CameraHelper.GetRayPointInModel(game.GraphicsDevice, camera, ref pointerRay, ref nearScreenPoint, 
                    ref farScreenPoint, ref pointer);

                #region Calcu all bullet
                // Only the first idle slot is taken. When all 25 are busy no bullet is launched,
                // but totalShot and the cooldown below still advance.
                for (i = 0; i < bulletNum; i++)
                {
                    if (!bulletList[i].isAlive)
                    {
                        bulletList[i].isAlive = true;

                        bulletList[i].curPos.X = pointerRay.Position.X + pointerRay.Direction.X * shotSpeed;
                        bulletList[i].curPos.Y = pointerRay.Position.Y + pointerRay.Direction.Y * shotSpeed;
                        bulletList[i].curPos.Z = pointerRay.Position.Z + pointerRay.Direction.Z * shotSpeed;

                        bulletList[i].direction.X = pointerRay.Direction.X;
                        bulletList[i].direction.Y = pointerRay.Direction.Y;
                        bulletList[i].direction.Z = pointerRay.Direction.Z;

                        bulletList[i].lastPos.X = pointerRay.Position.X;
                        bulletList[i].lastPos.Y = pointerRay.Position.Y;
                        bulletList[i].lastPos.Z = pointerRay.Position.Z;

                        bulletList[i].timeLife = lifeTime;
                        bulletList[i].isDraw = false;
                        // Zero makes the first wall step fire at once, pulling the bullet back to
                        // lastPos and casting for the real wall.
                        bulletList[i].distanceToMainWall = 0;
                        // Both flags are cleared so the reused slot runs wall tests again and
                        // plays its first-bounce sound.
                        bulletList[i].isNeverHitWall = false;
                        bulletList[i].isHitWallYet = false;

                        if(bulletList[i].lastPos!=null)
                            ScreenManager.audioManager.Play3DCueCopy("Shoot p1", bulletList[i].lastPos); 

                        break;
                    }
                }
                #endregion

                totalShot++;

                #region Set Shot CountDown
                shotCountdown = shotDelay;
                #endregion
            }
            #endregion


        }

        /// <summary>
        /// Fires before moving, so a bullet launched on this update also takes its first step on
        /// the same update.
        /// </summary>
        public override void Update(Camera camera, GameTime gameTime,Vector2 pointer)
        {
            UpdateFire(camera, gameTime, pointer);

            UpdateMovingBullet(camera, gameTime);
            
        }

        public override void Draw(Camera camera, GameTime gameTime)
        {
            for (drawI = 0; drawI < bulletNum; drawI++)
            {
                if (bulletList[drawI].isAlive)
                    bulletList[drawI].Draw(camera);
            }
        }
        #endregion
    }
}
