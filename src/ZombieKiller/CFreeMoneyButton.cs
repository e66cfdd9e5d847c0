using System;
using CodeStage.AntiCheat.ObscuredTypes;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{

	/// <summary>
	/// Button that gives coins for watching a rewarded video, limited per day.
	/// </summary>
	public class CFreeMoneyButton : MonoBehaviour
	{
#region Variables ////////////////////////////////////
#region Component References ------------------------

		[SerializeField] private Text textReward;

#endregion
#region Public ---------------------------------------

		[NonSerialized] public ObscuredInt currentReward;


#endregion
#region Inspector ------------------------------------
		[SerializeField, Tooltip("Povinné! Button, on which this component is")]
		private Button freeMoneyButton;
		[SerializeField, Tooltip("Povinné! Pulse highlight with scale, component on button")]
		private CScaleAnimationComponent highlight;
#endregion
#region Private --------------------------------------

		private int numberOfViewedAds; // how many ads have survivor watch

		private const string SAVE_NAME_GUNSELECT_REWARDED_ADS = "gunSelectRewAds";

#endregion
#endregion



#region UNITY Methods ////////////////////////////////
		private void Awake()
		{

			CAssert.IsAssigned(freeMoneyButton);
			CAssert.IsAssigned(highlight);
			// Starts non-interactive; Update enables it once the limit and ad availability allow.
			WannaDeactivate();

			// CheckSave runs first so a previous day's entry is deleted before loading. The count
			// then stays 0.
			if (CPlayerPrefsX.HasKey(SAVE_NAME_GUNSELECT_REWARDED_ADS))
			{
				CheckSave();            // check if we are in new day - to erase counter of watched rewarded ads
				LoadNumberOfViewedShopAds();
			}
		}


		private void Update()
		{
			// there is no need to check availability every frame
			if (Time.frameCount % 60 == 0)
			{
				if (numberOfViewedAds < CSingleton<CZombieKiller>.Instance.settings.maxDayRewardedVideo && CSingleton<CZombieKiller>.Instance.adController.IsRewardedVideoAvailable())
				{
					WannaActivate();
				}
				else
				{
					WannaDeactivate();
				}
			}
		}

		private void OnEnable()
		{
			// Read on every enable, so the text always matches the configured reward.
			currentReward = CScriptableSingleton<CConfigGame>.Instance.GetFreeVideoReward();
			AssignRewardText();
		}

#endregion ///////////////////////////////////////////

#region Public Methods ///////////////////////////////
		//button in scene call this method
		public void OnClickFreeMoneyButton()
		{
			// Handlers are registered before the video is shown so no callback is missed.
			// Disabling the button stops repeated clicks.
			RegisterToRewardedAdEvents();
			CSingleton<CZombieKiller>.Instance.adController.ShowRewardedVideo(RewardedVideoSource.GunSelectCoinsForVideo);
			WannaDeactivate();
		}

#endregion Public Methods ////////////////////////////


#region Private Methods //////////////////////////////

		/// <summary>
		/// //checks if we are not in the same day as saved value.
		/// </summary>
		private void CheckSave()
		{
			// Stored as "1|time|count". A malformed or short value makes Parse or the indexer
			// throw.
			string[] data = CPlayerPrefsX.GetString(SAVE_NAME_GUNSELECT_REWARDED_ADS, string.Empty).Split('|');
			DateTime savedTime = DateTime.Parse(data[1]);
			DateTime timeNow = TimeNow();
			// Compares whole days since DateTime.MinValue, so the reset happens at midnight, not
			// after 24 h. For example, 23:59 and 00:01 the next day count as different days.
			TimeSpan spanNow = new TimeSpan(timeNow.Ticks);
			TimeSpan spanSaved = new TimeSpan(savedTime.Ticks);

			if (spanNow.Days != spanSaved.Days)
			{
				CPlayerPrefsX.DeleteKey(SAVE_NAME_GUNSELECT_REWARDED_ADS);
			}
		}


		/// <summary>
		/// Loads from playerprefs number of shop ads
		/// </summary>
		private void LoadNumberOfViewedShopAds()
		{
			if (CPlayerPrefsX.HasKey(SAVE_NAME_GUNSELECT_REWARDED_ADS))
			{
				string[] data = CPlayerPrefsX.GetString(SAVE_NAME_GUNSELECT_REWARDED_ADS, string.Empty).Split('|');
				numberOfViewedAds = Int32.Parse(data[2]);
			}
			else {
				numberOfViewedAds = 0;
			}

		}

		/// <summary>
		/// //save numberOfShopAds to playerprefs and prolongs checksave
		/// </summary>
		private void SaveNumberOfViewedShopAds()
		{
			// Writing also refreshes the stored time to now, so Closed and Failed keep the count
			// but move the date.
			CPlayerPrefsX.SetString(SAVE_NAME_GUNSELECT_REWARDED_ADS, "1" + '|' + TimeNow() + '|' + numberOfViewedAds);
		}

		private DateTime TimeNow()
		{
			return UnbiasedTime.Instance.Now();
		}

		private void RegisterToRewardedAdEvents()
		{
			CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoClosed += OnRewardVideoClosed;
			CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoFailed += OnRewardVideoFailed;
			CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoRewarded += OnRewardVideoRewarded;
		}

		private void ReleaseRewardedAdEvents()
		{

			CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoClosed -= OnRewardVideoClosed;
			CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoFailed -= OnRewardVideoFailed;
			CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoRewarded -= OnRewardVideoRewarded;
		}

		private void OnRewardVideoRewarded(AdMobRewarded.AdProvider provider, RewardedVideoSource source)
		{
			//immediatly return if source was different, we have to wait till video from our source is done

			if (source != RewardedVideoSource.GunSelectCoinsForVideo) return;

			// Only a completed reward increases the daily count. Closed and Failed just save.
			numberOfViewedAds++;
			SaveNumberOfViewedShopAds();

			CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.AddCoins(currentReward);

			CSingleton<CMainMenuController>.Instance.effectsManager.BonusForVideoEffect();
			// Unsubscribing here stops later ads from another screen reaching this button.
			ReleaseRewardedAdEvents();
		}

		private void OnRewardVideoClosed(AdMobRewarded.AdProvider provider, RewardedVideoSource source)
		{
			//immediatly return if source was different, we have to wait till video from our source is done
			//we dont know what survivor closed while watching different screen ad
			if (source != RewardedVideoSource.GunSelectCoinsForVideo) return;

			SaveNumberOfViewedShopAds();
			ReleaseRewardedAdEvents();
		}

		private void OnRewardVideoFailed(AdMobRewarded.AdProvider provider, RewardedVideoSource source)
		{
			//immediatly return if source was different, we have to wait till video from our source is done
			if (source != RewardedVideoSource.GunSelectCoinsForVideo) return;

			SaveNumberOfViewedShopAds();
			ReleaseRewardedAdEvents();
		}

		private void WannaDeactivate()
		{
			// The early returns keep the pulse from restarting on every periodic check.
			if (!freeMoneyButton.IsInteractable()) return;

			freeMoneyButton.interactable = false;
			if (highlight.ActivatedPulse()) {
				highlight.StopPulseInstant();
			}
		}

		private void WannaActivate()
		{
			if (freeMoneyButton.IsInteractable()) return;

			freeMoneyButton.interactable = true;
			if (!highlight.ActivatedPulse()) {
				highlight.StartPulse();
			}
		}

		private void AssignRewardText()
		{
			textReward.text = ""+currentReward;
		}
#endregion Private Methods ///////////////////////////

	} //class CFreeMoneyButton
} //namespace ZombieKiller
