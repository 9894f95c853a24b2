/*
 * Each action is a distinct bit, so actions can be combined with | and tested with HasFlag.
 * Unknown is zero, meaning no flag is set.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Models
{
    using System;

    [Flags]
    public enum SearchAction
    {
        Unknown = 0,
        DoNothing = 1 << 0,
        CancelOldRequest = 1 << 1,
        StartNewRequest = 1 << 2,
        LetFinishOneRequest = 1 << 3,
        DropCache = 1 << 4,
        FixPageNumberAndOffset = 1 << 5,
        ContinueFixedOrStart = 1 << 6
    }
}
