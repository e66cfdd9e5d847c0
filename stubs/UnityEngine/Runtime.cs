// Stand-in for the Unity engine: logging, the application, the clock and the inspector attributes.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which sends log output to the player log, this stub prints each message to the
    /// console, prefixed with its type unless it is a plain log.
    /// </summary>
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public delegate void LogCallback(string pCondition, string pStackTrace, LogType pType);

    public static class Application
    {
        public static event LogCallback logMessageReceived;

        /// <summary>The host sets the platform that the game runs as.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        internal static void Log(LogType pType, string pMessage, string pStackTrace)
        {
            Console.WriteLine(pType == LogType.Log ? pMessage : pType + ": " + pMessage);
            logMessageReceived?.Invoke(pMessage, pStackTrace, pType);
        }
    }

    public static class Debug
    {
        public static void Log(object pMessage) => Application.Log(LogType.Log, pMessage?.ToString(), Environment.StackTrace);

        public static void LogWarning(object pMessage) => Application.Log(LogType.Warning, pMessage?.ToString(), Environment.StackTrace);

        public static void LogError(object pMessage) => Application.Log(LogType.Error, pMessage?.ToString(), Environment.StackTrace);

        /// <summary>
        /// Unlike Unity, which keeps the context object apart from the message, this stub appends
        /// the context's name to the message text.
        /// </summary>
        public static void LogError(object pMessage, Object pContext) => LogError(pMessage + " (" + pContext?.name + ")");

        public static void LogException(Exception pException) =>
            Application.Log(LogType.Exception, pException.GetType().Name + ": " + pException.Message, pException.StackTrace);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime => EngineHost.FrameStep;
        public static int frameCount { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// This stub drops both bounds, unlike Unity's RangeAttribute, which keeps them in its min
        /// and max fields.
        /// </summary>
        public RangeAttribute(float pMin, float pMax)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string pHeader)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string pTooltip)
        {
        }
    }
}
