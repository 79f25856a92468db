/*
 * Builds one enemy per usable wave of the current level and drives them as a group. The
 * constructor loads the level's wave and waypoint data, the enemy model list and the animation
 * effect data, then creates a MovingEnemy for each wave that has at least two waypoints and a
 * model ID found in the enemy list. Restart, Update and Draw then pass the call on to every built
 * enemy in list order. The number built is kept in the static totalEnemy, which bounds all three
 * loops.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using fernEngine.utils;
using fernEngine.physics;
using fernEngine.camera;
using HOCData.ShareData.Animation;
using HOCData.ShareData.Waypoint;
using Microsoft.Xna.Framework.Content;

namespace House_Of_Cockroach.GamePlay.Enemy
{
    public class WaypointMovingEnemy
    {
        #region Data
        private Game game;
        private ContentManager gamePlayContent;

        public List<MovingEnemy> movingEnemies;

        private EnemyAnimListData enemyAnimListData;
        private AnimationEffectData animEffectData;
        private WaveWaypoint waveWaypoint;
        /// <summary>
        /// Static, so it is shared by all instances; LoadAllData sets it to movingEnemies.Count,
        /// and Restart, Update and Draw use it as their loop bound.
        /// </summary>
        public static int totalEnemy;
        private int drawI, updateI;
        #endregion

        #region Init
        public WaypointMovingEnemy(Game game, ContentManager gamePlayContent)
        {
            this.game = game;
            this.gamePlayContent = gamePlayContent;

            InitWaypointMovingEnemy();
        }
        private void InitWaypointMovingEnemy()
        {
            movingEnemies = new List<MovingEnemy>();

            // The asset name is the waypoint path with GamePlayManager.LevelID appended, so
            // LevelID must be set before this object is built; for example, level 10 loads
            // "Data\waypoint\waypoint10".
            waveWaypoint = gamePlayContent.Load<WaveWaypoint>("Data\\waypoint\\waypoint" + GamePlayManager.LevelID);
            enemyAnimListData = gamePlayContent.Load<EnemyAnimListData>("Data\\Enemy");
            animEffectData = gamePlayContent.Load<AnimationEffectData>("Data\\animationEffect");

            LoadAllData();
        }
        #endregion

        #region Method
        public void Restart()
        {
            for (int i = 0; i < totalEnemy; i++)
            {
                movingEnemies[i].Restart();
            }
        }

        /// <summary>
        /// Scans the whole enemy list without stopping early, so if several entries share the
        /// wave's model ID, the last one wins; it returns null when none match.
        /// </summary>
        private string GetModelName(int index)
        {
            string modelName = null;
            for (int i = 0; i < enemyAnimListData.enemyList.Length; i++)
            {
                if (waveWaypoint.waveList[index].model == enemyAnimListData.enemyList[i].enemyID)
                {
                    modelName = enemyAnimListData.enemyList[i].enemyName;
                }
            }
            return modelName;
        }
        /// <summary>
        /// Matches the wave's model ID the same way GetModelName does, so for any wave the name and
        /// key frames come from the same enemy entry.
        /// </summary>
        private KeyFrameData[] GetModelKeyFrame(int index)
        {
            KeyFrameData[] keyFrameData = null;
            for (int i = 0; i < enemyAnimListData.enemyList.Length; i++)
            {
                if (waveWaypoint.waveList[index].model == enemyAnimListData.enemyList[i].enemyID)
                {
                    keyFrameData = enemyAnimListData.enemyList[i].animationData.keyFrameData;
                }
            }
            return keyFrameData;
        }
        private void LoadAllData()
        {
            movingEnemies.Clear();

            // This logs totalEnemy before the count is taken again at the end of this method.
            DebugMessage.Add("Total Enemy : " + totalEnemy);

            for (int i = 0; i < this.waveWaypoint.waveList.Length; i++)
            {
                // A wave with a null waypoint list is skipped before its Length is read.
                if (this.waveWaypoint.waveList[i].waypointList == null)
                    continue; // skipping waveID that contain no enemy

                if (this.waveWaypoint.waveList[i].waypointList.Length > 1) // dump time meaning that wave that has less than 2 waypoint are invalid
                {
                    // for anim please see the KeyFrameData for information
                    string modelName = GetModelName(i);
                    // A wave whose model is not in the enemy list is skipped like an empty one.
                    if (modelName == null) continue;
                    KeyFrameData[] KeyFrameData = GetModelKeyFrame(i);

                    MovingEnemy me = new MovingEnemy(this.game, modelName, waveWaypoint.waveList[i], KeyFrameData, animEffectData, gamePlayContent);
                    movingEnemies.Add(me);
                }
            }

            // This keeps totalEnemy equal to the list size, so the index loops in Restart, Update
            // and Draw stay in range.
            totalEnemy = movingEnemies.Count;
        }
        #endregion

        #region Update & Draw
        public void Update(Camera camera, GameTime gameTime)
        {
            for (updateI = 0; updateI < totalEnemy; updateI++)
            {
                movingEnemies[updateI].Update(camera, gameTime);
            }
        }
        public void Draw(Camera camera, GameTime gameTime)
        {
            for (drawI = 0; drawI < totalEnemy; drawI++)
            {
                movingEnemies[drawI].Draw(camera);
            }
        }
        #endregion
    }
}
