/*
 * Tree node contract with a settable parent link and a settable sequence of child items.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.Search.Common.View.Abstractions
{
    public interface IParentChildren<T>
    {
        IParentChildren<T> Parent { get; set; }
        IEnumerable<T> Children { get; set; }
    }
}
