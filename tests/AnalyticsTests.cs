/*
 * Checks the hits that the analytics singleton records on its GoogleAnalyticsV4 component. Each
 * log and send method should produce one formatted hit. The WindowsEditor platform should block
 * hits unless the debug config allows them. Warnings and exceptions logged through Debug should be
 * queued and sent as exception hits on the next frame, and only once.
 */
using System;
using SolvoTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZombieKiller;

namespace Tests
{
    public class AnalyticsTests : EngineTest
    {
        private readonly CGoogleAnalytics analytics;

        public AnalyticsTests()
        {
            analytics = CSingleton<CGoogleAnalytics>.Instance;
        }

        /// <summary>
        /// Hits read as "event category / action / label / value" or "screen name", as the expected
        /// lists below show.
        /// </summary>
        private GoogleAnalyticsV4 Service => analytics.GetComponent<GoogleAnalyticsV4>();

        [Fact]
        public void LogAndSendMethodsSendTheirHits()
        {
            analytics.LogFirstPass("Tutorial");
            analytics.LogGBBuyGun("Shotgun", 7);
            analytics.FirstStartGameHit();
            analytics.SendScreenHit("MainMenu");
            analytics.SendLogEvent(new EventHitBuilder().SetEventCategory("Custom"));
            // Empty fields show as nothing between the slashes, and the number given to
            // LogGBBuyGun lands in the label field, not the value.
            Assert.Equal(new[]
            {
                "event FirstPass / Tutorial /  / 0",
                "event GB_BuyGun / Shotgun / 7 / 0",
                "event TechnicalFlow / The first hit /  / 0",
                "screen MainMenu",
                "event Custom /  /  / 0",
            }, Service.hits);
        }

        [Fact]
        public void WindowsEditorSendsOnlyWhenDebugConfigAllows()
        {
            Application.platform = RuntimePlatform.WindowsEditor;
            analytics.LogFirstPass("Blocked");
            analytics.SendScreenHit("Blocked");
            Assert.Empty(Service.hits);

            // The flag is reset in finally, so the change can't outlast this test even if the call
            // throws.
            CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor = true;
            try
            {
                analytics.LogFirstPass("Allowed");
            }
            finally
            {
                CScriptableSingleton<CConfigDebug>.Instance.allowAnalyticsInEditor = false;
            }
            Assert.Equal(new[] { "event FirstPass / Allowed /  / 0" }, Service.hits);
        }

        [Fact]
        public void WarningsAndExceptionsAreSentOnNextUpdateOnce()
        {
            SceneManager.SetActiveScene(SceneManager.CreateScene("Arena"));
            Debug.LogWarning("low memory");
            Debug.LogException(new InvalidOperationException("broken"));
            // The plain error and the plain log should produce no hit; only the warning and the
            // exception are counted below.
            Debug.LogError("plain error");
            Debug.Log("plain log");
            Assert.Empty(Service.hits);

            EngineHost.RunFrame();
            // The exception comes first and is marked fatal. Each hit carries the active scene's
            // name, then the message, and more text follows after the last dash.
            Assert.Equal(2, Service.hits.Count);
            Assert.StartsWith("fatal exception Arena - InvalidOperationException: broken - ", Service.hits[0]);
            Assert.StartsWith("exception Arena - low memory - ", Service.hits[1]);

            // A second frame adds nothing, so queued entries are sent once and then dropped.
            EngineHost.RunFrame();
            Assert.Equal(2, Service.hits.Count);
        }
    }
}
