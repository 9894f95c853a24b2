/*
 * Presents an ActiveBOM manager's bill of materials as a bindable model. A lazily created,
 * resettable manager holds the catalog, options and schema. Update rebuilds the parameter map and
 * the tree of BomItem rows from the manager's schema. Property setters write manager options. Each
 * mutation then calls OnCatalogChanged, OnOptionsChanged or OnNeedUpdate, which refresh the
 * manager and signal Changing, whose callback runs Update until the object is disposed. Supplier
 * data is refreshed by cancellable async runs, and only the latest run clears the shared task and
 * loading flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Common;
using Melnotro.ActiveBOM.Options;
using Melnotro.ActiveBOM.Validation;
using Melnotro.ActiveBOM.Server.Common;
using Melnotro.ActiveBOM.Server.EdpCommon;
using Melnotro.ActiveBOM.Server.EdpOptions;
using Melnotro.ActiveBOM.Server.Model;
using Melnotro.ActiveBOM.Server.Validation;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Common.UI.Utils;
using Melnotro.BOM.Options;
using Melnotro.BOM.Parameters;
using Melnotro.BOM.Schema;
using Melnotro.BOM.SupplyData;
using Melnotro.BOM.Validation;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Interfaces;
using Melnotro.Edp.Interfaces.Document;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;
using RTWorkspace = global::RT_Workspace;
using BomIssueSet = Melnotro.ActiveBOM.Server.Validation.BomIssueSet;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public class BillOfMaterials : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Static, so it is shared by every instance for the process lifetime. It records which
        /// DisabledNetworkActivity or NoSuppliersInstalled exception types have already been shown,
        /// so each is reported once.
        /// </summary>
        private static readonly HashSet<Type> suppressedExceptionTypes = new HashSet<Type>();

        /// <summary>
        /// Keyed by parameter name and filled only with non-system definitions. Update replaces its
        /// contents in place, so the dictionary handed out by ParameterByName stays the same
        /// object.
        /// </summary>
        private readonly Dictionary<string, IBomParameterDefinition> parameters;
        /// <summary>
        /// Reset by OnSourcePcbChanged, so the next Manager read runs the factory again, possibly
        /// choosing a PCB-specific manager.
        /// </summary>
        private readonly ResettableLazy<IActiveBomManager> managerLazy;
        /// <summary>
        /// Belongs to the most recent supplier refresh. UpdatingSuppliersAsync compares it with its
        /// own local source to tell whether a newer run has replaced it.
        /// </summary>
        private CancellationTokenSource runningSupplierDataUpdateCancellation;
        private Task<IAggregateUpdateResult> runningSupplierDataUpdate;
        /// <summary>
        /// Null until CompileSourceDocumentsIfNeeded first runs. Nullable.Compare ranks null below
        /// any value, so the first call compiles whenever the PCB reports a modified date.
        /// </summary>
        private DateTime? sourceDocumentsLastModifiedDate;
        /// <summary>
        /// The project itself is not stored; it is re-resolved through WorkspaceDocumentKeeper on
        /// every Project read.
        /// </summary>
        private WorkspaceDocumentKeeper.DocumentHandle projectHandle;

        /// <summary>
        /// Uses the given manager instead of the factory, has no project, and builds the rows
        /// immediately.
        /// </summary>
        public BillOfMaterials(ActiveBomManager source)
            : this(null, true, source)
        {
        }

        public BillOfMaterials(RTWorkspace.IProject project, bool initializeOnCreation = true)
            : this(project, initializeOnCreation, null)
        {
        }

        /// <summary>
        /// Changing must exist before anything else can signal it. Its callback skips Update after
        /// Dispose, so late signals cannot rebuild a disposed model.
        /// </summary>
        private BillOfMaterials(RTWorkspace.IProject project, bool initializeOnCreation, ActiveBomManager specificManager)
        {
            Changing = new BeginEndUpdate<BillOfMaterials>(this, delegate
            {
                if (IsDisposed)
                {
                    return;
                }
                Update();
            });
            Project = project;
            parameters = new Dictionary<string, IBomParameterDefinition>();
            Items = new ObservableCollectionEx<BomItem>();
            // Any change to the row collection is re-raised as a property change of Items itself.
            Items.CollectionChanged += delegate
            {
                OnPropertyChanged("Items");
            };
            Totals = new BomTotals(this);
            Totals.Changed += delegate
            {
                OnPropertyChanged("Totals");
            };
            ValidationSettings = new BomValidationSettingsStorage(null);
            // Reading Manager here creates the manager if it does not exist yet. Edits to the
            // validation settings are pushed into the engine's check options.
            ValidationSettings.Changed += delegate
            {
                Manager.Options.CheckOptions.Set(ValidationSettings.AsEngineOptions);
            };
            Issues = new BomIssueSet(this, ValidationSettings);
            Variations = new BomVariationsSet(() => Manager);
            SourcePcb = new ProjectDocumentReference(() => Project, "PCB", true)
            {
                DocFileName = ""
            };
            // A different PCB may call for a different manager, so the change is routed to
            // OnSourcePcbChanged.
            SourcePcb.Changed += delegate
            {
                OnSourcePcbChanged();
            };
            // specificManager always wins. Otherwise the factory returns a PCB-specific manager
            // when SourcePcb resolves to a document, and the project-wide manager when it does
            // not. The captured constructor argument project is used here, not the Project
            // property.
            managerLazy = new ResettableLazy<IActiveBomManager>(() => (specificManager ?? ((SourcePcb.Document != null) ? ActiveBomManagerFactory.Instance.GetManagerForProjectPcb(project, SourcePcb.Document) : ActiveBomManagerFactory.Instance.GetManagerForProject(project))));
            // This is the first forced creation of the manager when no validation change has
            // occurred yet. An empty or null currency defaults to USD.
            if (string.IsNullOrEmpty(Manager.Options.Currency))
            {
                Manager.Options.Currency = "USD";
            }
            // A name counts as unique only when no schema parameter definition and no custom
            // column already uses it. The comparison is ordinal and case-sensitive, so "Value" and
            // "value" are treated as different names.
            ParameterNameUniqueness = new NameUniqueness((string name) => Manager.Schema.ParameterDefinitions.All((IBomParameterDefinition p) => p.Name != name) && Manager.Options.CustomColumns.All((Tuple<string, int> c) => c.Item1 != name));
            // When false, Items stays empty and Initialized stays false until something signals
            // Changing.
            if (initializeOnCreation)
            {
                Update();
            }
        }

        /// <summary>
        /// Set at the start of every supplier run, but cleared only by the run that is still
        /// current when it finishes.
        /// </summary>
        internal bool IsLoadingSuppliersData { get; set; }

        public bool Initialized { get; private set; }

        public BeginEndUpdate<BillOfMaterials> Changing { get; }

        public RTWorkspace.IProject Project
        {
            get
            {
                return WorkspaceDocumentKeeper.SingleInstance.GetProject(projectHandle);
            }
            private set
            {
                projectHandle = WorkspaceDocumentKeeper.SingleInstance.KeepProject(value);
            }
        }

        public ProjectDocumentReference SourcePcb { get; }

        /// <summary>
        /// Switching the view mode clears the group order. The property notification and the
        /// options refresh are then raised inside one Changing batch.
        /// </summary>
        public ActiveBomViewMode ViewMode
        {
            get
            {
                return Manager.Options.ViewMode;
            }
            set
            {
                Manager.Options.ViewMode = value;
                Manager.Options.GroupOrder.Set("");
                using (Changing.BeginEnd())
                {
                    OnPropertyChanged("ViewMode");
                    OnOptionsChanged();
                }
            }
        }

        public BomValidationSettingsStorage ValidationSettings { get; }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// The field is read once into a local, so the null check and IsCompleted test apply to the
        /// same task even if a new run replaces the field meanwhile.
        /// </summary>
        public bool IsUpdatingSuppliers
        {
            get
            {
                Task<IAggregateUpdateResult> task = runningSupplierDataUpdate;
                if (task != null)
                {
                    return !task.IsCompleted;
                }
                return false;
            }
        }

        public ObservableCollectionEx<BomItem> Items { get; }

        public BomTotals Totals { get; }

        public BomIssueSet Issues { get; }

        public BomVariationsSet Variations { get; }

        public NameUniqueness ParameterNameUniqueness { get; }

        public event EventHandler Loaded;

        public event EventHandler Changed;

        public event EventHandler OuterDataArrived;

        public event EventHandler Modified;

        /// <summary>
        /// Returns true when the exception has been handled and false for any other exception type,
        /// which is left to the caller. Server and supply-chain errors are swallowed silently while
        /// offline and shown when connected. For the network and no-suppliers types, the first
        /// occurrence of a type is shown and recorded; later ones that are instances of a recorded
        /// type return true with no message. The dialog is shown synchronously on the UI
        /// dispatcher, so this can be called from a background thread.
        /// </summary>
        public static bool OnRefreshException(Exception e)
        {
            if (e is BomServerException || e is SupplyChainException)
            {
                if (!IsConnectedToServer())
                {
                    return true;
                }
            }
            else if (e is DisabledNetworkActivityException || e is NoSuppliersInstalledException)
            {
                if (suppressedExceptionTypes.Any((Type suppressed) => suppressed.IsInstanceOfType(e)))
                {
                    return true;
                }
                suppressedExceptionTypes.Add(e.GetType());
            }
            else
            {
                return false;
            }
            Application.Current.Dispatcher.Invoke(() => MessageBox.Show(e.Message, "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation));
            return true;
        }

        /// <summary>
        /// Not ready only while a supplier refresh task is running. The comment is null whenever
        /// the result is true.
        /// </summary>
        public bool GetIsReady(out string comment)
        {
            if (IsUpdatingSuppliers)
            {
                comment = "🌐 Loading data...";
                return false;
            }
            comment = null;
            return true;
        }

        /// <summary>
        /// Any running refresh is cancelled first. The result is false if this new run is itself
        /// cancelled.
        /// </summary>
        public async Task<bool> RefreshSuppliersAsync()
        {
            CancelRefresh();
            return await UpdatingSuppliersAsync();
        }

        /// <summary>
        /// Forces a full manager update before fetching. A non-list sequence is materialised once
        /// so it is not enumerated again later. Any boolean result is discarded.
        /// </summary>
        public async Task RefreshAsync(IEnumerable<BomItem> items = null)
        {
            OnNeedUpdate();
            CancelRefresh();
            if (items != null)
            {
                await UpdatingSuppliersAsync(items as IList<BomItem> ?? items.ToList()).ConfigureAwait(true);
            }
            else
            {
                await UpdatingSuppliersAsync().ConfigureAwait(true);
            }
        }

        public IEnumerable<IBomParameterDefinition> Parameters => ParameterByName.Values;

        public IReadOnlyDictionary<string, IBomParameterDefinition> ParameterByName => parameters;

        public IEnumerable<string> Variants => Manager.Repository.Variants;

        public IActiveBomManager Manager => managerLazy.Value;

        /// <summary>
        /// Custom items are catalog items of type DoNotFit, named "Custom item N" by
        /// ApplyDefaultsTo.
        /// </summary>
        public BomItem AddNewCustomItem()
        {
            IActiveBomCatalogItem iActiveBomCatalogItem = CreateCatalogItem(BomItemType.DoNotFit);
            ApplyDefaultsTo(iActiveBomCatalogItem, "Custom item", BomItemType.DoNotFit);
            return InsertItem(iActiveBomCatalogItem.AsActiveBom());
        }

        public BomItem AddNewCustomRow()
        {
            IActiveBomCatalogItem iActiveBomCatalogItem = CreateCatalogItem(BomItemType.Row);
            ApplyDefaultsTo(iActiveBomCatalogItem, "Custom row", BomItemType.Row);
            return InsertItem(iActiveBomCatalogItem.AsActiveBom());
        }

        /// <summary>
        /// The alternate is attached to the parent catalog item's AlternateItems, not to the
        /// catalog's top-level list. Its supplier data is fetched synchronously. The returned row
        /// is found by searching the flattened Items tree, and the result is null when no row
        /// refers to the new catalog item.
        /// </summary>
        public BomItem AddAlternateItem(BomItem parentItem, string vaultGuid, string itemGuid, string revisionGuid)
        {
            IActiveBomCatalogItem iActiveBomCatalogItem = Manager.Catalog.Factory.CreateAlternateItem(parentItem.CatalogItem);
            iActiveBomCatalogItem.SetVaultGuids(vaultGuid, itemGuid, revisionGuid);
            iActiveBomCatalogItem.UniqueId = Manager.Catalog.UniqueIdForVaultComponent(itemGuid, revisionGuid);
            parentItem.CatalogItem.AlternateItems.Add(iActiveBomCatalogItem);
            using (LongOperation.BeginEnd())
            {
                iActiveBomCatalogItem.UpdateSupplierData();
            }
            OnCatalogChanged();
            return BomExtensions.Flatten(Items).Where((BomItem i) => i.Component.CatalogItem == iActiveBomCatalogItem).ToList().FirstOrDefault();
        }

        /// <summary>
        /// The unique id is replaced by one derived from the vault item and revision, so re-adding
        /// the same vault component yields the same id. The item is inserted with an instance and
        /// an immediate supplier fetch.
        /// </summary>
        public BomItem AddNewVaultItem(string vaultGuid, string itemGuid, string revisionGuid)
        {
            IActiveBomCatalogItem iActiveBomCatalogItem = CreateCatalogItem(BomItemType.Vault);
            ApplyDefaultsTo(iActiveBomCatalogItem, "Custom item", BomItemType.Vault);
            iActiveBomCatalogItem.SetVaultGuids(vaultGuid, itemGuid, revisionGuid);
            iActiveBomCatalogItem.UniqueId = Manager.Catalog.UniqueIdForVaultComponent(itemGuid, revisionGuid);
            return InsertItem(iActiveBomCatalogItem, true, true);
        }

        /// <summary>
        /// Only custom rows can be deleted. A null item gives false.
        /// </summary>
        public bool CanDeleteItem(BomItem item)
        {
            return item?.IsCustom ?? false;
        }

        /// <summary>
        /// All instances are created inside one Changing batch. Each call reuses a zero-quantity
        /// instance first (see InstantiateItem), so the first iteration may not add a new instance
        /// at all.
        /// </summary>
        public void CreateInstances(BomItem bomItem, int count, Action<int, IActiveBomCatalogItemInstance> onAdded)
        {
            using (Changing.BeginEnd())
            {
                for (int i = 0; i < count; i++)
                {
                    IActiveBomCatalogItemInstance arg = InstantiateItem(bomItem.Component.CatalogItem.AsActiveBom(), false);
                    onAdded?.Invoke(i, arg);
                }
            }
        }

        /// <summary>
        /// The sequence is copied first, because removing rows can change the collection it came
        /// from.
        /// </summary>
        public void DeleteItems(IEnumerable<BomItem> items)
        {
            using (LongOperation.BeginEnd())
            {
                using (Changing.BeginEnd())
                {
                    foreach (BomItem item in items.ToList())
                    {
                        item.Remove();
                    }
                    OnCatalogChanged();
                }
            }
        }

        /// <summary>
        /// The validation settings are pulled from the loaded document's check options before
        /// Loaded and OuterDataArrived are raised, so handlers see settings that match the file.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            Manager.LoadDocument(fileName);
            ValidationSettings.AssignFrom(Manager.Options.CheckOptions);
            Loaded?.Invoke(this, EventArgs.Empty);
            this.OuterDataArrived?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyModified()
        {
            OnModified();
        }

        /// <summary>
        /// A full update is needed when the parameter is a sort key, when the manager flags that an
        /// update is required, or when the item was built against an older schema version.
        /// Otherwise a TargetPrice change schedules one totals recalculation for when the current
        /// Changing batch ends. In every non-full case, only this item's issues are re-evaluated.
        /// </summary>
        public void NotifyItemParameterChanged(BomItem bomItem, string parameter)
        {
            NotifyModified();
            if (Manager.Options.SortOrder.Any((Tuple<string, ListSortDirection> entry) => entry.Item1 == parameter) || (Manager.UpdateRequired || Manager.Schema.Version != bomItem.Component.Schema.Version))
            {
                OnNeedUpdate();
                return;
            }
            if (parameter == "TargetPrice")
            {
                Changing.InvokeOnceEnded(Totals.Update);
            }
            Issues.NotifyItemParameterChanged(bomItem, parameter);
        }

        /// <summary>
        /// Manager.Update(true) refreshes the whole catalog, which is heavier than the schema-only
        /// refresh in OnCatalogChanged.
        /// </summary>
        public void OnNeedUpdate()
        {
            Manager.Update(true);
            Changing.OnOccurred();
        }

        /// <summary>
        /// Marks the document modified, regenerates the schema from the catalog, then signals
        /// Changing so the rows are rebuilt from that schema.
        /// </summary>
        public void OnCatalogChanged()
        {
            NotifyModified();
            Manager.UpdateSchema();
            Changing.OnOccurred();
        }

        public void CancelRefresh()
        {
            CancelUpdatingSuppliers();
        }

        /// <summary>
        /// Only schema parameter definitions are checked for a clash, not custom columns. Renaming
        /// a name to itself therefore throws when that name exists. For each catalog item holding a
        /// value under currentName, the value is moved to newName; items without it are left
        /// unchanged.
        /// </summary>
        public void RenameParameter(string currentName, string newName)
        {
            if (Manager.Schema.ParameterDefinitions.Any((IBomParameterDefinition def) => def.Name == newName))
            {
                throw new InvalidOperationException("Cannot rename " + currentName + " to " + newName + ". There is an existing parameter with name " + newName);
            }
            foreach (IActiveBomCatalogItem current in Manager.Catalog.Items)
            {
                if (current.CustomParameters.TryGet(currentName, out string value))
                {
                    current.CustomParameters.Remove(currentName);
                    current.CustomParameters.Set(newName, value);
                }
            }
            OnCatalogChanged();
        }

        /// <summary>
        /// Counts only top-level rows, not their children. The percentages use Math.Round's default
        /// to-even rounding: with 1 of 8 items having manual part choices, 12.5 becomes 12. The
        /// Count check avoids dividing by zero.
        /// </summary>
        public void TrackDocumentStatistics()
        {
            BomAnalyticsMonitor.TrackValue("SuppliersPerSolution", SuppliersPerSolution);
            BomAnalyticsMonitor.TrackValue("SolutionsPerItem", SolutionsPerItem);
            BomAnalyticsMonitor.TrackValue("HasBomSets", Manager.Options.BomSets?.Items?.Any() == true);
            BomAnalyticsMonitor.TrackValue("Items.Core-Unmanaged", Items.Count((BomItem i) => i.CatalogItem.ItemType == BomItemType.GenericComponent));
            BomAnalyticsMonitor.TrackValue("Items.Core-Managed", Items.Count((BomItem i) => i.CatalogItem.ItemType == BomItemType.Component));
            BomAnalyticsMonitor.TrackValue("Items.Extra-Row", Items.Count((BomItem i) => i.CatalogItem.ItemType == BomItemType.Row));
            BomAnalyticsMonitor.TrackValue("Items.Extra-Reserved", Items.Count((BomItem i) => i.CatalogItem.ItemType == BomItemType.Virtual));
            BomAnalyticsMonitor.TrackValue("Items.Extra-Place Holder", Items.Count((BomItem i) => i.CatalogItem.ItemType == BomItemType.DoNotFit));
            BomAnalyticsMonitor.TrackValue("Items.Extra-Process", Items.Count((BomItem i) => i.CatalogItem.ItemType == BomItemType.Process));
            BomAnalyticsMonitor.TrackValue("Items.Extra-Managed", Items.Count((BomItem i) => i.CatalogItem.ItemType == BomItemType.Vault));
            if (Items.Count > 0)
            {
                int num = Items.Count((BomItem i) => i.CatalogItem.Solutions.Any((IActiveBomSolution s) => s.PartChoices.Any((IActiveBomPartChoice p) => p.IsManual())));
                int num2 = Items.Count((BomItem i) => i.CatalogItem.SupplyInfo.IsVaultSupplyInfo());
                int num3 = Items.Count((BomItem i) => i.CatalogItem.ItemType == BomItemType.CustomItem);
                double num4 = (double)num / (double)Items.Count * 100.0;
                double num5 = (double)num2 / (double)Items.Count * 100.0;
                double num6 = (double)num3 / (double)Items.Count * 100.0;
                BomAnalyticsMonitor.TrackValue("ItemsCount.with.Manuals", num);
                BomAnalyticsMonitor.TrackValue("ItemsPercentage.with.Manuals", (int)Math.Round(num4));
                BomAnalyticsMonitor.TrackValue("ItemsCount.with.PCLs", num2);
                BomAnalyticsMonitor.TrackValue("ItemsPercentage.with.PCLs", (int)Math.Round(num5));
                BomAnalyticsMonitor.TrackValue("ItemsCount.with.MLs", num3);
                BomAnalyticsMonitor.TrackValue("ItemsPercentage.with.MLs", (int)Math.Round(num6));
            }
        }

        /// <summary>
        /// Stops any running supplier refresh and makes later Changing callbacks skip Update. Event
        /// subscriptions are left as they are.
        /// </summary>
        public void Dispose()
        {
            CancelRefresh();
            IsDisposed = true;
        }

        /// <summary>
        /// Compiles only when a PCB is resolved, PCB parameters are included, and the PCB changed
        /// after the last check. The timestamp is refreshed on every call, including calls that do
        /// not compile.
        /// </summary>
        public void CompileSourceDocumentsIfNeeded()
        {
            if (SourcePcb.Document != null && Manager.Options.IncludePcbParameters && Nullable.Compare(SourcePcb.Document.GetModifiedDate(), sourceDocumentsLastModifiedDate) > 0)
            {
                SourcePcb.Document.DM_Compile();
            }
            sourceDocumentsLastModifiedDate = DateTime.Now;
        }

        /// <summary>
        /// Runs as one Changing batch: add to the catalog, regenerate the schema, optionally
        /// instantiate with quantity 0, optionally fetch supplier data, then run a full manager
        /// update. The row lookup happens after the batch has ended.
        /// </summary>
        internal BomItem InsertItem(IActiveBomCatalogItem catalogItem, bool createInstance = true, bool updateSupplierData = false)
        {
            using (Changing.BeginEnd())
            {
                Manager.Catalog.Items.Add(catalogItem);
                OnCatalogChanged();
                if (createInstance)
                {
                    InstantiateItem(catalogItem, true);
                }
                if (updateSupplierData)
                {
                    using (LongOperation.BeginEnd())
                    {
                        catalogItem.UpdateSupplierData();
                        this.OuterDataArrived?.Invoke(this, EventArgs.Empty);
                    }
                }
                OnNeedUpdate();
            }
            return BomExtensions.Flatten(Items).Where((BomItem i) => i.Component.CatalogItem == catalogItem).ToList().FirstOrDefault();
        }

        internal void NotifyItemChanged(BomItem item)
        {
            OnCatalogChanged();
        }

        /// <summary>
        /// Reports connected when no connectivity monitor is available, so server errors are then
        /// shown rather than silently swallowed.
        /// </summary>
        private static bool IsConnectedToServer()
        {
            return DXP.Edms.GetConnectivityMonitor()?.CheckConnectivity() ?? true;
        }

        private void OnModified()
        {
            this.Modified?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Numbers items by how many catalog items of the same type exist. For example, with two
        /// DoNotFit items already in the catalog, the comment and designator become "Custom item
        /// 3".
        /// </summary>
        private void ApplyDefaultsTo(IBomCatalogItem target, string prefix, BomItemType itemType)
        {
            int num = Manager.Catalog.Items.Count((IActiveBomCatalogItem c) => c.ItemType == itemType);
            string text = $"{prefix} {num + 1}";
            target.Comment = text;
            target.DesignItemId = text;
        }

        /// <summary>
        /// A fresh GUID keeps custom items distinct. Vault items overwrite it afterwards.
        /// </summary>
        private IActiveBomCatalogItem CreateCatalogItem(BomItemType itemType)
        {
            IActiveBomCatalogItem result = Manager.Catalog.Factory.CreateItem(Manager.Catalog, itemType);
            result.UniqueId = Guid.NewGuid().ToString();
            return result;
        }

        /// <summary>
        /// The first zero-quantity instance is reused and set to 1, whatever withZeroQuantity says.
        /// Only when none exists is a new instance created, with quantity 0 or 1. So an item
        /// inserted with a 0-quantity instance gets that instance promoted by the next
        /// CreateInstances call rather than gaining a second one.
        /// </summary>
        private IActiveBomCatalogItemInstance InstantiateItem(IActiveBomCatalogItem catalogItem, bool withZeroQuantity)
        {
            IActiveBomCatalogItemInstance activeBomCatalogItemInstance = catalogItem.ItemInstances.FirstOrDefault((IActiveBomCatalogItemInstance i) => i.Quantity == 0);
            IActiveBomCatalogItemInstance activeBomCatalogItemInstance2;
            if (activeBomCatalogItemInstance != null)
            {
                activeBomCatalogItemInstance.Quantity = 1;
                activeBomCatalogItemInstance2 = activeBomCatalogItemInstance;
            }
            else
            {
                activeBomCatalogItemInstance2 = Manager.Catalog.Factory.CreateItemInstance(catalogItem);
                activeBomCatalogItemInstance2.Quantity = (withZeroQuantity ? 0 : 1);
                catalogItem.ItemInstances.Add(activeBomCatalogItemInstance2);
            }
            OnCatalogChanged();
            return activeBomCatalogItemInstance2;
        }

        /// <summary>
        /// Creates new BomItem wrappers for every schema component on each run, so earlier row
        /// references become detached. Children are linked through a dictionary keyed by component,
        /// which requires every parent to be among Schema.Components. Top-level rows are assigned
        /// in bulk with change events suppressed, and issues, totals and variations are recomputed
        /// inside that same block.
        /// </summary>
        private void Update()
        {
            using (LongOperation.BeginEnd())
            {
                Dictionary<string, IBomParameterDefinition> dictionary = (from p in Manager.Schema.ParameterDefinitions
                                                                          where !p.IsSystem
                                                                          select p).ToDictionary((IBomParameterDefinition p) => p.Name);
                parameters.Assign(dictionary);
                Dictionary<IBomComponent, BomItem> items = (from component in Manager.Schema.Components
                                                            select new BomItem(this, component)).ToDictionary((BomItem item) => item.Component);
                foreach (BomItem value in items.Values)
                {
                    if (value.Component.Parent != null)
                    {
                        BomItem.AssignChildParentRelations(items[value.Component.Parent], value);
                    }
                }
                IEnumerable<IBomComponent> enumerable = from c in Manager.Schema.Components
                                                        where c.Parent == null
                                                        select c;
                using (Items.DeclareSuppressChangeEventsBlock())
                {
                    Melnotro.BOM.Common.UI.Utils.Extensions.AssignBulk(Items, from c in enumerable
                                                                            select items[c]);
                    Issues.Update();
                    Totals.Update();
                    Variations.Update();
                }
                Initialized = true;
                OnPropertyChanged("ParameterByName");
                OnPropertyChanged("Parameters");
                this.Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Cancels only an unfinished run. A completed run's source may already be disposed.
        /// </summary>
        private void CancelUpdatingSuppliers()
        {
            if (IsUpdatingSuppliers)
            {
                runningSupplierDataUpdateCancellation?.Cancel();
            }
        }

        /// <summary>
        /// The local source is kept so the finally block can tell whether a newer run replaced the
        /// shared field in the meantime. Only the current run clears the task and the loading flag.
        /// A failed result raises its first error to the caller after the finally block runs. A
        /// failure with no errors still proceeds. Cancellation, whether detected after completion
        /// or thrown, returns false and skips the schema refresh.
        /// </summary>
        private async Task<bool> UpdatingSuppliersAsync(IEnumerable<BomItem> items = null)
        {
            CancellationTokenSource cancellation = new CancellationTokenSource();
            runningSupplierDataUpdateCancellation = cancellation;
            IsLoadingSuppliersData = true;
            try
            {
                runningSupplierDataUpdate = ((items != null) ? Manager.Catalog.UpdateSupplierDataAsync(items.Select((BomItem item) => item.CatalogItem), runningSupplierDataUpdateCancellation.Token) : Manager.UpdateSupplierDataAsync(runningSupplierDataUpdateCancellation.Token));
                Changing.OnOccurred();
                OnPropertyChanged("IsUpdatingSuppliers");
                try
                {
                    IAggregateUpdateResult iAggregateUpdateResult = await runningSupplierDataUpdate.ConfigureAwait(true);
                    if (!iAggregateUpdateResult.Success)
                    {
                        Exception error = iAggregateUpdateResult.Errors.FirstOrDefault();
                        if (error != null)
                        {
                            error.Throw();
                        }
                    }
                    if (iAggregateUpdateResult.ItemsChanged)
                    {
                        NotifyModified();
                    }
                    if (cancellation.IsCancellationRequested)
                    {
                        return false;
                    }
                    Manager.UpdateSchema();
                }
                catch (OperationCanceledException)
                {
                    return false;
                }
            }
            finally
            {
                // Events and the Changing signal are raised on every exit path, including errors
                // and superseded runs. Each run disposes only its own cancellation source.
                bool isCurrentRun = runningSupplierDataUpdateCancellation == cancellation;
                if (isCurrentRun)
                {
                    runningSupplierDataUpdate = null;
                }
                Changing.OnOccurred();
                cancellation.Dispose();
                OnPropertyChanged("IsUpdatingSuppliers");
                this.OuterDataArrived?.Invoke(this, EventArgs.Empty);
                if (isCurrentRun)
                {
                    IsLoadingSuppliersData = false;
                }
            }
            return true;
        }

        /// <summary>
        /// A true argument requests a full catalog refresh, which grouping changes use. Otherwise
        /// only the schema is regenerated from the current catalog.
        /// </summary>
        public void OnOptionsChanged(bool catalogRefreshRequired = false)
        {
            NotifyModified();
            if (catalogRefreshRequired)
            {
                Manager.Update(true);
            }
            else
            {
                Manager.UpdateSchema();
            }
            Changing.OnOccurred();
        }

        /// <summary>
        /// The old manager is kept before the reset, and reading Manager afterwards runs the
        /// factory again. Only when a different instance comes back is state copied from the old
        /// manager, followed by a full update and the notifications. With a specific manager the
        /// same instance returns, so nothing further happens.
        /// </summary>
        private void OnSourcePcbChanged()
        {
            IActiveBomManager manager = Manager;
            managerLazy.Reset();
            if (Manager != manager)
            {
                Manager.AsCopyable().CopyFrom(manager);
                Manager.Update(true);
                Changing.OnOccurred();
                OnPropertyChanged("Manager");
            }
        }

        public int ProductionQuantity
        {
            get
            {
                return Manager.Options.ProductionQuantity;
            }
            set
            {
                Manager.Options.ProductionQuantity = value;
                OnOptionsChanged();
            }
        }

        public string Currency
        {
            get
            {
                return Manager.Options.Currency;
            }
            set
            {
                Manager.Options.Currency = value;
                OnOptionsChanged();
            }
        }

        public bool IncludeNotFitted
        {
            get
            {
                return Manager.Options.IncludeNotFitted;
            }
            set
            {
                // Returning early on an unchanged value avoids a redundant schema refresh and a
                // spurious modified flag. The other Include setters follow the same pattern.
                if (Manager.Options.IncludeNotFitted == value)
                {
                    return;
                }
                Manager.Options.IncludeNotFitted = value;
                OnPropertyChanged("IncludeNotFitted");
                OnOptionsChanged();
            }
        }

        public bool IncludePcbParameters
        {
            get
            {
                return Manager.Options.IncludePcbParameters;
            }
            set
            {
                if (Manager.Options.IncludePcbParameters == value)
                {
                    return;
                }
                Manager.Options.IncludePcbParameters = value;
                OnPropertyChanged("IncludePcbParameters");
                OnOptionsChanged();
            }
        }

        public bool IncludeVaultParameters
        {
            // The getter always reports true. The setter still compares against and writes the
            // stored option.
            get
            {
                return true;
            }
            set
            {
                if (Manager.Options.IncludeVaultParameters == value)
                {
                    return;
                }
                Manager.Options.IncludeVaultParameters = value;
                OnPropertyChanged("IncludeVaultParameters");
                OnOptionsChanged();
            }
        }

        public bool IncludeDatabaseParameters
        {
            get
            {
                return Manager.Options.IncludeDbParameters;
            }
            set
            {
                if (Manager.Options.IncludeDbParameters == value)
                {
                    return;
                }
                Manager.Options.IncludeDbParameters = value;
                OnPropertyChanged("IncludeDatabaseParameters");
                OnOptionsChanged();
            }
        }

        public bool IncludeDocumentParameters
        {
            get
            {
                return Manager.Options.IncludeDocumentParameters;
            }
            set
            {
                if (Manager.Options.IncludeDocumentParameters == value)
                {
                    return;
                }
                Manager.Options.IncludeDocumentParameters = value;
                OnPropertyChanged("IncludeDocumentParameters");
                OnOptionsChanged();
            }
        }

        public bool IncludeCloudParameters
        {
            get
            {
                return Manager.Options.IncludeCloudParameters;
            }
            set
            {
                if (Manager.Options.IncludeCloudParameters == value)
                {
                    return;
                }
                Manager.Options.IncludeCloudParameters = value;
                OnPropertyChanged("IncludeCloudParameters");
                OnOptionsChanged();
            }
        }

        public int SolutionsPerItem
        {
            get
            {
                return Manager.Options.SolutionsPerItem;
            }
            set
            {
                Manager.Options.SolutionsPerItem = value;
                OnPropertyChanged("SolutionsPerItem");
                OnOptionsChanged();
            }
        }

        public int SuppliersPerSolution
        {
            get
            {
                return Manager.Options.SuppliersPerSolution;
            }
            set
            {
                Manager.Options.SuppliersPerSolution = value;
                OnPropertyChanged("SuppliersPerSolution");
                OnOptionsChanged();
            }
        }

        public bool FilterOutRiskySolutions
        {
            get
            {
                return Manager.Options.FilterOutRiskySolutions;
            }
            set
            {
                Manager.Options.FilterOutRiskySolutions = value;
                OnPropertyChanged("FilterOutRiskySolutions");
                OnOptionsChanged();
            }
        }

        public DesignatorGroupingType DesignatorGrouping
        {
            get
            {
                return Manager.Options.DesignatorGrouping;
            }
            set
            {
                Manager.Options.DesignatorGrouping = value;
                OnPropertyChanged("DesignatorGrouping");
                OnOptionsChanged();
            }
        }

        public IEnumerable<Tuple<string, BomGroupParameterState>> GroupParameters
        {
            get
            {
                return Manager.Options.GroupParameters;
            }
            set
            {
                // The incoming sequence is copied into a list. Regrouping needs the full catalog
                // refresh (true) rather than a schema-only update.
                Manager.Options.GroupParameters.Set(value.ToList());
                OnPropertyChanged("GroupParameters");
                OnOptionsChanged(true);
            }
        }

        public IEnumerable<Tuple<string, string>> ManufacturerLinkParameters
        {
            get
            {
                return Manager.Catalog.ManufacturerLinkParameters;
            }
            set
            {
                // Manufacturer link pairs live on the catalog rather than in the options, but
                // still trigger the normal options refresh.
                Manager.Catalog.ManufacturerLinkParameters.Set(value.ToList());
                OnOptionsChanged();
            }
        }

        public string Filter
        {
            get
            {
                return Manager.Options.Filter;
            }
            set
            {
                Manager.Options.Filter = value;
                // The filter is stored both as the current filter and under the current view mode,
                // so each mode keeps its own filter text.
                Manager.Options.Filters[ViewMode] = value;
                OnOptionsChanged();
            }
        }
    }
}
