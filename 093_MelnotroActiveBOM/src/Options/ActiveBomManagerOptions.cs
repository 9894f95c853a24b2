/*
 * Holds the active BOM view's settings on top of the shared BOM manager options. These are scalar
 * choices, sub-option objects whose change events are re-raised under this object's property
 * names, and column and filter sets kept per view mode. Setting ViewMode pushes that mode's column
 * order and filter string into the inherited VisibleOrder and Filter. Selecting an ActiveBomSet
 * rewrites columns, sort, grouping and filters from the set before switching mode. Assign copies
 * another instance in an order that lets ViewMode read already-copied columns and filters, and
 * GetState and RestoreState use Assign to take and restore a snapshot.
 */
using Melnotro.ActiveBOM.Contracts;
using Melnotro.BOM;
using Melnotro.BOM.Options;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.ActiveBOM.Options
{
    internal sealed class ActiveBomManagerOptions : BomManagerOptions, IActiveBomManagerOptions
    {
        private bool multiVariant;
        private DesignatorGroupingType designatorGrouping;
        private ActiveBomViewMode viewMode;
        private IBomSet activeBomSet;

        private readonly CustomColumnsOption customColumns = new CustomColumnsOption();
        private readonly ColumnsAliasesOption columnsAliases = new ColumnsAliasesOption();
        private readonly FavoriteSuppliersOption favoriteSuppliers = new FavoriteSuppliersOption();
        private readonly GroupedColumnSet visibleColumns = new GroupedColumnSet();
        private readonly BomCheckOptions checkOptions = new BomCheckOptions();
        private readonly LineNumberingOptions lineNumbering = new LineNumberingOptions();
        private readonly BomSetOptions bomSets = new BomSetOptions();
        private readonly GroupedFilterSet filters = new GroupedFilterSet();

        /// <summary>
        /// Defaults until a setter or Assign changes them: one solution per item, one supplier per
        /// solution, and risky solutions filtered out.
        /// </summary>
        private int solutionsPerItem = 1;
        private int suppliersPerSolution = 1;
        private bool filterOutRiskySolutions = true;

        public ActiveBomManagerOptions(IBomManager manager)
            : base(manager)
        {
            // Writes through base explicitly because this class overrides the setter to discard
            // writes, so true is what the inherited getter keeps; the next two lines give
            // inherited options this view's starting values.
            base.AutoSupplierQuantity = true;
            IncludeAlternatives = true;
            IncludeDocumentParameters = false;
            // Each sub-option's change is re-raised under the parent property name, so listeners
            // learn which group changed but not which inner field.
            columnsAliases.PropertyChanged += (c, d) => OnPropertyChanged(nameof(ColumnsAliases));
            favoriteSuppliers.PropertyChanged += (c, d) => OnPropertyChanged(nameof(FavoriteSuppliers));
            visibleColumns.PropertyChanged += (c, d) => OnPropertyChanged(nameof(VisibleColumns));
            customColumns.PropertyChanged += (c, d) => OnPropertyChanged(nameof(CustomColumns));
            checkOptions.PropertyChanged += (c, d) => OnPropertyChanged(nameof(CheckOptions));
            lineNumbering.PropertyChanged += (c, d) => OnPropertyChanged(nameof(LineNumbering));
            bomSets.PropertyChanged += (c, d) => OnPropertyChanged(nameof(BomSets));
            filters.PropertyChanged += (c, d) => OnPropertyChanged(nameof(Filters));
        }

        /// <summary>
        /// Builds a detached instance with a null manager, used by GetState to hold a snapshot.
        /// </summary>
        private ActiveBomManagerOptions()
            : this(null)
        { }

        public bool MultiVariant
        {
            get
            {
                return multiVariant;
            }
            set
            {
                SetField(ref multiVariant, value);
            }
        }

        public IViewModeColumnSet VisibleColumns => visibleColumns;

        public ICustomColumnsOption CustomColumns => customColumns;

        public IColumnsAliasesOption ColumnsAliases => columnsAliases;

        public int SolutionsPerItem
        {
            get
            {
                return solutionsPerItem;
            }
            set
            {
                SetField(ref solutionsPerItem, value);
            }
        }

        public int SuppliersPerSolution
        {
            get
            {
                return suppliersPerSolution;
            }
            set
            {
                SetField(ref suppliersPerSolution, value);
            }
        }

        public IFavoriteSuppliersOption FavoriteSuppliers => favoriteSuppliers;

        public bool FilterOutRiskySolutions
        {
            get
            {
                return filterOutRiskySolutions;
            }
            set
            {
                SetField(ref filterOutRiskySolutions, value);
            }
        }

        public DesignatorGroupingType DesignatorGrouping
        {
            get
            {
                return designatorGrouping;
            }
            set
            {
                SetField(ref designatorGrouping, value);
            }
        }

        public IBomCheckOptions CheckOptions => checkOptions;

        public ILineNumberingOptions LineNumbering => lineNumbering;

        public IBomSetOptions BomSets => bomSets;

        public IBomSet ActiveBomSet
        {
            get
            {
                return activeBomSet;
            }
            set
            {
                // Stored directly rather than through SetField, then applied; assigning the same
                // set again re-applies it and overwrites column, sort and filter edits made since.
                activeBomSet = value;
                ApplyBomSet(activeBomSet);
            }
        }

        public IViewModeFilterSet Filters => filters;

        public ActiveBomViewMode ViewMode
        {
            get
            {
                return viewMode;
            }
            set
            {
                // SetField runs first so the getter below returns the new mode; the following
                // lines run even when the value is unchanged, so re-assigning the same mode resets
                // VisibleOrder and Filter from the per-mode sets.
                SetField(ref viewMode, value);
                // Grouping is automatic in every mode except AlternativeGroup, and multi-variant
                // is on only in Variant mode; e.g. setting Variant gives AutoGroup true and
                // MultiVariant true.
                AutoGroup = (ViewMode != ActiveBomViewMode.AlternativeGroup);
                MultiVariant = (ViewMode == ActiveBomViewMode.Variant);
                // Copies this mode's column set into the inherited visible order and selects this
                // mode's filter string, so both inherited options follow the mode just set.
                VisibleOrder.Set(VisibleColumns[ViewMode].ToVisibleOrder());
                Filter = Filters[ViewMode];
            }
        }

        /// <summary>
        /// Only the setter is overridden and it discards the value, so the inherited getter keeps
        /// returning what the constructor wrote through base.
        /// </summary>
        public override bool AutoSupplierQuantity
        {
            set
            {
                // ignored
            }
        }

        public void Assign(IActiveBomManagerOptions other)
        {
            // Inherited options are copied first; the ViewMode assignment further down then
            // overwrites the VisibleOrder, Filter and AutoGroup that this step brought over.
            Assign((IBomManagerOptions)other);

            // Copied here, but recomputed from the mode when ViewMode is assigned below.
            MultiVariant = other.MultiVariant;
            SolutionsPerItem = other.SolutionsPerItem;
            SuppliersPerSolution = other.SuppliersPerSolution;

            CustomColumns.AsCopyable().Assign(other.CustomColumns);
            ColumnsAliases.AsCopyable().Assign(other.ColumnsAliases);
            VisibleColumns.AsCopyable().Assign(other.VisibleColumns);
            FavoriteSuppliers.AsCopyable().Assign(other.FavoriteSuppliers);

            FilterOutRiskySolutions = other.FilterOutRiskySolutions;

            DesignatorGrouping = other.DesignatorGrouping;

            CheckOptions.AsCopyable().Assign(other.CheckOptions);
            LineNumbering.AsCopyable().Assign(other.LineNumbering);
            BomSets.AsCopyable().Assign(other.BomSets);
            Filters.AsCopyable().Assign(other.Filters);
            // Must follow the VisibleColumns and Filters copies because the ViewMode setter reads
            // both for the new mode.
            ViewMode = other.ViewMode;
            // Written to the field, skipping ApplyBomSet so the copied columns and filters are
            // kept. The set is looked up by name, ignoring case, in this instance's already-copied
            // BomSets so it refers to a local item. For example, a source set named "Default"
            // matches "default", and an unmatched name leaves null.
            this.activeBomSet = (other.ActiveBomSet == null ? null : BomSets.Items.FirstOrDefault(bomSet => string.Equals(other.ActiveBomSet.Name, bomSet.Name, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Makes these options the same as the source.
        /// </summary>
        public void CopyFrom(IActiveBomManagerOptions source)
        {
            Assign(source);
        }

        /// <summary>
        /// Makes the destination the same as this.
        /// </summary>
        public void CopyTo(IActiveBomManagerOptions destination)
        {
            destination.AsCopyable().Assign(this);
        }

        public override object GetState()
        {
            // The snapshot is a new detached instance filled from this one through Assign.
            var state = new ActiveBomManagerOptions();
            ((IActiveBomManagerOptions)state).AsCopyable().Assign(this);
            return state;
        }

        /// <summary>
        /// The state must implement IActiveBomManagerOptions, such as an object returned by
        /// GetState; any other object fails the cast.
        /// </summary>
        public override void RestoreState(object state)
        {
            ((IActiveBomManagerOptions)this).AsCopyable().Assign((IActiveBomManagerOptions)state);
        }

        /// <summary>
        /// Pairs each column name with its optional int in a GridColumnInfo; the sequence is lazy,
        /// so ApplyBomSet materializes it with ToList.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<GridColumnInfo> ToColumnOptions(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, int?>> value)
        {
            return value.Select(pair => new GridColumnInfo(pair.Key, pair.Value));
        }

        private void ApplyBomSet(IBomSet bomSet)
        {
            // A null set changes nothing here: the ActiveBomSet field is already null, but
            // columns, sort and filters stay as they were.
            if (bomSet == null)
            {
                return;
            }

            // Only view modes present in the set's Columns are replaced; other modes keep their
            // existing column sets.
            foreach (var column in bomSet.Columns)
            {
                ActiveBomViewMode viewMode = column.Key;
                VisibleColumns[viewMode] = ToColumnOptions(column.Value).ToList();
            }

            SortOrder.Set(bomSet.SortOrder);
            // Automatic sorting is on only when the set defines no sort entries, e.g. a count of
            // zero gives AutoSort true.
            AutoSort = bomSet.SortOrder.Count == 0;
            // Grouping order is emptied and all filters are cleared before the set's filter
            // strings are added, so modes the set lists no filter for are left cleared.
            GroupOrder.Set("");
            Filters.Clear();
            bomSet.FilterStrings.ForEach(delegate (KeyValuePair<ActiveBomViewMode, string> entry)
            {
                Filters[entry.Key] = entry.Value;
            });

            // Switching mode comes last because the ViewMode setter copies that mode's columns
            // into VisibleOrder and its filter into Filter, which must already be the set's
            // values.
            ViewMode = bomSet.ViewMode;
            IncludeNotFitted = bomSet.ShowNotFitted;
        }
    }
}
