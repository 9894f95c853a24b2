/*
 * Maintains the column configuration of a BOM grid: a per-view-mode registry of columns keyed by
 * parameter name, the visible column list of each mode, user custom columns, header aliases, and
 * generated "special" sections for solutions, variants and item details. The constructor
 * subscribes to BOM and collection events, registers columns, builds default visible lists and
 * then overlays the options stored in the BOM manager. Edits are grouped inside Changing.BeginEnd
 * scopes, and the push of visibilities, aliases and custom columns back to the manager options is
 * queued with InvokeOnceEnded. Change notifications are queued through the BOM's own Changing. The
 * initializing flag stops the change callback and NotifyModified during construction and option
 * reloads. The nested section classes turn BOM settings such as SolutionsPerItem,
 * SuppliersPerSolution and the variant list into ColumnSettings and columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Melnotro.ActiveBOM.Options;
using Melnotro.ActiveBOM.Server.Columns.Core;
using Melnotro.ActiveBOM.Server.Common;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.BOM;
using Melnotro.BOM.Common.UI.Utils;
using Melnotro.BOM.Options;
using Melnotro.BOM.Schema;
using Melnotro.Controls.Wpf;


namespace Melnotro.ActiveBOM.Server.Columns
{
    public partial class BomColumnsSetup : NotifyPropertyChangedBase, IConfigurableColumnSet
    {
        /// <summary>
        /// User header aliases keyed by column IdName; the whole map is written to the manager
        /// options by SendBackAliasesToManager.
        /// </summary>
        private readonly Dictionary<string, string> aliases;
        /// <summary>
        /// Columns per view mode, looked up by parameter name; entries are created lazily through
        /// EnsureContains factories and pruned by UpdateTotalityLists.
        /// </summary>
        private readonly ModeDependedColumnsDictionary byParameters;
        /// <summary>
        /// True during the constructor and NotifyManagerOptionsChanged; while set, the Changing
        /// callback does nothing and the send-back methods skip Bom.NotifyModified.
        /// </summary>
        private bool initializing;

        /// <summary>
        /// Band title used as ParentHeader for ordinary parameter columns, the Line # column,
        /// custom columns and the ItemDetailsSection.
        /// </summary>
        public const string ItemDetailsBandTitle = "Item Details";

        /// <summary>
        /// Default visible column names per view mode, in display order; SourceGrouped has no
        /// Quantity. GetInitiallyVisibleColumns filters these further by project kind.
        /// </summary>
        private static readonly Dictionary<ActiveBomViewMode, string[]> initiallyVisibleColumns = new Dictionary<ActiveBomViewMode, string[]>
        {
            [ActiveBomViewMode.UserGrouped] = new[]
            {
                "Line #",
                "Comment",
                "Description",
                "Designator",
                "Revision ID",
                "Revision State",
                "Revision Status",
                "ModuleAssembly",
                "Quantity"
            },

            [ActiveBomViewMode.SourceGrouped] = new[]
            {
                "Line #",
                "Comment",
                "Description",
                "Designator",
                "Revision ID",
                "Revision State",
                "Revision Status",
                "ModuleAssembly"
            },

            [ActiveBomViewMode.ItemQuantities] = new[]
            {
                "Line #",
                "Comment",
                "Description",
                "Designator",
                "Revision ID",
                "Revision State",
                "Revision Status",
                "ModuleAssembly",
                "Quantity"
            }
        };

        /// <summary>
        /// Names kept only when the project is managed or has components linked to the vault.
        /// </summary>
        private static readonly HashSet<string> initiallyVisibleColumnsManagedOnly =
            new HashSet<string>
            {
                "Revision ID",
                "Revision State",
                "Revision Status"
            };

        /// <summary>
        /// Names kept only for multiboard projects.
        /// </summary>
        private static readonly HashSet<string> initiallyVisibleColumnsMbaOnly =
            new HashSet<string>
            {
                "ModuleAssembly"
            };

        /// <summary>
        /// Band title for a solution section, for example index 0 gives "Primary Solution"; with 2
        /// solutions index 1 gives "Secondary Solution"; with 3 solutions indexes 1 and 2 give
        /// "Secondary Solution 1" and "Secondary Solution 2".
        /// </summary>
        private static string ComposeSolutionHeader(int index, int solutionsTotal)
        {
            if (index == 0)
            {
                return "Primary Solution";
            }

            return solutionsTotal == 2 ? "Secondary Solution" : $"Secondary Solution {index}";
        }

        /// <summary>
        ///     An empty column that can be used as a rightmost column reference, passed to GridControl.AddToLeft(newColumn,
        ///     referenceColumn).
        /// </summary>
        public static BomColumn RightmostColumnVirtualReference { get; } = new BomBasicColumn(null, "", "");

        /// <summary>
        /// Order matters here: initializing is set first so the Changing callback returns early,
        /// and Update runs before SetVisibleDefaults because the defaults only pick columns already
        /// present in byParameters. The stored options are applied last, so they override the
        /// defaults for every mode that has a stored list.
        /// </summary>
        public BomColumnsSetup(ViewModels.BomViewModel owner)
        {
            initializing = true;

            // Callback of this object's change scope; outside initialization it queues
            // InvokeChangedEvents on the BOM's Changing, so listeners are told once per BOM-level
            // batch.
            Changing = new BeginEndUpdate<BomColumnsSetup>(
                this, (a, b) =>
                {
                    if (initializing)
                    {
                        return;
                    }

                    owner.Bom.Changing.InvokeOnceEnded(InvokeChangedEvents);
                });
            Bom = owner.Bom;
            Bom.PropertyChanged += Bom_PropertyChanged;
            Bom.Changed += Bom_Changed;
            byParameters = new ModeDependedColumnsDictionary();
            All = new ObservableCollectionEx<BomColumn>();
            // Any add, remove or reset in All is reported as a PropertyChanged for All.
            All.CollectionChanged += (a, b) => { OnPropertyChanged(nameof(All)); };
            SpecialColumns = new SpecialColumnsSettings(this);
            VisibleColumns = new ModeDependedColumnSet();
            CustomColumns = new CustomColumnsSet();
            // A candidate name counts as unique when no column in All already uses it as its
            // Header.
            NameUniqueness = new NameUniqueness(n => All.All(c => c.Header != n));
            aliases = new Dictionary<string, string>();

            // Every visibility edit queues a push of all modes' visible lists to the manager and
            // marks this scope as changed.
            VisibleColumns.Changed += (a, b) =>
            {
                Changing.InvokeOnceEnded(SendBackVisibilitiesToManager);
                Changing.OnOccurred();
            };
            CustomColumns.Changed += (a, b) => { OnCustomColumnsOnChanged(); };
            // Only renames of a custom column (Header, DefaultHeader or ParameterName) cause a
            // resync; other property changes such as Width do not.
            CustomColumns.ItemChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(BomColumn.Header):
                    case nameof(BomColumn.DefaultHeader):
                    case nameof(BomParameterColumn.ParameterName):
                        OnCustomColumnsOnChanged();
                        break;
                }
            };

            // One scope around the whole setup, so queued actions and the change callback fire at
            // most once for it.
            using (Changing.BeginEnd())
            {
                Update();
                foreach (var mode in BomViewModes.All)
                {
                    SetVisibleDefaults(mode);
                }

                UpdateOptionsFrom(Bom.Manager);
            }

            initializing = false;
        }

        /// <summary>
        /// Reloads the manager options with initializing raised, so the reload does not flag the
        /// BOM as modified; the finally block clears the flag even if loading throws.
        /// </summary>
        public void NotifyManagerOptionsChanged()
        {
            initializing = true;
            try
            {
                UpdateOptionsFrom(Bom.Manager);
            }
            finally
            {
                initializing = false;
            }
        }

        public BillOfMaterials Bom { get; }
        public CustomColumnsSet CustomColumns { get; }
        public ModeDependedColumnSet VisibleColumns { get; }
        public SpecialColumnsSettings SpecialColumns { get; }
        public ObservableCollectionEx<BomColumn> All { get; }

        /// <summary>
        /// Values of the dictionary last computed by UpdateTotalityLists, plus any columns
        /// SpecialColumnSet.From added to it.
        /// </summary>
        public IEnumerable<BomColumn> Availables => available.Values;

        /// <summary>
        ///     Returns the visible columns of the current view mode that can be shown; empty until the BOM is initialized.
        /// </summary>
        public IEnumerable<IColumn> CurrentlyVisibleColumns
        {
            get
            {
                // Empty until the BOM is initialized, which also makes SetVisible(column, false) a
                // no-op before that point.
                if (!Bom.Initialized)
                {
                    return Enumerable.Empty<BomColumn>();
                }

                // Returns a list snapshot of the current mode's visible columns, leaving out those
                // whose CanBeVisible is false.
                return VisibleColumns[Bom.ViewMode].Where(c => c.CanBeVisible).ToList();
            }

            set
            {
                // Enumerable.Cast throws InvalidCastException if any element is not a BomColumn.
                VisibleColumns.Set(Bom.ViewMode, value.Cast<BomColumn>().ToList());
                OnPropertyChanged(nameof(CurrentlyVisibleColumns));
            }
        }

        public event EventHandler Changed;

        /// <summary>
        /// Projects columns to GridColumnInfo records of IdName and the nullable width, the form
        /// kept in the manager options.
        /// </summary>
        private static IEnumerable<GridColumnInfo> ToOptions(IEnumerable<BomColumn> columns)
        {
            return columns.Select(col => new
                {
                    col,
                    width = col.Width.HasValue ? (int?) col.Width.Value : (int?) null
                })
                .Select(a => new GridColumnInfo(a.col.IdName, a.width));
        }

        /// <summary>
        /// Built-in alias: the "Comment" column is shown as "Name" unless the user has already set
        /// an alias.
        /// </summary>
        private static readonly Dictionary<string, string> defaultAliases = new Dictionary<string, string>()
        {
            { "Comment", "Name" }
        };

        /// <summary>
        /// Only fills an empty Alias, so an alias set earlier is never replaced; columns whose
        /// IdName has no default are left untouched.
        /// </summary>
        private static void ApplyDefaultsTo(BomColumn col)
        {
            if (defaultAliases.TryGetValue(col.IdName, out var defaultAlias))
            {
                col.Alias = col.Alias ?? defaultAlias;
            }
        }

        /// <summary>
        /// Custom columns are rebuilt from the stored names and widths. Update then registers them
        /// and the regular parameters. Stored aliases are merged into aliases, overwriting equal
        /// keys but keeping others. For each mode whose stored visible list is non-empty, the
        /// visible list is replaced in the stored order; modes with an empty stored list keep their
        /// current columns.
        /// </summary>
        private void UpdateOptionsFrom(IActiveBomManager bomManager)
        {
            var opts = bomManager.Options;
            using (Changing.BeginEnd())
            {
                CustomColumns.Assign(
                    opts.CustomColumns.Select(o =>
                        new BomParameterColumn(this, o.Item1, true)
                        {
                            Width = o.Item2,
                            ParentHeader = ItemDetailsBandTitle
                        }));
                Update();
                foreach (var alias in opts.ColumnsAliases)
                {
                    aliases[alias.Item1] = alias.Item2;
                }

                foreach (var mode in BomViewModes.All)
                {
                    var visibleInfos = opts.VisibleColumns[mode];
                    if (!visibleInfos.Any())
                    {
                        continue;
                    }

                    var columns = new List<BomColumn>();

                    foreach (var col in visibleInfos)
                    {
                        // Lookup order is: the registry for this mode, then the custom columns by
                        // name, and only then a new Item Details parameter column registered for
                        // this mode.
                        if (!byParameters.TryGet(mode, col.ColumnParameterName, out var column))
                        {
                            {
                                if (!CustomColumns.TryGetByName(col.ColumnParameterName, out column))
                                {
                                    column = byParameters.EnsureContains(mode, col.ColumnParameterName,
                                        () => CreateColumn(col.ColumnParameterName, ItemDetailsBandTitle));
                                }
                            }
                        }

                        // The stored width replaces whatever width the column had, including null.
                        column.Width = col.Width;
                        columns.Add(column);
                    }

                    VisibleColumns.Set(mode, columns);
                }
            }
        }

        /// <summary>
        /// Creates a non-custom parameter column; the parent header is set only when given, so
        /// special sections, which call this without one, get their band from ApplySettings
        /// instead.
        /// </summary>
        private BomParameterColumn CreateColumn(string paramName, string parentHeader = null)
        {
            var column = new BomParameterColumn(this, paramName, false);
            if (parentHeader != null)
            {
                column.ParentHeader = parentHeader;
            }

            ApplyDefaultsTo(column);
            return column;
        }

        /// <summary>
        /// Raises Changed and property notifications for the three derived views that depend on the
        /// visible and available columns.
        /// </summary>
        private void InvokeChangedEvents()
        {
            Changed?.Invoke(this, EventArgs.Empty);
            OnPropertyChanged(nameof(Availables));
            OnPropertyChanged(nameof(VisibleColumns));
            OnPropertyChanged(nameof(CurrentlyVisibleColumns));
        }

        /// <summary>
        /// Defers Update until the BOM's current change batch ends, so several BOM property changes
        /// cause one rebuild.
        /// </summary>
        private void OnNeedUpdate()
        {
            Bom.Changing.InvokeOnceEnded(Update);
        }

        /// <summary>
        /// Registers Line #, the custom columns and every allowed parameter of the current mode,
        /// then applies the special sections, reorders the visible sets and recomputes Availables
        /// and All. Custom columns are registered before BOM parameters, so a parameter with the
        /// same name finds the custom column already present.
        /// </summary>
        private void Update()
        {
            using (Changing.BeginEnd())
            {
                byParameters.EnsureContains("Line #", () => new LineNumberColumn(this) {ParentHeader = ItemDetailsBandTitle});

                foreach (var col in CustomColumns)
                {
                    byParameters.EnsureContains(col.ParameterName, () => col);
                }

                foreach (var paramName in GetAvailableParameters(Bom.ViewMode))
                {
                    byParameters.EnsureContains(paramName, () => CreateColumn(paramName, ItemDetailsBandTitle));
                }

                SpecialColumns.ApplyTo(this);

                VisibleColumns.UpdateOrder();
                UpdateTotalityLists();
            }
        }

        /// <summary>
        /// Custom columns that are no longer in CustomColumns are dropped from both the registry
        /// and the visible sets. "Revision State" is also dropped from both when lifecycle is not
        /// licensed.
        /// </summary>
        private void UpdateTotalityLists()
        {
            var lifecycleLicenseAllowed = Bom.Manager.Repository.IsComponentsLifecycleAllowed;
            byParameters.Remove(c => c.IsCustomColumn && !CustomColumns.Contains(c)
                                     || !IsParameterAllowedByLicense(lifecycleLicenseAllowed, c.FiledName));
            VisibleColumns.Remove(c => c.IsCustomColumn && !CustomColumns.Contains(c)
                                       || !IsParameterAllowedByLicense(lifecycleLicenseAllowed, c.FiledName));

            // Availables is filled from custom columns (keyed by ParameterName), then current-mode
            // columns with data (keyed by IdName), then current-mode visible columns; a later
            // write replaces an earlier one with the same key.
            var newAvailables = new Dictionary<string, BomColumn>();
            foreach (BomParameterColumn custom in CustomColumns)
            {
                newAvailables[custom.ParameterName] = custom;
            }

            foreach (var column in byParameters[Bom.ViewMode])
            {
                if (column.IsDataAvailable)
                {
                    newAvailables[column.IdName] = column;
                }
            }

            foreach (var column in VisibleColumns[Bom.ViewMode])
            {
                newAvailables[column.IdName] = column;
            }

            // All is keyed by DefaultHeader across every mode, so columns sharing a default header
            // collapse to the last one seen.
            var newAll = new Dictionary<string, BomColumn>();
            foreach (var column in BomViewModes.All.SelectMany(m => byParameters[m]))
            {
                newAll[column.DefaultHeader] = column;
            }

            // Availables is swapped and a change raised only when its content differs; All is
            // reassigned on every call.
            if (!newAvailables.ContentEquals(available))
            {
                available = newAvailables;
                Changing.OnOccurred();
            }

            All.AssignBulk(newAll.Values);
        }

        /// <summary>
        ///     Returns columns's parameter names in order they should go.
        /// </summary>
        private IEnumerable<string> GetInitiallyVisibleColumns(ActiveBomViewMode mode)
        {
            // The base list for the mode is trimmed of revision columns unless the project is
            // managed or has vault-linked components, and of ModuleAssembly unless the project is
            // multiboard. For example, UserGrouped in a plain single-board project yields Line #,
            // Comment, Description, Designator, Quantity.
            var array = initiallyVisibleColumns[mode];
            var hasVaultComponents = Bom.Manager.Schema.Components.Any(c => c.CatalogItem.LinkedToVault);
            var isMultiboard = Bom.Manager.Repository.IsMultiboardProject;
            var isManagedProject = !string.IsNullOrEmpty(Bom.Project.DM_ManagedProjectGUID());

            IEnumerable<string> columns = hasVaultComponents || isManagedProject
                ? array
                : array.Where(c => !initiallyVisibleColumnsManagedOnly.Contains(c));

            return isMultiboard
                ? columns
                : columns.Where(c => !initiallyVisibleColumnsMbaOnly.Contains(c));
        }

        /// <summary>
        /// Union removes duplicates, so a default column that is also a BOM parameter appears once;
        /// the license filter then drops "Revision State" when lifecycle is not allowed.
        /// </summary>
        private IEnumerable<string> GetAvailableParameters(ActiveBomViewMode mode)
        {
            var isComponentLifecycleAllowed = Bom.Manager.Repository.IsComponentsLifecycleAllowed;
            return Bom.Parameters
                .Select(p => p.Name)
                .Union(GetInitiallyVisibleColumns(mode))
                .Where(name => IsParameterAllowedByLicense(isComponentLifecycleAllowed, name));
        }

        /// <summary>
        /// "Revision State" is the only name gated by the lifecycle license; every other name
        /// passes.
        /// </summary>
        private bool IsParameterAllowedByLicense(bool isComponentLifecycleAllowed, string parameterName)
        {
            var isLifecycleAuxiliaryParamName = parameterName == "Revision State";
            return !isLifecycleAuxiliaryParamName || isComponentLifecycleAllowed;
        }

        /// <summary>
        /// Default names are kept only if a column for them is registered in this mode. The
        /// initially visible columns of every solution section follow, and the variant columns are
        /// added only in ItemQuantities mode. From may add new columns to available as it
        /// enumerates.
        /// </summary>
        private void SetVisibleDefaults(ActiveBomViewMode mode)
        {
            using (Changing.BeginEnd())
            {
                var columns = new List<BomColumn>();
                foreach (var param in GetInitiallyVisibleColumns(mode))
                {
                    if (byParameters.TryGet(mode, param, out var col))
                    {
                        columns.Add(col);
                    }
                }

                columns.AddRange(SpecialColumns.Solutions.Sections
                                 .SelectMany(s => s.From(this, available, true)));

                if (mode == ActiveBomViewMode.ItemQuantities)
                {
                    columns.AddRange(SpecialColumns.Variants.From(this, available, true));
                }

                VisibleColumns.Set(mode, columns);
            }
        }

        #region Events handling

        /// <summary>
        /// Only properties that change which columns exist trigger a deferred Update; every other
        /// BOM property change is ignored.
        /// </summary>
        private void Bom_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(BillOfMaterials.ViewMode):
                case nameof(BillOfMaterials.IncludeDatabaseParameters):
                case nameof(BillOfMaterials.IncludePcbParameters):
                case nameof(BillOfMaterials.IncludeVaultParameters):
                case nameof(BillOfMaterials.SolutionsPerItem):
                case nameof(BillOfMaterials.SuppliersPerSolution):
                case nameof(BillOfMaterials.Parameters):
                    OnNeedUpdate();
                    break;
            }
        }

        /// <summary>
        /// Any BOM content change is reported as a change of this column set.
        /// </summary>
        private void Bom_Changed(object sender, EventArgs e)
        {
            Changing.OnOccurred();
        }

        #endregion

        #region Implementation for the BOM viewmodel specifically

        /// <param name="resetWidths">
        ///     Reset width settings of the columns being made visible or not. Can be useful when visible/hidden mode changes and
        ///     widths changed before the change influence widths of hidden columns (and thus applied as defalts to the newly
        ///     visible).
        /// </param>
        private void MakeVisible(IEnumerable<BomColumn> columns, ActiveBomViewMode? forMode, bool resetWidths = false)
        {
            // Duplicates are removed first, so each column is inserted once and width resets touch
            // each once.
            columns = columns.Distinct().ToList();

            if (resetWidths)
            {
                columns.ForEach(c => c.Width = null);
            }

            // A null mode means the BOM's current view mode.
            var mode = forMode ?? Bom.ViewMode;
            var newVisible = VisibleColumns[mode].ToList();
            foreach (var col in columns)
            {
                if (!newVisible.Contains(col))
                {
                    // A new column is placed right after the last visible column with the same
                    // ParentHeader, keeping bands together. For example, with [A (Item Details), B
                    // (Primary Solution)], adding C (Item Details) gives [A, C, B]; a column whose
                    // band is not visible goes to the end.
                    var lastInGroupIndex = newVisible
                        .FindLastIndex(existing => col.ParentHeader == existing.ParentHeader);

                    if (lastInGroupIndex >= 0)
                    {
                        newVisible.Insert(lastInGroupIndex + 1, col);
                    }
                    else
                    {
                        newVisible.Add(col);
                    }
                }
            }

            newVisible.AddRange(columns.Where(c => !newVisible.Contains(c)));
            VisibleColumns.Set(mode, newVisible);
        }

        /// <summary>
        /// A null insertAfter puts the column first in the current mode.
        /// </summary>
        public void MakeVisible(BomColumn column, BomColumn insertAfter)
            => VisibleColumns.Insert(Bom.ViewMode, insertAfter != null
                ? ColumnPosition.NextTo(insertAfter)
                : ColumnPosition.First, column);

        public void EnsureVisible(string bomParameter, ColumnPosition position) => SetVisible(bomParameter, true, position);

        public void Hide(string bomParameter) => SetVisible(bomParameter, false);

        /// <summary>
        /// Showing first runs Update so a column exists for the parameter, then inserts it (default
        /// last) in each mode whose registry has that parameter. Hiding removes by parameter name
        /// and ignores position; columns that are not BomParameterColumn never match, because the
        /// cast yields null.
        /// </summary>
        public void SetVisible(string bomParameter, bool visible, ColumnPosition position = null)
        {
            if (visible)
            {
                Update();
                foreach (var mode in BomViewModes.All)
                {
                    if (byParameters.TryGet(mode, bomParameter, out var col))
                    {
                        VisibleColumns.Insert(mode, position ?? ColumnPosition.Last, col);
                    }
                }
            }
            else
            {
                VisibleColumns.Remove(c => (c as BomParameterColumn)?.ParameterName == bomParameter);
            }
        }

        /// <summary>
        ///     Adds or removes a column from visible columns, correctly handling dependent columns. This keeps the visible column
        ///     order.
        /// </summary>
        public void SetVisible(BomColumn column, bool visible)
        {
            if (visible)
            {
                VisibleColumns.Insert(Bom.ViewMode, ColumnPosition.Last, column);
            }
            else if (CurrentlyVisibleColumns.Contains(column))
            {
                var visibleColumns = VisibleColumns[Bom.ViewMode].ToList();
                visibleColumns.Remove(column);
                VisibleColumns.Set(Bom.ViewMode, visibleColumns.AsReadOnly());
            }
        }

        #endregion

        #region Modification API

        public NameUniqueness NameUniqueness { get; }

        /// <summary>
        /// Counts existing custom columns and passes count + 1 to NameUniqueness.Ensure, which
        /// checks candidates against the headers in All; with two custom columns, numbering starts
        /// from 3.
        /// </summary>
        public string ComposeNewCustomColumnName(string prefix = "Custom column")
        {
            var customCount = All.Count(col => col.IsCustomColumn);
            return NameUniqueness.Ensure(prefix, customCount + 1);
        }

        /// <summary>
        /// The name is made unique against the BOM's parameter names, not column headers. The new
        /// custom column is registered under that name in every mode, and the totality lists are
        /// refreshed so it appears in Availables.
        /// </summary>
        public BomParameterColumn CreateCustomColumn(string desiredName = null)
        {
            var name = Bom.ParameterNameUniqueness.Ensure(desiredName ?? ComposeNewCustomColumnName());
            var column = new BomParameterColumn(this, name, true)
            {
                ParentHeader = ItemDetailsBandTitle
            };
            CustomColumns.Add(column);
            foreach (var mode in BomViewModes.All)
            {
                byParameters.Set(mode, column.ParameterName, column);
            }

            UpdateTotalityLists();
            return column;
        }

        #endregion

        #region Aliases

        /// <summary>
        /// A null or empty value removes the alias. Removing an absent alias or setting an
        /// unchanged one returns early, so no sync or change notification is produced.
        /// </summary>
        public void SetAlias(BomColumn bomColumn, string value)
        {
            var key = bomColumn.IdName;

            if (string.IsNullOrEmpty(value))
            {
                if (!aliases.ContainsKey(key))
                {
                    return;
                }

                aliases.Remove(key);
            }
            else
            {
                if (aliases.TryGetValue(key, out var alias))
                {
                    if (value == alias)
                    {
                        return;
                    }
                }

                aliases[bomColumn.IdName] = value;
            }

            // The manager receives the whole alias map once the current change scope ends.
            Changing.InvokeOnceEnded(SendBackAliasesToManager);
            Changing.OnOccurred();
        }

        public bool TryGetAlias(BomColumn bomColumn, out string alias)
        {
            return aliases.TryGetValue(bomColumn.IdName, out alias);
        }

        #endregion

        #region Managing synchronization code

        /// <summary>
        /// Replaces the stored alias list with the full current map; the BOM is not flagged as
        /// modified during initialization.
        /// </summary>
        private void SendBackAliasesToManager()
        {
            Bom.Manager.Options.ColumnsAliases.Set(aliases.Select(pair => Tuple.Create(pair.Key, pair.Value)));
            if (!initializing)
            {
                Bom.NotifyModified();
            }
        }

        /// <summary>
        /// Stores every mode's visible list with widths, then derives the stored visible order from
        /// the current mode's stored list. NotifyModified is skipped while initializing or while
        /// supplier data is loading.
        /// </summary>
        private void SendBackVisibilitiesToManager()
        {
            foreach (var mode in BomViewModes.All)
            {
                Bom.Manager.Options.VisibleColumns[mode] = ToOptions(VisibleColumns[mode]).ToList();
            }

            Bom.Manager.Options.VisibleOrder.Set(Bom.Manager.Options.VisibleColumns[Bom.ViewMode].ToVisibleOrder());

            if (!initializing)
            {
                if (!Bom.IsLoadingSuppliersData)
                {
                    Bom.NotifyModified();
                }
            }
        }

        /// <summary>
        /// Queues the write-back first, then recomputes the lists (which may drop deleted custom
        /// columns from the registry and visible sets), then marks the change.
        /// </summary>
        private void OnCustomColumnsOnChanged()
        {
            Changing.InvokeOnceEnded(SendBackCustomColumnsToManager);
            UpdateTotalityLists();
            Changing.OnOccurred();
        }

        /// <summary>
        /// Stores the custom columns' names and widths; the BOM is not flagged as modified during
        /// initialization.
        /// </summary>
        private void SendBackCustomColumnsToManager()
        {
            Bom.Manager.Options.CustomColumns.Set(ToOptions(CustomColumns).ToOptions(-1));
            if (!initializing)
            {
                Bom.NotifyModified();
            }
        }

        #endregion

        #region Settings for special columns

        /// <summary>
        /// Groups the three generated sections and applies them together from Update.
        /// </summary>
        public class SpecialColumnsSettings
        {
            public SpecialColumnsSettings(BomColumnsSetup columnsSetup)
            {
                ColumnsSetup = columnsSetup;
                Solutions = new SolutionsSectionsSet(ColumnsSetup);
                Variants = new VariantsSection(ColumnsSetup);
                ItemDetails = new ItemDetailsSection();
            }

            public BomColumnsSetup ColumnsSetup { get; }
            public VariantsSection Variants { get; }
            public SolutionsSectionsSet Solutions { get; }
            public ItemDetailsSection ItemDetails { get; }

            /// <summary>
            /// Sections are applied in the order Variants, Solutions, ItemDetails. The factory
            /// ignores the mode and creates columns without a parent header, because ApplySettings
            /// sets the band. ItemDetailsSection uses the base ApplyIfChanged, so it is reapplied
            /// on every Update.
            /// </summary>
            public void ApplyTo(BomColumnsSetup setup)
            {
                foreach (var columnSet in new SpecialColumnSet[] { Variants, Solutions, ItemDetails }.ToList())
                {
                    columnSet.ApplyIfChanged(setup, (m, p) => setup.CreateColumn(p));
                }
            }

            /// <summary>
            /// Null when SolutionsPerItem is 0 and so no sections exist.
            /// </summary>
            public SolutionsSection PrimarySolution => Solutions.Sections.FirstOrDefault();

            /// <summary>
            /// Checks membership by parameter name in the solution and variant sections only; Item
            /// Details columns are not counted.
            /// </summary>
            public bool Contains(BomColumn column)
            {
                return Solutions.Contains(column) || Variants.Contains(column);
            }
        }

        /// <summary>
        /// Holds one SolutionsSection per solution and rebuilds them only when SolutionsPerItem or
        /// SuppliersPerSolution changes. Both remembered values start at -1, so the first apply
        /// always rebuilds. It carries no settings itself; each section holds its own.
        /// </summary>
        public class SolutionsSectionsSet : SpecialColumnSet
        {
            public BomColumnsSetup ColumnsSetup { get; }

            public List<SolutionsSection> Sections { get; } = new List<SolutionsSection>();
            private readonly HashSet<string> columnsParameters = new HashSet<string>();
            private int lastSuppliersPerSolution = -1;
            private int lasSolutionsPerItem = -1;

            public SolutionsSectionsSet(BomColumnsSetup columnsSetup) : base("")
            {
                ColumnsSetup = columnsSetup;
            }

            /// <summary>
            /// Matches any parameter-based column whose parameter name belongs to a current
            /// solution section; other columns return false.
            /// </summary>
            public bool Contains(BomColumn column)
            {
                var parameterName = (column as BomParameterBasedColumn)?.ParameterName;
                if (parameterName == null)
                {
                    return false;
                }
                return columnsParameters.Contains(parameterName);
            }

            internal override IReadOnlyList<ColumnSettings> ColumnsSettings => null;

            internal override void ApplyIfChanged(BomColumnsSetup source, Func<ActiveBomViewMode, string, BomParameterColumn> createColumn)
            {
                // When neither count changed, nothing is reapplied, so user visibility edits of
                // solution columns are kept across Updates.
                Update(out var wereChanges);
                if (!wereChanges)
                {
                    return;
                }
                foreach (var section in Sections)
                {
                    section.ApplyIfChanged(source, createColumn);
                }
            }

            private void Update(out bool wereChanges)
            {
                wereChanges = lasSolutionsPerItem != ColumnsSetup.Bom.SolutionsPerItem || lastSuppliersPerSolution != ColumnsSetup.Bom.SuppliersPerSolution;
                if (!wereChanges)
                {
                    return;
                }
                // The old sections' columns are hidden before the sections are replaced; the new
                // sections then show their initially visible columns again when applied.
                HideExistingColumns();
                Sections.Clear();
                for (var i = 0; i < ColumnsSetup.Bom.SolutionsPerItem; i++)
                {
                    Sections.Add(new SolutionsSection(ColumnsSetup, i, ComposeSolutionHeader(i, ColumnsSetup.Bom.SolutionsPerItem)));
                }
                lasSolutionsPerItem = ColumnsSetup.Bom.SolutionsPerItem;
                lastSuppliersPerSolution = ColumnsSetup.Bom.SuppliersPerSolution;
                // Refreshes the parameter-name set used by Contains from the new sections.
                this.columnsParameters.Assign(Sections.SelectMany(section => section.ColumnsSettings).Select(s => s.ParameterName));
            }

            /// <summary>
            /// Removes from the visible sets every column whose parameter belongs to a current
            /// section.
            /// </summary>
            private void HideExistingColumns()
            {
                foreach (var a in from section in Sections
                                  from s in section.ColumnsSettings
                                  select s)
                {
                    ColumnsSetup.VisibleColumns.Remove(c => (c as BomParameterBasedColumn)?.ParameterName == a.ParameterName);
                }
            }
        }

        /// <summary>
        /// Describes one generated column: the modes it exists in, its parameter, default alias,
        /// whether it starts visible, and optional attention and visibility rules.
        /// </summary>
        public class ColumnSettings : IColumnSettingsSource
        {
            public ColumnSettings(IEnumerable<ActiveBomViewMode> modes, string parameterName, string defaultAlias = null, bool initiallyVisible = true)
            {
                Modes = modes.ToArray();
                ParameterName = parameterName;
                DefaultAlias = defaultAlias;
                InitiallyVisible = initiallyVisible;
            }

            public ColumnSettings(ActiveBomViewMode mode, string parameterName, string defaultAlias = null, bool initiallyVisible = true)
                : this(new[] {mode}, parameterName, defaultAlias, initiallyVisible)
            {
            }

            public ActiveBomViewMode[] Modes { get; }
            public string ParameterName { get; }
            public string DefaultAlias { get; }
            public bool InitiallyVisible { get; }

            public Func<BomItem, SupplyChain.Views.AttentionLevel> AttentionLevelSource { get; set; }
            public Func<BomColumn, bool> CanBeVisible { get; set; }

            /// <summary>
            /// With no CanBeVisible rule the column may always be shown.
            /// </summary>
            bool IColumnSettingsSource.GetVisible(BomColumn column)
            {
                return CanBeVisible?.Invoke(column) ?? true;
            }

            /// <summary>
            /// With no AttentionLevelSource the level is None.
            /// </summary>
            public SupplyChain.Views.AttentionLevel GetAttentionLevel(BomItem bomItem)
            {
                return AttentionLevelSource?.Invoke(bomItem) ?? SupplyChain.Views.AttentionLevel.None;
            }
        }

        /// <summary>
        /// Base of the generated sections: MasterHeader becomes the band of every column it
        /// configures.
        /// </summary>
        public abstract class SpecialColumnSet
        {
            protected SpecialColumnSet(string masterHeader)
            {
                MasterHeader = masterHeader;
            }

            internal abstract IReadOnlyList<ColumnSettings> ColumnsSettings { get; }
            public string MasterHeader { get; }

            /// <summary>
            /// Keeps any existing alias, but the band and settings source are always overwritten
            /// with this section's values.
            /// </summary>
            protected void ApplySettings(BomColumn column, ColumnSettings columnSettings)
            {
                column.Alias = column.Alias ?? columnSettings.DefaultAlias;
                column.ParentHeader = MasterHeader;
                column.SettingSource = columnSettings;
            }

            /// <summary>
            /// Inside one change scope, for each setting and each of its modes, the column is
            /// fetched or created in the registry and configured. Initially visible columns are
            /// then collected per mode and passed to MakeVisible, which inserts them next to their
            /// band. A setting limited to ItemQuantities therefore creates its column only in that
            /// mode.
            /// </summary>
            internal virtual void ApplyIfChanged(BomColumnsSetup source, Func<ActiveBomViewMode, string, BomParameterColumn> createColumn)
            {
                using (source.Changing.BeginEnd())
                {
                    var visible = BomViewModes.All.ToDictionary(mode => mode, _ => new List<BomColumn>());
                    foreach (var columnSettings in ColumnsSettings)
                    {
                        foreach (var mode in columnSettings.Modes)
                        {
                            var newColumn = source.byParameters.EnsureContains(mode, columnSettings.ParameterName, () => createColumn(mode, columnSettings.ParameterName));
                            ApplySettings(newColumn, columnSettings);
                            if (columnSettings.InitiallyVisible)
                            {
                                visible[mode].Add(newColumn);
                            }
                        }
                    }

                    foreach (var pair in visible)
                    {
                        source.MakeVisible(pair.Value, pair.Key);
                    }
                }
            }

            /// <summary>
            /// Configures a column from every setting with the same parameter name.
            /// </summary>
            private void TryApply(BomParameterColumn column)
            {
                foreach (var columnSettings in ColumnsSettings)
                {
                    if (columnSettings.ParameterName == column.ParameterName)
                    {
                        ApplySettings(column, columnSettings);
                    }
                }
            }

            /// <summary>
            /// Lazy iterator: nothing happens until it is enumerated. With defaultlyVisibleOnly it
            /// skips settings that start hidden. A missing column is created, configured and stored
            /// in the caller's dictionary, so enumerating it changes that dictionary.
            /// </summary>
            public IEnumerable<BomColumn> From(BomColumnsSetup columnSet, Dictionary<string, BomColumn> source, bool defaultlyVisibleOnly)
            {
                foreach (var columnSettings in ColumnsSettings)
                {
                    if (!defaultlyVisibleOnly || columnSettings.InitiallyVisible)
                    {
                        if (!source.TryGetValue(columnSettings.ParameterName, out var existing))
                        {
                            var column = new BomParameterColumn(columnSet, columnSettings.ParameterName, false);
                            source[column.ParameterName] = column;
                            TryApply(column);
                            yield return column;
                        }
                        else
                        {
                            yield return existing;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Settings for one solution: manufacturer name, part number, lifecycle and packaging
        /// (hidden), then nine settings per supplier, four of them initially visible. That is 4 + 9
        /// × SuppliersPerSolution settings; with 2 suppliers, that is 22.
        /// </summary>
        public class SolutionsSection : SpecialColumnSet
        {
            internal override IReadOnlyList<ColumnSettings> ColumnsSettings { get; }

            public SolutionsSection(BomColumnsSetup owner, int solutionIndex, string masterHeader) : base(masterHeader)
            {
                var bom = owner.Bom;
                var columnSettings = new List<ColumnSettings>();
                var pricesColumns = new List<ColumnSettings>();
                // Manufacturer parameter names depend on both the solution index and
                // SuppliersPerSolution.
                columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Manufacturer.Name(solutionIndex, bom.SuppliersPerSolution)));
                columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Manufacturer.PartNumber(solutionIndex, bom.SuppliersPerSolution)));
                // The lifecycle column takes its attention level from the lifecycle view model and
                // can be shown only while the BOM actually has that parameter.
                columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Manufacturer.Lifecycle(solutionIndex, bom.SuppliersPerSolution))
                {
                    AttentionLevelSource = bomItem => ManufactureLifecycleColumn.GetAttention(bomItem, solutionIndex)?.AttentionLevel ?? SupplyChain.Views.AttentionLevel.None,
                    CanBeVisible = CanBeVisible
                });
                columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Manufacturer.Packaging(solutionIndex, bom.SuppliersPerSolution), initiallyVisible: false));
                for (var i = 0; i < bom.SuppliersPerSolution; i++)
                {
                    // Supplier indexes run across all solutions: with 2 suppliers per solution,
                    // solution 1 uses suppliers 2 and 3.
                    var globalSupplierIndex = i + solutionIndex * bom.SuppliersPerSolution;
                    columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Supplier.Name(globalSupplierIndex)));
                    columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Supplier.PartNumber(globalSupplierIndex)));
                    var price = new ColumnSettings(BomViewModes.All, ParameterName.Supplier.UnitPrice(globalSupplierIndex));
                    columnSettings.Add(price);
                    pricesColumns.Add(price);
                    columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Supplier.Currency(globalSupplierIndex), initiallyVisible: false));
                    columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Supplier.OrderQuantity(globalSupplierIndex), initiallyVisible: false));
                    columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Supplier.Subtotal(globalSupplierIndex)));
                    columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Supplier.SubtotalPerBoard(globalSupplierIndex), initiallyVisible: false));
                    columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Supplier.Stock(globalSupplierIndex), initiallyVisible: false));
                    columnSettings.Add(new ColumnSettings(BomViewModes.All, ParameterName.Supplier.Packaging(globalSupplierIndex), initiallyVisible: false));
                }

                ColumnsSettings = columnSettings.AsReadOnly();
                SuppliersPrices = pricesColumns.AsReadOnly();
            }

            /// <summary>
            /// The unit-price settings of this solution's suppliers, one per supplier, in supplier
            /// order.
            /// </summary>
            public IReadOnlyList<ColumnSettings> SuppliersPrices { get; }

            /// <summary>
            /// The cast throws for columns that are not BomParameterColumn.
            /// </summary>
            private bool CanBeVisible(BomColumn column)
            {
                var bomColumn = (BomParameterColumn)column;
                return bomColumn.Bom.ParameterByName.ContainsKey(bomColumn.ParameterName);
            }
        }

        /// <summary>
        /// Resolves lifecycle attention for one item and solution; it returns null for a null item
        /// or when the catalog item has no solution at that index.
        /// </summary>
        private static class ManufactureLifecycleColumn
        {
            public static SupplyChain.Views.AttentionedValue GetAttention(BomItem item, int solutionIndex)
            {
                if (item == null)
                {
                    return null;
                }

                if (!item.CatalogItem.TryGetSolution(item.Bom.Manager, solutionIndex, out var solution))
                {
                    return null;
                }

                // A missing lifecycle parameter value is treated as an empty string.
                var lifecycle = item.Parameters[ParameterName.Manufacturer.Lifecycle(solutionIndex, item.Bom.SuppliersPerSolution)]?.ToString() ?? "";
                return ManufactureLifecycleViewModel.For(solution.Solution, lifecycle);
            }
        }

        /// <summary>
        /// Builds two ItemQuantities-only columns (quantity and price) per BOM variant. The
        /// settings are rebuilt only when the variant list changes, and the version pair makes
        /// ApplyIfChanged reapply once per rebuild.
        /// </summary>
        public class VariantsSection : SpecialColumnSet
        {
            private readonly BillOfMaterials bom;
            private IReadOnlyList<string> variantsItIsUpToDateFor;
            private long appliedVersion;
            private long currentVersion;

            private bool IsUpToDate
            {
                // Order-sensitive comparison with the variant snapshot; with no snapshot it is
                // false, so the first access always rebuilds.
                get => variantsItIsUpToDateFor?.SequenceEqual(bom.Variants) == true;
                set => variantsItIsUpToDateFor = value ? bom.Variants.ToList().AsReadOnly() : null;
            }

            public VariantsSection(BomColumnsSetup columnsSetup) : base("Variants")
            {
                bom = columnsSetup.Bom;
            }

            public bool Contains(BomColumn column)
            {
                EnsureIsUpToDate();
                var parameterName = (column as BomParameterBasedColumn)?.ParameterName;
                if (parameterName == null)
                {
                    return false;
                }

                return columnsParameters.Contains(parameterName);
            }

            internal override IReadOnlyList<ColumnSettings> ColumnsSettings
            {
                get
                {
                    EnsureIsUpToDate();
                    return settingsCached.AsReadOnly();
                }
            }

            internal override void ApplyIfChanged(BomColumnsSetup source, Func<ActiveBomViewMode, string, BomParameterColumn> createColumn)
            {
                // appliedVersion and currentVersion both start at 0, but the first
                // EnsureIsUpToDate raises currentVersion to 1, so the first apply always runs,
                // even with no variants.
                EnsureIsUpToDate();
                if (appliedVersion != currentVersion)
                {
                    base.ApplyIfChanged(source, createColumn);
                    appliedVersion = currentVersion;
                }
            }

            /// <summary>
            /// For variants ["A", "B"] this gives four settings, with aliases "A - Qty", "A -
            /// Price", "B - Qty" and "B - Price", all initially visible.
            /// </summary>
            private void EnsureIsUpToDate()
            {
                if (IsUpToDate)
                {
                    return;
                }

                settingsCached.Clear();
                foreach (var variant in bom.Variants)
                {
                    settingsCached.Add(new ColumnSettings(ActiveBomViewMode.ItemQuantities, ParameterName.QuantityForVariant(variant), initiallyVisible: true, defaultAlias: variant + " - Qty"));
                    settingsCached.Add(new ColumnSettings(ActiveBomViewMode.ItemQuantities, ParameterName.PriceForVariant(variant), initiallyVisible: true, defaultAlias: variant + " - Price"));
                }

                this.columnsParameters.Assign(settingsCached.Select(c => c.ParameterName));
                // Marks a new settings generation, then snapshots the current variants so later
                // calls return early until they change.
                currentVersion++;
                IsUpToDate = true;
            }

            private readonly List<ColumnSettings> settingsCached = new List<ColumnSettings>();
            private readonly HashSet<string> columnsParameters = new HashSet<string>();
        }

        /// <summary>
        /// Item Details band settings: only "Revision Status", hidden by default, shown as Error
        /// when its value equals "Out of date" and as Warning otherwise.
        /// </summary>
        public class ItemDetailsSection : SpecialColumnSet
        {
            internal override IReadOnlyList<ColumnSettings> ColumnsSettings { get; }

            public ItemDetailsSection() : base(ItemDetailsBandTitle)
            {
                var cs = new List<ColumnSettings>
                {
                    new ColumnSettings(BomViewModes.All, "Revision Status", initiallyVisible: false)
                    {
                        AttentionLevelSource = item =>
                            Equals(item.Parameters["Revision Status"], "Out of date")
                                ? SupplyChain.Views.AttentionLevel.Error
                                : SupplyChain.Views.AttentionLevel.Warning
                    },
                };
                ColumnsSettings = cs.AsReadOnly();
            }
        }

        #endregion

        /// <summary>
        /// Columns offered to the column chooser, keyed by parameter name or IdName; replaced by
        /// UpdateTotalityLists when its content changes.
        /// </summary>
        private Dictionary<string, BomColumn> available = new Dictionary<string, BomColumn>();

        // ReSharper disable once MemberCanBePrivate.Local
        private BeginEndUpdate<BomColumnsSetup> Changing { get; }

        /// <summary>
        /// The chooser lists available columns sorted by Header.
        /// </summary>
        IEnumerable<IColumn> IConfigurableColumnSet.GetAvailableColumns() { return available.Values.OrderBy(c => c.Header); }

        /// <summary>
        /// The current mode's full visible list; unlike CurrentlyVisibleColumns, it is neither
        /// filtered by CanBeVisible nor empty before initialization.
        /// </summary>
        IReadOnlyList<IColumn> IConfigurableColumnSet.ChosenColumns
        {
            get { return VisibleColumns[Bom.ViewMode]; }
            set
            {
                var list = value.Cast<BomColumn>().ToList();
                VisibleColumns.Set(Bom.ViewMode, list);
            }
        }
    }
}
