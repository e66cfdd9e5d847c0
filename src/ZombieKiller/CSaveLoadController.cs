namespace ZombieKiller
{
    using SolvoTix;
    using CodeStage.AntiCheat.ObscuredTypes;
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using UnityEngine;

    /// <summary>
    /// Reads and writes the player's save under Application.persistentDataPath. File names are
    /// appended straight to that path, so they must begin with a separator.
    /// </summary>
    public class CSaveLoadController
    {
        /// <summary>
        /// The same name is also written as a literal in LoadData, SaveData and DeleteSave, so
        /// change them all together.
        /// </summary>
        private const string C_SAVE_DATA_FILE_DEFAULT = "/save.dat";
        /// <summary>
        /// 0xbb8 is 3000 bytes. IsEnoughSpaceOnDisk compares against the literal 3000, not this
        /// constant.
        /// </summary>
        private const int MIN_DISK_SPACE_REQUIRED_BYTES = 0xbb8;

        /// <summary>
        /// A null or empty name falls back to the default file. Returns null when the file is
        /// missing, and conversion failures propagate as exceptions.
        /// </summary>
        public CPlayerData LoadData(string pFileName = null)
        {
            string text = pFileName;
            if (string.IsNullOrEmpty(text))
            {
                text = "/save.dat";
            }
            return this.VersionedLoadDatFromFile(text);
        }

        /// <summary>
        /// Low disk space only adds a warning and never stops the write. The return value reports
        /// the write alone, and the message stays empty when space is sufficient and the write
        /// succeeds.
        /// </summary>
        public bool SaveData(CPlayerData pPlayerData, out string pErrorMasage, string pFileName = null)
        {
            string text = string.Empty;
            if (!this.IsEnoughSpaceOnDisk())
            {
                text = CSingleton<CTranslation>.Instance.GetText("Save.LowSpace");
            }
            string text2 = pFileName;
            if (string.IsNullOrEmpty(text2))
            {
                text2 = "/save.dat";
            }
            bool flag = this.VersionedSaveDataToFile(text2, pPlayerData, out string text3);
            if (!flag || (text.Length > 0))
            {
                // The blank-line separator is inserted only when the low-space warning comes
                // first.
                text += ((text.Length > 0) ? " \n\n " : string.Empty) + (flag ? CSingleton<CTranslation>.Instance.GetText("Save.SaveOk") : (CSingleton<CTranslation>.Instance.GetText("Save.SaveFail") + " : " + text3));
            }
            pErrorMasage = text;
            return flag;
        }

        /// <summary>
        /// The reader is rewound and closed inside the convertor, so it cannot be reused after this
        /// call.
        /// </summary>
        public CPlayerData GetPlayerData(BinaryReader br)
        {
            string[] byGameVersionCamelCase = CSaveVersionConvertor.ConvertToLatestVersionStringForm(br);
            CPlayerData playerDataFromStringForm = CSaveVersionConvertor.GetPlayerDataFromStringForm(byGameVersionCamelCase);
            return playerDataFromStringForm;
        }

        /// <summary>
        /// Exceptions are caught on mobile when the whole data directory is removed. Elsewhere the
        /// directory is kept, its contents are deleted one by one, and any failure propagates.
        /// </summary>
        public static void DeleteSave()
        {
            bool flag = File.Exists(Application.persistentDataPath + "/save.dat");
            if (flag)
            {
                File.Delete(Application.persistentDataPath + "/save.dat");
            }
            else
            {
                Debug.Log("@ No save created yet.");
            }
            if (CSolvoTix.Platform.IsMobileDevice())
            {
                flag = Directory.Exists(Application.persistentDataPath);
                if (flag)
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
                string[] directories = Directory.GetDirectories(Application.persistentDataPath);
                foreach (string path in directories)
                {
                    Directory.Delete(path, true);
                }
                string[] files = Directory.GetFiles(Application.persistentDataPath);
                foreach (string text in files)
                {
                    // The match is an exact string comparison, so only a path built with a
                    // backslash keeps output_log.txt.
                    bool flag2 = !text.Equals(Application.persistentDataPath + "\\output_log.txt");
                    if (flag2)
                    {
                        File.Delete(text);
                    }
                }
            }
        }

        /// <summary>
        /// Object.Destroy is deferred to the end of the frame, so the singletons can still be
        /// reached during the reload in this same call.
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
        /// when free bytes are strictly above 3000.
        /// </summary>
        private bool IsEnoughSpaceOnDisk()
        {
            bool flag = CSolvoTix.Platform.IsMobile();
            if (flag)
            {
                bool flag2 = CSolvoTix.Platform.IsIos();
                if (flag2)
                {
                    return true;
                }
                bool flag3 = CSolvoTix.Platform.IsAndroid();
                if (flag3)
                {
                    // StatFs is opened on the persistent data path, so it measures the volume that
                    // holds the save.
                    AndroidJavaObject androidJavaObject = new AndroidJavaObject("android.os.StatFs", new object[]
                    {
                        Application.persistentDataPath
                    });
                    long num = androidJavaObject.Call<long>("getAvailableBytes", new object[0]);
                    Debug.Log("@ disk space [Bytes]: " + num);
                    return num > 3000L;
                }
            }
            bool flag4 = Application.platform == RuntimePlatform.WindowsEditor;
            if (flag4)
            {
                ulong num2;
                ulong num3;
                ulong num4;
                // Checks drive C:\ whatever volume holds the data path. A failed query counts as
                // low space.
                bool flag5 = !CSaveLoadController.GetDiskFreeSpaceEx("C:\\", out num2, out num3, out num4);
                if (flag5)
                {
                    Debug.Log("@ Free disk error occurred: " + Marshal.GetExceptionForHR(Marshal.GetLastWin32Error()).Message);
                    return false;
                }
                return num2 > 3000UL;
            }
            return true;
        }

        private static void DestroyAllSingletons()
        {
            UnityEngine.Object.Destroy(CSingleton<CPromoManager>.Instance.gameObject);
            UnityEngine.Object.Destroy(CSingleton<COnlineSettings>.Instance.gameObject);
            UnityEngine.Object.Destroy(CSingleton<CGoogleAnalyticsZK>.Instance.gameObject);
            UnityEngine.Object.Destroy(CSingleton<CZombieKiller>.Instance.gameObject);
            UnityEngine.Object.Destroy(CSingleton<CTranslation>.Instance.gameObject);
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        private CPlayerData VersionedLoadDatFromFile(string pFileName)
        {
            // A missing file is normal before the first game, so it is logged as an error only
            // once the player has played.
            bool flag = File.Exists(Application.persistentDataPath + pFileName);
            if (flag)
            {
                FileStream input = new FileStream(Application.persistentDataPath + pFileName, FileMode.Open);
                BinaryReader br = new BinaryReader(input);
                CPlayerData playerData = this.GetPlayerData(br);
                input.Close();
                br.Close();
                return playerData;
            }
            string text = "Save file " + pFileName + " does not exist. Creating new save.";
            bool hasPlayed = CSingleton<CZombieKiller>.Instance.hasPlayed;
            if (hasPlayed)
            {
                Debug.LogError(text);
            }
            else
            {
                Debug.Log(text);
            }
            return null;
        }

        private bool VersionedSaveDataToFile(string pFileName, CPlayerData pPlayerData, out string pExceptionMessage)
        {
            FileStream output;
            try
            {
                // FileMode.Create truncates an existing save before any new data is written.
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
            catch (Exception ex2)
            {
                pExceptionMessage = ex2.Message;
                return false;
            }
            bool flag = pPlayerData.WriteToBinaryWriter(bw, out pExceptionMessage);
            if (!flag)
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
