using System;
using System.Collections.Generic;

namespace Melnotro.Controls.Wpf
{
    /// <summary>
    /// List helpers of the view models.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// The index of the first item that matches, -1 when none does.
        /// </summary>
        public static int FindIndex<T>(this IList<T> list, Predicate<T> match)
        {
            for (var i = 0; i < list.Count; i++)
            {
                if (match(list[i]))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
