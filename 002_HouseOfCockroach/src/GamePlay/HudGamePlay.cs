/*
 * Tracks and draws the in-game HUD for the players in the shared playerWeapons list: one cursor
 * each, the score, a countdown in milliseconds and each player's bomb count. Update totals the
 * scores, re-sorts playerCompatePos into a descending ranking and counts down. The first time the
 * clock reaches zero, it stops vibration and music, plays the stage-clear cue, stores any new high
 * score and sets GamePlayManager.isStageClear. Draw reads that state and also clears each weapon's
 * isHit flag after using it to pulse the score size. The player count is fixed when the HUD is
 * built, so the list must not change size afterwards.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using House_Of_Cockroach.Screen;
using House_Of_Cockroach.Storage;

namespace House_Of_Cockroach.GamePlay
{
    public class HudGamePlay
    {
        Game game;
        ContentManager gamePlayContent;

        /// <summary>
        /// curSurTex holds the cursor frame strip; textMenu is the sheet that holds the score,
        /// time, bomb and player icons.
        /// </summary>
        Texture2D curSurTex;
        Texture2D textMenu;

        
        /// <summary>
        /// Same list the caller passes in; scores, cursor frames and hit flags are read from it
        /// each frame.
        /// </summary>
        System.Collections.Generic.List<PlayerWeapon> playerWeapons;
        /// <summary>
        /// Loop counters kept as fields; Update uses i and j, Draw uses x.
        /// </summary>
        int i, j,x;
        int bufferSwap;
        /// <summary>
        /// Pivot inside a 44x48 cursor frame, so cursorPos marks that point rather than the frame's
        /// corner.
        /// </summary>
        Vector2 curOrigin;
        /// <summary>
        /// One 44x48 source rectangle per player into the cursor texture; Update moves X to pick
        /// the frame.
        /// </summary>
        Rectangle[] spriteRec;

        


        Rectangle scoreRec;
        Vector2 scorePos;
        Vector2 scoreOrin;

        
        Vector2 scoreIconPos;

        Vector2 bombNumPos;
        Vector2 bombPos;
        Vector2 bombOrigin;
        Rectangle bombRec;

        Rectangle timeRec;
        Vector2 timePos;
        Vector2 timeOrin;

        Vector2 gameScorePos;
        Vector2 gameTimePos;

        

        Color myColor;

        int totalScore;
        int totalTime;

        int weaponCount;

        NumberManager numberManager;

        /// <summary>
        /// Player indices ordered by score, highest first; starts as 0,1,2,... and is re-sorted in
        /// place by Update.
        /// </summary>
        int[] playerCompatePos;

        /// <summary>
        /// Pulse scale for the combined score: rests at 0.7 and jumps to 1 on a hit.
        /// </summary>
        float singleNumScale;

        /// <summary>
        /// Per-player pulse scale for the ranked score rows, indexed by player, not by rank; rests
        /// at 0.6.
        /// </summary>
        float[] vsNumScale;

        public HudGamePlay(Game game, ContentManager gamePlayContent, System.Collections.Generic.List<PlayerWeapon> playerWeapons, int totalTime)
        {
            this.game = game;

            this.gamePlayContent = gamePlayContent;

            this.playerWeapons = playerWeapons;

            curSurTex = gamePlayContent.Load<Texture2D>("HUD\\All_White");
            textMenu = gamePlayContent.Load<Texture2D>("HUD\\text_menu icon");

            // The game object is cast to Game1 for its spriteBatch, so it must be a Game1.
            numberManager = new NumberManager(gamePlayContent, ((Game1)game).spriteBatch);
            this.totalTime = totalTime;
         
            // The source rectangles below are regions of the textMenu sheet. Each origin is about
            // half the rectangle's size, so the sprite is drawn centered on its position (285x103
            // gives origin 142,51).
            scoreRec = new Rectangle(292, 1788, 285, 103);
            scorePos = new Vector2(1000, 80);
            scoreIconPos = new Vector2(1050, 80);
            scoreOrin = new Vector2(142, 51);

            timeRec = new Rectangle(7, 1794, 287, 96);
            timePos = new Vector2(175, 80);
            timeOrin = new Vector2(143, 48);

            // The bomb number row sits 25 pixels above the bomb icon row; X is reset and stepped
            // in Draw.
            bombNumPos = new Vector2(1100, 605);
            bombPos = new Vector2(1100, 630);
            bombOrigin = new Vector2(90, 88);
            bombRec = new Rectangle(53, 2299, 181, 176);

            // Where the score and time numbers start; gameScorePos.Y is reset to 80 at the start
            // of each Draw because the ranked layout moves it.
            gameScorePos = new Vector2(1150, 80);
            gameTimePos = new Vector2(305, 80);

            myColor = Color.White;


            // Arrays are sized from the list's count here; Update and Draw index them up to
            // weaponCount.
            spriteRec = new Rectangle[playerWeapons.Count];
            for (i = 0; i < spriteRec.Length; i++)
            {
                spriteRec[i] = new Rectangle(0, 0, 44, 48);

            }

            playerCompatePos = new int[playerWeapons.Count];
            vsNumScale = new float[playerWeapons.Count];
            for (i = 0; i < playerCompatePos.Length; i++)
            {
                playerCompatePos[i] = i;
                vsNumScale[i] = 0.6f;
            }
            singleNumScale = 0.7f;

            // Cached count; later changes to the list's length are not seen here.
            weaponCount = playerWeapons.Count;

            curOrigin = new Vector2(21, 28);

            
        }

        /// <summary>
        /// Only the countdown is reset; the ranking, pulse scales and GamePlayManager.isStageClear
        /// keep their values.
        /// </summary>
        public void Restart(int totalTime)
        {
            this.totalTime = totalTime;
        }

        /// <summary>
        /// Draw reads totalScore and playerCompatePos as left by the latest Update.
        /// </summary>
        public void Update(GameTime gameTime)
        {

            // Recomputed from scratch each frame as the sum of every player's playerScore.
            totalScore = 0;

            for (i = 0; i < weaponCount; i++)
            {
                
                // Frame pick: curIndex 3 gives X = 132, the fourth 44-pixel frame in the strip.
                spriteRec[i].X = playerWeapons[i].playerData.curIndex*44;
                totalScore += playerWeapons[i].playerScore;

                //score compate
                for (j = i + 1; j < weaponCount; j++)
                {
                    // Selection-style sort run inside the summing loop: after pass i, slot i holds
                    // the best remaining player. Scores 10,30,20 with order 0,1,2: pass 0 swaps to
                    // 1,0,2; pass 1 compares 20 with 10 and swaps to 1,2,0. Equal scores are never
                    // swapped with each other directly.
                    if (playerWeapons[playerCompatePos[j]].playerScore > playerWeapons[playerCompatePos[i]].playerScore)
                    {
                        bufferSwap = playerCompatePos[i];
                        playerCompatePos[i] = playerCompatePos[j];
                        playerCompatePos[j] = bufferSwap;
                    }
                }
            }


            // Milliseconds is the millisecond part of the frame's TimeSpan, which equals the frame
            // length for frames under one second.
            totalTime -= gameTime.ElapsedGameTime.Milliseconds;
            if (totalTime <= 0)
            {
                // isStageClear makes this block run once; later frames with the time at zero skip
                // it.
                if (!GamePlayManager.isStageClear)
                {
                    // Stage-clear sequence: stop rumble and background music, play the clear cue,
                    // then store the score before raising the flag.
                    VibrationManager.StopAllVibration();
                    // Stop GamePlay Bgm
                    MediaPlayer.Stop();

                    ScreenManager.audioManager.Play2DCueGamePlay("Stage clear");

                    //save to stoedata

                    SaveToHiscoreData();

                    GamePlayManager.isStageClear = true;
                }
                // Clamped so the displayed time never goes below zero.
                totalTime = 0;
            }
        }

        /// <summary>
        /// Copies totalScore into the high-score slot for the current mode and level when it beats
        /// the stored one.
        /// </summary>
        private void SaveToHiscoreData()
        {
            // Cleared first, so the flag reports only whether this call set a record.
            GamePlayManager.isNewRecord = false;

            // If new score in any level is larger than old score thne update Hiscore data
            if (GamePlayManager.gamePlayMode == GamePlayMode.single)
            {
                // Single mode: LevelID 0 to 13 maps to fields level1single to level14single. Only
                // a strictly higher total counts; with 500 stored, a total of 500 changes nothing.
                // Any other LevelID writes nothing.
                if (GamePlayManager.LevelID == 0)
                {
                    if (totalScore > StorageManager.myHiscore.level1single)
                    {
                        StorageManager.myHiscore.level1single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 1)
                {
                    if (totalScore > StorageManager.myHiscore.level2single)
                    {
                        StorageManager.myHiscore.level2single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 2)
                {
                    if (totalScore > StorageManager.myHiscore.level3single)
                    {
                        StorageManager.myHiscore.level3single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 3)
                {
                    if (totalScore > StorageManager.myHiscore.level4single)
                    {
                        StorageManager.myHiscore.level4single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 4)
                {
                    if (totalScore > StorageManager.myHiscore.level5single)
                    {
                        StorageManager.myHiscore.level5single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 5)
                {
                    if (totalScore > StorageManager.myHiscore.level6single)
                    {
                        StorageManager.myHiscore.level6single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 6)
                {
                    if (totalScore > StorageManager.myHiscore.level7single)
                    {
                        StorageManager.myHiscore.level7single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 7)
                {
                    if (totalScore > StorageManager.myHiscore.level8single)
                    {
                        StorageManager.myHiscore.level8single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 8)
                {
                    if (totalScore > StorageManager.myHiscore.level9single)
                    {
                        StorageManager.myHiscore.level9single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }

                }
                else if (GamePlayManager.LevelID == 9)
                {
                    if (totalScore > StorageManager.myHiscore.level10single)
                    {
                        StorageManager.myHiscore.level10single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 10)
                {
                    if (totalScore > StorageManager.myHiscore.level11single)
                    {
                        StorageManager.myHiscore.level11single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 11)
                {
                    if (totalScore > StorageManager.myHiscore.level12single)
                    {
                        StorageManager.myHiscore.level12single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 12)
                {
                    if (totalScore > StorageManager.myHiscore.level13single)
                    {
                        StorageManager.myHiscore.level13single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 13)
                {
                    if (totalScore > StorageManager.myHiscore.level14single)
                    {
                        StorageManager.myHiscore.level14single = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
            }
            else if (GamePlayManager.gamePlayMode == GamePlayMode.coop)
            {
                // Coop uses the same 0 to 13 mapping onto lrbrl1coop to lrbrl14coop; any mode
                // other than single or coop saves no score.
                if (GamePlayManager.LevelID == 0)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl1coop)
                    {
                        StorageManager.myHiscore.lrbrl1coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 1)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl2coop)
                    {
                        StorageManager.myHiscore.lrbrl2coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 2)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl3coop)
                    {
                        StorageManager.myHiscore.lrbrl3coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 3)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl4coop)
                    {
                        StorageManager.myHiscore.lrbrl4coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 4)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl5coop)
                    {
                        StorageManager.myHiscore.lrbrl5coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 5)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl6coop)
                    {
                        StorageManager.myHiscore.lrbrl6coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 6)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl7coop)
                    {
                        StorageManager.myHiscore.lrbrl7coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 7)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl8coop)
                    {
                        StorageManager.myHiscore.lrbrl8coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 8)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl9coop)
                    {
                        StorageManager.myHiscore.lrbrl9coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }

                }
                else if (GamePlayManager.LevelID == 9)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl10coop)
                    {
                        StorageManager.myHiscore.lrbrl10coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 10)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl11coop)
                    {
                        StorageManager.myHiscore.lrbrl11coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 11)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl12coop)
                    {
                        StorageManager.myHiscore.lrbrl12coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 12)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl13coop)
                    {
                        StorageManager.myHiscore.lrbrl13coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
                else if (GamePlayManager.LevelID == 13)
                {
                    if (totalScore > StorageManager.myHiscore.lrbrl14coop)
                    {
                        StorageManager.myHiscore.lrbrl14coop = totalScore;
                        GamePlayManager.isNewRecord = true;
                    }
                }
            }
        }

        public void  Draw(GameTime gameTime)
        {
            // All HUD sprites go in this single Begin/End pair with default settings.
            SpriteBatch spriteBatch = ((Game1)game).spriteBatch;
            spriteBatch.Begin();
            

            // Draw cursor
            for (x = 0; x < weaponCount; x++)
            {
                // Cursor tinted with the player's color and centered on cursorPos by curOrigin.
                spriteBatch.Draw(this.curSurTex, playerWeapons[x].cursorPos, spriteRec[x], playerWeapons[x].playerColor, 0.0f, curOrigin, 1f, SpriteEffects.None, 1f);
            }

            // Single and coop show one combined score; every other mode shows a ranked row per
            // player.
            if(GamePlayManager.gamePlayMode == GamePlayMode.coop || GamePlayManager.gamePlayMode == GamePlayMode.single)
            {

                // Draw gameScore

                gameScorePos.Y = 80;
                // A hit on any weapon of any player restarts the pulse. Clearing isHit here means
                // each hit pulses once, and the flags are consumed by this method.
                for (x = 0; x < weaponCount; x++)
                {
                    if (playerWeapons[x].weapon01.isHit)
                    {
                        singleNumScale = 1f;
                        playerWeapons[x].weapon01.isHit = false;
                    }
                    if (playerWeapons[x].weapon02.isHit)
                    {
                        singleNumScale = 1f;
                        playerWeapons[x].weapon02.isHit = false;
                    }
                    if (playerWeapons[x].weapon03.isHit)
                    {
                        singleNumScale = 1f;
                        playerWeapons[x].weapon03.isHit = false;
                    }


                }

                // Shrinks by 0.02 per Draw, so a pulse from 1 back to 0.7 lasts about 15 frames.
                if (singleNumScale > 0.7f)
                {
                    singleNumScale -= 0.02f;
                }

                numberManager.DrawGameScore(ref gameScorePos, 1, singleNumScale, totalScore);
                spriteBatch.Draw(textMenu, scorePos, scoreRec, myColor, 0.0f, scoreOrin, 0.5f, SpriteEffects.None, 1f);
            }
            else
            {

                // Draw gameScore

                gameScorePos.Y = 80;
                // Rows start at y 80 and step 45 in rank order: first place at 80, second at 125,
                // third at 170. The icon row follows the score row.
                scoreIconPos.Y = 80;
                for (x = 0; x < weaponCount; x++)
                {
                    // Rows are visited by rank, but the scale is stored by player index, so a
                    // pulse stays with its player when the ranking changes.
                    if (playerWeapons[playerCompatePos[x]].weapon01.isHit)
                    {
                        vsNumScale[playerCompatePos[x]] = 0.8f;
                        playerWeapons[playerCompatePos[x]].weapon01.isHit = false;
                    }
                    if (playerWeapons[playerCompatePos[x]].weapon02.isHit)
                    {
                        vsNumScale[playerCompatePos[x]] = 0.8f;
                        playerWeapons[playerCompatePos[x]].weapon02.isHit = false;
                    }
                    if (playerWeapons[playerCompatePos[x]].weapon03.isHit)
                    {
                        vsNumScale[playerCompatePos[x]] = 0.8f;
                        playerWeapons[playerCompatePos[x]].weapon03.isHit = false;
                    }

                    // 0.8 back to 0.6 in steps of 0.02 takes about 10 frames.
                    if (vsNumScale[playerCompatePos[x]] > 0.6f)
                    {
                        vsNumScale[playerCompatePos[x]] -= 0.02f;
                    }

                    numberManager.DrawGameScore(ref gameScorePos, playerWeapons[playerCompatePos[x]].lineNumber, vsNumScale[playerCompatePos[x]], playerWeapons[playerCompatePos[x]].playerScore);
                    // Icon scale is the score scale plus 0.1, so the icon pulses together with its
                    // number.
                    spriteBatch.Draw(textMenu, scoreIconPos, playerWeapons[playerCompatePos[x]].playerIcon, myColor, 0.0f, playerWeapons[playerCompatePos[x]].playerIconOrigin, vsNumScale[playerCompatePos[x]]+0.1f, SpriteEffects.None, 1f);
                    gameScorePos.Y += 45;
                    scoreIconPos.Y = gameScorePos.Y;
                }
            }



            // Draw time
            numberManager.DrawGameScore(ref gameTimePos, 0, 0.6f, totalTime / 1000);
            // The time number is drawn in whole seconds by integer division, so 59999 ms shows 59;
            // this line adds its label from the textMenu sheet.
            spriteBatch.Draw(textMenu, timePos, timeRec, myColor, 0.0f, timeOrin, 0.4f, SpriteEffects.None, 1f);



            // Draw bomb
            bombNumPos.X = 1150;
            // Bomb counts are laid out right to left from x 1150 in 60-pixel steps, last player
            // first. With three players, player 2 sits at 1150, player 1 at 1090 and player 0 at
            // 1030.
            bombPos.X = 1150;
            for (x = weaponCount - 1; x >= 0; x--)
            {

                spriteBatch.Draw(textMenu, bombPos, bombRec, myColor, 0.0f, bombOrigin, 0.3f, SpriteEffects.None, 1f);
                numberManager.DrawGameScore(ref bombNumPos, playerWeapons[x].lineNumber, 0.7f, (int)playerWeapons[x].weapon03.availableShotNum);

                bombNumPos.X -=60;
                bombPos.X -= 60;
            }
            spriteBatch.End();
        }
    }
}
