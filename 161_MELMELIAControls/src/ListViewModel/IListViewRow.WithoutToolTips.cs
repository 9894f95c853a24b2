/*
 * One list view row: an editable name, a nullable check state, cell texts, a tag, and flag and dim
 * display hints.
 */
using System.Collections.Generic;

namespace MELMELIA.Controls.ListViewModel
{
    public interface IListViewRow
    {
        string Name { get; set; }

        bool? Checked { get; set; }

        IEnumerable<string> RowData { get; }

        object Tag { get; }

        bool FlagItem { get; }

        bool DimItem { get; }
    }
}
