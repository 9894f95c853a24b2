using System.Collections.Generic;
using Melnotro.ActiveBOM.Server.Columns.Core;

namespace Melnotro.ActiveBOM.Server.Columns
{
    public partial class BomColumnsSetup
    {
        /// <summary>The shown columns of the current view mode, as the column chooser sets them.</summary>
        public IReadOnlyList<IColumn> ChosenColumns
        {
            get => ((IConfigurableColumnSet)this).ChosenColumns;
            set => ((IConfigurableColumnSet)this).ChosenColumns = value;
        }

        /// <summary>The columns the column chooser offers.</summary>
        public IEnumerable<IColumn> GetAvailableColumns() => ((IConfigurableColumnSet)this).GetAvailableColumns();
    }
}
