/*
 * Carries only the names of removed rows, kept as the sequence passed in.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Controls.ListViewModel
{
    public class RowsRemovedEventArgs : EventArgs
    {
        public IEnumerable<string> RowNames { get; }

        public RowsRemovedEventArgs(IEnumerable<string> rowNames)
        {
            RowNames = rowNames;
        }
    }
}
