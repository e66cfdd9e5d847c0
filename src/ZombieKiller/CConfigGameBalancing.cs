/*
 * Holds a balancing settings asset as a singleton, and linear formulas that scale a weapon stat
 * and its price by level.
 */
using UnityEngine;
using SolvoTix;
using UnityEngine.UI;


namespace ZombieKiller
{
    [SolvoTix.CAssetPath("CConfigGameBalancing")]
	public class CConfigGameBalancing : SolvoTix.CScriptableSingleton<CConfigGameBalancing> 
	{
        [SolvoTix.HelpBox("Pro plnou funkčnost je potřeba mít spuštěnou hru v editoru.", SolvoTix.HelpBoxAttribute.EMessageType.Info)]
        public float helpBox = 0;

        #region "Game Balancing"

        [Header("Game Balancing")]
        public int test = -1;
        #endregion

        public string actualConfigWave = string.Empty;
	}

    static public class CConfigWeaponFormula
    {
        public static float GetValue(float pActual, float pActualAdd, float pActualLevel)
        {
            // Level 1 returns pActual unchanged, and each further level adds pActualAdd once: 10 +
            // 2 × (3 − 1) = 14.
            return pActual + (pActualAdd) * (pActualLevel - 1);            
        }

        public static int GetValuePrice(int pBasePrice, int pActualLevel, int pPriceForLevel)
        {
            // Uses the same linear rule in integers: 100 + 50 × (4 − 1) = 250.
            return pBasePrice + (pPriceForLevel * (pActualLevel - 1));
        }
    }
    
}
