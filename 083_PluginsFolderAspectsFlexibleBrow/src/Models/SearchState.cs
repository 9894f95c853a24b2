/*
 * Bit flags that describe what changed in a search, so one state can report, for example,
 * NewRequest together with SortOptionsChanged.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Models
{
    using System;

    [Flags]
    public enum SearchState
    {
        Unknown = 0,
        NewRequest = 1 << 0,
        NextPageRequested = 1 << 1,
        AllPagesChanged = 1 << 2,
        CriticalFieldsChanged = 1 << 3,
        SortOptionsChanged = 1 << 4
    }
}
