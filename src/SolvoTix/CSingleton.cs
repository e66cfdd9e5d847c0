using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// A MonoBehaviour with one instance: the one that woke first or, when there is none, a new
    /// GameObject with T. Init runs once, when the instance is set.
    /// </summary>
    public class CSingleton<T> : MonoBehaviour where T : CSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }

        private void Awake()
        {
            if (instance == null)
            {
                instance = (T)this;
                Init();
            }
        }

        protected virtual void Init()
        {
        }
    }
}
