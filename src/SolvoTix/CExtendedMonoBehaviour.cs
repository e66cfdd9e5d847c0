using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// A MonoBehaviour that caches its transform in trans.
    /// </summary>
    public class CExtendedMonoBehaviour : MonoBehaviour
    {
        private Transform cachedTransform;

        public Transform trans
        {
            get
            {
                if (cachedTransform == null)
                    cachedTransform = transform;
                return cachedTransform;
            }
        }
    }
}
