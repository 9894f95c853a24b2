/*
 * Raises events when a grid row selection or expansion is acquired.
 */
using System;

namespace Melnotro.Edp.PartSearch.Views.PartSearch
{
    public interface IGridEventSource
    {
        event EventHandler<RowEventArgs> RowSelectAcquired;
        event EventHandler<RowExpandEventArgs> RowExpandAcquired;
    }
}
