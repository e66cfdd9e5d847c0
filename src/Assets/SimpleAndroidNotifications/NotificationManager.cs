using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	/// <summary>
	/// The enumeration of notification icon id;
	/// </summary>
	public enum NotificationIcon
	{
		Bell,
		Biohazard,
        Clock,
		Cloud,
		/// <summary>
		/// Declaration order sets each value, so inserting or reordering entries changes which icon
		/// callers get.
		/// </summary>
		Coin,
        Crown,
		Diamond,
		Dollar,
		Event,
		Gear,
		Heart,
		Message,
		Power,
        Return,
        Save,
        Search,
        Skull,
		Star,
        Sync,
        Wrench,
	}

    /// <summary>
    /// The execute mode to send a notification
    /// </summary>
    public enum NotificationExecuteMode
    {
        Inexact = 0,
        /// <summary>
        /// Explicit values are kept fixed so the numbers stay stable if entries are added.
        /// </summary>
        Exact = 1,
        ExactAndAllowWhileIdle = 2
    }
}
