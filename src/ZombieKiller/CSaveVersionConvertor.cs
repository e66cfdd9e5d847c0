/*
 * Reads a save file's raw fields into a string array whose first entry is the save version. That
 * array is then upgraded one version at a time to the latest layout and parsed into CPlayerData.
 * GetStringForm knows the binary layout of each version, and the later versions store every field
 * as an encrypted string. GetIncreasedStringForm performs a single version step, sometimes filling
 * new slots from the live game data or changing stored preferences. versionChanges orders the
 * versions that still need a step, and a version's position in that list sets how many steps run.
 */
namespace ZombieKiller
{
    using SolvoTix;
    using CodeStage.AntiCheat.ObscuredTypes;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    public class CSaveVersionConvertor
    {
        /// <summary>
        /// A version at index i in versionChanges gets Count − i steps: 2.5 at index 1 runs 8
        /// steps, 2.5→2.6→…→3.47. A version not in the list starts at 0, so 3.47 runs 9 steps, each
        /// a no-op because unknown versions pass through GetIncreasedStringForm unchanged.
        /// </summary>
        public static string[] ConvertToLatestVersionStringForm(BinaryReader br)
        {
            br.BaseStream.Seek(0L, SeekOrigin.Begin);
            string clientVersion = br.ReadString();
            int startIndex = 0;
            for (int i = 0; i < CSaveVersionConvertor.versionChanges.Count; i++)
            {
                if (clientVersion == CSaveVersionConvertor.versionChanges[i])
                {
                    startIndex = i;
                    break;
                }
            }
            string[] array = CSaveVersionConvertor.GetStringForm(br);
            // GetStringForm returns only the version entry for a version it has no layout for, so
            // such saves are rejected here.
            if (array.Length <= 1)
            {
                throw new CExceptionSaveLoad("Failed to GetStringForm of version " + clientVersion);
            }
            br.Close();
            for (int j = startIndex; j < CSaveVersionConvertor.versionChanges.Count; j++)
            {
                try
                {
                    array = CSaveVersionConvertor.GetIncreasedStringForm(array);
                }
                catch (Exception innerException)
                {
                    // Any failure in a step is rethrown as CExceptionSaveLoad with the original
                    // exception kept as the inner exception.
                    throw new CExceptionSaveLoad("Failed to GetIncreasedStringForm of version " + array[0], innerException);
                }
            }
            return array;
        }

        /// <summary>
        /// Reads the version from the reader's current position without rewinding, and leaves the
        /// reader past it. Returns true for every listed version; the latest, 3.47, is not listed
        /// and gives false.
        /// </summary>
        public static bool NeedsConversion(BinaryReader br)
        {
            string version = br.ReadString();
            for (int i = 0; i < CSaveVersionConvertor.versionChanges.Count; i++)
            {
                if (version == CSaveVersionConvertor.versionChanges[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Slots are: 0 version, 1 level, 2 coins, 3 weapons, 4 testing dimension, 5 shop items, 6
        /// hint groups, 7 glory, 8 user name, 9 day-3 bonus. A version mismatch is only logged, and
        /// parsing goes on.
        /// </summary>
        public static CPlayerData GetPlayerDataFromStringForm(string[] pStringForm)
        {
            string version = pStringForm[0];
            if (version != CPlayerData.saveVersion)
            {
                Debug.LogError("Cant read this version! " + version);
                Debug.Log("Need version: " + CPlayerData.saveVersion);
            }
            CPlayerData cPlayerData = new CPlayerData();
            cPlayerData.level = int.Parse(pStringForm[1]);
            cPlayerData.coins = int.Parse(pStringForm[2]);
            // Each later slot is guarded by a length check. The else branch calls
            // LogSaveStringLengthError, which throws, so a short array aborts the load. int.Parse
            // also throws on non-numeric text.
            if (pStringForm.Length >= 3)
            {
                cPlayerData.weapons = CSingleton<CZombieKiller>.Instance.WeaponDataManager.GetWeaponsFromString(pStringForm[3]);
            }
            else
            {
                CSaveVersionConvertor.LogSaveStringLengthError(version, pStringForm);
            }
            if (pStringForm.Length >= 4)
            {
                // The stored integer is cast straight to the enum; the 2.5→2.6 step fills this
                // slot with 1.
                cPlayerData.gameTestingDimension = (EGameTestingDimension)int.Parse(pStringForm[4]);
            }
            else
            {
                CSaveVersionConvertor.LogSaveStringLengthError(version, pStringForm);
            }
            if (pStringForm.Length >= 5)
            {
                cPlayerData.shopItems = CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetShopItemsFromString(pStringForm[5]);
            }
            else
            {
                CSaveVersionConvertor.LogSaveStringLengthError(version, pStringForm);
            }
            if (pStringForm.Length >= 6)
            {
                cPlayerData.hintGroupsComplete = CSingleton<CZombieKiller>.Instance.HintDataManager.GetHintGroupsFromString(pStringForm[6]);
            }
            else
            {
                CSaveVersionConvertor.LogSaveStringLengthError(version, pStringForm);
            }
            if (pStringForm.Length >= 7)
            {
                cPlayerData.glory = int.Parse(pStringForm[7]);
            }
            else
            {
                CSaveVersionConvertor.LogSaveStringLengthError(version, pStringForm);
            }
            if (pStringForm.Length >= 8)
            {
                // An empty name becomes null. The 3.1→3.45 step writes an empty string here, so
                // converted saves have no user name.
                cPlayerData.userName = (string.IsNullOrEmpty(pStringForm[8]) ? null : pStringForm[8]);
            }
            else
            {
                CSaveVersionConvertor.LogSaveStringLengthError(version, pStringForm);
            }
            if (pStringForm.Length >= 9)
            {
                cPlayerData.day3BonusData = CPlayerData.GetDay3BonusDataFromString(pStringForm[9]);
            }
            else
            {
                CSaveVersionConvertor.LogSaveStringLengthError(version, pStringForm);
            }
            return cPlayerData;
        }

        /// <summary>
        /// Always throws after logging, so callers never continue past it.
        /// </summary>
        private static void LogSaveStringLengthError(string pCurrentVersion, string[] pStringForm)
        {
            Debug.LogError("version: " + pCurrentVersion + " pStringForm.Length = " + pStringForm.Length + " are you testing conversion?");
            throw new CExceptionSaveLoad("Failed to GetPlayerDataFromStringForm of version " + pCurrentVersion);
        }

        /// <summary>
        /// Performs exactly one step, chosen by the version in slot 0, and writes the new version
        /// back into slot 0. Array.Resize can replace the array, so callers must use the returned
        /// one. Unknown versions are returned untouched.
        /// </summary>
        private static string[] GetIncreasedStringForm(string[] stringForm)
        {
            string key = stringForm[0];
            if (key != null)
            {
                Dictionary<string, int> versionSteps = new Dictionary<string, int>(9)
                {
                    { "1.0", 0 },
                    { "2.5", 1 },
                    { "2.6", 2 },
                    { "2.7", 3 },
                    { "2.8", 4 },
                    { "2.9", 5 },
                    { "3.0", 6 },
                    { "3.1", 7 },
                    { "3.45", 8 }
                };
                int step;
                if (versionSteps.TryGetValue(key, out step))
                {
                    switch (step)
                    {
                        // A 1.0 save keeps none of its values. Game data is reset, level becomes
                        // "0", and coins and weapons are taken from the player data that
                        // CZombieKiller returns after the reset.
                        case 0:
                            CSaveLoadController.ResetGameData(true);
                            stringForm[0] = "2.5";
                            stringForm[1] = "0";
                            stringForm[2] = string.Empty + CSingleton<CZombieKiller>.Instance.GetPlayerData().coins;
                            stringForm[3] = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetWeaponsString();
                            break;
                        case 1:
                            Debug.Log("conversion from 2.5 to 2.6");
                            Array.Resize<string>(ref stringForm, 5);
                            stringForm[0] = "2.6";
                            // Slot 4 is new in 2.6 and is given the integer 1, which is later
                            // parsed as EGameTestingDimension.
                            stringForm[4] = 1.ToString();
                            break;
                        case 2:
                            Debug.Log("conversion from 2.6 to 2.7");
                            // Only the version changes; 2.6 and 2.7 share one binary layout in
                            // GetStringForm.
                            stringForm[0] = "2.7";
                            break;
                        case 3:
                            Debug.Log("conversion from 2.7 to 2.8");
                            Array.Resize<string>(ref stringForm, 6);
                            stringForm[0] = "2.8";
                            // The new shop-items slot is taken from the current in-game player
                            // data, not from the file.
                            stringForm[5] = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetShopItemsString();
                            break;
                        case 4:
                            Debug.Log("conversion from 2.8 to 2.9");
                            Array.Resize<string>(ref stringForm, 7);
                            stringForm[0] = "2.9";
                            // Hint data is reset before its string is read, so converted saves
                            // start with the hint groups ResetData leaves.
                            CSingleton<CZombieKiller>.Instance.HintDataManager.ResetData();
                            stringForm[6] = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetHintGroupsCompleteString();
                            break;
                        case 5:
                            Debug.Log("conversion from 2.9 to 3.0");
                            Array.Resize<string>(ref stringForm, 8);
                            stringForm[0] = "3.0";
                            // Glory likewise comes from the current player data.
                            stringForm[7] = string.Empty + CSingleton<CZombieKiller>.Instance.GetPlayerData().glory;
                            break;

                        case 6:
                            Debug.Log("conversion from 3.0 to 3.1");
                            // Only the version changes here; 3.1 differs in that GetStringForm
                            // reads its fields as encrypted strings.
                            stringForm[0] = "3.1";
                            break;
                        case 7:
                            Debug.Log("conversion from 3.1 to 3.45");
                            Array.Resize<string>(ref stringForm, 9);
                            stringForm[0] = "3.45";
                            // A stored Quality of 0 is raised to 1, and this preference change is
                            // saved at once, outside the save file.
                            if (CPlayerPrefsX.GetInt("Quality", 0) == 0)
                            {
                                Debug.Log("Changing quality from LOW to MEDIUM.");
                                CPlayerPrefsX.SetInt("Quality", 1);
                                CPlayerPrefsX.Save();
                            }
                            stringForm[8] = string.Empty;
                            break;
                        case 8:
                            Debug.Log("conversion from 3.45 to 3.47");
                            Array.Resize<string>(ref stringForm, 10);
                            // The log names 3.47, and slot 0 is set to 3.47, the latest version.
                            // Two "False;" entries are appended to the hint-group string, and slot
                            // 9 gets a default day-3 bonus string.
                            stringForm[0] = "3.47";
                            stringForm[6] += "False;False;";
                            stringForm[9] = "0;0;0;0;false;";
                            Debug.Log("Converting sensitivity.");
                            // Example: a stored 50 becomes (45 × 5 / 95) + 1 ≈ 3.37. With no
                            // stored value the 3.5 default would give about 0.92, but that result
                            // is never written.
                            float old = CPlayerPrefsX.GetFloat("Sensitivity", 3.5f);
                            // Maps the old 5–100 range onto 1–6: 5→1, 100→6. A sensitivity never
                            // stored is left unset, so its default applies.
                            float value = (old - 5f) * 5f / 95f + 1f;
                            if (CPlayerPrefsX.HasKey("Sensitivity"))
                                CPlayerPrefsX.SetFloat("Sensitivity", value);
                            CPlayerPrefsX.Save();
                            break;
                    }
                }
            }
            return stringForm;
        }

        private static string[] GetStringForm(BinaryReader br)
        {
            // The stream is rewound and the version read again, so this method does not depend on
            // where the caller left the reader.
            br.BaseStream.Seek(0L, SeekOrigin.Begin);
            string clientVersion = br.ReadString();
            string[] array = new string[]
            {
                clientVersion
            };
            if (clientVersion != null)
            {
                Dictionary<string, int> versionLayouts = new Dictionary<string, int>(10)
                {
                    { "1.0", 0 },
                    { "2.5", 0 },
                    { "2.6", 1 },
                    { "2.7", 1 },
                    { "2.8", 2 },
                    { "2.9", 3 },
                    { "3.0", 4 },
                    { "3.1", 5 },
                    { "3.45", 6 },
                    { "3.47", 7 }
                };
                int layout;
                if (versionLayouts.TryGetValue(clientVersion, out layout))
                {
                    // Each layout lists the fields in file order; the later layouts add fields at
                    // the end. Layout 0 is version, level, coins and weapons.
                    switch (layout)
                    {
                        case 0:
                            {
                                Array.Resize<string>(ref array, 4);
                                array[1] = br.ReadInt32().ToString();
                                array[2] = br.ReadInt32().ToString();
                                array[3] = br.ReadString();
                                return array;
                            }
                        case 1:
                            Array.Resize<string>(ref array, 5);
                            array[1] = br.ReadInt32().ToString();
                            array[2] = br.ReadInt32().ToString();
                            array[3] = br.ReadString();
                            // From 2.6 a fifth value, the testing dimension, follows as an Int32.
                            array[4] = br.ReadInt32().ToString();
                            return array;
                        case 2:
                            Array.Resize<string>(ref array, 6);
                            array[1] = br.ReadInt32().ToString();
                            array[2] = br.ReadInt32().ToString();
                            array[3] = br.ReadString();
                            array[4] = br.ReadInt32().ToString();
                            // From 2.8 the shop items follow as a string.
                            array[5] = br.ReadString();
                            return array;
                        case 3:
                            Array.Resize<string>(ref array, 7);
                            array[1] = br.ReadInt32().ToString();
                            array[2] = br.ReadInt32().ToString();
                            array[3] = br.ReadString();
                            array[4] = br.ReadInt32().ToString();
                            array[5] = br.ReadString();
                            // From 2.9 the hint groups follow as a string.
                            array[6] = br.ReadString();
                            return array;
                        case 4:
                            Array.Resize<string>(ref array, 8);
                            array[1] = br.ReadInt32().ToString();
                            array[2] = br.ReadInt32().ToString();
                            array[3] = br.ReadString();
                            array[4] = br.ReadInt32().ToString();
                            array[5] = br.ReadString();
                            array[6] = br.ReadString();
                            // From 3.0 glory follows as an Int32.
                            array[7] = br.ReadInt32().ToString();
                            return array;
                        case 5:
                            Array.Resize<string>(ref array, 8);
                            // From 3.1 every field after the version is a string decrypted with
                            // CRYPT_KEY. The numeric fields therefore arrive already as text,
                            // while the version itself stays unencrypted.
                            array[1] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[2] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[3] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[4] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[5] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[6] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[7] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            return array;
                        case 6:
                            Array.Resize<string>(ref array, 9);
                            array[1] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[2] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[3] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[4] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[5] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[6] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[7] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            // 3.45 adds the user name.
                            array[8] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            return array;
                        case 7:
                            Array.Resize<string>(ref array, 10);
                            array[1] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[2] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[3] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[4] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[5] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[6] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[7] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            array[8] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            // 3.47 adds the day-3 bonus data.
                            array[9] = CEncryptionRC4.Decrypt(br.ReadString(), CRYPT_KEY);
                            return array;
                    }
                }
            }
            // For an unknown version the array holds only the version, which
            // ConvertToLatestVersionStringForm rejects.
            Debug.LogError("Version " + clientVersion + " does not have string representation defined!");
            return array;
        }

        /// <summary>
        /// The key passed to CEncryptionRC4.Decrypt for every field of 3.1 and later saves.
        /// </summary>
        public const string CRYPT_KEY = "YOUR_SAVE_CRYPT_KEY";

        /// <summary>
        /// Lists every version that still needs a step, in upgrade order. Each entry must have a
        /// matching case in GetIncreasedStringForm, and the latest version, 3.47, stays out of the
        /// list.
        /// </summary>
        private static List<string> versionChanges = new List<string>
        {
            "1.0",
            "2.5",
            "2.6",
            "2.7",
            "2.8",
            "2.9",
            "3.0",
            "3.1",
            "3.45"
        };
    }
}
