/*
 * Tree node for a source library in the advanced-migration view: Type decides whether a node is
 * the root and whether it reports the wrapped library's skip and split flags. Equality and hashing
 * use the wrapped Model, so two nodes for the same library compare equal.
 */
using Melnotro.Controls.Wpf;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Server.ViewModels.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Sources
{
    public class SourceLibraryViewModel : NotifyPropertyChangedBase, ITreeItemViewModel<SourceLibraryViewModel>
    {
        bool isSelected;

        internal ILibrary Model { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="SourceLibraryType"/> value of the library.
        /// </summary>
        public SourceLibraryType Type { get; set; }
        public int Count { get; set; }

        public bool IsRoot => Type == SourceLibraryType.All;

        public bool IsSelected
        {
            get => isSelected;
            set => Set(ref isSelected, value, nameof(IsSelected));
        }

        public bool IsSkipped
        {
            // Nodes that are not of type Split always report false without reading Model.
            get => Type == SourceLibraryType.Split ? Model.Settings.IsSkipped : false;
            set
            {
                // Writes through to the library settings and raises a change notification only
                // when the value differs from what the getter reports.
                if(IsSkipped != value)
                {
                    Model.Settings.IsSkipped = value;
                    RaisePropertyChanged(nameof(IsSkipped));
                }
            }
        }

        public bool IsSplitted => Type == SourceLibraryType.Split && Model.Settings.IsSplitted;

        /// <summary>
        /// Splitting can be configured only on Split nodes whose library is a database library.
        /// </summary>
        public bool CanSetUpSplitting => Type == SourceLibraryType.Split && Model.Kind == Contracts.TLibraryKind.DatabaseLibrary;

        /// <summary>
        /// Reads Model directly, so Model must be set before this is read.
        /// </summary>
        public bool IsModelLibrary => Model.Kind == Contracts.TLibraryKind.SchematicFile;

        public override bool Equals(object obj)
        {
            if (obj is SourceLibraryViewModel sourceLibrary)
                return Model == sourceLibrary.Model;

            return false;
        }

        public override int GetHashCode()
        {
            // Kept consistent with Equals: nodes with the same Model hash alike, and a null Model
            // hashes to 0.
            return Model?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return Title;
        }

        public IList<SourceLibraryViewModel> Children { get; set; } = new List<SourceLibraryViewModel>();
    }
}
