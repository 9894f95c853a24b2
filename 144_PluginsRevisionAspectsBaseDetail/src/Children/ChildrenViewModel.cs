/*
 * Holds the view model for a grid that lists the child items of the selected vault item revision,
 * with columns, a summary line, navigation and export popups. When SetState is called with a new
 * vault or revision, it cancels the load tied to the old IDs. It then registers a
 * ChildrenLoadingContext and issues three asynchronous vault requests: the BOM hierarchy, the
 * released BOM data files and the item links. The callbacks find their context through its async
 * context and complete its task sources. LoadChildrenDataAsync awaits those sources in order,
 * merges the results, loads life-cycle states, sorts the nodes and hands them to PushDataOntoUi on
 * the dispatcher. The loadContexts list is shared between the UI thread and the callbacks, so
 * every access to it takes its lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.ColumnSettings;


using VaultExplorer.Common.Attributes;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.RevisionAspects;
using VaultExplorer.Common.RevisionAspects.Utils;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Utils.WrapperExtensions;
using VaultExplorer.Common.Wpf.Classes;
using VaultExplorer.Common.Wpf.ViewModels;

using ComponentModelImport = System.ComponentModel.Composition.ImportAttribute;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Children
{
    using BomItem = Melnotro.SystemBOM.BomItem;
    using DXP = Rt_EDMS;
    using Translations = Properties.Resources;
    using IServicesLocator = Interfaces.IExportChildrenDataService;

    /// <summary>
    ///     View model for the children aspect
    /// </summary>
    public sealed partial class ChildrenViewModel : RevisionAspectGridViewModelBase
    {
        #region -- Private Fields/Props

        /// <summary>
        ///     Default column names for this view
        /// </summary>
        private static readonly string[] defaultColumnNames = {
            // self
            "ItemRevision", "Comment", "Description", "Quantity",
            // BOM
            "Designator",
            // common
            "Vault", "State"
        };

        /// <summary>
        ///     Diagnostic print out deep in the code <br/>
        ///     *** WARNING ***   THREAD UNSAFE  *** WARNING ***
        /// </summary>
        private const bool DeepDiagnosticsOn = false;

        /// <summary>
        ///     List of all currently active load contexts. <br/>
        ///     MUST BE LOCKED FOR ACCESSING
        /// </summary>
        private readonly List<ChildrenLoadingContext> loadContexts = new List<ChildrenLoadingContext>();

        /// <summary>
        ///     An empty vault flag set, for convenience
        /// </summary>
        private readonly global::DXP.TEDMS_VaultFlagSet noVaultFlags;

        /// <summary>
        ///     A dispatcher from the UI-thread. Can be used for B.G.-thread lazy updating.
        /// </summary>
        private readonly Dispatcher uiDispatcher;

        /// <summary>
        /// Filled in by the composition container. It supplies the life-cycle states that
        /// UpdateLifeCyclesAsync loads for each vault the children come from.
        /// </summary>
        [ComponentModelImport]
        private ILifeCyclesProviderService lifeCyclesProviderService;

        /// <summary>
        /// Composition import, used to tell the user when navigation is asked for on an unmanaged
        /// node.
        /// </summary>
        [ComponentModelImport]
        private IUserInteractionService userInteractionService;

        /// <summary>
        /// Composition import, used to check that the released BOM XML file found in the file cache
        /// exists before it is parsed.
        /// </summary>
        [ComponentModelImport]
        private IFileSystemService fileSystemService;

        /// <summary>
        /// Composition import. OnLoadExportedData hands it the export data processor and the
        /// current Nodes.
        /// </summary>
        [ComponentModelImport]
        private IServicesLocator exportDataService;
        
        /// <summary>
        /// Backing field of SelectedNode. Navigation and the export popup cast it to
        /// ItemRevisionNodeWrapper.
        /// </summary>
        private VaultExplorer.Common.Classes.ItemRevisionNode selectedNode;

        /// <summary>
        /// Backing field of MessagePanelDisplayText. It is set to the retrieving text when a load
        /// starts and to the no-children text when a load returns nothing.
        /// </summary>
        private string messagePanelDisplayText;

        #endregion 

        #region Properties

        /// <summary>
        ///     A list of columns, this view can display
        /// </summary>
        public Dictionary<string, ColumnVisibilityViewModel> Columns { get; }
        
        /// <summary>
        /// Rows bound to the grid. Only SetState (clear) and PushDataOntoUi (refill) change it, and
        /// both do so inside a change-suppression block.
        /// </summary>
        public ObservableCollectionEx<VaultExplorer.Common.Classes.ItemRevisionNode> Nodes { get; }

        /// <summary>
        /// Rows the user has selected in the grid. FillInSelection turns them into vault items and
        /// revisions for the export popup.
        /// </summary>
        public ObservableCollection<VaultExplorer.Common.Classes.ItemRevisionNode> SelectedNodes { get; }

        /// <summary>
        ///     Will be fired as a result of requesting to show a popup window for the current Vault Aspect view
        /// </summary>
        public ICommand ShowPopupCommand { get; }

        /// <summary>
        ///     It represents the command to navigate within the BOM explorer (or other fold/ tree-structured views).
        /// </summary>
        public ICommand NavigateToCommand { get; private set; }

        /// <summary>
        /// The message panel display text.
        /// </summary>
        /// <value>The message panel display text.</value>
        public string MessagePanelDisplayText
        {
            get { return this.messagePanelDisplayText; }
            // Goes through Set with the property name, so bindings on the message panel are told
            // about the change.
            private set { this.Set(ref this.messagePanelDisplayText, value, "MessagePanelDisplayText"); }
        }
        
        /// <summary>
        /// Currently selected Node
        /// </summary>
        public VaultExplorer.Common.Classes.ItemRevisionNode SelectedNode
        {
            get { return this.selectedNode; }
            // Goes through Set with the property name, so the grid selection binding and
            // navigation see the same node.
            set { this.Set(ref selectedNode, value, "SelectedNode"); }
        }

        /// <summary>
        ///     Indicates, whether on any nodes are loaded
        /// </summary>
        public bool AnyNodes {
            // Computed on every read, so it is not notified on its own: SetState and
            // PushDataOntoUi raise AnyNodes explicitly after changing Nodes.
            get{return Nodes.Any();}
        }
        #endregion

        #region -- Public and Proteced Methods --

        /// <summary>
        ///     Provides an initial summary string, that is favourable to the Plugin
        /// </summary>
        /// <returns>Text as "Retrieving Children..."</returns>
        public override sealed string GetRetrievingSummaryString()
        {
            // Shown while a load is running, before any children have arrived.
            return Translations.Text_RetrievingChildren;
        }

        /// <summary>
        ///     Provides an inital summary string
        /// </summary>
        /// <returns>Text as "Child Information not available"</returns>
        public override sealed string GetNoSummaryString()
        {
            // Shown when no child information can be given at all.
            return Translations.Text_ChildrenInformationNotAvailable;
        }

        /// <summary>
        ///     Provides the current summary string as info.
        /// </summary>
        /// <returns>Text as "<ItemRevision> is used by X children (A, B, C ...)".</returns>
        public override sealed string GetSummaryString()
        {
            // Falls back to the item HRID or an empty string when no revision is set, so the
            // format calls below always get a name.
            string itemRev = GetCurrentItemName();

            if (this.Nodes.Any()) {
                // ComputeSummaryString may return an empty text even when nodes exist. In that
                // case the "does not use any item" text is used, just as for an empty Nodes list.
                string childrenStr = ComputeSummaryString(Nodes, null);
                return childrenStr.Length > 0
                    ? string.Format(Translations.Text_ItemIsUsedBy, itemRev, childrenStr)
                    : string.Format(Translations.Text_ItemDoesNotUseAnyItem, itemRev);
            }
            return string.Format(Translations.Text_ItemDoesNotUseAnyItem, itemRev);
        }

        /// <summary>
        ///     Sets the View to this new state.<br/>
        ///     <br/>
        ///     <see cref="AspectViewModelBase.SetState(DXP.IEDMS_Vault, DXP.IULB_Item, DXP.IULB_ItemRevision)"/>
        /// </summary>
        /// <param name="vault">the new vault instance</param>
        /// <param name="item">the item for the new Vault. May be <code>null</code></param>
        /// <param name="revision">the item revision for the item. May be <code>null</code></param>
        public override async void SetState(DXP.IEDMS_Vault vault, DXP.IULB_Item item, DXP.IULB_ItemRevision revision)
        {
            // The comparison runs against the IDs of the previous state, before base.SetState
            // replaces them. A null vault compares as a null GUID.
            bool changedVault = this.VaultID != vault?.GetVaultGUID();
            bool changedRevision = this.RevisionID != revision?.GetGUID();
            
            // For the too much verbose diagonistic lines
            Logger.DebugIf(DeepDiagnosticsOn, FormatThreadAndTime()
                        + " Children: SetState(rev:" + revision?.GetHRID() + "/" + revision?.GetGUID( ) + ", vault:"
                        + vault?.GetVaultGUID() + ")");

            // Cancel loading
            if (changedVault || changedRevision) {
                // This block must run before base.SetState, because it finds the running load by
                // the old VaultID and RevisionID. After the base call those would already be the
                // new IDs.
                ChildrenLoadingContext loadContextToBeCancelled = null;
                lock (this.loadContexts) {
                    // A completed context for the old IDs also stays in the list until this point,
                    // so it is removed here as well, not only a running one.
                    loadContextToBeCancelled = this.loadContexts.FirstOrDefault(lc =>
                        (
                            (lc.VaultID == this.VaultID) &&
                            (lc.RevisionID == this.RevisionID)
                        )
                    );
                    if (loadContextToBeCancelled != null) {
                        this.loadContexts.Remove(loadContextToBeCancelled);
                    }
                }
                // CancelAll is called outside the lock so that cancellation callbacks cannot run
                // while loadContexts is held.
                loadContextToBeCancelled?.CancelAll();
            }

            // From here on VaultID, ItemID, RevisionID and Vault describe the new state.
            base.SetState(vault, item, revision);
            
            // Apply column settings
            if (changedVault && !string.IsNullOrWhiteSpace(this.VaultID)) {
                // Column visibility preferences are stored per vault. They are applied again only
                // when the vault really changed and a vault ID exists.
                ApplyColumnsVisibilityPreferencesCore(Columns.Values);
            }

            if (changedVault || changedRevision) {
                ChildrenLoadingContext currentContext = null;
                lock (this.loadContexts) {
                    // A new context is created only if none exists yet for the new vault and
                    // revision pair and both IDs are non-blank. A duplicate SetState for the same
                    // pair therefore starts no second load.
                    if (this.loadContexts.Any(lc => lc.VaultID == this.VaultID
                                                 && lc.RevisionID == this.RevisionID) == false &&
                        this.IsCurrentIDsValid()) {
                        // The context is created with a fresh async context on the current Vault.
                        // TryGetLoadContext later matches callbacks to the context through this
                        // async context.
                        this.loadContexts.Add(currentContext = new ChildrenLoadingContext
                                                               (global::DXP.IEDMS_VaultHelper.CreateAsyncContext(this.Vault)
                                                                , this.VaultID
                                                                , this.ItemID
                                                                , this.RevisionID
                                                                , this.AsyncResultList
                                                                )
                        );
                    }
                }

                // currentContext is null when the IDs were invalid or a load for this pair already
                // existed. In either case the grid is left as it is.
                if (currentContext != null) {
                    // It's new -> update all nodes
                    this.MessagePanelDisplayText = Translations.Text_RetrievingChildren;

                    // Refreshes the frame summary while the rows are being cleared and the new
                    // ones are still loading.
                    UpdateFrameSummary();

                    // Stale rows of the previous revision are removed at once, without one
                    // notification per item.
                    using (Nodes.DeclareSuppressChangeEventsBlock())
                    {
                        Nodes.Clear();
                    }
                    // AnyNodes is computed, so it is raised by hand after the collection changed.
                    this.OnPropertyChanged("AnyNodes");

                    // Exceptions from loading or from marshalling to the dispatcher are logged and
                    // swallowed here. SetState is async void, so anything that escaped would not
                    // reach a caller.
                    try {
                        IEnumerable<ItemRevisionNodeWrapper> nodes =
                            await this.LoadChildrenDataAsync(currentContext);

                        // After the await the code may resume off the UI thread. Nodes is bound to
                        // the view, so the push must run on the dispatcher.
                        if (this.uiDispatcher.CheckAccess()) {
                            this.PushDataOntoUi(nodes, currentContext);
                        } else {
                            // The context's cancellation token is passed along, so a push that is
                            // still queued for a load that has since been superseded can be
                            // dropped.
                            await this.uiDispatcher.InvokeAsync(()
                                                                => this.PushDataOntoUi(nodes, currentContext)
                                                              , DispatcherPriority.Normal
                                                              , currentContext.CancellationSource.Token
                            );
                        }
                    } catch (Exception e) {
                        Logger.Debug(e);
                    }
                }
            }

            // When the revision is unchanged no reload happens, so only the summary is refreshed.
            // For a new revision the load path updates the summary.
            if (!changedRevision) {
                UpdateFrameSummary();
            }
        }
        #endregion

        #region -- Private Methods --

        /// <summary>
        /// Some common columns <br/>
        /// <br/>
        /// its used for a nice, clean visual
        /// </summary>
        private static IEnumerable<ColumnVisibilityViewModel> GetCommonColumns()
        {
            // Column order here matches defaultColumnNames. VisibleIndex 0 to 6 gives ItemRevision
            // first and State last.
            yield return new ColumnVisibilityViewModel
            {
                VisibleIndex = 0,
                FieldName = "ItemRevision",
                Header = Translations.GridColumn_ItemRevision
            };

            yield return new ColumnVisibilityViewModel
            {
                VisibleIndex = 1,
                FieldName = "Comment",
                Header = Translations.GridColumn_Comment
            };

            yield return new ColumnVisibilityViewModel
            {
                VisibleIndex = 2,
                FieldName = "Description",
                Header = Translations.GridColumn_Description
            };

            yield return new ColumnVisibilityViewModel
            {
                VisibleIndex = 3,
                FieldName = "Quantity",
                Header = Translations.GridColumn_Quantity
            };
            
            yield return new ColumnVisibilityViewModel
            {
                VisibleIndex = 4,
                FieldName = "Designator",
                Header = Translations.GridColumn_Designator
            };

            yield return new ColumnVisibilityViewModel
            {
                VisibleIndex = 5,
                FieldName = "Vault",
                Header = Translations.GridColumn_Vault
            };

            yield return new ColumnVisibilityViewModel
            {
                VisibleIndex = 6,
                FieldName = "State",
                Header = Translations.GridColumn_State
            };
        }

        #endregion

        /// <summary>
        ///     Specialized settings
        /// </summary>
        protected override string ColumnsSettingsKeyForItems =>
            "Plugins.RevisionAspects.BaseDetails.Children.Grid";

        /// <summary>
        ///     Default columns for this view
        /// </summary>
        protected override IList<string> ColumnsDefaultNames => defaultColumnNames;
        /// <summary>
        /// Routes a grid popup request. A click in the column header opens the column chooser, a
        /// click on a row opens the export popup if rows exist, and requests without a screen
        /// position do nothing.
        /// </summary>
        private void DoShowPopup(GridCommandParameterBase parameter)
        {
            if (parameter is GridViewCommandParameter gridParams)
            {
                if (gridParams.ScreenPosition.HasValue)
                {
                    if (gridParams.InColumnHeader)
                    {
                        ShowSelectColumnsPopup(gridParams.ScreenPosition.Value);
                    }
                    else
                    {
                        if (gridParams.InRow && this.AnyNodes)
                        {
                            this.ShowExportDataPopup(gridParams.ScreenPosition.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Column selection runs only once a settings ID exists, so choices always have somewhere
        /// to be stored.
        /// </summary>
        protected override void SelectColumnsImpl()
        {
            if (!string.IsNullOrWhiteSpace(this.ColumnsSettingsID)) {
                SelectColumnsCore(Columns.Values);
            }
        }

        /// <summary>
        /// Creates and inits export data provider
        /// </summary>
        /// <returns>Initialized DataProvider</returns>
        protected override DXP.IEDMS_GridDataProvider CreateAndInitExportDataProvider()
        {
            // Builds one pair per column from the header to its visibility as text ("True" or
            // "False"). The columns are taken in their own sort order.
            var dicta = new DictionaryWideString();
            foreach (var c in Columns.Values.OrderBy(cv => cv))
            {
                global::DXP.IEDMS_DictionaryWideStringHelper.NewPair(dicta, c.Header, c.Visible.ToString(), out int pairIndex);
            }

            var gridViewDataProvider =
                new GridViewDataProvider();
            // The provider pulls its rows later through OnLoadExportedData, so an export always
            // reads the Nodes as they are at that moment.
            gridViewDataProvider.OnGetData += this.OnLoadExportedData;
            gridViewDataProvider.SetColumns(dicta);

            return gridViewDataProvider;
        }

        /// <summary>
        /// Gets the item navigate to IDs 
        /// </summary>
        /// <param name="vaultID">Out-Parameter: VaultID</param>
        /// <param name="itemID">Out-Parameter: ItemID</param>
        /// <param name="revisionID">Out-Parameter: Item Revision ID</param>
        /// <returns><code>true</code> if loading was successful, <code>false</code> otherwise</returns>
        protected override bool GetItemNavigateToIDs(out string vaultID, out string itemID, out string revisionID)
        {
            // All three outputs start empty, so a false result never leaves them unassigned.
            // itemID stays empty on every path.
            vaultID = itemID = revisionID = string.Empty;
            ItemRevisionNodeWrapper node = (ItemRevisionNodeWrapper)this.SelectedNode;

            // No selection means there is nothing to navigate to.
            if (node == null) return false;

            // Unmanaged nodes come from the raw BOM file and have no vault identity, so the user
            // is told and navigation stops.
            if (!node.IsManagedNode) {
                this.userInteractionService.ShowMessage(Translations.Text_ItemIsUnmanagedAndCannotBeFound);
                return false;
            }

            // A null vault GUID becomes an empty string, so callers never receive null.
            vaultID = node.ItemRevisionVaultGUID ?? string.Empty;
            revisionID = node.RevisionGUID;
            return true;
        }

        /// <summary>
        /// Passes the current nodes to the export data processor
        /// </summary>
        private void OnLoadExportedData(List<string> argColumns, EventHandler<DataSourceEventArgs> dataProcessor)
        {
            // Without a processor there is nowhere to send the rows, so the service is not
            // touched.
            if (dataProcessor == null)
                return;

            this.exportDataService.Initialize(dataProcessor);
            this.exportDataService.LoadData(argColumns, Nodes);
        }

        /// <summary>
        /// Runs one load for a context. The results are waited for in the order hierarchy,
        /// BOM-merged nodes, item links. The hierarchy nodes are not added directly: they come back
        /// inside the unmanaged-nodes result, either merged with BOM rows or passed through
        /// unchanged.
        /// </summary>
        private async Task<IEnumerable<ItemRevisionNodeWrapper>> LoadChildrenDataAsync(ChildrenLoadingContext loadContext)
        {
            List<ItemRevisionNodeWrapper> allFetchedNodes = new List<ItemRevisionNodeWrapper>();
            Logger.DebugIf(DeepDiagnosticsOn, FormatThreadAndTime()
                        + " Children: LoadChildrenDataAsync(rev:" + loadContext.RevisionID + ") started.");
            try
            {
                // Asks for the BOM hierarchy of the revision, with depth 1. OnRecieveBOMHierarchy
                // completes LoadBOMHierarchyTaskSource.
                loadContext.AsyncResults.Add(
                    global::DXP.IEDMS_VaultHelper.GetBOMHierarchy(
                        base.Vault, loadContext.RevisionID, 1
                        , noVaultFlags, CreateCallback(
                            this.OnRecieveBOMHierarchy
                        ), loadContext.AsyncContext
                    )
                );

                // Asks for the revision's released BOM data files. OnRecieveRawBOMAsync completes
                // LoadAndAddUnmanagedNodesTaskSource.
                loadContext.AsyncResults.Add(
                    global::DXP.IEDMS_VaultHelper.GetDataFilesForItemRevision(
                        base.Vault,
                        loadContext.RevisionID,
                        new DXP.TULB_ReleasedFileTypeSet(
                            DXP.TULB_ReleasedFileType.eReleasedFileType_BOM),
                        noVaultFlags, CreateCallback(
                            this.OnRecieveRawBOMAsync
                            ), loadContext.AsyncContext
                    )
                );

                // Item links are looked up by ItemID, not RevisionID. OnReceiveItemLinks and
                // OnReceiveItems complete LoadItemLinksNodesTaskSource.
                loadContext.AsyncResults.Add(
                    global::DXP.IEDMS_VaultHelper.GetItemLinks(base.Vault, loadContext.ItemID, string.Empty, new global::DXP.TEDMS_VaultFlagSet(), CreateCallback(
                        this.OnReceiveItemLinks)
                        , loadContext.AsyncContext));

                // The hierarchy is awaited first only as a step. Its nodes reach allFetchedNodes
                // through the unmanaged-nodes source below.
                await loadContext.LoadBOMHierarchyTaskSource.Task;
                Logger.DebugIf(DeepDiagnosticsOn, FormatThreadAndTime()
                            + " Children: LoadChildrenDataAsync(rev:" + loadContext.RevisionID + ") Loaded basic nodes.");

                // Each cancellation check between awaits throws, which lands in the catch below
                // and removes the context.
                loadContext.ThrowIfCancellationRequested();

                // If OnRecieveRawBOMAsync cancelled or faulted this source, the await throws and
                // the whole load fails.
                IEnumerable<ItemRevisionNodeWrapper> unmanagedNodes = await loadContext.LoadAndAddUnmanagedNodesTaskSource.Task;
                allFetchedNodes.AddRange(unmanagedNodes);
                Logger.DebugIf(DeepDiagnosticsOn, FormatThreadAndTime()
                            + " Children: LoadChildrenDataAsync(rev:" + loadContext.RevisionID + ") Added Unmanaged nodes.");

                loadContext.ThrowIfCancellationRequested();

                IEnumerable<ItemRevisionNodeWrapper> itemLinkNodes = await loadContext.LoadItemLinksNodesTaskSource.Task;
                allFetchedNodes.AddRange(itemLinkNodes);
                Logger.DebugIf(DeepDiagnosticsOn, FormatThreadAndTime() 
                            + " Children: LoadItemLinksNodesTaskSource(rev:" + loadContext.RevisionID + ") Added itemlink nodes.");

                loadContext.ThrowIfCancellationRequested();

                // Life-cycle states are loaded before sorting. This touches the nodes themselves,
                // so the returned value is not needed.
                await this.UpdateLifeCyclesAsync(allFetchedNodes);
                Logger.DebugIf(DeepDiagnosticsOn, FormatThreadAndTime()
                            + " Children: LoadChildrenDataAsync(rev:" + loadContext.RevisionID + ") Updated Life Cycles.");

                // Orders the rows by ItemRevision text with the default string comparer, so for
                // example "C1" comes before "R2".
                allFetchedNodes = allFetchedNodes
                                 .OrderBy(node => node.ItemRevision)
                                 .ToList();

                // A completed context stays in loadContexts. That way a repeated SetState with the
                // same IDs does not reload, and the next change of state removes it.
                loadContext.IsCompleted = true;
            }
            catch (Exception e)
            {
                // On any failure or cancellation the context is removed, and whatever nodes were
                // gathered so far are returned.
                Logger.Debug(e);
                Logger.Debug(FormatThreadAndTime() + " Children: LoadChildrenDataAsync(rev:"
                           + loadContext.RevisionID + ") failed.");
                // Remove from load context
                lock (this.loadContexts)
                {
                    this.loadContexts.Remove(loadContext);
                }
            }
            return allFetchedNodes;
        }

        /// <summary>
        /// Gathers the distinct vault GUIDs of the managed nodes. For each vault it fetches all
        /// life cycles and lets every node load its state from them.
        /// </summary>
        private async Task<IEnumerable<ItemRevisionNodeWrapper>> UpdateLifeCyclesAsync(IEnumerable<ItemRevisionNodeWrapper> fetchedNodes)
        {
            List<string> requiredVaultIds = new List<string>();
            foreach (ItemRevisionNodeWrapper node in fetchedNodes.Where(n => n.IsManagedNode))
            {
                string vaultId = node.ItemRevisionVaultGUID;
                // Duplicates are found without regard to case, so "ABC" and "abc" count as one
                // vault and are fetched once.
                if (requiredVaultIds.All(vid => !string.Equals(vid, vaultId, StringComparison.OrdinalIgnoreCase)))
                    requiredVaultIds.Add(vaultId);
            }

            foreach (string requiredVaultId in requiredVaultIds)
            {
                IEnumerable<DXP.IULB_LifeCycleState> allLifeCycles = await this.lifeCyclesProviderService.GetAllLifeCyclesAsync(requiredVaultId, false);
                // Every node, managed or not, is offered each vault's life cycles. LoadState
                // decides which states apply.
                foreach (ItemRevisionNodeWrapper itemRevisionNode in fetchedNodes)
                {
                    itemRevisionNode.LoadState(allLifeCycles);
                }
            }
            return fetchedNodes;
        }

        /// <summary>
        /// Callback for the released BOM data files. It always completes
        /// LoadAndAddUnmanagedNodesTaskSource, either with the BOM rows merged into the hierarchy
        /// nodes or with the hierarchy nodes alone.
        /// </summary>
        private async void OnRecieveRawBOMAsync(object sender, AsyncCallbackEventArgs e)
        {
            DXP.IULB_DataFoldersResult dataFolderResult = e.Result as DXP.IULB_DataFoldersResult;

            // Results whose context is no longer registered, for example after being superseded,
            // are ignored.
            if (!TryGetLoadContext(dataFolderResult, out ChildrenLoadingContext loadContext)) return;

            // The result has arrived, so it is taken off the context's list of outstanding
            // requests.
            loadContext.AsyncResults.Remove(dataFolderResult);

            string releasedBOM = Helpers.ULB_ReleasedFileTypeToString(DXP.TULB_ReleasedFileType.eReleasedFileType_BOM);
            // Keeps only the data folders whose HRID equals the released BOM type name, compared
            // without regard to case.
            List<DXP.IULB_DataFolder> releasedBOMFolders = dataFolderResult.AsEnumerable().Where(df => string.Equals(df.GetHRID(), releasedBOM, StringComparison.OrdinalIgnoreCase)).ToList();

            if (releasedBOMFolders.Any())
            {
                var fc = EDP.Utils.GetEDMS_VaultFileCache();

                try {
                    DXP.IEDM_FileResult fileResult = global::DXP.IEDMS_VaultFileCacheHelper.FindFirstFilePath(fc, Vault, Revision, DXP.TULB_ReleasedFileType.eReleasedFileType_BOM, ".xml");
                    
                    // The BOM is parsed only if the cache lookup succeeded and the file is really
                    // on disk. Otherwise control falls through to the hierarchy-only path below.
                    if (fileResult.GetSuccess() && fileSystemService.FileExists(fileResult.GetFilePath())) {
                        loadContext.ThrowIfCancellationRequested();

                        // Parses the system BOM XML and takes its item list. A null or empty list
                        // also falls through to the hierarchy-only path.
                        List<BomItem> bomList = Melnotro.SystemBOM.SystemBom.Load(fileResult.GetFilePath()).Items;

                        if (bomList != null && bomList.Any()) {
                            // Merges the BOM rows into the hierarchy nodes and ends the callback
                            // once the source is completed.
                            IEnumerable<ItemRevisionNodeWrapper> allNodes = await this.AppendUnmanagedItemsAsync(bomList, loadContext);
                            loadContext.LoadAndAddUnmanagedNodesTaskSource.TrySetResult(allNodes);
                            return;
                        }
                    }
                } catch (OperationCanceledException oe) {
                    Logger.Debug(oe);
                    // Cancels the source, so the awaiting LoadChildrenDataAsync throws and removes
                    // the context.
                    loadContext.LoadAndAddUnmanagedNodesTaskSource.TrySetCanceled();
                    return;
                } catch (Exception exc) {
                    Logger.Debug(exc);
                    // Faults the source with the same exception, so the failure is raised again at
                    // the await in LoadChildrenDataAsync.
                    loadContext.LoadAndAddUnmanagedNodesTaskSource.TrySetException(exc);
                    return;
                }
            } 
            // No usable released BOM exists at this point.
            releasedBOMFolders.Clear();
            releasedBOMFolders = null;

            // Get plain old data from BOM and show
            IEnumerable<ItemRevisionNodeWrapper> nodes = await loadContext.LoadBOMHierarchyTaskSource.Task;
            // Without BOM rows the unmanaged-nodes result is just the hierarchy nodes, so
            // LoadChildrenDataAsync still gets them through this source.
            loadContext.LoadAndAddUnmanagedNodesTaskSource.TrySetResult(nodes);
        }

        /// <summary>
        /// Callback for the item's links. It turns the links into a follow-up request for the
        /// linked child items, or completes LoadItemLinksNodesTaskSource with an empty list.
        /// </summary>
        private void OnReceiveItemLinks(object sender, AsyncCallbackEventArgs e)
        {
            DXP.IULB_ItemLinksResult itemLinkResult = e.Result as DXP.IULB_ItemLinksResult;

            if (TryGetLoadContext(itemLinkResult, out ChildrenLoadingContext loadContext))
            {
                Logger.DebugIf(DeepDiagnosticsOn, FormatThreadAndTime()
                            + " Children: OnReceiveItemLinks(rev:" + loadContext.RevisionID + ") called.");
                loadContext.AsyncResults.Remove(itemLinkResult);
                IEnumerable<DXP.IULB_ItemLink> itemLinks = itemLinkResult.AsEnumerable();
                // With no links there is no follow-up request. The source is completed with an
                // empty list in the else branch, so the await in LoadChildrenDataAsync does not
                // hang.
                if (itemLinks.Count() > 0)
                {
                    // The child item GUIDs are joined with "|" into one request, so two links with
                    // GUIDs A and B give "A|B".
                    string childItemGUIDs = string.Join("|", itemLinks.Select(itemLink => itemLink.GetChildItemGUID()));

                    // Requests the latest revision of each linked child. The request is tagged
                    // with the same async context, so OnReceiveItems finds this load again.
                    loadContext.AsyncResults.Add(
                        global::DXP.IEDMS_VaultHelper.GetItemsByGUID(base.Vault, childItemGUIDs, new global::DXP.TEDMS_GetOptionSet(global::DXP.TEDMS_GetOption.F_lb_LatestRevision), new global::DXP.TEDMS_VaultFlagSet(), CreateCallback(
                            this.OnReceiveItems
                        ), loadContext.AsyncContext));
                }
                else
                {
                    loadContext.LoadItemLinksNodesTaskSource.TrySetResult(new List<ItemRevisionNodeWrapper>());
                }
            }
        }

        /// <summary>
        /// Builds one node per returned child revision and completes LoadItemLinksNodesTaskSource
        /// with them.
        /// </summary>
        private void OnReceiveItems(object sender, AsyncCallbackEventArgs e)
        {
            DXP.IULB_ItemsResult itemResult = e.Result as DXP.IULB_ItemsResult;
            if (TryGetLoadContext(itemResult, out ChildrenLoadingContext loadContext))
            {
                Logger.DebugIf(DeepDiagnosticsOn, FormatThreadAndTime()
                            + " Children: OnReceiveItems(rev:" + loadContext.RevisionID + ") called.");
                loadContext.AsyncResults.Remove(itemResult);

                IEnumerable<DXP.IULB_ItemRevision> childrenRevisions = itemResult.AsEnumerableRevisions();
                List<ItemRevisionNodeWrapper> nodes = new List<ItemRevisionNodeWrapper>();
                foreach (DXP.IULB_ItemRevision childRevision in childrenRevisions)
                {
                    // Nodes start without a hierarchy node and are filled from the revision and
                    // the vault.
                    var node = new ItemRevisionNodeWrapper(null);
                    node.LoadData(childRevision, base.Vault, 1);
                    nodes.Add(node);
                }
                loadContext.LoadItemLinksNodesTaskSource.TrySetResult(nodes);
            }
        }

        /// <summary>
        /// Merges the parsed BOM rows into the hierarchy nodes. Each row is applied to an existing
        /// node with the same unmanaged revision name, comment and description, or to a new node
        /// appended at the end.
        /// </summary>
        private async Task<IEnumerable<ItemRevisionNodeWrapper>> AppendUnmanagedItemsAsync(IList<BomItem> bomItems,
            ChildrenLoadingContext loadContext)
        {
            // Checks for cancellation before and after the wait for the hierarchy, because that
            // wait may be long.
            loadContext.ThrowIfCancellationRequested();

            // Fetch loaded nodes - blocking
            List<ItemRevisionNodeWrapper> mergedNodes = new List<ItemRevisionNodeWrapper>(await loadContext.LoadBOMHierarchyTaskSource.Task);

            loadContext.ThrowIfCancellationRequested();

            // Merge the fetched nodes with the data from BOM
            ItemRevisionNodeWrapper previousNode = null;
            // Rows are applied in BOM order. Each row updates exactly one node.
            foreach (BomItem bomItem in bomItems)
            {
                // This name is what the row is matched against each candidate's ItemRevision.
                string unmanagedNodeName = bomItem.PrepareUnmanagedRevisionName();

                // Here is a need to match nodes by their name and also by a designator, because multiple instance of the same component exists
                Func<ItemRevisionNodeWrapper, bool> predicate =
                    candidate =>
                        candidate.ItemRevision == unmanagedNodeName &&
                        candidate.Comment == bomItem.Comment &&
                        candidate.Description == bomItem.Description;

                // The previous node is tried first, so consecutive rows of the same part go
                // straight to it. For example, two "10k" rows with the same comment and
                // description both load into one node without a second search.
                ItemRevisionNodeWrapper node = (previousNode != null && predicate(previousNode))
                                                ? previousNode
                                                : mergedNodes.FirstOrDefault(predicate);

                // No match means the row is a part not in the hierarchy, so a new unmanaged node
                // is added for it.
                if (node == null)
                {
                    node = new ItemRevisionNodeWrapper(null);
                    mergedNodes.Add(node);
                }
                previousNode = node;
                // Every matching row is loaded into the node, so a node matched several times
                // receives several rows.
                node.LoadData(bomItem);
            }
            return mergedNodes;
        }

        /// <summary>
        ///     Receives the Bill of Materials of the currently given revision. Only curent children are displayed.
        /// </summary>
        private void OnRecieveBOMHierarchy(object sender, AsyncCallbackEventArgs e)
        {
            // Callback for the BOM hierarchy request. Each returned hierarchy node is wrapped and
            // LoadBOMHierarchyTaskSource is completed, which also releases OnRecieveRawBOMAsync
            // and AppendUnmanagedItemsAsync.
            DXP.IULB_ItemRevisionNodesResult childrenRevisions = e.Result as DXP.IULB_ItemRevisionNodesResult;

            if (TryGetLoadContext(childrenRevisions, out ChildrenLoadingContext loadContext))
            {
                Logger.DebugIf(DeepDiagnosticsOn, FormatThreadAndTime()
                            + " Children: OnRecieveBOMHierarchy(rev:" + loadContext.RevisionID + ") called.");
                loadContext.AsyncResults.Remove(childrenRevisions);
                ItemRevisionNodeWrapper[] nodes = childrenRevisions.AsEnumerable()
                                                 .Select(node => new ItemRevisionNodeWrapper(node))
                                                 .ToArray();

                // TrySetResult ignores a source that is already complete, so a repeated callback
                // does no harm.
                loadContext.LoadBOMHierarchyTaskSource.TrySetResult(nodes);
            }
        }
        /// <summary>
        /// Maps a vault async result back to its registered load. A null result, as from a failed
        /// "as" cast, gives false.
        /// </summary>
        private bool TryGetLoadContext(DXP.IEDM_AsyncResult asyncResult, out ChildrenLoadingContext loadContext)
        {
            loadContext = null;

            if (asyncResult != null)
            {
                // The async context carried by the result is the key. Each load creates its own
                // context in SetState.
                DXP.IEDM_AsyncContext asyncContext = global::DXP.IEDM_AsyncResultHelper.GetContext(asyncResult);

                lock (this.loadContexts)
                {
                    // Read under the lock because SetState and the load's failure path change the
                    // list on other threads.
                    loadContext = this.loadContexts.FirstOrDefault(lc => lc.IsSameContext(asyncContext));
                }
            }
            return loadContext != null;
        }

        /// <summary>
        ///     Populates <see cref="Nodes"/>
        /// </summary>
        /// <param name="allNodes">the nodes to push</param>
        /// <param name="loadContext">the load context, as in <see cref="ChildrenLoadingContext.CancellationSource"/></param>
        private void PushDataOntoUi(IEnumerable<ItemRevisionNodeWrapper> allNodes
                                  , ChildrenLoadingContext loadContext)
        {
            // A superseded load returns before touching Nodes, so the newer rows stay in place.
            if (loadContext.CancellationSource.IsCancellationRequested) {
                // Without this check a superseded load would clear Nodes and overwrite the rows of
                // the newer load.
                return;
            }
            // Clear and refill happen inside one suppression block, so the grid is not refreshed
            // item by item.
            using (this.Nodes.DeclareSuppressChangeEventsBlock())

            {
                this.Nodes.Clear();
                try {
                    foreach (var node in allNodes) {
                        this.Nodes.Add(node);
                    }

                    // An empty result sets the no-children message. With rows, the message text
                    // set at load start is left as it is.
                    if (allNodes.Any() == false)
                    {
                        this.MessagePanelDisplayText = string.Format(Translations.Text_ItemHasNoChildren,
                                                                     this.GetCurrentItemName());
                    }
                
                    Logger.DebugIf(DeepDiagnosticsOn, FormatThreadAndTime()
                                   + " Children: Updated UI for Rev: " + loadContext.RevisionID);
                } catch (Exception e) {
                    Logger.Debug(e);
                    Logger.Debug(FormatThreadAndTime()
                                 + " Children: Failed Get request for Rev: " + loadContext.RevisionID);
                }
            }
            // Runs after the suppression block closes, so the summary and AnyNodes see the final
            // Nodes.
            this.UpdateFrameSummary();
            this.OnPropertyChanged("AnyNodes");
        }

        /// <summary>
        ///     Checks whether the current state of the View Model is suitable for trying to load data. <br/>
        ///     Namely: <list type="number">
        ///         <item>The Vault-GUID must be not null or empty</item>
        ///         <item>The Revision-GUID must not be not null or empty</item>
        ///     </list>         
        /// </summary>
        /// <returns><code>true</code> in case all conditions have been met.</returns>
        private bool IsCurrentIDsValid()
        {
            // Blank IDs, containing only whitespace, are treated like missing ones.
            return !string.IsNullOrWhiteSpace(this.VaultID)
                && !string.IsNullOrWhiteSpace(this.RevisionID);
        }

        /// <summary>
        /// Builds and shows the export popup for the current selection. It returns early when the
        /// popup cannot be created or when NotificationTransmiter or Broadcaster is missing.
        /// </summary>
        private void ShowExportDataPopup(Point screenPosition)
        {
            Rt_EDesignData.IEDesignData_VaultAspectItemsPopup popup = this.CreateNewPopup();
            if (popup == null || this.NotificationTransmiter == null || this.Broadcaster == null)
                return;

            InterfaceListDxp selectedItems = new InterfaceListDxp();
            InterfaceListDxp selectedRevisions = new InterfaceListDxp();
            // Only managed nodes that have a revision are included in the selection.
            FillInSelection(selectedItems, selectedRevisions, this.SelectedNodes);

            // A null selection gives a null vault and revision, which are passed on as they are.
            ItemRevisionNodeWrapper wrapper = (ItemRevisionNodeWrapper)this.SelectedNode;
            DXP.IEDMS_Vault itemVault = this.GetItemVault(wrapper);

            DXP.IULB_ItemRevision itemRev = wrapper?.Revision;

            // The items folder is found from the selected items, the revision and the vault of the
            // selected node.
            DXP.IULB_Folder rootFolder = this.GetItemsFolder(selectedItems, itemRev, itemVault, true);

            DXP.IEDMS_GridDataProvider dataProvider = this.CreateAndInitExportDataProvider();

            // The popup gets a fresh export data provider, so its export reads the current Nodes.
            this.ShowPopupExCore(screenPosition, popup, dataProvider, itemVault, rootFolder
                               , selectedItems, selectedRevisions);
        }


        /// <summary>
        /// Each selected node is cast to ItemRevisionNodeWrapper by the foreach. Revisions are
        /// added for all managed nodes with a revision, but items only when their vault and the
        /// item by GUID can be resolved.
        /// </summary>
        private void FillInSelection(InterfaceListDxp selectedItems, InterfaceListDxp selectedRevisions,
            IEnumerable<VaultExplorer.Common.Classes.ItemRevisionNode> selectedNodes)
        {
            foreach (ItemRevisionNodeWrapper node in selectedNodes)
            {
                if (!node.IsManagedNode || !node.HasItemRevision)
                    continue;

                selectedRevisions.Add(node.Revision);

                DXP.IEDMS_Vault itemVault = this.GetItemVault(node);
                if (itemVault != null)
                {
                    DXP.IULB_Item item = global::DXP.IEDMS_VaultHelper.ItemByGUID(itemVault, node.ItemGUID);

                    if (item != null)
                        selectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Unmanaged or missing nodes have no vault, so null is returned. Otherwise the vault is
        /// looked up by the node's vault GUID.
        /// </summary>
        private DXP.IEDMS_Vault GetItemVault(ItemRevisionNodeWrapper wrapper)
        {
            if (wrapper == null || !wrapper.IsManagedNode)
                return null;

            return VaultManager.Instance.GetVault(wrapper.ItemRevisionVaultGUID);
        }

        private string GetCurrentItemName()
        {
            // The revision HRID is preferred, then the item HRID, then an empty string.
            return
                base.Revision?.GetHRID() ?? this.Item?.GetHRID() ?? string.Empty;
        }

        /// <summary>
        /// Always returns true. A blank content type GUID, as for unmanaged BOM rows, is replaced
        /// by the "Unknown Type" placeholder.
        /// </summary>
        protected override bool TryGetContentType<TItem>(TItem node, out string contentType)
        {
            contentType = node.ContentTypeGUID;
            if (string.IsNullOrWhiteSpace(contentType))
            {
                contentType = "Unknown Type";
            }
            return true;
        }

        protected override string ConvertContentTypeGUIDToFriendlyName(string contentTypeGUID)
        {
            string result = base.ConvertContentTypeGUIDToFriendlyName(contentTypeGUID);
            // When the base conversion gives the same "Unknown Type" text used as the placeholder
            // in TryGetContentType, the row is shown as "unmanaged component".
            if (result == "Unknown Type")
            {
                result = "unmanaged component";
            }
            return result;
        }
    }
}
