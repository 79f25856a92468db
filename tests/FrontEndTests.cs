/*
 * Plays the front end of a real Game1 through GameDriver, feeding pad lines and reading back what
 * the game printed: sounds, songs and the draw record that "show" prints. The jobs check each
 * screen from logo to player select, and the rules call GamePadManager and StorageManager
 * directly. Screen, mode and storage state live in statics such as Game1.gameCurState,
 * StorageManager.myConfig and GamePlayManager.LevelID, so a test that changes one puts it back in
 * a finally block. Files written with Save come after the GameDriver is built, because its
 * constructor deletes the SavedGames folder under MyDocuments.
 */
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using House_Of_Cockroach;
using House_Of_Cockroach.GamePlay;
using House_Of_Cockroach.MyGamePad;
using House_Of_Cockroach.Screen;
using House_Of_Cockroach.Storage;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The front-end jobs (logo to player select) played on a real Game1 through pad lines, and the
    /// pad and storage rules they rest on.
    /// </summary>
    public class FrontEndTests
    {
        #region Helpers
        /// <summary>Each line is pressed for one frame, then the game runs on until any fade is over.</summary>
        static void Play(GameDriver driver, params string[] lines)
        {
            // Lines run strictly in order. Each one gets a fixed 100 frames whatever hold it
            // carries, so three lines advance the game 300 frames.
            foreach (string line in lines)
                driver.Press(line, 100);
        }

        /// <summary>Plays the lines, then returns what was printed meanwhile, ending with the last frame drawn.</summary>
        static string Seen(GameDriver driver, params string[] lines)
        {
            // Printed rebuilds the whole output on each call, so the length taken before playing
            // marks where this call's output starts.
            int start = driver.Printed.Length;
            Play(driver, lines);
            // "show" runs zero frames, so the record is of the frame already drawn and the game
            // does not move on before the caller asserts.
            driver.Press("show", 0);
            return driver.Printed.Substring(start);
        }

        /// <summary>True when Exit was called: Run then returns at once.</summary>
        static bool EndsGame(GameDriver driver)
        {
            // Run loops until Exit, so it runs on its own thread. A Join that finishes within 1000
            // ms means the game had already been told to exit.
            Thread run = new Thread(driver.game.Run);
            run.Start();
            if (run.Join(1000))
                return true;
            // Otherwise the game is stopped here and the thread joined, so no running game
            // outlives the driver's Dispose.
            driver.game.Exit();
            run.Join();
            return false;
        }

        /// <summary>The storage container folder, made when missing.</summary>
        static string Storage()
        {
            // Both halves of the selector are called back to back with no callback or state, so
            // the path is got synchronously. Each call opens the container anew.
            return Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(null, null)).OpenContainer("HOC").Path;
        }

        /// <summary>
        /// Writes the whole file into the container folder, replacing any earlier text under that
        /// name.
        /// </summary>
        static void Save(string file, string text)
        {
            File.WriteAllText(Path.Combine(Storage(), file), text);
        }
        #endregion

        #region Jobs
        /// <summary>
        /// A null button means no press. The logo must still be up after 350 frames and must reach
        /// press start within 150 more, so its timed exit and fade end between frame 351 and 500.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("START")]
        [InlineData("A")]
        [InlineData("X")]
        public void Logo_PlaysLogoThenFadesOnTimeOrButton(string button)
        {
            using (GameDriver driver = new GameDriver())
            {
                // The logo sound is already printed by the single Tick in the GameDriver
                // constructor.
                Assert.Contains("sound: LOGO", driver.Printed);
                if (button == null)
                {
                    driver.Frames(350);
                    Assert.Equal(GameState.LogoScreen, Game1.gameCurState);
                }
                else
                    driver.Press(button, 1);
                // A button cuts the wait short, so 90 frames are enough for the fade into press
                // start.
                Assert.True(driver.FramesUntilState(GameState.PressStartScreen, button == null ? 150 : 90));
            }
        }

        /// <summary>
        /// "3 A" is pad three pressing A, and the pad that leaves press start becomes
        /// pressStartPlayer. Without saved files the defaults hold: sound on and a score of 0.
        /// </summary>
        [Theory]
        [InlineData("START", PlayerIndex.One, false)]
        [InlineData("3 A", PlayerIndex.Three, true)]
        public void PressStart_PicksPadLoadsStorageThenMenu(string button, PlayerIndex pad, bool saved)
        {
            using (GameDriver driver = new GameDriver())
            {
                // The first START leaves the logo. The files are written while press start shows,
                // before the second press loads storage.
                Play(driver, "START");
                if (saved)
                {
                    Save("_configs.xml", "<MyGameConfigXML><SoundEnable>false</SoundEnable></MyGameConfigXML>");
                    Save("_highscores2.xml", "<HiscoreXML><level1single>900</level1single></HiscoreXML>");
                }
                Play(driver, button);

                Assert.Equal(GameState.MainMenuScreen, Game1.gameCurState);
                Assert.Equal(pad, ScreenManager.pressStartPlayer);
                Assert.Equal(!saved, StorageManager.myConfig.SoundEnable);
                Assert.Equal(saved ? 900 : 0, StorageManager.myHiscore.level1single);
                // Storage stays in use whether the files were missing or well formed.
                Assert.False(StorageManager.notUseStorage);
            }
        }

        /// <summary>
        /// A takes the first entry to level select, and a stick push down then A opens options. Two
        /// UPs wrap round to credits, and UP then A opens the quit popup. On that popup B or a
        /// straight A leaves the game running, while DOWN then A ends it.
        /// </summary>
        [Theory]
        [InlineData(GameState.LevelScreen, false, "A")]
        [InlineData(GameState.OptionScreen, false, "STICK 0 -1", "A")]
        [InlineData(GameState.CreditScreen, false, "UP", "UP", "START")]
        [InlineData(GameState.MainMenuScreen, false, "UP", "A", "show", "B")]
        [InlineData(GameState.MainMenuScreen, false, "UP", "A", "show", "A")]
        [InlineData(GameState.MainMenuScreen, true, "UP", "A", "show", "DOWN", "A")]
        public void MainMenu_ChoiceLeadsOnQuitPopupEndsOnYes(int state, bool ends, params string[] lines)
        {
            using (GameDriver driver = new GameDriver())
            {
                // Two STARTs pass the logo and press start to reach the main menu.
                Play(driver, "START", "START");
                Play(driver, lines);

                Assert.Equal(state, Game1.gameCurState);
                if (state == GameState.MainMenuScreen)
                {
                    // "show" drew the popup that Quit opened.
                    Assert.Contains(@"sprite HUD\popup", driver.Printed);
                    if (!ends)
                        Assert.DoesNotContain(@"HUD\popup", Seen(driver));
                    // The game ends only on the yes answer.
                    Assert.Equal(ends, EndsGame(driver));
                }
            }
        }

        [Fact]
        public void MainMenu_YReloadsHighScores()
        {
            using (GameDriver driver = new GameDriver())
            {
                Play(driver, "START", "START");
                // The file is written after press start has loaded storage, so the old score of 0
                // stays until Y.
                Save("_highscores2.xml", "<HiscoreXML><level1single>4321</level1single></HiscoreXML>");
                Assert.Equal(0, StorageManager.myHiscore.level1single);

                Play(driver, "Y");
                Assert.Equal(4321, StorageManager.myHiscore.level1single);
            }
        }

        /// <summary>
        /// BACK on pad one ends the game from the logo, credits and player select, while BACK on
        /// pad two at the main menu does not.
        /// </summary>
        [Theory]
        [InlineData(true, "BACK")]
        [InlineData(true, "START", "START", "DOWN", "DOWN", "A", "BACK")]
        [InlineData(true, "START", "START", "A", "A", "A", "A", "BACK")]
        [InlineData(false, "START", "START", "2 BACK")]
        public void BackOnPadOne_EndsGameFromAnyScreen(bool ends, params string[] lines)
        {
            using (GameDriver driver = new GameDriver())
            {
                Play(driver, lines);
                Assert.Equal(ends, EndsGame(driver));
            }
        }

        /// <summary>
        /// The buttons come from several pads, two and four among them.
        /// </summary>
        [Theory]
        [InlineData("START")]
        [InlineData("A")]
        [InlineData("2 B")]
        [InlineData("X")]
        [InlineData("4 Y")]
        public void Credits_AnyButtonBackToMenu(string button)
        {
            using (GameDriver driver = new GameDriver())
            {
                // DOWN, DOWN and A on the main menu open the credits.
                Assert.Contains(@"sprite HUD\Credits", Seen(driver, "START", "START", "DOWN", "DOWN", "A"));
                Play(driver, button);
                Assert.Equal(GameState.MainMenuScreen, Game1.gameCurState);
            }
        }

        [Fact]
        public void Options_ChangesOfThePadThatOpenedAreSavedAndUsed()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Pad two's A opens options, so the changes below land in player2's settings.
                Play(driver, "START", "START", "DOWN", "2 A");
                Assert.Equal(GameState.OptionScreen, Game1.gameCurState);

                // Sound off, invert on, speed up a quarter, cursor icon back one (wraps to 3).
                string shown = Seen(driver, "2 A", "2 DOWN", "2 RIGHT", "2 DOWN", "2 RIGHT", "2 DOWN", "2 LEFT");
                // Speed starts at 1 and one RIGHT adds a quarter, shown as 1.25.
                Assert.Contains("text \"1.25\"", shown);
                // B from pad one still leaves the screen, and by then the settings are on disk.
                Play(driver, "B");
                Assert.Equal(GameState.MainMenuScreen, Game1.gameCurState);

                // The file is read straight from the container, so this checks what was written,
                // not the copy in memory.
                MyGameConfigXML saved = StorageManager.LoadXMLConfig(Path.Combine(Storage(), "_configs.xml"));
                Assert.False(saved.SoundEnable);
                Assert.True(saved.player2.isInvert);
                Assert.Equal(1.25f, saved.player2.curSpeed);
                Assert.Equal(3, saved.player2.curIndex);
                // Pad one's settings are left alone.
                Assert.False(saved.player1.isInvert);

                // With sound off, moving in the main menu prints no sound line.
                Assert.DoesNotContain("sound:", Seen(driver, "DOWN"));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LevelSelect_TableLocksPopupAndBack(bool unpaid)
        {
            // LevelID and trial mode are statics the level screen reads and changes. Both are put
            // back in finally, with trial mode on as the other tests expect it.
            int levelID = GamePlayManager.LevelID;
            Guide.SimulateTrialMode = unpaid;
            try
            {
                using (GameDriver driver = new GameDriver())
                {
                    // Level select first draws no HUD\number digits. LB turns to the page that has
                    // them, and RB turns away again.
                    Assert.DoesNotContain(@"HUD\number", Seen(driver, "START", "START", "A"));
                    Assert.Contains(@"song: Song\Menu", driver.Printed);
                    Assert.Contains(@"HUD\number", Seen(driver, "LB"));
                    Assert.DoesNotContain(@"HUD\number", Seen(driver, "RB"));

                    // Stage 1 opens the difficulty popup; its hard variant is locked while unpaid.
                    Assert.Contains(@"sprite HUD\popup", Seen(driver, "A"));
                    // DOWN then A picks the hard variant. Unpaid, it plays the lock sound and
                    // stays; paid, it goes on to player select.
                    Assert.Equal(unpaid, Seen(driver, "DOWN", "A").Contains("sound: Lock"));
                    Assert.Equal(unpaid ? GameState.LevelScreen : GameState.PlayerSelectScreen, Game1.gameCurState);
                    if (unpaid)
                    {
                        // B closes the popup.
                        Assert.DoesNotContain(@"HUD\popup", Seen(driver, "B"));
                        // The next stage, still unpaid, is locked outright: A plays the lock sound
                        // and opens no popup.
                        string locked = Seen(driver, "RIGHT", "A");
                        Assert.Contains("sound: Lock", locked);
                        Assert.DoesNotContain(@"HUD\popup", locked);
                        Play(driver, "B");
                        Assert.Equal(GameState.MainMenuScreen, Game1.gameCurState);
                    }
                    else
                        Assert.Equal(7, GamePlayManager.LevelID);
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
                GamePlayManager.LevelID = levelID;
            }
        }

        [Fact]
        public void PlayerSelect_JoinLeavePopupAndBack()
        {
            using (GameDriver driver = new GameDriver())
            {
                // A on the menu, A to open stage 1's popup, then A to take its first choice.
                Play(driver, "START", "START", "A", "A", "A");
                Assert.Equal(GameState.PlayerSelectScreen, Game1.gameCurState);

                // Pad one joins, and pad two joins then leaves again with B.
                Play(driver, "A", "2 A", "2 B");
                Assert.True(GamePlayManager.player1Active);
                Assert.False(GamePlayManager.player2Active);

                // With pad two in again, START opens a popup instead of starting.
                Assert.Contains(@"sprite HUD\popup", Seen(driver, "2 A", "START"));
                Assert.DoesNotContain(@"HUD\popup", Seen(driver, "B"));

                // B from pad one first takes pad one out, and the screen stays.
                Play(driver, "B");
                Assert.False(GamePlayManager.player1Active);
                Assert.Equal(GameState.PlayerSelectScreen, Game1.gameCurState);
                // B from pad three, which never joined, returns to the main menu.
                Play(driver, "3 B");
                Assert.Equal(GameState.MainMenuScreen, Game1.gameCurState);
            }
        }
        #endregion

        #region Rules
        /// <summary>What the any-pad edge checks report this frame.</summary>
        static string Fired()
        {
            // Every check looks at any pad, and the names are joined with spaces, so an empty
            // string means nothing fired.
            string fired = "";
            if (GamePadManager.IsPressA()) fired += "A ";
            if (GamePadManager.IsPressStart()) fired += "START ";
            if (GamePadManager.IsPressLB()) fired += "LB ";
            if (GamePadManager.IsDPadPressDown()) fired += "DOWN ";
            if (GamePadManager.IsLeftStickUp()) fired += "stickUp ";
            if (GamePadManager.IsLeftStickDown()) fired += "stickDown ";
            if (GamePadManager.IsLeftStickLeft()) fired += "stickLeft ";
            if (GamePadManager.IsLeftStickRight()) fired += "stickRight ";
            return fired.Trim();
        }

        /// <summary>
        /// Each line holds its input for 3 frames. The vertical stick fires at 0.1, while the
        /// horizontal needs more than 0.5: "STICK 0.5 -0.1" fires only stickDown, and "STICK -0.5
        /// 0" fires nothing.
        /// </summary>
        [Theory]
        [InlineData("A 3", "A")]
        [InlineData("4 START 3", "START")]
        [InlineData("LB 3", "LB")]
        [InlineData("DOWN 3", "DOWN")]
        [InlineData("STICK 0 0.1 3", "stickUp")]
        [InlineData("STICK 0.5 -0.1 3", "stickDown")]
        [InlineData("STICK 0.51 0 3", "stickRight")]
        [InlineData("STICK -0.5 0 3", "")]
        [InlineData("STICK -0.51 0 3", "stickLeft")]
        public void GamePad_HeldInputFiresOnceAtItsThreshold(string line, string expected)
        {
            // Game here only supplies pad input through Tick. InitData clears pad state left by
            // earlier tests.
            Game pads = new Game();
            GamePadManager.InitData();
            Game.ReadLine(line);
            for (int frame = 0; frame < 3; frame++)
            {
                pads.Tick();
                // Only the first of the three held frames reports the input.
                Assert.Equal(frame == 0 ? expected : "", Fired());
                // Old state is stored after each check, and the edge checks compare against it, so
                // a held input does not fire again.
                GamePadManager.SaveOldState();
            }
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("<HiscoreXML><level1single>9", true)]
        public void Storage_MissingOrBrokenFileGivesDefaults(string text, bool broken)
        {
            // No GameDriver runs here, so the container is emptied by hand.
            foreach (string file in Directory.GetFiles(Storage()))
                File.Delete(file);
            if (text != null)
            {
                // A well-formed config with sound off sits beside the broken high-score file, yet
                // the asserts expect the default config too, since LoadHiscore loads both files.
                Save("_configs.xml", "<MyGameConfigXML><SoundEnable>false</SoundEnable></MyGameConfigXML>");
                Save("_highscores2.xml", text);
            }

            StorageManager.LoadHiscore();
            Assert.True(StorageManager.myConfig.SoundEnable);
            // player4's default speed is 1.
            Assert.Equal(1f, StorageManager.myConfig.player4.curSpeed);
            Assert.Equal(0, StorageManager.myHiscore.level1single);
            // A broken file stops storage: nothing is saved over it.
            Assert.Equal(broken, StorageManager.notUseStorage);
            StorageManager.SaveHiscore();
            string path = Path.Combine(Storage(), "_highscores2.xml");
            // When the file is broken, SaveHiscore leaves it as it was. With no file, the
            // comparison against null text is false whatever was written.
            Assert.Equal(broken, File.Exists(path) && File.ReadAllText(path) == text);
        }

        [Fact]
        public void Storage_SavedValuesComeBackOnLoad()
        {
            foreach (string file in Directory.GetFiles(Storage()))
                File.Delete(file);
            StorageManager.LoadHiscore();
            StorageManager.myHiscore.lrbrl3coop = 1234;
            StorageManager.myConfig.SoundEnable = false;
            StorageManager.myConfig.player2.curSpeed = 1.75f;
            StorageManager.SaveHiscore();
            StorageManager.SaveConfig();

            // Nulling both shows that LoadHiscore builds the config and high scores anew from
            // disk.
            StorageManager.myHiscore = null;
            StorageManager.myConfig = null;
            StorageManager.LoadHiscore();
            Assert.Equal(1234, StorageManager.myHiscore.lrbrl3coop);
            Assert.False(StorageManager.myConfig.SoundEnable);
            Assert.Equal(1.75f, StorageManager.myConfig.player2.curSpeed);

            StorageManager.myConfig = null;
            StorageManager.LoadConfig();                 // after the load closed the container
            Assert.False(StorageManager.myConfig.SoundEnable);
        }
        #endregion
    }
}
