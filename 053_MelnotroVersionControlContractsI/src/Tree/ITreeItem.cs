using System.Windows.Media;

namespace Melnotro.VersionControl.Contracts.Interfaces.Tree
{
    /// <summary>
    /// Display data for a node in the version control tree.
    /// </summary>
    public interface ITreeItem
    {
        ImageSource Icon { get; }

        /// <summary>
        /// Tell to the view if this file is on disk
        /// </summary>
        bool IsNew { get; }

        /// <summary>
        /// Tell to the view if this file is is source control
        /// </summary>
        bool IsLinked { get; }

        /// <summary>
        /// Priority for sorting
        /// </summary>
        int SortPriority { get; }

        /// <summary>
        /// Separates files from folders, for example when sorting.
        /// </summary>
        bool IsFile { get; }
    }
}
