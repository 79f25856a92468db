/*
 * Loads and saves high scores and game settings as XML files in the "HOC" storage container of the
 * selected device. Each public entry point uses the stored device when it is connected; otherwise
 * it opens the device selector and does the work in that callback. A callback opens the container,
 * builds file names from the signed-in gamer at ScreenManager.pressStartPlayer, reads or writes,
 * then disposes the container. A missing device or a thrown exception sets notUseStorage, which
 * makes later saves return at once. In that case, loads fall back to empty scores and default
 * settings held in memory.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using System.IO;
using System.Xml.Serialization;
using fernEngine.utils;

using House_Of_Cockroach.Screen;

namespace House_Of_Cockroach.Storage
{
    public class StorageManager
    {
        /// <summary>
        /// The device chosen through the selector. It is kept across calls, so later operations
        /// skip the selector while it stays connected.
        /// </summary>
        public static StorageDevice StorageDevice = null;

        /// <summary>
        /// In-memory copies that the save methods write out and the load methods replace.
        /// </summary>
        public static HiscoreXML myHiscore;
        public static MyGameConfigXML myConfig;

        /// <summary>
        /// Shared by all operations. Each callback reopens it when it is null or disposed, and
        /// disposes it when done.
        /// </summary>
        private static StorageContainer storageContainer = null;
        /// <summary>
        /// isLoading and isSaving are cleared when an operation ends, including on error, so
        /// callers can poll them. SaveHiscore and SaveConfig set isSaving first.
        /// </summary>
        public static bool isLoading = false;
        public static bool isSaving = false;
        /// <summary>
        /// Set true when no device is available or an operation throws, and while true SaveHiscore
        /// and SaveConfig return at once. Successful load or save callbacks set it false again.
        /// </summary>
        public static bool notUseStorage = false;
       
        public static void LoadHiscore()
        {
            if ((StorageDevice != null) && (StorageDevice.IsConnected)) 
            {
                // Passing null skips EndShowStorageDeviceSelector and uses the stored device
                // directly.
                LoadHighScoresCallback(null);
            }
            else
            {
                Guide.BeginShowStorageDeviceSelector(LoadHighScoresCallback, null);
            }
        }

        public static void LoadHighScoresCallback(IAsyncResult result)
        {
            try
            {
                // When reached from the selector, the chosen device replaces the stored one. A
                // null or disconnected result falls to the default branch.
                if (result != null && result.IsCompleted)
                {
                    StorageDevice = Guide.EndShowStorageDeviceSelector(result);
                }
                if ((StorageDevice != null) && (StorageDevice.IsConnected))
                {
                    // The container is disposed at the end of each load and save, so a later
                    // load reopens it.
                    if (storageContainer == null || storageContainer.IsDisposed)
                    {
                        storageContainer = StorageDevice.OpenContainer("HOC");
                    }

                    // The string form of the signed-in gamer prefixes each file name, so profiles
                    // keep separate files. Every load and save uses "_highscores2.xml" and
                    // "_configs.xml".
                    string filename = Path.Combine(storageContainer.Path, Gamer.SignedInGamers[ScreenManager.pressStartPlayer] + "_highscores2.xml");
                    string filename2 = Path.Combine(storageContainer.Path, Gamer.SignedInGamers[ScreenManager.pressStartPlayer] + "_configs.xml");
                    // Config is read before scores. If either read throws, the catch replaces both
                    // with defaults.
                    myConfig = LoadXMLConfig(filename2);
                    myHiscore = LoadXMLHiscore(filename);

                    storageContainer.Dispose();
                    notUseStorage = false;
                }
                else
                {
                    // With no device, this starts from empty scores and default settings, and
                    // marks storage unusable for later saves.
                    myHiscore = new HiscoreXML();
                    myConfig = LoadXMLConfigBlank();
                    notUseStorage = true;
                }
                
                isLoading = false;
            }
            catch
            {
                // Any exception, such as a malformed file, also ends here. It discards a config
                // already read and marks storage unusable.
                myHiscore = new HiscoreXML();
                myConfig = LoadXMLConfigBlank();

                notUseStorage = true;
                isLoading = false;
            }
        }

        /// <summary>
        /// A missing file gives an empty HiscoreXML. A malformed file throws out of Deserialize to
        /// the caller's catch; the stream is closed either way.
        /// </summary>
        public static HiscoreXML LoadXMLHiscore(string path)
        {
            HiscoreXML output;

            if (File.Exists(path))
            {
                using (Stream stream = File.OpenRead(path))
                {
                    XmlSerializer xmlSer = new XmlSerializer(typeof(HiscoreXML));
                    output = (HiscoreXML)xmlSer.Deserialize(stream);
                }
            }
            else
            {
                output = new HiscoreXML();
            }

            return output;
        }

        #region SaveHiscore
        public static void SaveHiscore()
        {
            // Once storage is unusable, saving does nothing except clear isSaving.
            if (notUseStorage)
            {
                isSaving = false;
                return;
            }

            isSaving = true;

            if ((StorageDevice != null) && (StorageDevice.IsConnected))
            {
                // With a connected device, this runs synchronously. Through the selector, the save
                // finishes later in the callback, and isSaving stays true until then.
                SaveHighScoresCallback(null);
            }
            else
            {
                Guide.BeginShowStorageDeviceSelector(SaveHighScoresCallback, null);
            }
        }

        public static void SaveHighScoresCallback(IAsyncResult result)
        {
            try
            {
                if (result != null && result.IsCompleted)
                {
                    StorageDevice = Guide.EndShowStorageDeviceSelector(result);
                }
                if ((StorageDevice != null) && (StorageDevice.IsConnected))
                {
                    // Reopens the container when it was never opened or was disposed by an earlier
                    // operation.
                    if (storageContainer == null)
                    {
                        storageContainer = StorageDevice.OpenContainer("HOC");
                    }
                    else if (storageContainer.IsDisposed)
                    {
                        storageContainer = StorageDevice.OpenContainer("HOC");
                    }

                    string filename = Path.Combine(storageContainer.Path, Gamer.SignedInGamers[ScreenManager.pressStartPlayer] + "_highscores2.xml");

                    // Writes whatever myHiscore holds at this moment.
                    SaveXMLHiscore(filename);

                    storageContainer.Dispose();
                    notUseStorage = false;
                }
                else
                {
                    notUseStorage = true;
                }

                isSaving = false;
            }
            catch
            {
                // A failed save also disables later saves.
                notUseStorage = true;
                isSaving = false;
            }
        }

        public static void SaveXMLHiscore(string path)
        {
            // File.Create replaces any existing file, so the file holds only the latest scores.
            Stream stream = File.Create(path);
            XmlSerializer xmlSer = new XmlSerializer(typeof(HiscoreXML));
            xmlSer.Serialize(stream, myHiscore);
            stream.Close();
        }
        #endregion

        /// <summary>
        /// Unlike the other callbacks, this path has no try/catch and never changes notUseStorage,
        /// so a storage error here propagates to the caller. A container disposed by an earlier
        /// load or save is reopened.
        /// </summary>
        public static void LoadConfig()
        {
            if ((StorageDevice != null) && (StorageDevice.IsConnected))
            {
                LoadConfigCallback(null);
            }
            else
            {
                Guide.BeginShowStorageDeviceSelector(LoadConfigCallback, null);
            }
        }

        public static void LoadConfigCallback(IAsyncResult result)
        {
            if (result != null && result.IsCompleted)
            {
                StorageDevice = Guide.EndShowStorageDeviceSelector(result);
            }
            if ((StorageDevice != null) && (StorageDevice.IsConnected))
            {
                if (storageContainer == null || storageContainer.IsDisposed)
                {
                    storageContainer = StorageDevice.OpenContainer("HOC");
                }

                string filename = Path.Combine(storageContainer.Path, Gamer.SignedInGamers[ScreenManager.pressStartPlayer] + "_configs.xml");
               
                myConfig = LoadXMLConfig(filename);
               
                storageContainer.Dispose();
            }
            else
            {
                // Without a device, settings fall back to defaults, but notUseStorage is left as
                // it was.
                myConfig = LoadXMLConfigBlank();
            }
        }

        public static MyGameConfigXML LoadXMLConfig(string path)
        {
            MyGameConfigXML output;

            // A missing file gives the default settings from LoadXMLConfigBlank; a malformed one
            // throws to the caller.
            if (File.Exists(path))
            {
                using (Stream stream = File.OpenRead(path))
                {
                    XmlSerializer xmlSer = new XmlSerializer(typeof(MyGameConfigXML));
                    output = (MyGameConfigXML)xmlSer.Deserialize(stream);
                }
            }
            else
            {
                output = LoadXMLConfigBlank();
            }

            return output;
        }

        public static MyGameConfigXML LoadXMLConfigBlank()
        {
            // These are the defaults used whenever no saved file or device is available: sound
            // enabled and the same neutral values for all four players.
            MyGameConfigXML test = new MyGameConfigXML();

            test.SoundEnable = true;
            
            test.player1 = new PlayerDataXML();
            test.player1.curIndex = 0;
            test.player1.curSpeed = 1f;
            test.player1.isInvert = false;

            test.player2 = new PlayerDataXML();
            test.player2.curIndex = 0;
            test.player2.curSpeed = 1f;
            test.player2.isInvert = false;

            test.player3 = new PlayerDataXML();
            test.player3.curIndex = 0;
            test.player3.curSpeed = 1f;
            test.player3.isInvert = false;

            test.player4 = new PlayerDataXML();
            test.player4.curIndex = 0;
            test.player4.curSpeed = 1f;
            test.player4.isInvert = false;
           
            return test;
        }

        #region SaveConfig
        public static void SaveConfig()
        {
            // Same early exit as SaveHiscore while storage is unusable.
            if (notUseStorage)
            {
                isSaving = false;
                return;
            }

            isSaving = true;

            if ((StorageDevice != null) && (StorageDevice.IsConnected))
            {
                SaveConfigCallback(null);
            }
            else
            {
                Guide.BeginShowStorageDeviceSelector(SaveConfigCallback, null);
            }
        }

        public static void SaveConfigCallback(IAsyncResult result)
        {
            try
            {
                if (result != null && result.IsCompleted)
                {
                    StorageDevice = Guide.EndShowStorageDeviceSelector(result);
                }
                if ((StorageDevice != null) && (StorageDevice.IsConnected))
                {
                    if (storageContainer == null)
                    {
                        storageContainer = StorageDevice.OpenContainer("HOC");
                    }
                    else if (storageContainer.IsDisposed)
                    {
                        storageContainer = StorageDevice.OpenContainer("HOC");
                    }

                    // Same container handling and per-gamer naming as the high score save, but
                    // writing myConfig instead.
                    string filename = Path.Combine(storageContainer.Path, Gamer.SignedInGamers[ScreenManager.pressStartPlayer] + "_configs.xml");

                    SaveXMLConfig(filename);

                    storageContainer.Dispose();
                    notUseStorage = false;
                }
                else
                {
                    notUseStorage = true;
                }

                isSaving = false;
            }
            catch
            {
                notUseStorage = true;
                isSaving = false;
            }
        }

        public static void SaveXMLConfig(string path)
        {
            // Overwrites any previous settings file with the current myConfig.
            Stream stream = File.Create(path);
            XmlSerializer xmlSer = new XmlSerializer(typeof(MyGameConfigXML));
            xmlSer.Serialize(stream, myConfig);
            stream.Close();
        }
        #endregion
    }
}
