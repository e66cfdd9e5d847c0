using System;

namespace SolvoTix
{
    /// <summary>
    /// Names a singleton's prefab and whether it is kept across scenes. The stand-in has no
    /// prefabs, so CSingleton makes a plain GameObject.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CSingletonAttribute : Attribute
    {
        public CSingletonAttribute(string pPrefabPath, bool pDontDestroyOnLoad, object pArgument3, object pArgument4)
        {
        }
    }
}
