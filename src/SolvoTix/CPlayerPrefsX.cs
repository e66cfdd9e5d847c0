using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// The game's access to PlayerPrefs.
    /// </summary>
    public static class CPlayerPrefsX
    {
        public static int GetInt(string pKey, int pDefault)
        {
            return PlayerPrefs.GetInt(pKey, pDefault);
        }

        public static void SetInt(string pKey, int pValue)
        {
            PlayerPrefs.SetInt(pKey, pValue);
        }
    }
}
