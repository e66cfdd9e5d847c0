using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// A ScriptableObject with one instance, made on first use.
    /// </summary>
    public class CScriptableSingleton<T> : ScriptableObject where T : ScriptableObject
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = CreateInstance<T>();
                return instance;
            }
        }
    }
}
