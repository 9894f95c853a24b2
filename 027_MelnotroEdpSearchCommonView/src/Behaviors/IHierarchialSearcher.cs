/*
 * Search over a hierarchy: gets an item's children, flattens root items into one sequence, and
 * tests whether an item matches text.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.Search.Common.View.Behaviors
{
    public interface IHierarchialSearcher
    {
        IEnumerable<object> GetChildren(object item);
        IEnumerable<object> GetFlatItems(IEnumerable<object> root);
        bool IsMatch(object item, string text);
    }
}
