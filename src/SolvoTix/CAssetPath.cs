using System;

namespace SolvoTix
{
    /// <summary>
    /// Names the asset path of a config.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CAssetPath : Attribute
    {
        public CAssetPath(string pPath)
        {
        }
    }
}
