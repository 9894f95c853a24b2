/*
 * Builds the parameter lists that a parameters panel shows and copies. The generic base keeps the
 * full Parameters list and filters out bookkeeping names. It fills VisibleParameters with every
 * displayable parameter when expanded, or with a cached short list of up to five preferred ones
 * when collapsed. Reading VisibleParameters rebuilds it only if the expanded state changed since
 * the last fill. ParametersViewModel builds Parameters from a name/value dictionary, keeps the
 * expanded state in the shared appearance object, and can append dynamic parameters, which forces
 * a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Parameters
{
    public abstract class ParametersViewModelBase<T> : ParametersViewModelBase
    where T : INamedParameter, IClipboardData
    {
        /// <summary>
        /// The collapsed view shows at most this many parameters.
        /// </summary>
        protected const int ParametersShownLimit = 5;
        private readonly ObservableCollectionEx<T> visibleParameters;
        /// <summary>
        /// Null means never filled or a redraw was forced; either makes the next
        /// UpdateVisibleParameters rebuild regardless of IsExpanded.
        /// </summary>
        private bool? isExpandedPreviousValue;

        public abstract bool IsExpanded { get; set; }
        /// <summary>
        /// The short list is computed once and reused on every collapse until a forced update
        /// clears it.
        /// </summary>
        private IList<T> ShortListCached { get; set; }

        public ObservableCollection<T> SelectedItems { get; } = new ObservableCollection<T>();

        protected ParametersViewModelBase()
        {
            // Both copy commands read Parameters and SelectedItems when executed, not when
            // created.
            CopyAllToClipboardCommand = new SimpleCommand(() => CopyToClipboard(Parameters));
            CopySelectedToClipboardCommand = new SimpleCommand(() => CopyToClipboard(SelectedItems));
            visibleParameters = new ObservableCollectionEx<T>();
        }

        /// <summary>
        /// Requires Parameters to be assigned before it is read.
        /// </summary>
        public bool CanExpand => Parameters.Any();

        public ObservableCollectionEx<T> VisibleParameters
        {
            get
            {
                // The getter may rebuild the collection before returning it, so raising
                // PropertyChanged for VisibleParameters is enough to refresh the view.
                UpdateVisibleParameters();
                return visibleParameters;
            }
        }

        public List<T> Parameters { get; protected set; }

        public ICommand CopySelectedToClipboardCommand { get; }

        public ICommand CopyAllToClipboardCommand { get; }

        /// <summary>
        /// Names hidden from display by exact, case-sensitive match. They still appear in copy-all,
        /// because CopyAllToClipboardCommand passes Parameters directly.
        /// </summary>
        private static readonly HashSet<string> ExcludedToDisplay = new HashSet<string>
        {
            "AppType",
            "Item ID",
            "Revision",
            "Revision ID",
            "Revision State",
            "Server",
            "SubmitDate",
            "ReleaseDate"
        };

        public void UpdateVisibleParameters(bool forceUpdate = false)
        {
            // forceUpdate drops the cached short list and rebuilds even if the expanded state is
            // unchanged; without it, the call does nothing when the state has not changed.
            if (forceUpdate)
            {
                ShortListCached = null;
            }
            else
            {
                if (isExpandedPreviousValue == IsExpanded)
                {
                    return;
                }
            }

            // The clear and the refill both happen while change events are suppressed.
            using (visibleParameters.DeclareSuppressChangeEventsBlock())
            {
                visibleParameters.Clear();
                var displayingParameters = GetDisplayingParameters();
                // Example: collapsed with 12 displayable parameters, the short list holds up to 5
                // picked by preference and is cached. Expanding shows all 12, and collapsing again
                // reuses the cached 5.
                var visibleList = IsExpanded
                    ? displayingParameters
                    : (ShortListCached ?? (ShortListCached = GetMostRelevantParameters(displayingParameters.ToList(), ParametersShownLimit)));

                visibleParameters.AddRange(visibleList);
            }

            isExpandedPreviousValue = IsExpanded;
        }

        private IEnumerable<T> GetDisplayingParameters()
        {
            return GetAllParameters()
                    .Where(x => !ExcludedToDisplay.Contains(x.Name));
        }

        protected void ForceRedrawVisibleParameters()
        {
            // Clearing the remembered state makes the next read of VisibleParameters rebuild; the
            // cached short list is kept.
            isExpandedPreviousValue = null;
            OnPropertyChanged(nameof(VisibleParameters));
        }


        protected virtual IReadOnlyCollection<T> GetAllParameters()
        {
            return Parameters;
        }

        /// <summary>
        /// Returns parameters avoiding duplicates, considering the right preference order
        /// </summary>
        protected virtual IList<T> GetMostRelevantParameters(IReadOnlyCollection<T> parameters, int count)
        {
            // A derived preference list, when provided, replaces the shared one entirely.
            var result = (SpecificPrefferedParameters ?? PreferredParameters).GetFirst(count, parameters, p => p.Name, true).ToList();
            return result;
        }

        private void CopyToClipboard(IEnumerable<T> parameters)
        {
            // Sorted by name ignoring case, one name/value pair per line; SetDataObject replaces
            // the clipboard contents.
            var collection = parameters
                .OrderBy(item => item.Name, StringComparer.OrdinalIgnoreCase)
                .Select(item => item.GetClipboardData());

            Clipboard.SetDataObject(string.Join(Environment.NewLine, collection));
        }
    }
}

namespace Melnotro.Edp.Search.Common.View.ViewModels.Parameters
{
    public class ParametersViewModel : ParametersViewModelBase<ParameterViewModel>
    {
        /// <summary>
        /// Keys starting with any of these are dropped using case-sensitive StartsWith; since every
        /// entry begins with "Footprint", any key starting with "Footprint" is excluded.
        /// </summary>
        private static readonly HashSet<string> excludedParametersPrefixes =
            new HashSet<string>(new[]
            {
                "Footprint",
                "FootprintName",
                "FootprintDescription",
                "FootprintRevisionID"
            });
        protected readonly ViewModels.Details.SharedAppearanceViewModel SharedAppearance;
        public System.Windows.Input.ICommand StartDragDropCommand { get; protected set; }
        public System.Windows.Input.ICommand ResetFavoriteSettingsCommand { get; private set; }
        /// <summary>
        /// Starts as ExportOperationViewModelBase.Empty, so it is not null before a real operation
        /// is set.
        /// </summary>
        private ExportOperationViewModelBase exportOperation = ExportOperationViewModelBase.Empty;

        /// <summary>
        /// Leaves Parameters and ResetFavoriteSettingsCommand unset, so a derived class must assign
        /// Parameters before anything reads it.
        /// </summary>
        protected ParametersViewModel(ViewModels.Details.SharedAppearanceViewModel sharedAppearance)
        {
            SharedAppearance = sharedAppearance ?? throw new ArgumentNullException(nameof(sharedAppearance));
        }
        
        public ParametersViewModel(IReadOnlyDictionary<string, string> parameters, ViewModels.Details.SharedAppearanceViewModel sharedAppearance)
        {
            SharedAppearance = sharedAppearance ?? throw new ArgumentNullException(nameof(sharedAppearance));
            ResetFavoriteSettingsCommand = new SimpleCommand(ResetFavoriteSettings);

             // Example: keys "value", "FootprintName" and "Case" become the list Case, value. The
             // footprint key is dropped and the rest are sorted ignoring case.
             Parameters = parameters
                .Where(param => !excludedParametersPrefixes.Any(name=>param.Key.StartsWith(name)))
                .Select(CreateParameter)
                .OrderBy(param => param.Name, StringComparer.OrdinalIgnoreCase).ToList();
        }

        protected virtual void ResetFavoriteSettings() { }

        /// <summary>
        /// Override point for derived classes that need a richer parameter type.
        /// </summary>
        protected virtual ParameterViewModel CreateParameter(KeyValuePair<string, string> param)
        {
            return new ParameterViewModel(param.Key, param.Value, SharedAppearance);
        }

        public ExportOperationViewModelBase ExportOperation
        {
            get { return exportOperation; }
            set { Set(ref exportOperation, value); }
        }

        private List<ParameterViewModel> dynamicParameters;
        public List<ParameterViewModel> DynamicParameters
        {
            get { return dynamicParameters; }
            protected set
            {
                // Redraws only when Set reports a change.
                if (Set(ref dynamicParameters, value))
                {
                    ForceRedrawVisibleParameters();
                }
            }
        }

        protected override IReadOnlyCollection<ParameterViewModel> GetAllParameters()
        {
            // Dynamic parameters are appended after the sorted static ones and are neither sorted
            // nor deduplicated.
            return dynamicParameters?.Any() == true
                ? base.GetAllParameters().Concat(dynamicParameters).ToList()
                : base.GetAllParameters();
        }

        public override bool IsExpanded
        {
            // The state is read from the shared appearance object, so instances sharing that
            // object read the same value.
            get { return SharedAppearance.ParametersExpanded; }
            set
            {
                if (SharedAppearance.ParametersExpanded != value)
                {
                    SharedAppearance.ParametersExpanded = value;
                    // With favorites enabled, the short list is recomputed right away; otherwise
                    // the VisibleParameters notification makes its getter rebuild from the cached
                    // short list.
                    if (IsFavoriteEnabled)
                    {
                        UpdateVisibleParameters(true);
                    }
                    OnPropertyChanged(nameof(IsExpanded));
                    OnPropertyChanged(nameof(VisibleParameters));
                }
            }
        }

        /// <summary>
        /// False here, so derived classes must override it to turn favorites on.
        /// </summary>
        public virtual bool IsFavoriteEnabled => false;

        /// <summary>
        /// True when at least two parameters are marked favorite.
        /// </summary>
        public bool MultipleFavoriteParameterRemaining => Parameters.Count(p => p.IsFavorite) > 1;
    }
}
