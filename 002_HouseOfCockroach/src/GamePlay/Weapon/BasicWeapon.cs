/*
 * Base for the player weapons: it stores the game, content, level, enemy list, particle manager
 * and vibration references that subclasses use, and keeps the shot and score counters. Update and
 * Draw are empty virtual hooks that subclasses override, and Restart clears the counters.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using fernEngine.utils;
using fernEngine.camera;
using House_Of_Cockroach.GamePlay.Enemy;


namespace House_Of_Cockroach.GamePlay.Weapon
{
    public class BasicWeapon
    {
        #region Fields
        protected Game game;
        protected ContentManager gamePlayContent;
        protected Level level;
        protected List<MovingEnemy> movingEnemy;

        protected ParticleManager particleManager;

        //score
        public int totalShot;
        public int shotHit;
        public int score;
        
        //if player hit cockroach
        public bool isHit;

        protected VibrationManager vibration;
        #endregion
        public BasicWeapon(Game game, ContentManager gamePlayContent,
            Level level, List<MovingEnemy> movingEnemy, ParticleManager particleManager,
            VibrationManager vibration)
        {
            this.game = game;
            this.gamePlayContent = gamePlayContent;
            this.level = level;
            this.movingEnemy = movingEnemy;
            this.particleManager = particleManager;

            totalShot = 0;
            shotHit = 0;

            score = 0;

            this.vibration = vibration;

            isHit = false;
        }

        /// <summary>
        /// Clears the shot and score counters; isHit is left unchanged.
        /// </summary>
        public virtual void Restart()
        { 
            totalShot = 0;
            shotHit = 0;

            score = 0;
        }

        /// <summary>
        /// Receives the aim point in screen coordinates each frame; the base does nothing with it.
        /// </summary>
        public virtual void Update(Camera camera, GameTime gameTime, Vector2 pointer)
        { 
        
        }

        public virtual void Draw(Camera camera, GameTime gameTime)
        { 
        
        }
    }
}
