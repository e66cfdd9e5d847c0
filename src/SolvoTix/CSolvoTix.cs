using UnityEngine;

namespace SolvoTix
{
    public static class CSolvoTix
    {
        public static class Platform
        {
            /// <summary>
            /// True on an Android or iPhone player.
            /// </summary>
            public static bool IsMobile()
            {
                return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
            }
        }
    }
}
