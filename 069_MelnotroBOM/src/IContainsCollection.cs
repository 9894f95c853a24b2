/*
 * Read-only collection that also exposes a membership test by item.
 */
using System.Collections.Generic;

namespace Melnotro.BOM
{
    public interface IContainsCollection<T> : IReadOnlyCollection<T>
    {
        bool Contains(T item);
    }
}
