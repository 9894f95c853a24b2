using Melnotro.Controls.Wpf;
using System.ComponentModel;

namespace Melnotro.OptionsPages.Service.ViewModels.MutliboardAssembly
{
    /// <summary>
    /// Represents the interface for the view model which provides a nested tree structure.
    /// </summary>
    public interface IMultiboardAssemblyTreeItemViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating whether the tree node shall be shown expanded.
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the tree node shall be shown selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets the caption of the tree node.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Gets the unique identified of the tree node.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the parent unique identifier of the tree node.
        /// </summary>
        string ParentId { get; }

        /// <summary>
        /// Gets the immediate collection of children of this view model.
        /// </summary>
        ObservableItemsCollection<IMultiboardAssemblyTreeItemViewModel> Children { get; }
    }
}
