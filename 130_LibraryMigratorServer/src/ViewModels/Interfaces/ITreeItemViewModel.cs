/*
 * Tree nodes expose a selection flag, and the generic form adds a typed child list.
 */
using System.Collections.Generic;

namespace LibraryMigrator.Server.ViewModels.Interfaces
{
    public interface ITreeItemViewModel
    {
        bool IsSelected { get; set; }
    }

    public interface ITreeItemViewModel<T> : ITreeItemViewModel
    {
        IList<T> Children { get; }
    }
}
