/*
 * Lists the kinds of change a list control can report, from general invalidation through item,
 * column, focus and selection changes, and the handler signature used for them.
 */
using System;

namespace MELMELIA.Controls.List
{
    public enum ChangedTypes
    {
        GeneralInvalidate,
        SubItemChanged,
        SubItemCollectionChanged,
        ItemChanged,
        ItemCollectionChanged,
        ColumnChanged,
        ColumnCollectionChanged,
        FocusedChanged,
        SelectionChanged,
        ColumnStateChanged
    }

    public delegate void ChangedEventHandler(Object source, ChangedEventArgs e);
}
