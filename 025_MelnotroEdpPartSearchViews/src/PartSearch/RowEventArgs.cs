/*
 * Event data carrying the grid row handle that a row request refers to.
 */
using System;

namespace Melnotro.Edp.PartSearch.Views.PartSearch
{
    public class RowEventArgs : EventArgs
    {
        public int RowHandle { get; set; }

        public RowEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }
    }
}
