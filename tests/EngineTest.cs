using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test starts on an empty scene with no prefs, and sees what is logged.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly List<(string message, LogType type)> logs = new List<(string, LogType)>();

        protected EngineTest()
        {
            EngineHost.Reset();
            PlayerPrefs.DeleteAll();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.logMessageReceived += OnLog;
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            EngineHost.Reset();
        }

        private void OnLog(string pMessage, string pStackTrace, LogType pType) => logs.Add((pMessage, pType));
    }
}
