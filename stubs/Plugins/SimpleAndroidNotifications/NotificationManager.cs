// Stand-in for the device's notification service behind the plug-in's NotificationManager: it
// keeps the pending notifications by id with the time each is due, and prints what it schedules
// and cancels; nothing is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        private static readonly Dictionary<int, (NotificationParams notification, DateTime due)> pending = new Dictionary<int, (NotificationParams, DateTime)>();

        public static IReadOnlyDictionary<int, (NotificationParams notification, DateTime due)> Pending => pending;

        /// <summary>A second notification with the same id replaces the first.</summary>
        public static void SendCustom(NotificationParams pParams)
        {
            DateTime due = DateTime.Now + pParams.Delay;
            pending[pParams.Id] = (pParams, due);
            Debug.Log("Notification stand-in: #" + pParams.Id + " \"" + pParams.Title + "\" due at " + due);
        }

        public static void Cancel(int pId)
        {
            if (pending.Remove(pId))
                Debug.Log("Notification stand-in: #" + pId + " cancelled");
        }
    }
}
