/*
 * Tests two helpers. The first is Utils' custom notification, scheduled through
 * NotificationManager, whose Pending map is keyed by id: scheduling the same id again replaces the
 * entry, and cancelling removes it. The second is the RandomElement extension, which picks from a
 * list or an array and throws on empty input.
 */
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications;
using Xunit;
using ZombieKiller;

namespace Tests
{
    public class UtilsTests : EngineTest
    {
        [Fact]
        public void NotificationIsScheduledReplacedAndCancelled()
        {
            Utils.SetCustomNotification("Come back", "Zombies wait", 60, 7, true);
            NotificationParams sent = NotificationManager.Pending[7].notification;
            // The ticker is the message with a trailing space appended.
            Assert.Equal(("Come back", "Zombies wait", "Zombies wait "), (sent.Title, sent.Message, sent.Ticker));
            // The third argument is the delay in minutes, so 60 gives one hour, and the due time
            // lands within that hour from now.
            Assert.Equal(TimeSpan.FromMinutes(60), sent.Delay);
            // Multiline is true here, matching the true passed as the last argument.
            Assert.Equal((NotificationIcon.Coin, "app_icon", NotificationExecuteMode.Exact, true), (sent.SmallIcon, sent.LargeIcon, sent.ExecuteMode, sent.Multiline));
            Assert.InRange(NotificationManager.Pending[7].due, DateTime.Now.AddMinutes(59), DateTime.Now.AddMinutes(60));

            Utils.SetCustomNotification("Day bonus", "Coins wait", 5, 7, false);
            // Using the same id, 7, replaces the old notification and leaves a single pending
            // entry.
            Assert.Single(NotificationManager.Pending);
            Assert.Equal("Day bonus", NotificationManager.Pending[7].notification.Title);

            Utils.CancelNotificationWithId(7);
            Assert.Empty(NotificationManager.Pending);
        }

        [Fact]
        public void RandomElementPicksFromListOrArrayAndThrowsWhenEmpty()
        {
            List<string> list = new List<string> { "a", "b", "c" };
            HashSet<string> picked = new HashSet<string>();
            for (int i = 0; i < 100; i++)
                picked.Add(list.RandomElement());
            Assert.Equal(new HashSet<string>(list), picked);
            int[] array = { 4, 5 };
            Assert.Contains(array.RandomElement(), array);

            // Empty inputs throw from the indexer: a list gives ArgumentOutOfRangeException, and
            // an array gives IndexOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => new List<int>().RandomElement());
            Assert.Throws<IndexOutOfRangeException>(() => new int[0].RandomElement());
        }
    }
}
