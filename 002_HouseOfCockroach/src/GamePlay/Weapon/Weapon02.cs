/*
 * Fires an instant hitscan shot along the pointer ray on the left trigger, at most once per 70 ms.
 * Each shot first casts the ray against the level and shows an effect just short of the wall. It
 * then kills every collidable enemy that the same ray meets no farther away than the wall, scoring
 * by model ID. Update only fires, and Draw adds nothing to the base drawing, since there are no
 * projectiles to keep.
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
using House_Of_Cockroach.MyGamePad;
using House_Of_Cockroach.GamePlay.Particle;
using House_Of_Cockroach.Screen;
#endregion

namespace House_Of_Cockroach.GamePlay.Weapon
{
    public class Weapon02 : BasicWeapon
    {
        #region Constant
        const int shotDelay = 70;
        /// <summary>
        /// Units by which the impact effect is pulled back toward the shooter from the wall hit.
        /// </summary>
        const int upDis = 10;
        #endregion

        #region Variables
        int shotCountdown = 0;
        private Ray pointerRay;
        private PlayerIndex playerIndex;

        Vector3 nearScreenPoint;
        Vector3 farScreenPoint;  
        Vector3 wallPos;
        float distanceToWall;
        float disToEnemy;
        float x;
        Vector3 hitPos;
        #endregion

        #region Constructor
        public Weapon02(Game game, ContentManager gamePlayContent, PlayerIndex playerIndex, Level level,
            List<MovingEnemy> movingEnemy, ParticleManager particleManager,VibrationManager vibration)
            : base(game, gamePlayContent, level, movingEnemy, particleManager, vibration)
        {
            this.playerIndex = playerIndex;

            pointerRay = new Ray();

            wallPos = Vector3.Zero;
            distanceToWall = 0;

            nearScreenPoint = Vector3.Zero;
            farScreenPoint = Vector3.Zero;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Scores by enemy model ID: 1 or 2 give 1, 3 or 4 give 2, and 5 or 6 give 3. Other IDs add
        /// nothing.
        /// </summary>
        private void Addpoint(short modelID)
        {

            if (modelID == 1 || modelID == 2)
                score++;
            else if (modelID == 3)
                score += 2;
            else if (modelID == 4)
                score += 2;
            else if (modelID == 5)
                score += 3;
            else if (modelID == 6)
                score += 3;

        }

        protected void UpdateFire(Camera camera, GameTime gameTime, Vector2 pointer)
        {
            #region Set bullet pos and  Detect wall collision
            // While cooling down, the trigger is not read; a shot can fire on the first update
            // after the countdown reaches zero or below.
            if (shotCountdown > 0)
            {
                shotCountdown -= gameTime.ElapsedGameTime.Milliseconds;
                return;
            }

            if (GamePadManager.IsPressLT2(playerIndex))
            {
                vibration.SetVibration(0.1f, 0.1f, 95, 95);
                
                CameraHelper.GetRayPointInModel(game.GraphicsDevice, camera, ref pointerRay, ref nearScreenPoint,
                    ref farScreenPoint, ref pointer);

                #region  Detect Wall Collision
                // Reset before each cast so a range from the last shot cannot carry over; the
                // enemy loop below uses this value as the shot's reach.
                distanceToWall = 0;
                bool isCollision = level.ModelRayTriangleCollision(pointerRay, ref distanceToWall);

                if (isCollision)
                {
                    // Example: a wall 250 away puts the effect at 240 along the ray.
                    x = distanceToWall - upDis;

                    wallPos.X = pointerRay.Position.X + pointerRay.Direction.X * x;
                    wallPos.Y = pointerRay.Position.Y + pointerRay.Direction.Y * x;
                    wallPos.Z = pointerRay.Position.Z + pointerRay.Direction.Z * x;

                    particleManager.EnQueueReflect(wallPos);
                }
                #endregion

                if(pointerRay.Position!=null)
                    ScreenManager.audioManager.Play3DCueCopy("Shoot p2", pointerRay.Position); 

                #region 检测和移动怪物的碰撞
                if (movingEnemy != null)
                {
                    // No break, so the shot passes through and kills every enemy in range.
                    for (int j = 0; j < movingEnemy.Count; j++)
                    {
                        if (!movingEnemy[j].IsAbleToCheckCollis())
                            continue;

                        disToEnemy = 0;
                        if (movingEnemy[j].ModelRayTriangleCollision(pointerRay, ref disToEnemy))
                        {
                            // Enemies behind the wall are shielded by it.
                            if (disToEnemy > distanceToWall)
                                continue;
                            
                            movingEnemy[j].isDead = true;

                            // The hit point is kept apart from the ray, so later pests in the loop
                            // are tested from the same origin as distanceToWall.
                            hitPos.X = pointerRay.Position.X + pointerRay.Direction.X * disToEnemy;
                            hitPos.Y = pointerRay.Position.Y + pointerRay.Direction.Y * disToEnemy;
                            hitPos.Z = pointerRay.Position.Z + pointerRay.Direction.Z * disToEnemy;

                            particleManager.EnQueueShoot1(hitPos);

                            shotHit++;
                            isHit = true;
                            Addpoint(movingEnemy[j].modelID);
                            
                            if (hitPos != null)
                                ScreenManager.audioManager.Play3DCueCopy("cock die", hitPos); 
                        }
                    }
                }
                #endregion

                #region Set Shot CountDown
                // The cooldown and totalShot advance only when the trigger fired.
                shotCountdown = shotDelay;
                #endregion

                totalShot++;
            }
            #endregion

        }

        public override void Update(Camera camera, GameTime gameTime, Vector2 pointer)
        {
            UpdateFire(camera, gameTime, pointer);
        }

        public override void Draw(Camera camera, GameTime gameTime)
        {
            base.Draw(camera, gameTime);
        }
        #endregion
    }
}
