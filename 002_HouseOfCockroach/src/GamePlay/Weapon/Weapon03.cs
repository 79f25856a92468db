/*
 * Launches bombs from a pool of five along the pointer ray on the left bumper. Each bomb detonates
 * when it reaches the wall found at launch or when its lifetime runs out. UpdateFire casts the ray
 * once and stores the distance left to the wall, and UpdateMovingBullet steps each flying bomb
 * while its wall step counts that distance down. The burst kills every collidable enemy inside a
 * 300-unit sphere. An exploded bomb stays alive but is skipped by moving and drawing, and this
 * class never clears isAlive or isExplore, so within this class a used slot comes back only
 * through Restart.
 */
#region Using Statements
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
    public class Weapon03 : BasicWeapon
    {
        #region Constant
        /// <summary>
        /// Pool size, and the starting value of availableShotNum.
        /// </summary>
        const short bulletNum = 5;
        /// <summary>
        /// Units per update. It is also the launch offset from the ray origin and the detonation
        /// threshold in the wall step.
        /// </summary>
        const float shotSpeed = 10.0f;
        const int shotDelay = 400;
        /// <summary>
        /// 8000 ms before a bomb that has not reached a wall bursts one step back, at lastPos.
        /// </summary>
        const float lifeTime = 3000 + 5000.0f;
        #endregion

        #region Variables
        private Bullet02[] bulletList;

        /// <summary>
        /// Counts down once per launch and is refilled to 5 only by Restart; UpdateFire does not
        /// check it.
        /// </summary>
        public short availableShotNum;
        int shotCountdown = 0;
        private Ray pointerRay;
        private PlayerIndex playerIndex;
        
        Vector3 nearScreenPoint;
        Vector3 farScreenPoint;
        private float distanceToWall;
        private float distanceCovered;
        private Vector3 direction;
        int i, drawI;
        /// <summary>
        /// Blast volume with a fixed radius of 300; its centre is moved to each burst point.
        /// </summary>
        BoundingSphere boomSphere;
        public bool isSetBoom;
        #endregion

        #region Constructor
        public Weapon03(Game game, ContentManager gamePlayContent, PlayerIndex playerIndex,
            Level level, List<MovingEnemy> movingEnemy, ParticleManager particleManager,
            Color color,VibrationManager vibration)
            : base(game, gamePlayContent, level, movingEnemy, particleManager, vibration)
        {
            bulletList = new Bullet02[bulletNum];
            availableShotNum = bulletNum;

            for (i = 0; i < bulletNum;i++)
            {
                bulletList[i] = new Bullet02(game, gamePlayContent, color);
            }

            #region Temporary Variables
            pointerRay = new Ray();
            this.playerIndex = playerIndex;
            direction = Vector3.Zero;
            distanceToWall = 0;
            distanceCovered = 0;
            boomSphere = new BoundingSphere(Vector3.Zero, 300);
            #endregion

            #region Screen Point
            nearScreenPoint = Vector3.Zero;
            farScreenPoint = Vector3.Zero;
            #endregion
        }
        #endregion

        #region Methods
        public override void Restart()
        {
            availableShotNum = bulletNum;
            distanceToWall = 0;
            distanceCovered = 0;

            for (int i = 0; i < bulletNum; i++)
            {
                bulletList[i].Restart();
            }

            base.Restart();
        }

        /// <summary>
        /// Counts the stored wall distance down by each step and detonates once the bomb is within
        /// one step of the wall, then snaps the bomb onto the wall point. Example: a wall 100 from
        /// the ray origin is stored as 90 from the spawn point. After eight moves it reads 10,
        /// which passes the check, and adding 10 along the direction lands the burst at 100.
        /// </summary>
        protected void UpdateMovingBulletToHitTheWall(GameTime gameTime, Bullet02 bullet)
        {
            if (bullet.isNeverHitWall)
                return;

            direction.X = bullet.curPos.X - bullet.lastPos.X;
            direction.Y = bullet.curPos.Y - bullet.lastPos.Y;
            direction.Z = bullet.curPos.Z - bullet.lastPos.Z;

            distanceCovered = direction.Length();

            bullet.distanceToMainWall -= distanceCovered;

            // The threshold is shotSpeed rather than 0, so the bomb bursts before it would step
            // past the wall. A forced timeout value of 0 reads -10 here and pulls the bomb back
            // one step.
            if (bullet.distanceToMainWall <= shotSpeed)
            {
                vibration.SetVibration(0.6f, 0.6f, 1000, 1000);
                bullet.isExplore = true;

                bullet.curPos.X = bullet.curPos.X + bullet.direction.X * bullet.distanceToMainWall;
                bullet.curPos.Y = bullet.curPos.Y + bullet.direction.Y * bullet.distanceToMainWall;
                bullet.curPos.Z = bullet.curPos.Z + bullet.direction.Z * bullet.distanceToMainWall;

                particleManager.EnQueueBomb(bullet.curPos);
                ScreenManager.audioManager.Play3DCueCopy("Bomb", bullet.curPos); 

                boomSphere.Center.X = bullet.curPos.X;
                boomSphere.Center.Y = bullet.curPos.Y;
                boomSphere.Center.Z = bullet.curPos.Z;
                
                #region 检测和移动怪物的碰撞
                // Every collidable enemy whose mesh sphere overlaps the blast dies and scores a
                // flat 1 point, whatever its model ID; there is no break.
                if (movingEnemy != null)
                {
                    for (int j = 0; j < movingEnemy.Count; j++)
                    {
                        if (!movingEnemy[j].IsAbleToCheckCollis())
                            continue;

                        if (movingEnemy[j].MeshBoundingSphereCollidesSphere(boomSphere))
                        {
                            movingEnemy[j].isDead = true;
                            shotHit++;
                            score++;
                            isHit = true;
                            // The effect and sound sit at each enemy's world position, not at the
                            // blast centre.
                            particleManager.EnQueueShoot1(movingEnemy[j].GetWorld().Translation);
                            ScreenManager.audioManager.Play3DCueCopy("cock die", movingEnemy[j].GetWorld().Translation); 
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Skips exploded and idle bombs, then ages, steps and runs the wall step on each of the
        /// rest. The local i shadows the field i used by UpdateFire.
        /// </summary>
        protected void UpdateMovingBullet(Camera camera, GameTime gameTime)
        {
            for (int i = 0; i < bulletNum; i++)
            {
                if (bulletList[i].isExplore)
                    continue;
                else
                    if(!bulletList[i].isAlive)
                        continue;

                #region Move Bullet      

                bulletList[i].timeLife -= gameTime.ElapsedGameTime.Milliseconds;

                bulletList[i].lastPos.X = bulletList[i].curPos.X;
                bulletList[i].lastPos.Y = bulletList[i].curPos.Y;
                bulletList[i].lastPos.Z = bulletList[i].curPos.Z;

                bulletList[i].curPos.X = bulletList[i].curPos.X + bulletList[i].direction.X * shotSpeed;
                bulletList[i].curPos.Y = bulletList[i].curPos.Y + bulletList[i].direction.Y * shotSpeed;
                bulletList[i].curPos.Z = bulletList[i].curPos.Z + bulletList[i].direction.Z * shotSpeed;

                // Once the lifetime runs out, zeroing the wall distance forces the wall step below
                // to detonate on this update.
                if (bulletList[i].timeLife < 0 && !bulletList[i].isExplore)
                {
                    bulletList[i].distanceToMainWall = 0;
                }

                UpdateMovingBulletToHitTheWall(gameTime, bulletList[i]);

                #endregion

                // Still runs on the update the bomb exploded; later updates skip it.
                bulletList[i].Update(camera, gameTime);
            }
        }

        /// <summary>
        /// Reads LB only after the cooldown has run out. The cooldown restarts on every press, even
        /// if no idle slot was found, while availableShotNum and totalShot change only on a real
        /// launch.
        /// </summary>
        protected void UpdateFire(Camera camera, GameTime gameTime, Vector2 pointer)
        {
            if (shotCountdown > 0)
            {
                shotCountdown -= gameTime.ElapsedGameTime.Milliseconds;
                return;
            }

            if (GamePadManager.IsPressLB2(playerIndex))
            {
                #region Fire Bomb
                CameraHelper.GetRayPointInModel(game.GraphicsDevice, camera, ref pointerRay, ref nearScreenPoint,
                    ref farScreenPoint, ref pointer);

                #region Calcu all bullet
                for (i = 0; i < bulletNum; i++)
                {
                    if (!bulletList[i].isAlive)
                    {
                        bulletList[i].isAlive = true;

                        // Spawns the bomb one step along the ray, with lastPos at the ray origin.
                        // The first move overwrites lastPos, so the wall distance below is taken
                        // from the spawn point.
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
                        bulletList[i].distanceToMainWall = 0;
                        bulletList[i].isNeverHitWall = false;

                        distanceToWall = 0;
                        // Cast once at launch from the ray origin; the bomb then flies straight,
                        // so this distance is not recomputed.
                        bool isCollision = level.ModelRayTriangleCollision(pointerRay, ref distanceToWall);

                        if (isCollision)
                        {
                            // Stored relative to the spawn point, which is shotSpeed ahead of the
                            // origin.
                            bulletList[i].distanceToMainWall = distanceToWall - shotSpeed;
                        }
                        else if (!isCollision)
                        {
                            bulletList[i].isNeverHitWall = true;
                        }

                        availableShotNum--;
                        totalShot++;

                        break;
                    }
                }
                #endregion
                #endregion

                #region Set Shot CountDown
                shotCountdown = shotDelay;
                #endregion
            }

        }

        /// <summary>
        /// Fires before moving, so a new bomb takes its first step on the same update.
        /// </summary>
        public override void Update(Camera camera, GameTime gameTime, Vector2 pointer)
        {
            UpdateFire(camera, gameTime, pointer);

            UpdateMovingBullet(camera, gameTime);

        }

        /// <summary>
        /// Exploded bombs stay alive but are no longer drawn.
        /// </summary>
        public override void Draw(Camera camera, GameTime gameTime)
        {
            for (drawI = 0; drawI < bulletNum; drawI++)
            {
                if (bulletList[drawI].isAlive && !bulletList[drawI].isExplore)
                    bulletList[drawI].Draw(camera);
            }
            
        }
        #endregion
    }
}
