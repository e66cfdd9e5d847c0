/*
 * Forwards gameplay events, screen views, store purchases and captured log messages to the
 * GoogleAnalyticsV4 component on the same object. Each public sending method repeats one gate that
 * decides whether the hit goes out. Log messages arrive through Application.logMessageReceived
 * while the component is enabled. HandleLog only buffers exceptions and warnings in two lists, and
 * Update drains them each frame, so the analytics calls run from the frame loop rather than inside
 * the log callback. googleAnalytics stays null until Init runs, so sending before then fails.
 */
using SolvoTix;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

namespace ZombieKiller
{
	[CSingletonAttribute("Singletons/CGoogleAnalytics", true, null, null)]
	[RequireComponent(typeof(GoogleAnalyticsV4))]
	public class CGoogleAnalytics : CSingleton<CGoogleAnalytics>
	{
		/// <summary>
		/// Exception messages waiting to be sent as fatal; HandleLog adds to this list and Update
		/// empties it.
		/// </summary>
		private List<string> errors = new List<string>();

		/// <summary>
		/// Warning messages waiting to be sent as non-fatal, drained by Update just like errors.
		/// </summary>
		private List<string> warnings = new List<string>();

		private GoogleAnalyticsV4 googleAnalytics;

		private void OnEnable()
		{
			// Subscribing here and unsubscribing in OnDisable ties log capture to the enabled
			// state, so a disabled instance stops receiving messages.
			Application.logMessageReceived += this.HandleLog;
		}

        public void OnDisable()
        {
            Application.logMessageReceived -= this.HandleLog;
        }

		protected override void Init()
		{
			this.googleAnalytics = base.GetComponent<GoogleAnalyticsV4>();
		}

		public void LogFirstPass(string pState)
		{
			// The gate sends on every platform except the Windows editor; there it sends only when
			// the debug config's allowAnalyticsInEditor is set.
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("FirstPass").SetEventAction(pState));
			}
		}

		public void LogGBBuyGun(string pGunName, int pDay)
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				// The day number becomes the label text, so day 3 is sent with label "3".
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("GB_BuyGun").SetEventAction(pGunName).SetEventLabel(pDay.ToString()));
			}
		}

		public void LOGGBLoseWin(string pState, int pDay)
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("GB_DayEvalution").SetEventAction(pState).SetEventLabel(pDay.ToString()));
			}
		}

		public void LOGGBLevelSelectMoving(string pLeftOrRight, int pDay)
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("GB_LevelSelectMoving").SetEventAction(pLeftOrRight).SetEventLabel(pDay.ToString()));
			}
		}

		public void LogAdImpressionInterestial(string pService)
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("AdImpression").SetEventAction("Interestial").SetEventLabel(pService));
			}
		}

		public void LogAdImpressionRewardedVideo(string pService)
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("AdImpression").SetEventAction("RewardedVideo").SetEventLabel(pService));
			}
		}

		public void LogRateUsDialogOpen(string pMenu)
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("RateUsDialog").SetEventAction("Open").SetEventLabel(pMenu));
			}
		}

		public void LogRateUsDialogGoStore(string pMenu)
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("RateUsDialog").SetEventAction("GoStore").SetEventLabel(pMenu));
			}
		}

		public void FirstStartGameHit()
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				// This event carries a fixed value of 0, while the pause hit below carries 1.
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("TechnicalFlow").SetEventAction("The first hit").SetEventValue(0L));
			}
		}

		public void LogOnPauseHit()
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Helpers").SetEventAction("OnPauseHit").SetEventValue(1L));
			}
		}

		public void SendScreenHit(string pScreenName)
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogScreen(pScreenName);
			}
		}

		public void LogBuyOffer(string pOffer, int pDay)
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("BuyOffer").SetEventAction(pOffer).SetEventLabel(pDay.ToString()));
			}
		}

		public void LogTransaction(Product pProduct)
		{
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				// The action is the store product id and the label is the localized price text, so
				// one product priced in different currencies arrives under separate labels.
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Transaction").SetEventAction(pProduct.definition.id).SetEventLabel(pProduct.metadata.localizedPriceString));
			}
		}

		public void SendLogEvent(EventHitBuilder pEvent)
		{
			// This sends a hit the caller built itself, under the same editor gate as the fixed
			// events.
			if (Application.platform != RuntimePlatform.WindowsEditor || CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor)
			{
				this.googleAnalytics.LogEvent(pEvent);
			}
		}

		public void HandleLog(string pLogString, string pStackTrace, LogType pType)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Each entry has the form "scene - message - stack trace". For example, message "Boom"
			// in scene "Menu" gives "Menu - Boom - " followed by the trace.
			stringBuilder.Append(SceneManager.GetActiveScene().name).Append(" - ").Append(pLogString).Append(" - ").Append(pStackTrace);
			// Only Exception and Warning types are kept; Error, Assert and Log messages are
			// dropped.
			if (pType == LogType.Exception)
			{
				this.errors.Add(stringBuilder.ToString());
			}
			else if (pType == LogType.Warning)
			{
				this.warnings.Add(stringBuilder.ToString());
			}
		}

		private void Update()
		{
			if (this.errors.Count > 0)
			{
				// Unlike the event methods, these buffered entries are sent without the editor
				// gate.
				for (int i = 0; i < this.errors.Count; i++)
				{
					// true marks the entry as fatal; warnings below pass false.
					this.googleAnalytics.LogException(this.errors[i], true);
				}
				// Clearing after the loop ensures each buffered entry is sent only once.
				this.errors.Clear();
			}
			if (this.warnings.Count > 0)
			{
				for (int j = 0; j < this.warnings.Count; j++)
				{
					this.googleAnalytics.LogException(this.warnings[j], false);
				}
				this.warnings.Clear();
			}
		}
	}
}
