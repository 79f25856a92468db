/*
 * Holds one player's aim cursor and three weapons, and moves the cursor with the left thumbstick.
 * The constructor picks a color, saved settings, an icon rectangle and lineNumber from the
 * PlayerIndex. It then builds the weapons so they share one VibrationManager along with the same
 * level, enemy list and particle manager. Each Update first hands the weapons the cursor position
 * left by the previous frame, then moves and clamps the cursor and sums the weapons' scores.
 * InitCurPoint, which Restart also calls, spreads the cursors of active players across the screen.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using fernEngine.camera;
using fernEngine.utils;

using House_Of_Cockroach.GamePlay.Enemy;
using House_Of_Cockroach.GamePlay.Weapon;
using House_Of_Cockroach.MyGamePad;
using House_Of_Cockroach.Storage;
using HOCData.ShareData.Model;

namespace House_Of_Cockroach.GamePlay
{
    public class PlayerWeapon
    {
        #region Fields
        public PlayerIndex playerIndex;
        /// <summary>
        /// Screen-space aim point, which Update keeps within 0..screenWidth and 0..screenHeight.
        /// </summary>
        public Vector2 cursorPos;
        ContentManager gamePlayContent;
        Game game;
        Level level;
        List<MovingEnemy> movingEnemy;

        public Weapon01 weapon01;
        public Weapon02 weapon02;
        public Weapon03 weapon03;

        public Color playerColor;

        public PlayerDataXML playerData;

        public int playerScore;

        public Rectangle playerIcon;
        public short lineNumber;

        public Vector2 playerIconOrigin;

        /// <summary>
        /// Speed multiplier from the held face button: 1, 2, 4 or 6.
        /// </summary>
        short xSpeed;

        public VibrationManager vibration;
        #endregion
        public PlayerWeapon(Game game, ContentManager gamePlayContent,
            PlayerIndex playerIndex, Level level, List<MovingEnemy> movingEnemy, ParticleManager
            particleManager)
        {
            this.game = game;
            this.gamePlayContent = gamePlayContent;
            this.playerIndex = playerIndex;
            this.level = level;
            this.movingEnemy = movingEnemy;

            cursorPos = Vector2.Zero;

            xSpeed = 1;

            if (playerIndex == PlayerIndex.One)
            {
                playerColor = new Color(0, 128, 255);
                // Each player reads its own config entry, so cursor speed and invert settings are
                // per player.
                playerData = StorageManager.myConfig.player1;
                playerIcon = new Rectangle(93, 1523, 85, 83);
                lineNumber = 2;
                // Integer division gives 85 / 2 = 42 and 83 / 2 = 41, so the origin is (42, 41),
                // near the icon's center.
                playerIconOrigin = new Vector2(85 / 2, 83 / 2);
            }
            else if (playerIndex == PlayerIndex.Two)
            {
                playerColor = new Color(255, 0, 128);
                playerData = StorageManager.myConfig.player2;
                playerIcon = new Rectangle(377, 1523, 87, 84);
                lineNumber = 3;
                playerIconOrigin = new Vector2(87 / 2, 84 / 2);
            }
            else if (playerIndex == PlayerIndex.Three)
            {
                playerColor = new Color(186, 255, 0);
                playerData = StorageManager.myConfig.player3;
                playerIcon = new Rectangle(674, 1522, 91, 88);
                lineNumber = 4;
                playerIconOrigin = new Vector2(91 / 2, 88 / 2);
            }
            else if (playerIndex == PlayerIndex.Four)
            {
                playerColor = new Color(128, 0, 127);
                playerData = StorageManager.myConfig.player4;
                playerIcon = new Rectangle(954, 1522, 87, 86);
                lineNumber = 5;
                playerIconOrigin = new Vector2(87 / 2, 86 / 2);
            }

            // One VibrationManager per player, passed to all three weapons.
            vibration = new VibrationManager(playerIndex);

            weapon01 = new Weapon01(game, gamePlayContent, playerIndex,
                level, movingEnemy, particleManager, playerColor,vibration);

            weapon02 = new Weapon02(game, gamePlayContent, playerIndex,
                level, movingEnemy, particleManager, vibration);

            weapon03 = new Weapon03(game, gamePlayContent, playerIndex,
                level, movingEnemy, particleManager, playerColor, vibration);
        }

        #region Public Methods
        /// <summary>
        /// Resets each weapon's counters, puts the cursor back at its starting spot and clears
        /// vibration.
        /// </summary>
        public void Restart()
        {
            weapon01.Restart();
            weapon02.Restart();
            weapon03.Restart();

            InitCurPoint();

            vibration.resetVibration();
        }

        public void InitCurPoint()
        {
            // A single player starts at screen center; with totalPlayer at 0 or below, the cursor
            // is left unchanged.
            if (GamePlayManager.totalPlayer == 1)
            {
                cursorPos.X = GamePlayManager.screenWidth / 2f;
                cursorPos.Y = GamePlayManager.screenHeight / 2f;
            }
            else if (GamePlayManager.totalPlayer >= 2)
            {
                // scale becomes this player's 1-based rank among active players in the order One
                // to Four; it stays 0 if this player is not active.
                short scale = 0, currIt = 0;

                if (GamePlayManager.IsPlayerActive(PlayerIndex.One))
                {
                    currIt++;
                    if (playerIndex == PlayerIndex.One)
                    {
                        scale = currIt;
                    }
                }
                if (GamePlayManager.IsPlayerActive(PlayerIndex.Two))
                {
                    currIt++;
                    if (playerIndex == PlayerIndex.Two)
                    {
                        scale = currIt;
                    }
                }
                if (GamePlayManager.IsPlayerActive(PlayerIndex.Three))
                {
                    currIt++;
                    if (playerIndex == PlayerIndex.Three)
                    {
                        scale = currIt;
                    }
                }
                if (GamePlayManager.IsPlayerActive(PlayerIndex.Four))
                {
                    currIt++;
                    if (playerIndex == PlayerIndex.Four)
                    {
                        scale = currIt;
                    }
                }

                if (GamePlayManager.totalPlayer == 2)
                {
                    // Two players sit at one third and two thirds of the width. For example, ranks
                    // 1 and 2 on a 1280-wide screen give x = 426.7 and 853.3.
                    cursorPos.X = GamePlayManager.screenWidth / 3f * scale;
                    cursorPos.Y = GamePlayManager.screenHeight / 2f; 
                }
                if (GamePlayManager.totalPlayer > 2)
                {
                    // Three or four players fill a 2-by-2 grid at thirds. (scale + 1) % 2 + 1
                    // gives column 1 for ranks 1 and 3 and column 2 for ranks 2 and 4, and scale /
                    // 3 + 1 gives row 1 for ranks 1-2 and row 2 for ranks 3-4.
                    cursorPos.X = GamePlayManager.screenWidth / 3f * ((scale + 1) % 2+1);
                    cursorPos.Y = GamePlayManager.screenHeight / 3f * (scale / 3 + 1);
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Buttons are checked in the order A, X, Y, so A wins when several are held; with none
        /// held the multiplier falls back to 1.
        /// </summary>
        private void setXSpeed()
        {
            xSpeed = 1;

            if (GamePadManager.IsPressA2(playerIndex))
            {
                xSpeed = 2;
            }
            else if (GamePadManager.IsPressX2(playerIndex))
            {
                xSpeed = 4;
            }
            else if (GamePadManager.IsPressY2(playerIndex))
            {
                xSpeed = 6;
            }
        }

        #endregion
        #region Update
        public void Update(Camera camera,GameTime gameTime)
        {
            // The weapons see the cursor as it was after last frame's move, before this frame's
            // stick input.
            weapon01.Update(camera,gameTime, cursorPos);
            weapon02.Update(camera, gameTime, cursorPos);
            weapon03.Update(camera, gameTime, cursorPos);

            setXSpeed();

            // The step is per frame, not scaled by time: full stick tilt with curSpeed 1 and X
            // held moves 1 * 7 * 1 * 4 = 28 pixels.
            cursorPos.X += GamePadManager.getThumbStickLeftStickMoveX(playerIndex)
                   * 7.0f * playerData.curSpeed * (float)(xSpeed);

            if (cursorPos.X < 0) cursorPos.X = 0;
            else if (cursorPos.X > GamePlayManager.screenWidth) cursorPos.X = GamePlayManager.screenWidth;

            // isInvert flips the sign of the vertical movement.
            if (playerData.isInvert)
            {
                cursorPos.Y += GamePadManager.getThumbStickLeftStickMoveY(playerIndex)
                    * 7.0f * playerData.curSpeed * (float)(xSpeed);
            }
            else
            {
                cursorPos.Y -= GamePadManager.getThumbStickLeftStickMoveY(playerIndex)
                    * 7.0f * playerData.curSpeed * (float)(xSpeed);
            }

            if (cursorPos.Y < 0) cursorPos.Y = 0;
            else if (cursorPos.Y > GamePlayManager.screenHeight) cursorPos.Y = GamePlayManager.screenHeight;

            // The score is recomputed from the three weapons each frame rather than accumulated
            // here.
            playerScore = weapon01.score + weapon02.score + weapon03.score;

            vibration.Update(gameTime);
        }
        #endregion

        #region Draw
        public void Draw(Camera camera,GameTime gameTime)
        {
            // Only weapon01 and weapon03 are drawn from here.
            weapon01.Draw(camera, gameTime);
            weapon03.Draw(camera, gameTime);
        }
        #endregion
    }
}
