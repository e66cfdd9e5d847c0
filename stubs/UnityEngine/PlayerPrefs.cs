// Stand-in for the Unity engine: player prefs, kept in memory for the process; and static
// batching, which only marks the objects, as there is no renderer.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string pKey, int pDefault) => values.TryGetValue(pKey, out object v) && v is int i ? i : pDefault;

        public static void SetInt(string pKey, int pValue) => values[pKey] = pValue;

        public static string GetString(string pKey, string pDefault) => values.TryGetValue(pKey, out object v) && v is string s ? s : pDefault;

        public static void SetString(string pKey, string pValue) => values[pKey] = pValue;

        public static bool HasKey(string pKey) => values.ContainsKey(pKey);

        public static void DeleteKey(string pKey) => values.Remove(pKey);

        public static void DeleteAll() => values.Clear();
    }

    public static class StaticBatchingUtility
    {
        /// <summary>Marks each object as batched under the root.</summary>
        public static void Combine(GameObject[] pObjects, GameObject pStaticBatchRoot)
        {
            foreach (GameObject obj in pObjects)
                if (obj != null)
                    obj.staticBatchRoot = pStaticBatchRoot;
        }
    }
}
