/*
 * Adds items one at a time, so the collection raises a separate change notification for each item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melnotro.Designer.SystemDesign.Implementation.Extensions
{
    public static class ObservableCollectionExtensions
    {
        public static void AddRange<TSource>(this ObservableCollection<TSource> source, IEnumerable<TSource> items)
        {
            foreach (var item in items)
            {
                source.Add(item);
            }
        }
    }
}
