/*
 * Plays stage 1 through a real Game1 by pad lines, from player select to the results, and reads
 * the HUD back from the "show" draw record with Number and TextAt. The rule tests build Level,
 * myCamera, MovingEnemy, PlayerWeapon, HudGamePlay and VibrationManager directly on stage 1's
 * content. They step these with one fixed frame by calling Update by hand instead of ticking the
 * game. Screen, stage, mode and storage state are statics, so each test sets what it reads; Stage1
 * runs first in each rule test so LevelID and the config are in place before anything is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using HOCData.ShareData;
using HOCData.ShareData.Animation;
using HOCData.ShareData.Waypoint;
using House_Of_Cockroach;
using House_Of_Cockroach.Cam;
using House_Of_Cockroach.GamePlay;
using House_Of_Cockroach.GamePlay.Enemy;
using House_Of_Cockroach.GamePlay.Weapon;
using House_Of_Cockroach.Screen;
using House_Of_Cockroach.Storage;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Game play jobs 7-10 played through a real Game1 with pad lines, then the rules they rest on,
    /// built directly as GamePlayManager builds them, with stage 1's content.
    /// </summary>
    public class GamePlayTests
    {
        /// <summary>One frame of the stand-in's fixed step: 16 whole milliseconds.</summary>
        static readonly GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromTicks(166667), TimeSpan.Zero, TimeSpan.FromTicks(166667));

        #region Driving the game
        /// <summary>Presses the line until the game is on the given screen.</summary>
        static void Go(GameDriver d, string line, int state)
        {
            // Each try presses once and waits up to 120 frames. Ten tries allow for a press that
            // lands while the screen does not yet take it.
            for (int i = 0; i < 10 && Game1.gameCurState != state; i++)
            {
                d.Press(line, 1);
                d.FramesUntilState(state, 120);
            }
            Assert.Equal(state, Game1.gameCurState);
        }

        /// <summary>A new game at player select of stage 1.</summary>
        static GameDriver ToPlayerSelect()
        {
            // From the logo to press start, then the main menu, then level select.
            GameDriver d = new GameDriver();
            Go(d, "START", GameState.PressStartScreen);
            Go(d, "START", GameState.MainMenuScreen);
            Go(d, "A", GameState.LevelScreen);
            Go(d, "A", GameState.PlayerSelectScreen); // A opens the difficulty popup, A picks normal
            return d;
        }

        /// <summary>The level loads on its own thread: frames run, in real time, until game play.</summary>
        static void WaitForPlay(GameDriver d)
        {
            // Loading runs on another thread, so each frame also sleeps 1 ms; 3000 frames give it
            // at least three seconds of real time.
            for (int i = 0; i < 3000 && Game1.gameCurState != GameState.GamePlayScreen; i++)
            {
                d.Frames(1);
                Thread.Sleep(1);
            }
            Assert.Equal(GameState.GamePlayScreen, Game1.gameCurState);
            // One more frame, so the first frame of play has been played.
            d.Frames(1);
        }

        /// <summary>Stage 1 in single mode, its first frame played.</summary>
        static GameDriver PlaySingle()
        {
            GameDriver d = ToPlayerSelect();
            // Pad one joins, and START with one player starts single mode at once, with no mode
            // popup.
            d.Press("A", 2);
            d.Press("START", 1);
            WaitForPlay(d);
            return d;
        }

        static GamePlayManager Manager(GameDriver d)
        {
            return d.game.screenManager.gamePlayScreen.gamePlayMenager;
        }

        /// <summary>The draw record of the last frame, as "show" prints it.</summary>
        static string Show(GameDriver d)
        {
            // Zero frames run, and only the text printed by this "show" is returned.
            int start = d.Printed.Length;
            d.Press("show", 0);
            return d.Printed.Substring(start);
        }

        /// <summary>
        /// The number NumberManager drew in the given row of HUD\number between the two x values:
        /// digits come ones first, each further left. Row 0 is the HUD time, 1 the team score, 2 the
        /// first player's bombs, 6 level select's normal high scores.
        /// </summary>
        static int Number(string shown, int row, float left, float right)
        {
            // The regex takes each HUD\number sprite whose source y is row × 58, and the source x
            // over 60 gives the digit. Each further match is worth ten times the one before, so
            // sources at x 0 then x 120 in row 0 read 0 + 2 × 10 = 20.
            int value = 0, unit = 1;
            foreach (Match m in Regex.Matches(shown, @"HUD\\number pos=\(([-0-9.]+),[-0-9.]+\) src=\((\d+)," + row * 58 + ","))
            {
                // InvariantCulture reads the decimal point the same under any culture.
                float x = float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
                // Digits outside left..right belong to other numbers in the same row.
                if (x < left || x > right) continue;
                value += int.Parse(m.Groups[2].Value) / 60 * unit;
                unit *= 10;
            }
            return value;
        }

        /// <summary>The last string drawn at the given height: on the results, the player's column.</summary>
        static string TextAt(string shown, int y)
        {
            // The y is matched as a whole number, the last match is taken, and null is returned
            // when nothing is drawn there.
            MatchCollection all = Regex.Matches(shown, "text \"([^\"]*)\" pos=\\([-0-9.]+," + y + "\\)");
            return all.Count == 0 ? null : all[all.Count - 1].Groups[1].Value;
        }

        #endregion

        #region Jobs
        [Theory]
        [InlineData(GamePlayMode.single, 1)]
        [InlineData(GamePlayMode.coop, 2)]
        [InlineData(GamePlayMode.vs, 3)]
        public void PlayerSelectLoadsTheLevelAndFadesIntoPlay(GamePlayMode mode, int players)
        {
            using (GameDriver d = ToPlayerSelect())
            {
                // Pads one to n each press A to join.
                for (int pad = 1; pad <= players; pad++)
                    d.Press(pad + " A", 2);
                d.Press("START", 1);
                // With more than one player, START opens the co-op or versus popup. Its first
                // choice is co-op, and DOWN picks versus.
                if (mode != GamePlayMode.single)
                {
                    d.Frames(30); // the co-op / versus popup grows
                    if (mode == GamePlayMode.vs)
                        d.Press("DOWN", 2);
                    d.Press("A", 1);
                }
                // This is read before WaitForPlay, so the record is of the loading screen.
                Assert.Contains("src=(1717,586,253,254)", Show(d)); // the spinner

                WaitForPlay(d);
                Assert.Equal(mode, GamePlayManager.gamePlayMode);
                // There is one PlayerWeapon per joined pad.
                Assert.Equal(players, Manager(d).playerWeapons.Count);
                // Stage 1's song.
                Assert.Contains("song: Song\\0", d.Printed);
                string shown = Show(d);
                Assert.Contains("mesh Models\\Level\\Stage1 ", shown);
                Assert.Equal(players, Regex.Matches(shown, @"sprite HUD\\All_White ").Count); // one cursor each
            }
        }

        [Fact]
        public void LeftTriggerAtTheCentreKillsACockroachAndTheHudCountsDown()
        {
            using (GameDriver d = PlaySingle())
            {
                PlayerWeapon player = Manager(d).playerWeapons[0];
                // A lone player's cursor starts at the centre of the 1280 × 720 screen.
                Assert.Equal(new Vector2(640, 360), player.cursorPos);
                Assert.Equal(20, Number(Show(d), 0, 0, 1280)); // 21000 ms less one frame

                // LT is held for 240 frames, and the same 240 frames run.
                d.Press("LT 240", 240);
                Assert.Contains("sound: cock die", d.Printed);
                Assert.True(player.weapon02.shotHit > 0);
                Assert.True(player.playerScore > 0);
                string shown = Show(d);
                Assert.Equal(player.playerScore, Number(shown, 1, 0, 1280));
                // After 241 frames of 16 ms the time is 21000 − 3856 = 17144 ms, shown as 17.
                Assert.Equal((21000 - 241 * 16) / 1000, Number(shown, 0, 0, 1280));
            }
        }

        [Fact]
        public void BombsAndBouncingGunDoTheirJob()
        {
            using (GameDriver d = PlaySingle())
            {
                PlayerWeapon player = Manager(d).playerWeapons[0];
                // Presses 30 frames apart are 480 ms, over the 400 ms wait, so each of the six
                // could fire, yet only five do.
                for (int i = 0; i < 6; i++)
                    d.Press("LB", 30);                       // 400 ms between bombs; five per stage
                Assert.Contains("sound: Bomb", d.Printed);
                Assert.Equal(5, player.weapon03.totalShot);
                Assert.True(player.weapon03.shotHit > 0);
                // Row 2 is the count of bombs left.
                Assert.Equal(0, Number(Show(d), 2, 0, 1280)); // the HUD's bombs left

                // RT is held for 180 frames, but only 10 run before the vibration is read. The 170
                // frames after finish that hold before B begins.
                d.Press("RT 180", 10);
                // The bouncing gun shakes pad one while it fires.
                Assert.NotEqual(Vector2.Zero, GamePad.GetVibration(PlayerIndex.One));
                d.Frames(170);
                d.Press("B 60", 60);
                Assert.Contains("sound: Hit location", d.Printed); // the first bounce
                Assert.True(player.weapon01.shotHit > 0);
                Assert.Equal(12, player.weapon01.totalShot);  // RT and B alike, one shot per 300 ms
            }
        }

        [Fact]
        public void StickMovesTheCursorFasterWithAXYAndInvertedByConfig()
        {
            using (GameDriver d = PlaySingle())
            {
                PlayerWeapon player = Manager(d).playerWeapons[0];
                // The stick is held 10 frames and 11 run, so the hold has ended: 10 × 7 = 70 px
                // gives x 710.
                d.Press("STICK 1 0 10", 11);                 // 7 px a frame
                Assert.Equal(new Vector2(710, 360), player.cursorPos);
                d.Press("A 10", 0);
                // With A held too, 10 frames at 14 px move 140 px left, to 570.
                d.Press("STICK -1 0 10", 11);                // twice as fast
                Assert.Equal(new Vector2(570, 360), player.cursorPos);
                // A button given with zero frames run stays held through the stick line's frames.
                d.Press("X 5", 0);
                // 5 frames × 28 px move 140 px down, y 360 → 500, since screen y grows downward.
                d.Press("STICK 0 -1 5", 6);                  // four times, stick down moves down
                Assert.Equal(new Vector2(570, 500), player.cursorPos);
                d.Press("Y 5", 0);
                // 5 × 42 = 210 px up, y 500 → 290.
                d.Press("STICK 0 1 5", 6);                   // six times
                Assert.Equal(new Vector2(570, 290), player.cursorPos);

                StorageManager.myConfig.player1.isInvert = true;
                // No button is held now, so 5 × 7 = 35 px, and inverted, stick up goes down: 290 →
                // 325.
                d.Press("STICK 0 1 5", 6);
                Assert.Equal(new Vector2(570, 325), player.cursorPos);
                // The config is shared by later tests, so invert is turned off again.
                StorageManager.myConfig.player1.isInvert = false;
            }
        }

        [Fact]
        public void PauseContinueOptionsListsControllerAndQuit()
        {
            using (GameDriver d = PlaySingle())
            {
                // START pauses, and the 30 frames let the pause menu open.
                d.Press("START", 30);
                Assert.Equal(GamePlayStage.pause, GamePlayScreen.gamePlayStage);
                d.Press("A", 30);                            // continue
                Assert.Equal(GamePlayStage.play, GamePlayScreen.gamePlayStage);

                // The pause menu order is continue, options, cockroach list, controller, quit, and
                // it wraps at both ends.
                d.Press("START", 30);
                d.Press("DOWN", 2);
                d.Press("A", 1);                             // options
                Assert.True(d.FramesUntilState(GameState.OptionScreen, 120));
                // Opened from the pause menu, options records that it did not come from the main
                // menu.
                Assert.False(OptionScreen.isFromMainMenu);
                d.Press("B", 1);
                // B from options returns to game play, still paused.
                Assert.True(d.FramesUntilState(GameState.GamePlayScreen, 120));
                d.Frames(1);
                Assert.Equal(GamePlayStage.pause, GamePlayScreen.gamePlayStage);

                // The pause menu kept options selected, so one DOWN reaches the cockroach list.
                d.Press("DOWN", 2);
                d.Press("A", 30);                            // cockroach list
                Assert.Contains("sprite HUD\\Cockroach Lists ", Show(d));
                d.Press("B", 30);
                Assert.Equal(GamePlayStage.pause, GamePlayScreen.gamePlayStage);

                d.Press("DOWN", 2);
                d.Press("A", 30);                            // controller
                Assert.Contains("sprite HUD\\popup_joy ", Show(d));
                d.Press("B", 30);
                Assert.Equal(GamePlayStage.pause, GamePlayScreen.gamePlayStage);

                d.Press("DOWN", 2);
                d.Press("DOWN", 2);
                d.Press("A", 30);                            // round to continue
                Assert.Equal(GamePlayStage.play, GamePlayScreen.gamePlayStage);
                Assert.Equal(20, Number(Show(d), 0, 0, 1280)); // the time stood still in the pause

                d.Press("START", 30);
                d.Press("UP", 2);                            // quit
                d.Press("A", 30);
                Assert.Equal(GamePlayStage.showPopUp, GamePlayScreen.gamePlayStage);
                d.Press("UP", 2);                            // the popup opens on "no"
                d.Press("A", 1);
                // Yes on the quit popup ends the stage and goes back to level select.
                Assert.True(d.FramesUntilState(GameState.LevelScreen, 120));
            }
        }

        [Fact]
        public void StageClearPromptsThenResultsSaveAndRestartOrReturn()
        {
            Assert.True(Guide.IsTrialMode); // unpaid, as the stand-in starts
            using (GameDriver d = PlaySingle())
            {
                // First play: no shot. Time runs out, the unpaid game asks to buy first.
                for (int i = 0; i < 1400 && GamePlayScreen.gamePlayStage != GamePlayStage.trial; i++)
                    d.Frames(1);
                // 1400 frames of 16 ms cover the 21000 ms round, which takes about 1313 frames.
                Assert.Equal(GamePlayStage.trial, GamePlayScreen.gamePlayStage);
                // The stage-clear sound plays even without a shot.
                Assert.Contains("sound: Stage clear", d.Printed);
                d.Frames(30);
                Assert.Contains("Sorry, you are not login", Show(d)); // nobody signed in
                int before = d.Printed.Length;
                // Y only plays the button sound here, and the stage stays on the buy prompt.
                d.Press("Y", 2);                                     // asks to sign in
                Assert.Contains("sound: A Button", d.Printed.Substring(before));
                Assert.Equal(GamePlayStage.trial, GamePlayScreen.gamePlayStage);
                // B declines and moves on to the results.
                d.Press("B", 30);
                Assert.Equal(GamePlayStage.finish, GamePlayScreen.gamePlayStage);
                // Height 345 is the second weapon's accuracy row (210 + 135); with nothing fired
                // it reads 0.000.
                Assert.Equal("0.000", TextAt(Show(d), 345));

                // X saves and restarts.
                d.Press("X", 1);
                // X first saves, then play restarts within 400 frames.
                Assert.Equal(GamePlayStage.saveToRestart, GamePlayScreen.gamePlayStage);
                for (int i = 0; i < 400 && GamePlayScreen.gamePlayStage != GamePlayStage.play; i++)
                    d.Frames(1);
                Assert.Equal(GamePlayStage.play, GamePlayScreen.gamePlayStage);
                // The saved high scores are searched for under SavedGames, where exactly one file
                // must be.
                string[] saved = Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "SavedGames"),
                    "*_highscores2.xml", SearchOption.AllDirectories);
                Assert.Single(saved);
                d.Frames(1);
                // The restart shows the time at 20 again.
                Assert.Equal(20, Number(Show(d), 0, 0, 1280));

                // Second play: each weapon once, then to the end; B answers the prompt if it comes again.
                PlayerWeapon player = Manager(d).playerWeapons[0];
                // One bomb, a short bouncing-gun burst and a long rapid-fire hold give each weapon
                // shots to show on the results.
                d.Press("LB", 30);
                d.Press("RT 60", 60);
                d.Press("LT 240", 240);
                for (int i = 0; i < 1400 && GamePlayScreen.gamePlayStage == GamePlayStage.play; i++)
                    d.Frames(1);
                d.Press("B", 60);
                Assert.Equal(GamePlayStage.finish, GamePlayScreen.gamePlayStage);
                // This is a record because the score beats the 0 saved after the first play.
                Assert.True(GamePlayManager.isNewRecord);
                string shown = Show(d);
                BasicWeapon[] weapons = new BasicWeapon[] { player.weapon01, player.weapon02, player.weapon03 };
                for (int w = 0; w < 3; w++) // rows at 150, 285, 420: shots, hits, accuracy
                {
                    Assert.Equal(weapons[w].totalShot.ToString(), TextAt(shown, 150 + 135 * w));
                    Assert.Equal(weapons[w].shotHit.ToString(), TextAt(shown, 180 + 135 * w));
                    // Accuracy is hits over shots × 100 with three decimals, so 3 hits from 12
                    // shots read 25.000.
                    Assert.Equal(string.Format("{0:0.000}", (float)weapons[w].shotHit / (float)weapons[w].totalShot * 100),
                        TextAt(shown, 210 + 135 * w));
                }
                // The score is drawn at height 550.
                Assert.Equal(player.playerScore.ToString(), TextAt(shown, 550));

                // A saves and returns to level select, whose high-score table shows the score.
                d.Press("A", 1);
                Assert.True(d.FramesUntilState(GameState.LevelScreen, 400));
                // The saved file now holds the score as stage 1's single best.
                Assert.Equal(player.playerScore, StorageManager.LoadXMLHiscore(saved[0]).level1single);
                d.Press("RB", 2);
                // RB turns level select to the table page, where row 6 between x 600 and 700 is
                // stage 1's normal best.
                Assert.Equal(player.playerScore, Number(Show(d), 6, 600, 700));
            }
        }
        #endregion

        #region Rules
        /// <summary>Stage 1's content, with the config loaded as press start loads it.</summary>
        static ContentManager Stage1(GameDriver d)
        {
            // LevelID 0 is stage 1's index. StorageManager.myConfig gets a freshly built blank
            // config in place of whatever an earlier test left.
            GamePlayManager.LevelID = 0;
            StorageManager.myConfig = StorageManager.LoadXMLConfigBlank();
            // Each call makes a new ContentManager, so assets changed in one test are not seen by
            // the next.
            return new ContentManager(d.game.Services, "Content");
        }

        static Level StageLevel(GameDriver d, ContentManager content)
        {
            return new Level(d.game, content.Load<LevelData>("Data\\commonLevel\\common0"), content);
        }

        static myCamera StageCamera(Game game)
        {
            // The camera sits 100 up at the origin, looking at (0, 0, −300) on the floor, so the
            // ray through the screen centre meets the floor there.
            return new myCamera(game, new Vector3(0, 100, 0), new Vector3(0, 0, -300), Vector3.Up);
        }

        static MovingEnemy Cockroach(Game game, ContentManager content, EnemyWaypoint path)
        {
            KeyFrameData[] walk = new KeyFrameData[] { new KeyFrameData("walk", 0, 2, true) };
            return new MovingEnemy(game, "Cockroach1", path, walk, new AnimationEffectData(), content);
        }

        static EnemyWaypoint Waypoints(bool looping, int startIndex, float endTime, float speed, params float[] xz)
        {
            // looping, startIndex and endTime go into the path. Each xz pair becomes one waypoint
            // at y 0, all with the same speed.
            EnemyWaypoint path = new EnemyWaypoint(1, looping, startIndex, 0, endTime, 0, 0, 0);
            path.waypointList = new SingleWaypoint[xz.Length / 2];
            for (int i = 0; i < path.waypointList.Length; i++)
            {
                path.waypointList[i] = new SingleWaypoint(xz[2 * i], 0, xz[2 * i + 1], 0, 0, 0);
                path.waypointList[i].speed = speed;
            }
            return path;
        }

        /// <summary>
        /// Path (0,0) → (0,-20) → (20,-20) at speed 5: 4.96 units a frame; a segment ends when the
        /// rest is under 5, so frame 5 starts the second segment and frame 10 ends it.
        /// </summary>
        [Theory]
        [InlineData(false, 0, 20000f, 7, false, 9.92f, -20f)]  // on the next segment
        [InlineData(false, 0, 20000f, 10, true, 0f, -20f)]     // dead at the path's end
        [InlineData(true, 1, 20000f, 11, false, 4.96f, -20f)]  // loops back to startIndex 1
        [InlineData(true, 0, 20000f, 11, false, 0f, -4.96f)]   // loops back to startIndex 0
        [InlineData(true, 0, 100f, 7, true, 9.92f, -20f)]      // dead after endTime (frame 7 = 112 ms)
        public void MovingEnemyWalksItsWaypoints(bool looping, int startIndex, float endTime, int frames,
            bool dead, float x, float z)
        {
            using (GameDriver d = new GameDriver())
            {
                ContentManager content = Stage1(d);
                myCamera camera = StageCamera(d.game);
                MovingEnemy enemy = Cockroach(d.game, content, Waypoints(looping, startIndex, endTime, 5, 0, 0, 0, -20, 20, -20));
                // Each Update gets the same 16 ms frame. In the 10-frame case both segments are
                // walked and the enemy dies at the last point.
                for (int i = 0; i < frames; i++)
                    enemy.Update(camera, frame);
                Assert.Equal(dead, enemy.isDead);
                if (!dead)
                {
                    // Position is compared to two decimals, and only while the enemy lives.
                    Assert.Equal(x, enemy.GetWorld().Translation.X, 2);
                    Assert.Equal(z, enemy.GetWorld().Translation.Z, 2);
                }
            }
        }

        [Fact]
        public void RestartTurnsTheEnemyBackToItsFirstSegment()
        {
            using (GameDriver d = new GameDriver())
            {
                ContentManager content = Stage1(d);
                myCamera camera = StageCamera(d.game);
                EnemyWaypoint path = Waypoints(false, 0, 20000f, 5, 0, 0, 0, -20, 20, -20);
                // The second waypoint faces a quarter turn about Y.
                path.waypointList[1].rotY = MathHelper.PiOver2;
                MovingEnemy enemy = Cockroach(d.game, content, path);
                for (int i = 0; i < 7; i++)
                    enemy.Update(camera, frame);
                Assert.Equal(0f, enemy.GetWorld().M11, 3);   // turned on the second segment
                enemy.Restart();
                enemy.Update(camera, frame);
                // M11 of a rotation about Y is its cosine: 0 at the quarter turn, 1 again once
                // Restart puts the enemy back on the first segment.
                Assert.Equal(1f, enemy.GetWorld().M11, 3);
            }
        }

        [Fact]
        public void WaveOfAnUnknownModelIsSkippedAndTheRestLoad()
        {
            using (GameDriver d = new GameDriver())
            {
                ContentManager content = Stage1(d);
                WaveWaypoint waves = content.Load<WaveWaypoint>("Data\\waypoint\\waypoint0");
                // The first build counts the waves as loaded.
                int all = new WaypointMovingEnemy(d.game, content).movingEnemies.Count;
                // ContentManager returns the same cached object for the same asset name, so this
                // change reaches the next WaypointMovingEnemy's load.
                waves.waveList[0].model = 99;
                WaypointMovingEnemy loaded = new WaypointMovingEnemy(d.game, content);
                Assert.Equal(all - 1, loaded.movingEnemies.Count);
                // totalEnemy is static and follows the latest build.
                Assert.Equal(all - 1, WaypointMovingEnemy.totalEnemy);
            }
        }

        [Fact]
        public void LevelMeshIsCulledWhereItsBonePlacesIt()
        {
            using (GameDriver d = new GameDriver())
            {
                ContentManager content = Stage1(d);
                Level level = StageLevel(d, content);
                // Bone 0's transform is moved 50000 along +z, behind a camera looking toward −z.
                level.modelTransforms[0] = Matrix.CreateTranslation(new Vector3(0, 0, 50000)); // behind the camera
                for (int i = 0; i < 4; i++)                   // the cull test runs after 50 ms
                    level.Update(StageCamera(d.game), frame);
                // partShow is private, so it is read by reflection.
                bool[] partShow = (bool[])typeof(Level).GetField("partShow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(level);
                Assert.False(partShow[0]);
            }
        }

        /// <summary>Points for cockroach types 1-6: bouncing gun (RT), rapid fire (LT), bomb (LB).</summary>
        [Theory]
        [InlineData("RT", 3, 3, 4, 5, 10, 8)]
        [InlineData("LT", 1, 1, 2, 2, 3, 3)]
        [InlineData("LB", 1, 1, 1, 1, 1, 1)]
        public void EachWeaponScoresPerCockroachType(string button, params int[] points)
        {
            using (GameDriver d = new GameDriver())
            {
                ContentManager content = Stage1(d);
                myCamera camera = StageCamera(d.game);
                Level level = StageLevel(d, content);
                List<MovingEnemy> enemies = new List<MovingEnemy>();
                enemies.Add(Cockroach(d.game, content, Waypoints(false, 0, 20000, 0, 0, -300, 0, -400))); // stands where the centre ray meets the floor
                WaypointMovingEnemy.totalEnemy = 1; // the bouncing gun checks this many, as WaypointMovingEnemy sets it
                // The weapon is given the single-enemy list built here.
                PlayerWeapon player = new PlayerWeapon(d.game, content, PlayerIndex.One, level, enemies, new ParticleManager(d.game, content));
                d.Press(button, 1); // held until the next frame

                for (int type = 1; type <= 6; type++)
                {
                    // Restart clears the score, so each type is scored alone, and the cursor is
                    // put back on the centre.
                    player.Restart();
                    player.cursorPos = new Vector2(640, 360);
                    enemies[0].Restart();
                    // One Update places the enemy on its first point, and only then is its type
                    // set.
                    enemies[0].Update(camera, frame);
                    enemies[0].modelID = (short)type;
                    // Up to 60 frames, or until the enemy dies.
                    for (int i = 0; i < 60 && !enemies[0].isDead; i++)
                    {
                        player.Update(camera, frame);
                        // The bouncing gun's hit test is stepped here as well, each frame after
                        // the player update.
                        player.weapon01.UpdateMovingBulletHit2(camera, frame);
                    }
                    player.Update(camera, frame); // sums the weapons' scores
                    Assert.Equal(points[type - 1], player.playerScore);
                }
            }
        }

        [Fact]
        public void RapidFireKillsEveryCockroachOnTheRayBeforeTheWall()
        {
            using (GameDriver d = new GameDriver())
            {
                ContentManager content = Stage1(d);
                myCamera camera = StageCamera(d.game);
                Level level = StageLevel(d, content);
                List<MovingEnemy> enemies = new List<MovingEnemy>();
                enemies.Add(Cockroach(d.game, content, Waypoints(false, 0, 20000, 0, 0, -300, 0, -400))); // where the centre ray meets the floor
                EnemyWaypoint nearer = Waypoints(false, 0, 20000, 0, 0, -200, 0, -400);
                nearer.waypointList[0].posY = 30;             // on the ray, nearer the camera
                enemies.Add(Cockroach(d.game, content, nearer));
                foreach (MovingEnemy enemy in enemies)
                    enemy.Update(camera, frame);
                PlayerWeapon player = new PlayerWeapon(d.game, content, PlayerIndex.One, level, enemies, new ParticleManager(d.game, content));
                player.cursorPos = new Vector2(640, 360);
                d.Press("LT", 1);
                // A single update of one LT shot hits both cockroaches, so its ray does not stop
                // at the first one.
                player.Update(camera, frame);
                Assert.Equal(2, player.weapon02.shotHit);
            }
        }

        [Fact]
        public void BouncingShotKeepsItsSpeedAfterTheBounce()
        {
            using (GameDriver d = new GameDriver())
            {
                ContentManager content = Stage1(d);
                myCamera camera = StageCamera(d.game);
                Level level = StageLevel(d, content);
                PlayerWeapon player = new PlayerWeapon(d.game, content, PlayerIndex.One, level, new List<MovingEnemy>(), new ParticleManager(d.game, content));
                player.cursorPos = new Vector2(640, 360);
                // bulletList is private; bullet 0 is the one watched.
                Bullet01 shot = ((Bullet01[])typeof(Weapon01).GetField("bulletList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player.weapon01))[0];
                d.Press("RT", 1);
                // Up to 60 frames, until that bullet marks a wall hit.
                for (int i = 0; i < 60 && !shot.isHitWallYet; i++)
                    player.Update(camera, frame);
                Assert.True(shot.isHitWallYet);
                // The direction is still a unit vector after the bounce.
                Assert.Equal(1f, shot.direction.Length(), 3);
            }
        }

        [Fact]
        public void VibrationIsCappedAndTimed()
        {
            // VibrationManager writes straight to the pad's vibration, so no Game is built here.
            VibrationManager vibration = new VibrationManager(PlayerIndex.Four);
            // The first call sets both motors as given, 0.6 and 0.4.
            vibration.SetVibration(0.6f, 0.4f, 600, 300);
            Assert.Equal(new Vector2(0.6f, 0.4f), GamePad.GetVibration(PlayerIndex.Four));
            vibration.SetVibration(0.6f, 0.3f, 600, 300); // left capped at 0.65 and 1000 ms; weak right adds a tenth, timer restarts at 300
            Assert.Equal(0.65f, GamePad.GetVibration(PlayerIndex.Four).X, 3);
            Assert.Equal(0.43f, GamePad.GetVibration(PlayerIndex.Four).Y, 3);

            for (int i = 0; i < 19; i++)                  // 304 ms: the right motor stops, the left halves
                vibration.Update(frame);
            Assert.Equal(0.325f, GamePad.GetVibration(PlayerIndex.Four).X, 3);
            Assert.Equal(0f, GamePad.GetVibration(PlayerIndex.Four).Y);
            for (int i = 19; i < 63; i++)                 // 1008 ms: both stop
                vibration.Update(frame);
            Assert.Equal(Vector2.Zero, GamePad.GetVibration(PlayerIndex.Four));
        }

        /// <summary>The team total (3 + 4) against the stored best of the mode and level.</summary>
        [Theory]
        [InlineData(GamePlayMode.single, 0, "level1single", 0, 7, true)]
        [InlineData(GamePlayMode.single, 13, "level14single", 9, 9, false)]
        [InlineData(GamePlayMode.coop, 0, "lrbrl1coop", 7, 7, false)]
        [InlineData(GamePlayMode.coop, 8, "lrbrl9coop", 3, 7, true)]
        [InlineData(GamePlayMode.vs, 0, "level1single", 0, 0, false)]
        [InlineData(GamePlayMode.vs, 0, "lrbrl1coop", 0, 0, false)]
        public void HudKeepsTheRecordPerModeAndLevel(GamePlayMode mode, int levelID, string field, int best,
            int expected, bool newRecord)
        {
            using (GameDriver d = new GameDriver())
            {
                ContentManager content = Stage1(d);
                List<PlayerWeapon> players = new List<PlayerWeapon>();
                // Null level, enemies and particles are enough here, since the HUD reads only the
                // players' scores.
                players.Add(new PlayerWeapon(d.game, content, PlayerIndex.One, null, null, null));
                players.Add(new PlayerWeapon(d.game, content, PlayerIndex.Two, null, null, null));
                players[0].playerScore = 3;
                players[1].playerScore = 4;
                HudGamePlay hud = new HudGamePlay(d.game, content, players, 16);
                // The high-score field is picked by name, so each case names the HiscoreXML field
                // it checks.
                FieldInfo record = typeof(HiscoreXML).GetField(field);
                StorageManager.myHiscore = new HiscoreXML();
                // Single at level 13 keeps its best of 9 over 7. Co-op at level 8 raises 3 to 7.
                // Versus writes neither field.
                record.SetValue(StorageManager.myHiscore, best);
                GamePlayManager.gamePlayMode = mode;
                GamePlayManager.LevelID = levelID;
                // Reset, so that only the Update below can set it.
                GamePlayManager.isStageClear = false;

                hud.Update(frame); // the last 16 ms
                // A best equal to the total, as in co-op level 0 with 7, is kept and is not a new
                // record.
                Assert.True(GamePlayManager.isStageClear);
                Assert.Equal(expected, record.GetValue(StorageManager.myHiscore));
                Assert.Equal(newRecord, GamePlayManager.isNewRecord);
            }
        }

        /// <summary>Cursor start per the active pads, then held to the screen's edge at six times speed.</summary>
        [Theory]
        [InlineData("1", 1, 640f, 360f, "1 1", 1280f, 0f)]
        [InlineData("13", 1, 426.67f, 360f, "-1 -1", 0f, 720f)]
        [InlineData("13", 3, 853.33f, 360f, "1 -1", 1280f, 720f)]
        [InlineData("234", 4, 426.67f, 480f, "-1 1", 0f, 0f)]
        [InlineData("1234", 2, 853.33f, 240f, "1 1", 1280f, 0f)]
        [InlineData("1234", 4, 853.33f, 480f, "-1 -1", 0f, 720f)]
        public void CursorStartsByPlayerAndStaysOnScreen(string pads, int pad, float x, float y, string stick,
            float endX, float endY)
        {
            using (GameDriver d = new GameDriver())
            {
                ContentManager content = Stage1(d);
                // Pads named in the string are active, the others not.
                for (int i = 1; i <= 4; i++)
                    GamePlayManager.SetPlayerActive((PlayerIndex)(i - 1), pads.Contains(i.ToString()));
                // totalPlayer is set by hand to match the active pads.
                GamePlayManager.totalPlayer = (short)pads.Length;
                PlayerWeapon player = new PlayerWeapon(d.game, content, (PlayerIndex)(pad - 1), null, null, null);
                // With pads 1 and 3 active, pad 1 starts at x 1280/3 = 426.67 and pad 3 at 853.33,
                // both at y 360. With three or four pads, y is 240 or 480.
                player.InitCurPoint();
                Assert.Equal(x, player.cursorPos.X, 2);
                Assert.Equal(y, player.cursorPos.Y, 2);

                // Y is held with zero frames run, for six times speed.
                d.Press(pad + " Y", 0);
                d.Press(pad + " STICK " + stick, 1);
                // 40 updates at 42 px a frame move 1680 px, past either edge, so the cursor ends
                // held at 0 or 1280 and at 0 or 720.
                for (int i = 0; i < 40; i++)
                    player.Update(null, frame);
                Assert.Equal(new Vector2(endX, endY), player.cursorPos);
            }
        }
        #endregion
    }
}
