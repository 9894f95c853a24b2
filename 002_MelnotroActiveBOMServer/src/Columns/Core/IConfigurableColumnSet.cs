/*
 * Exposes the available columns and a settable read-only list of chosen ones.
 */
using System.Collections.Generic;

namespace Melnotro.ActiveBOM.Server.Columns.Core
{
    public interface IConfigurableColumnSet
    {
        IEnumerable<IColumn> GetAvailableColumns();
        IReadOnlyList<IColumn> ChosenColumns { get; set; }
    }
}
