using System;
using Melnotro.Controls.Wpf;

namespace LibraryMigrator.Server.Views.Controls
{
    /// <summary>
    /// The migrator's grid view: the library's table view whose focus-change request is also
    /// offered as FocusedRowChangingEx.
    /// </summary>
    public class GridTableViewEx : GridTableView
    {
        public event EventHandler<GridFocusedRowChangingArgs> FocusedRowChangingEx
        {
            add { FocusedRowChanging += value; }
            remove { FocusedRowChanging -= value; }
        }
    }
}
