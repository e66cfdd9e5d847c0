/*
 * Forwards a message unchanged to Unity's Debug.Log.
 */
using UnityEngine;

namespace SolvoTix
{
    public static class CDebug
    {
        public static void Log(object pMessage)
        {
            Debug.Log(pMessage);
        }
    }
}
