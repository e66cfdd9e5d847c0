/*
 * Schedules and cancels local notifications through NotificationManager with fixed styling, and
 * adds extension methods that pick a random element from a list or array using one shared Random.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
namespace ZombieKiller
{
    public static class Utils
    {
        /// <summary>
        /// minutes sets the delay from now, and wid becomes the notification id that
        /// CancelNotificationWithId can later pass to cancel it.
        /// </summary>
        public static void SetCustomNotification(string title, string text, int minutes, int wid, bool isMultiline)
		{
			NotificationParams np = new NotificationParams
			{
				Id = wid,
				Delay = TimeSpan.FromMinutes(minutes),
				Title = title,
				Message = text,
				Ticker = text + " ",
				Sound = true,
				Vibrate = false,
				Light = true,
				SmallIcon = NotificationIcon.Coin,
				SmallIconColor = new Color(0, 0, 0),
				LargeIcon = "app_icon",
				ExecuteMode = NotificationExecuteMode.Exact,
				Multiline = isMultiline
			};

			NotificationManager.SendCustom(np);

			np = null;
		}

        public static void CancelNotificationWithId(int id)
        {
            NotificationManager.Cancel(id);
        }

        /// <summary>
        /// One shared instance serves both RandomElement overloads.
        /// </summary>
        static System.Random rng = new System.Random();
        public static T RandomElement<T>(this IList<T> list)
        {
            // Next(list.Count) returns an index from 0 to Count minus one; on an empty list it
            // returns 0 and the indexer then throws.
            return list[rng.Next(list.Count)];
        }

        public static T RandomElement<T>(this T[] array)
        {
            return array[rng.Next(array.Length)];
        }
    }
}
