/*
 * Copies any sequence into a new ObservableCollection, keeping the order in which the items were
 * enumerated.
 */
namespace Melnotro.VersionControl.DomainServices.Tree
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public static class TreeBuilderExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }
    }
}
