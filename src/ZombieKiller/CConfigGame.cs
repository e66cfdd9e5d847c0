/*
 * Holds game economy numbers, a running coin statistic and a static batching component.
 * CConfigGame is a scriptable singleton found through its CAssetPath name, and it exposes
 * serialized start and reward values through plain getters. CGameBalancing adds coin amounts to a
 * total kept in player prefs, and ShowInfo logs that total plus CConfigGame's start coins.
 * CStaticBatcher combines a serialized array of objects under its own GameObject when it wakes.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using SolvoTix;

namespace ZombieKiller
{
	//----------------------------------------------------------------------
	/// <summary>
	/// The game's configured values. The asset that holds them is not in this project, so the
	/// field defaults stand in for it.
	/// </summary>
	[CAssetPath("CConfigGame")]
	public class CConfigGame : CScriptableSingleton<CConfigGame>
	{
		/// <summary>
		/// These fields are serialized, so values saved in the asset replace these initializers
		/// when it loads, and the getters return whatever was loaded.
		/// </summary>
		[SerializeField] private int startCoins = 500;
		[SerializeField] private int freeVideoReward = 100;
		[SerializeField] private int smallPackRewards = 1000;
		[SerializeField] private int normalPackRewards = 6000;
		[SerializeField] private int monsterPackRewards = 15000;
		[SerializeField] private int topDealRewards = 3000;
		[SerializeField] private int topDealFirstAidKits = 3;
		[SerializeField] private int topDealGrenades = 5;
		[SerializeField] private int topDealSniperAmmo = 20;

		public int GetStartCoins()
		{
			return startCoins;
		}

		public int GetFreeVideoReward()
		{
			return freeVideoReward;
		}

		public int GetSmallPackRewards()
		{
			return smallPackRewards;
		}

		public int GetNormalPackRewards()
		{
			return normalPackRewards;
		}

		public int GetMonsterPackRewards()
		{
			return monsterPackRewards;
		}

		public int GetTopDealRewards()
		{
			return topDealRewards;
		}

		public int GetTopDealFirstAidKits()
		{
			return topDealFirstAidKits;
		}

		public int GetTopDealGrenades()
		{
			return topDealGrenades;
		}

		public int GetTopDealSniperAmmo()
		{
			return topDealSniperAmmo;
		}
	}

	//----------------------------------------------------------------------
	/// <summary>
	/// Game balancing statistics.
	/// </summary>
	public class CGameBalancing
	{
		private string prefsKeyCompleteCoins = "GameBalancingCompleteCoins";


		//----------------------------------------------------------------------
		#region GAME ACTION EVENTS

		public void AddCoins(int pCoins)
		{
			// Reads the stored total (0 if the key is absent), adds pCoins and writes the sum
			// back; a stored 200 plus 50 gives 250, and a negative pCoins lowers the total.
			int coins = CPlayerPrefsX.GetInt (prefsKeyCompleteCoins, 0) + pCoins;
			CPlayerPrefsX.SetInt (prefsKeyCompleteCoins, coins);
		}

		#endregion

		//----------------------------------------------------------------------

		public void ShowInfo()
		{
			// Logs start coins plus the stored total, such as 500 + 250 = 750, without changing
			// what is stored.
			CDebug.Log ("Complete added coins: " + (CScriptableSingleton<CConfigGame>.Instance.GetStartCoins () + CPlayerPrefsX.GetInt (prefsKeyCompleteCoins, 0)));
		}
	}
}

namespace SolvoTix
{
	//----------------------------------------------------------------------
	/// <summary>
	/// Base static class with batching info. If you change hierarchy static objects, you need call refresh, all data are in inspecter. 
    /// Static Configuration - "Static batch"
	/// </summary>
	public class CStaticBatcher : MonoBehaviour
	{
		//----------------------------------------------------------------------
		//	CONST
		//----------------------------------------------------------------------
		private const string TAG = "SkipStaticBatcher";
		private const int C_VERTSCOUNT_LIMIT = 64000;

		//----------------------------------------------------------------------
		//	VARIABLE
		//----------------------------------------------------------------------
		[SerializeField]
		private int vertsCount;

		/// <summary>
		/// This array is hidden in the inspector but still serialized, so the one saved with the
		/// scene is what Awake passes to Combine.
		/// </summary>
		[HideInInspector][SerializeField] GameObject[] objects;

		[SerializeField] private bool ignoreDeactivateObject;

		//----------------------------------------------------------------------
		//	BODY
		//----------------------------------------------------------------------
		private void Awake()
		{
			// A null array means no list was saved, so batching is skipped and an error is logged
			// with this GameObject as its context.
			if (objects != null) {
				StaticBatchingUtility.Combine(objects, gameObject);
			}
			else
				Debug.LogError("Nejsou data pro static batching. (Nutne nacist scenu a stisknout button REFRESH ALL)", gameObject);
		}
			
		private bool IsMeshForBake(Transform filter)
		{
			// Transforms tagged SkipStaticBatcher are excluded; every other transform counts as a
			// mesh to bake.
			if(filter.CompareTag(TAG))
				return false;

			return true;
		}

		#region Unity Editor Methods
		private void OnDrawGizmos()
		{
		}
		#endregion
	}

}
