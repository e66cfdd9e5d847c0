using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// Vector constants held once, so that callers do not build them again.
    /// </summary>
    public static class CVector3
    {
        public static readonly Vector3 forward = Vector3.forward;
        public static readonly Vector3 one = Vector3.one;
    }
}
