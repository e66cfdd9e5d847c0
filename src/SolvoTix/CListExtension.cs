using System.Collections.Generic;

namespace SolvoTix
{
    public static class CListExtension
    {
        /// <summary>
        /// The list's items as an array.
        /// </summary>
        public static T[] GetArray<T>(this List<T> pList)
        {
            return pList.ToArray();
        }
    }
}
