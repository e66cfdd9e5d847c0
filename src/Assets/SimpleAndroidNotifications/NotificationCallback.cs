/*
 * Pairs a notification's integer Id with its string Data.
 */
namespace Assets.SimpleAndroidNotifications
{
    public class NotificationCallback
    {
        public int Id;
        public string Data;
    }
}
