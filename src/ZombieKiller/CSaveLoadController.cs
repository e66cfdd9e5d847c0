/*
 * Stores and restores the player's CPlayerData as a binary file under
 * Application.persistentDataPath, and wipes all saved state on request. LoadData and SaveData fill
 * in the default file name and then call private versioned readers and writers. Reading goes
 * through CSaveVersionConvertor, which upgrades older save layouts before a CPlayerData is built.
 * Saving checks free disk space first, but low space only adds a translated warning to the
 * returned message. ResetGameData destroys the game's singleton objects, deletes saved files and
 * PlayerPrefs, and can reload the game afterwards.
 */
namespace ZombieKiller
{
    using SolvoTix;
    using CodeStage.AntiCheat.ObscuredTypes;
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using UnityEngine;

    public class CSaveLoadController
    {
        /// <summary>
        /// File names are appended to persistentDataPath with no separator added, so this default
        /// and any name passed in carry their own leading slash.
        /// </summary>
        private const string C_SAVE_DATA_FILE_DEFAULT = "/save.dat";
        private const int MIN_DISK_SPACE_REQUIRED_BYTES = 3000;

        /// <summary>
        /// Returns null when the file does not exist. Conversion and parse errors from
        /// CSaveVersionConvertor are not caught here and reach the caller.
        /// </summary>
        public CPlayerData LoadData(string pFileName = null)
        {
            string fileName = pFileName;
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = C_SAVE_DATA_FILE_DEFAULT;
            }
            return this.VersionedLoadDatFromFile(fileName);
        }

