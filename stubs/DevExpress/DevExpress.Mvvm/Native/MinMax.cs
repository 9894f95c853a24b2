// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.Native): element of a sequence with the smallest key.
using System;
using System.Collections.Generic;

namespace DevExpress.Mvvm.Native
{
    public static class MinMaxExtensions
    {
        /// <summary>The first element with the smallest key; the default value for an empty sequence.</summary>
        public static T MinBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var comparer = Comparer<TKey>.Default;
            var found = false;
            T result = default(T);
            TKey min = default(TKey);
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (!found || comparer.Compare(key, min) < 0)
                {
                    result = item;
                    min = key;
                    found = true;
                }
            }
            return result;
        }
    }
}
