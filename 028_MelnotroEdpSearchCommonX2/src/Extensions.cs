/*
 * Exposes an index-based interface list as a sequence of T by casting each item; an item that is
 * not of type T throws when it is cast.
 */
namespace Melnotro.Edp.Search.Common.X2
{
    using Melnotro.Dxp.Classes;
    using RT_CommonInterfaces;
    using System.Collections.Generic;

    public static class Extensions
    {
        public static IEnumerable<T> AsEnumerable<T>(this IInterfaces interfaceList)
        { 
            return interfaceList.GetCount().GetEnumerable<T>(i => (T)interfaceList.GetItem(i));
        }
    }
}