        /// <summary>
        /// Returns whether the write succeeded. pErrorMasage is empty only when the save succeeded
        /// with enough disk space; otherwise it holds translated text for the player.
        /// </summary>
        public bool SaveData(CPlayerData pPlayerData, out string pErrorMasage, string pFileName = null)
        {
            string message = string.Empty;
            // Low disk space does not stop the save; it only puts a warning at the start of the
            // message.
            if (!this.IsEnoughSpaceOnDisk())
            {
                message = CSingleton<CTranslation>.Instance.GetText("Save.LowSpace");
            }
            string fileName = pFileName;
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = C_SAVE_DATA_FILE_DEFAULT;
            }
            bool saved = this.VersionedSaveDataToFile(fileName, pPlayerData, out string exceptionMessage);
            if (!saved || (message.Length > 0))
            {
                // Example: low space and a good write gives "LowSpace \n\n SaveOk". A failed write
                // with enough space gives "SaveFail : " followed by the exception text, with no
                // leading separator.
                message += ((message.Length > 0) ? " \n\n " : string.Empty) + (saved ? CSingleton<CTranslation>.Instance.GetText("Save.SaveOk") : (CSingleton<CTranslation>.Instance.GetText("Save.SaveFail") + " : " + exceptionMessage));
            }
            pErrorMasage = message;
            return saved;
        }

        /// <summary>
        /// The conversion rewinds the reader to the start and closes it after reading the raw
        /// fields, so the reader cannot be used afterwards.
        /// </summary>
        public CPlayerData GetPlayerData(BinaryReader br)
        {
            string[] stringForm = CSaveVersionConvertor.ConvertToLatestVersionStringForm(br);
            return CSaveVersionConvertor.GetPlayerDataFromStringForm(stringForm);
        }

        public static void DeleteSave()
        {
            // Only the default save name is checked here; other save names are removed by the
            // directory sweep below.
            if (File.Exists(Application.persistentDataPath + C_SAVE_DATA_FILE_DEFAULT))
            {
                File.Delete(Application.persistentDataPath + C_SAVE_DATA_FILE_DEFAULT);
            }
            else
            {
                Debug.Log("@ No save created yet.");
            }
            // On mobile the whole persistentDataPath directory is deleted recursively, and a
            // failure is only logged.
            if (CSolvoTix.Platform.IsMobileDevice())
            {
                if (Directory.Exists(Application.persistentDataPath))
                {
                    try
                    {
                        Directory.Delete(Application.persistentDataPath, true);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("#### exception: " + Application.persistentDataPath + "  " + ex.Message);
                    }
                }
                else
                {
                    Debug.Log("@ No directory " + Application.persistentDataPath + " exists.");
                }
            }
            else
            {
                // Elsewhere the directory itself is kept: every subdirectory and every file goes
                // except output_log.txt, which is matched by a backslash-joined path. Exceptions
                // in this branch are not caught.
                string[] directories = Directory.GetDirectories(Application.persistentDataPath);
                foreach (string path in directories)
                {
                    Directory.Delete(path, true);
                }
                string[] files = Directory.GetFiles(Application.persistentDataPath);
                foreach (string file in files)
                {
                    if (!file.Equals(Application.persistentDataPath + "\\output_log.txt"))
                    {
                        File.Delete(file);
                    }
                }
            }
        }

        /// <summary>
        /// Singletons go first, then files, then PlayerPrefs. Unity defers Object.Destroy to the
        /// end of the frame, so CZombieKiller is still reachable for the reload.
        /// </summary>
        public static void ResetGameData(bool reloadGame = true)
        {
            CSaveLoadController.DestroyAllSingletons();
            CSaveLoadController.DeleteSave();
            PlayerPrefs.DeleteAll();
            if (reloadGame)
            {
                CSingleton<CZombieKiller>.Instance.ReloadDataGame();
            }
        }

        /// <summary>
        /// iOS and non-editor desktop platforms always report enough space. The check passes only
        /// when free bytes are strictly above MIN_DISK_SPACE_REQUIRED_BYTES.
        /// </summary>
        private bool IsEnoughSpaceOnDisk()
        {
            if (CSolvoTix.Platform.IsMobile())
            {
                if (CSolvoTix.Platform.IsIos())
                {
                    return true;
                }
                if (CSolvoTix.Platform.IsAndroid())
                {
                    // StatFs is created on the persistent data path, so the free space reported is
                    // that of the volume holding the save.
                    AndroidJavaObject androidJavaObject = new AndroidJavaObject("android.os.StatFs", new object[]
                    {
                        Application.persistentDataPath
                    });
                    long availableBytes = androidJavaObject.Call<long>("getAvailableBytes", new object[0]);
                    Debug.Log("@ disk space [Bytes]: " + availableBytes);
                    return availableBytes > MIN_DISK_SPACE_REQUIRED_BYTES;
                }
            }
            // A mobile platform that is neither iOS nor Android falls through to here. The Windows
            // editor always queries the C: drive, whatever drive persistentDataPath is on.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                ulong freeBytesAvailable;
                ulong totalNumberOfBytes;
                ulong totalNumberOfFreeBytes;
                if (!CSaveLoadController.GetDiskFreeSpaceEx("C:\\", out freeBytesAvailable, out totalNumberOfBytes, out totalNumberOfFreeBytes))
                {
                    // A failed call counts as not enough space, and the Win32 error is logged.
                    Debug.Log("@ Free disk error occurred: " + Marshal.GetExceptionForHR(Marshal.GetLastWin32Error()).Message);
                    return false;
                }
                return freeBytesAvailable > MIN_DISK_SPACE_REQUIRED_BYTES;
            }
            return true;
        }

        /// <summary>
        /// Destroys the GameObjects behind five singletons so they can be recreated from scratch
        /// after a reset.
        /// </summary>
        private static void DestroyAllSingletons()
        {
            UnityEngine.Object.Destroy(CSingleton<CPromoManager>.Instance.gameObject);
            UnityEngine.Object.Destroy(CSingleton<COnlineSettings>.Instance.gameObject);
            UnityEngine.Object.Destroy(CSingleton<CGoogleAnalytics>.Instance.gameObject);
            UnityEngine.Object.Destroy(CSingleton<CZombieKiller>.Instance.gameObject);
            UnityEngine.Object.Destroy(CSingleton<CTranslation>.Instance.gameObject);
        }

        /// <summary>
        /// SetLastError = true lets Marshal.GetLastWin32Error report why the call failed. The
        /// function is only called in the Windows editor branch.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        private CPlayerData VersionedLoadDatFromFile(string pFileName)
        {
            if (File.Exists(Application.persistentDataPath + pFileName))
            {
                // The stream is closed before the reader is closed.
                FileStream input = new FileStream(Application.persistentDataPath + pFileName, FileMode.Open);
                BinaryReader br = new BinaryReader(input);
                CPlayerData playerData = this.GetPlayerData(br);
                input.Close();
                br.Close();
                return playerData;
            }
            string message = "Save file " + pFileName + " does not exist. Creating new save.";
            // A missing file is logged as an error only if the player has already played; a first
            // run just logs it.
            if (CSingleton<CZombieKiller>.Instance.hasPlayed)
            {
                Debug.LogError(message);
            }
            else
            {
                Debug.Log(message);
            }
            return null;
        }

        private bool VersionedSaveDataToFile(string pFileName, CPlayerData pPlayerData, out string pExceptionMessage)
        {
            FileStream output;
            try
            {
                // FileMode.Create truncates any existing save before the new data is written.
                output = new FileStream(Application.persistentDataPath + pFileName, FileMode.Create);
            }
            catch (Exception ex)
            {
                pExceptionMessage = ex.Message;
                return false;
            }
            BinaryWriter bw;
            try
            {
                bw = new BinaryWriter(output);
            }
            catch (Exception ex)
            {
                pExceptionMessage = ex.Message;
                return false;
            }
            // CPlayerData writes its own fields and reports failure text through
            // pExceptionMessage. Closing the BinaryWriter also closes the stream.
            if (!pPlayerData.WriteToBinaryWriter(bw, out pExceptionMessage))
            {
                Debug.LogError("@ Error in method WriteToBinaryWriter!:" + pExceptionMessage);
                bw.Close();
                return false;
            }
            output.Close();
            bw.Close();
            return true;
        }
    }
}
