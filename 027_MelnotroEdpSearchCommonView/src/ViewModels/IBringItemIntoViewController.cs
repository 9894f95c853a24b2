/*
 * Raises an event carrying the item that a view should scroll into view.
 */
using System;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public interface IBringItemIntoViewController
    {
        event Action<object> BringIntoViewRequested;
    }
}
