/*
 * Shows a vault folder's items and their revisions as one flat list, loading them in the
 * background without blocking the UI. SetState resets paging and columns, bumps a request number
 * that it stores on the async context, clears Items and asks the vault for the folder's item
 * count. The count callback stores the total and requests the first page, and the page callback
 * builds a DxpItemsEnumerator that imports rows in growing ranges, posting each later range to the
 * UI dispatcher at idle priority. Each callback and range compares the context's request number
 * with lastRequestNumber and drops its work once a newer SetState has run. Vault notifications
 * (Reload, ProcessDeleteItems, ProcessDeleteRevision) patch rows in place instead of reloading the
 * folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.ColumnSettings;
using Plugins.FolderAspects.FolderBrowseItems.Wpf.Classes;
using Plugins.FolderAspects.FolderBrowseItems.Wpf.Properties;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.Licensing;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Services;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Wpf.Classes;
using VaultExplorer.Common.Wpf.Commands;
using VaultExplorer.Common.Wpf.Interfaces;
using VaultExplorer.Common.Wpf.ViewModels;
using VaultExplorer.Common.Wpf.ViewModels.Columns;
using VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces;

// ReSharper disable once CheckNamespace
namespace Plugins.FolderAspects.FolderBrowseItems.Wpf.Views
{
	public sealed class FolderBrowseItemsViewModel : FolderAspectViewModelBase, ICustomSortHandler
	{
		/// <summary>
		/// Gates the Logger.DebugIf traces in the paging code; while false those messages are not
		/// written.
		/// </summary>
		private const bool DeepDiagnosticsOn = false;
		/// <summary>
		/// Combined with the "ResultProcessed_" prefix to form a context parameter that is set to
		/// False before a page request and True once its result arrives.
		/// </summary>
		private const string GetItemsPerPageForFolderName = "GetItemsPerPageForFolder";
		private const string GetFolderItemsCountName = "GetFolderItemsCount";
		/// <summary>
		/// HRID is used three ways: as the default first column, as the server-side ordering field
		/// of page requests, and as the one field the custom sort handler takes over.
		/// </summary>
		private const string OrderByFieldName = "HRID";
		/// <summary>
		/// Key under which the ordered list of visible column field names is saved per vault GUID.
		/// </summary>
		private const string KeyColumnsSettings = "FolderBrowseItems.GridView.VisibleColumns";
		/// <summary>
		/// Context parameter holding the request number written by SetState; IsRequestOutdated
		/// compares it with lastRequestNumber.
		/// </summary>
		private const string RequestNumberParameter = "__PRIVATE__GetFolderItemsRequestNumber";
		private const string RequestItemActionParameter = "__PRIVATE__VaultActionNotification";
		
		/// <summary>
		/// Holds every defined column, hidden ones included, while Columns holds only the visible
		/// subset; SetColumnsVisibility re-sorts this list by VisibleIndex.
		/// </summary>
		private readonly List<ColumnViewModel> allColumns;
		/// <summary>
		/// Fallback column names passed to the preferences service when nothing has been saved for
		/// the vault.
		/// </summary>
		private readonly List<string> defaultColumnNames;
		/// <summary>
		/// Dispatcher of the constructing thread; the enumerator posts each follow-up range to it.
		/// </summary>
		private readonly Dispatcher uiDispatcher;
		/// <summary>
		/// While busy, selection changes send the folder-selected notification even when the
		/// revision GUID has not changed.
		/// </summary>
		private readonly BusyMonitor forceSelectedNotificationMonitor;

		
		/// <summary>
		/// Started in SetState and stopped in the page callback; the elapsed time is reported as
		/// the "VE.SelectFolder" analytic.
		/// </summary>
		private Stopwatch selectFolderMetrics;

		/// <summary>
		/// Read from the context in InitializePageParams; AllPages picks the page size and
		/// HiddenItems is checked by the enumerator for every item.
		/// </summary>
		private FolderItemsShowInfo lastShowOptions;
		/// <summary>
		/// Page Number and Size sent with each page request; DoLoadElements advances Number by one.
		/// </summary>
		private FolderItemsShowPageInfo showPageInfo;
		private BaseItemWrapper focusedItem;
		private BaseItemWrapper seletedItem;
		private BaseItemWrapper savedSelectedItem;
		private bool isLoading;
		/// <summary>
		/// Total item count from the server, set to -1 until it arrives; hidden, planned and
		/// deleted rows lower it so paging compares loaded items with what can actually be shown.
		/// </summary>
		private int folderItemsAllCount;
		/// <summary>
		/// Raised with Interlocked.Increment and read with Volatile.Read, so only the newest
		/// request is treated as current.
		/// </summary>
		private int lastRequestNumber;

		/// <summary>
		/// Latest page enumerator, kept so ProcessDeleteRevision can reuse its life cycle lookups
		/// for a re-imported revision.
		/// </summary>
		private DxpItemsEnumerator enumerator;
		private bool isTemplatesSettingsPromotionVisible;

		public bool IsLoading
		{
			get { return isLoading; }
			// The message text, add permission and list flag are all computed from isLoading, so
			// each of them is re-notified here.
			set
			{
				isLoading = value;
				OnPropertyChanged("IsLoading");
				OnPropertyChanged("AllowAddItems");
				OnPropertyChanged("MessagePanelDisplayText");
				OnPropertyChanged("ItemListExist");
				
				}
		}


		public ObservableItemsCollection<BaseItemWrapper> Items { get; }
		public ObservableCollection<BaseItemWrapper> SelectedItemsList { get; }
		public ObservableCollectionEx<ColumnViewModel> Columns { get; }

		[Import]
		private IUiService uiService;

		public bool IsTemplatesSettingsPromotionVisible
		{
			get { return isTemplatesSettingsPromotionVisible; }
			set { Set(ref isTemplatesSettingsPromotionVisible, value); }
		}

		

		/// <summary>
		/// True only when the message panel shows the no-items text, that is, whenever loading is
		/// not in progress.
		/// </summary>
		public bool AllowAddItems
		{
			get { return MessagePanelDisplayText == Resources.LabelValue_NoItemsToDisplay; }
		}


		public string MessagePanelDisplayText
		{
			get { return isLoading ? Resources.LabelValue_RetrievingItems : Resources.LabelValue_NoItemsToDisplay; }
		}


		public bool ItemListExist
		{
			// Items raises no notification for this flag; the enumerator raises it after every
			// range and IsLoading raises it too.
			get { return Items.Count > 0; }
		}

	    
		public BaseItemWrapper SelectedItem
		{
			get { return seletedItem; }
			set
			{
				// A notification goes out when forced, when either the old or the new value is
				// null, or when the revision GUIDs differ ignoring case; it also goes out when Set
				// reports a change.
				var isSendNotificationNeeded = forceSelectedNotificationMonitor.IsBusy || seletedItem == null ||
											   value == null ||
											   !string.Equals(seletedItem.GetRevision()?.GetGUID(),
												   value.GetRevision()?.GetGUID(), StringComparison.OrdinalIgnoreCase);
				if (Set(ref seletedItem, value) || isSendNotificationNeeded)
				{
					SendNotificationFolderSelected(value?.GetItem(), value?.GetRevision());
				}
			}
		}

		public BaseItemWrapper FocusedItem
		{
			get { return focusedItem; }
			set { Set(ref focusedItem, value); }
		}

		/// <summary>
		/// Builds the native list from the items of all selected rows, one entry per selected row.
		/// </summary>
		public override InterfaceListDxp GetNativeItems()
		{
			return SelectedItemsList.CreateInterfaceListDxp(item => item.GetItem());
		}

		public override InterfaceListDxp GetNativeRevisions()
		{
			return SelectedItemsList.CreateInterfaceListDxp(item => item.GetRevision());
		}
		
		public override IULB_Item GetSelectedNativeItem()
		{
			return SelectedItem?.GetItem();
		}

		public override IULB_ItemRevision GetSelectedNativeRevision()
		{
			return SelectedItem?.GetRevision();
		}

		#region ICommand's
		public ICommand DropCommand { get; private set; }
		public ICommand ContextMenuCommand { get; private set; }
		public ICommand AddNewItemCommand { get; private set; }
		public ICommand LoadElementCommand { get; private set; }
		public ICommand CloneItemRevisionCommand { get; private set; }
		public ICommand CreateNewBinaryItemCommand { get; }
		public ICommand OpenTemplateSettingsCommand { get; }
		#endregion

		#region Ctor
		/// <summary>
		/// The default columns are added to allColumns and Columns here; the State column's vault
		/// check therefore runs once, against whatever Vault holds at construction.
		/// </summary>
		public FolderBrowseItemsViewModel()
		{
			allColumns = new List<ColumnViewModel>();
			defaultColumnNames = new List<string>();
			uiDispatcher = Dispatcher.CurrentDispatcher;
			forceSelectedNotificationMonitor = new BusyMonitor();
			Items = new ObservableItemsCollection<BaseItemWrapper>();
			SelectedItemsList = new ObservableCollection<BaseItemWrapper>();
			Columns = new ObservableCollectionEx<ColumnViewModel>();
			DropCommand = new AsyncCommand<TreeListViewDragCommandParameter>(DoDropExternalData, CanDropExternalData);
			ContextMenuCommand = new GridEventCommand(DoContextMenu);
			AddNewItemCommand = new RelayCommand<object>(DoAddNewItem);
			LoadElementCommand = new RelayCommand<object>(DoLoadElements);
			CloneItemRevisionCommand = new RelayCommand<object>(DoCloneItemRevision);
			// Enabled only while no load is running and the dragged data passes the same file
			// check used for drop targets.
			CreateNewBinaryItemCommand = new AsyncCommand<DragCommandParameterBase>(DoCreateNewBinaryItem, args => AllowAddItems && CanDropExternalData(args));
			OpenTemplateSettingsCommand = new SimpleCommand(DoOpenTemplateSettings);

			foreach (var column in GetDefaultColumns())
			{
				defaultColumnNames.Add(column.FieldName);
				allColumns.Add(column);
				Columns.Add(column);
			}
		}
		#endregion

		/// <summary>
		/// Calls with a null vault, folder or context are ignored. The folder match and
		/// vaultChanged are evaluated before base.SetState, because that call replaces Folder and
		/// Vault. The new request number is written to the context after the base call, so
		/// callbacks still running for earlier contexts see themselves as outdated and stop.
		/// </summary>
		public override async Task SetState(IEDMS_Vault vault, IULB_Folder folder, IEDM_AsyncContext context)
		{
			if (vault == null || folder == null || context == null)
			{
				return;
			}

			selectFolderMetrics = Stopwatch.StartNew();
			Helpers.PrintContext(context, " -- NewFolderBrowse.WPF ");
			if (Folder != null  && Folder.GetGUID() == folder.GetGUID())
				savedSelectedItem = seletedItem;
			else
				savedSelectedItem = null;
			var vaultChanged = Vault != vault;
			await base.SetState(vault, folder, context);

			var requestNumber = Interlocked.Increment(ref lastRequestNumber);
			context.SetParameter(RequestNumberParameter, requestNumber.ToString());

			// With -1, DoLoadElements never finds more data, because a loaded count cannot be
			// below -1; paging starts only after the count callback sets the real total.
			folderItemsAllCount = -1;
			InitializePageParams();
			// Columns are rebuilt from saved preferences only when the vault changed or no column
			// is visible yet.
			SetColumnsVisibility(vaultChanged);
			// Clearing inside the suppress block keeps the grid from processing a change for each
			// removed row.
			using (Items.DeclareSuppressChangeEventsBlock())
			{
				Items.Clear();
			}
			// Starts the asynchronous chain: count callback, then page request, then ranged
			// enumeration.
			GetFolderItemsCount(vault, folder, context);
		    SetIsTemplatesSettingsPromotionVisible(folder.GetFolderTypeGUID());
		}

	    /// <summary>
	    /// Non-notification arguments are ignored. A folder selection without filtered navigation
	    /// reloads the whole folder; any other action refreshes only the item named by the ItemGUID
	    /// parameter.
	    /// </summary>
	    public override async Task Reload(object argNotification)
	    {
	        if (!(argNotification is IVEN_Revision_VaultAction notification))
	            return;

	        if (notification.GetAction() == TVaultActionNotification.VA_FolderSelected && !IsNavigationOptionFilteredSet(Context))
	        {
	            await SetState(Vault, Folder, Context);
	            return;
	        }

	        var parameters = notification.GetParameters();
	        if (!string.IsNullOrEmpty(parameters))
	        {
	            var itemGuid = ParseParametersHelper.GetFirstValue(parameters, "ItemGUID", StringComparison.Ordinal);
	            RefreshItem(itemGuid);
	        }
	    }
		
		/// <summary>
		/// The parameters hold either an ItemGUID entry or a comma-separated list of item GUIDs;
		/// when no ItemGUID value is found, the raw string is split on commas, so "g1,g2" deletes
		/// both items and their revision rows.
		/// </summary>
		public override void ProcessDeleteItems(object argNotification)
		{
			var result = argNotification;
			var ven = result as IVEN_Revision_VaultAction;
			var parameters = ven?.GetParameters();
		
			if (!string.IsNullOrWhiteSpace(parameters))
			{
				// parameter may contain the item GUID or a list of item GUIDs separated by ','
				var itemGuid = ParseParametersHelper.GetFirstValue(parameters, "ItemGUID", StringComparison.Ordinal);
				if (!string.IsNullOrWhiteSpace(itemGuid))
					parameters = itemGuid;
				var itemsList = parameters.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				if (itemsList.Length == 0)
					return;
				// Captured before deletion; if the selected row is removed, SelectItem finds no
				// match and falls back to the first remaining row, or to null when the list is
				// empty.
				var selectedGUID = SelectedItem?.GUID;
				var isSelectionNeeded = false;
				foreach (var guid in itemsList)
				{
					// The filter always returns true, so every match is removed; it is used only
					// to notice whether the selected GUID was among the removed rows.
					DeleteItem(guid, guid2 =>
					{
						if (string.Equals(guid2, selectedGUID, StringComparison.OrdinalIgnoreCase))
							isSelectionNeeded = true;
						return true;
					});
				}
				if (isSelectionNeeded)
					SelectItem(selectedGUID);
			}
		}

	    /// <summary>
	    /// VisibleIndex values are fixed from 0 to 5; when the vault's lifecycle check fails, no
	    /// State column is yielded and index 4 is left unused.
	    /// </summary>
	    private IEnumerable<ColumnViewModel> GetDefaultColumns()
		{
			yield return new ColumnViewModel
			{
				VisibleIndex = 0,
				FieldName = OrderByFieldName,
				Header = Resources.GridColumn_RevisionId,
				SortMode = GridColumnSortMode.Value
			};

			yield return new ColumnViewModel
			{
				VisibleIndex = 1,
				FieldName = "RevisionID",
				Header = Resources.GridColumn_Revision,
				SortMode = GridColumnSortMode.Value
			};

			yield return new ColumnViewModel
			{
				VisibleIndex = 2,
				FieldName = "Comment",
				Header = Resources.GridColumn_Comment,
				SortMode = GridColumnSortMode.Value
			};

			yield return new SingleLineTextColumnViewModel
			{
				VisibleIndex = 3,
				FieldName = "Description",
				Header = Resources.GridColumn_Description,
				SortMode = GridColumnSortMode.Value
			};

			if (EDMS.MelnotroAfsLifecycleIsAllowed(Vault))
			{
				yield return new CustomCellTemplateColumnViewModel
				{
					VisibleIndex = 4,
					FieldName = "State",
					Header = Resources.GridColumn_State,
					CellTemplateName = "OptimizedStateWithSquareCellTemplate",
					SortMode = GridColumnSortMode.Value
				};
			}

			yield return new ColumnViewModel
			{
				VisibleIndex = 5,
				FieldName = "Note",
				Header = Resources.GridColumn_Note,
				SortMode = GridColumnSortMode.Value
			};
		}

	    private void SetIsTemplatesSettingsPromotionVisible(string folderTypeGUID)
	    {
	        // Uses exact, case-sensitive string equality against four folder type GUIDs; a null or
	        // any other value hides the promotion.
	        IsTemplatesSettingsPromotionVisible = folderTypeGUID == "F4AAB530-FDFE-4327-B7CD-2D8532F81E8D" ||
	                                              folderTypeGUID == "AF814A4D-BFB7-4C2E-ABD5-479EF0A03DDC" ||
	                                              folderTypeGUID == "F1BC5252-E4AD-481A-81D8-18F3169E9C4A" ||
	                                              folderTypeGUID == "53BD8448-E207-438A-9662-5EEB050EBDA9";
	    }

		/// <summary>
		/// Events without a screen position are ignored; a right-click on a column header opens the
		/// column chooser, and one elsewhere opens the export popup.
		/// </summary>
		private void DoContextMenu(GridCommandParameterBase parameter)
		{
			if (parameter is GridViewCommandParameter par)
			{
				if (!par.ScreenPosition.HasValue)
					return;

				if (par.InColumnHeader)
					ShowSelectColumnsPopup(par.ScreenPosition.Value);
				else
					ShowExportDataPopup(par.ScreenPosition.Value);
			}
		}

		/// <summary>
		/// Only sends the notification and leaves SelectedItem unchanged; a hit on a non-item row,
		/// or no hit, does nothing, and reselecting the same revision stays silent unless forced.
		/// </summary>
		protected override void DoProcessSelectionChanged(GridCommandParameterBase parameter)
		{
			var selectedItem = parameter?.HitItem as BaseItemWrapper;
			if (selectedItem == null)
				return;

			// Notify the master about a new item has been chosen.

			if (forceSelectedNotificationMonitor.IsBusy || !string.Equals(
				    seletedItem?.GetRevision()?.GetGUID(), selectedItem.GetRevision()?.GetGUID(), StringComparison.OrdinalIgnoreCase))

			{
				SendNotificationFolderSelected(selectedItem?.GetItem(), selectedItem?.GetRevision());
			}
		}

		/// <summary>
		/// Declared async void, so the caller cannot await it or observe exceptions thrown by
		/// SetState.
		/// </summary>
		public override async void Refresh()
		{
			await SetState(Vault, Folder, Context);
		}

		/// <summary>
		/// With a null sender, the popup opens at the default point (0,0).
		/// </summary>
		private void DoAddNewItem(object sender)
		{
			var point = new Point();
			if (sender != null)
			{
				point = uiService.GetScreenPosition(sender);
			}
			ShowAddNewItemPopup(point);
		}

		/// <summary>
		/// The dialog edits clones of the columns, so cancelling leaves the live columns untouched;
		/// on change the new order is saved and SetColumnsVisibility(true) rebuilds Columns from
		/// that saved list.
		/// </summary>
		protected override void SelectColumnsImpl()
		{
			// clone columns, because we just want to preview and select available columns.
			var clones = allColumns.Select(column => column.CloneVisibilityModel()).OrderBy(c => c).ToList();
			using (ColumnsUpdateMonitor.DeclareBusyBlock())
			{
				var modified = ColumnsConfigurationService.ConfigureSelectedColumns(clones, Vault);
				if (modified)
				{
					var orderedColumns = clones.Where(x => x.Visible).OrderBy(x => x).ToList();
					PersistChangedColumnsImpl(orderedColumns);
					SetColumnsVisibility(true);
				}
			}
		}

		/// <summary>
		/// Hides and removes any visible column that is missing from the new list; newly chosen
		/// columns are added later, when the saved names are read back.
		/// </summary>
		protected override void PersistChangedColumnsImpl(IEnumerable<ColumnVisibilityViewModel> orderedColumns)
		{
			foreach (var column in allColumns)
			{
				if (!orderedColumns.Any(vc => vc.FieldName == column.FieldName) && column.Visible)
				{
					column.Visible = false;
					Columns.Remove(column);
				}
			}

			// The saved order of names later becomes each column's VisibleIndex.
			var clientViewColumns = orderedColumns.Select(ci => ci.FieldName).ToList();
			UserPreferencesService.SetVisibleColumns(Vault.GetVaultGUID(), KeyColumnsSettings, clientViewColumns);
		}
		
		/// <summary>
		/// Only ItemWrapper rows are counted, not revision rows, so with 150 items loaded and a
		/// total of 400 the next page (Number 1) is requested, unless a load is already running.
		/// </summary>
		private void DoLoadElements(object args)
		{
			// It is expected that newItems would be loaded only in multipage mode.
			var isMoreDataExisted = Items.OfType<ItemWrapper>().Count() < folderItemsAllCount;
			if (isMoreDataExisted && !IsLoading)

			{
				showPageInfo.Number++;
				LoadFolderItems(Vault, Folder, Context);
			}
		}

		/// <summary>
		/// Removes the finished request from the pending list and records the selection GUID before
		/// processing. onComplete runs only after the enumerator's last range, which may be several
		/// dispatcher turns later, and clears IsLoading in every case.
		/// </summary>
		private void OnGetFolderItemsRecieveResult(object sender, AsyncCallbackEventArgs e)
		{
			var result = e.Result as IULB_ItemsResult;
			if (e.Result is IEDM_AsyncResult asyncResult)
			{
				AsyncResultList.Remove(asyncResult);
			}

			if (result == null)
				return;

			var lastSelectedItem = SelectedItem?.GUID ?? string.Empty;

			SetResultProcessed(result, GetItemsPerPageForFolderName);
			Action<object> onComplete = state =>
			{
				try
				{
					var context = result.GetContext();
					// Prefers the focus revision passed by navigation, then the earlier selection;
					// if no row matches, the first row is selected, or null for an empty list.
					var focusRevisionID = context.GetParameter("Nav_FocusRevisionGUID", lastSelectedItem) ?? lastSelectedItem;
					var seletedItem = !string.IsNullOrWhiteSpace(focusRevisionID)
						? Items.FirstOrDefault(rev => rev.GUID == focusRevisionID) ?? Items.FirstOrDefault()
						: Items.FirstOrDefault();

					SelectedItem = seletedItem;
					FocusedItem = seletedItem;
				}
				finally
				{
					IsLoading = false;
				}
			};

			// Errors from validating the result are logged and shown, and IsLoading is reset here
			// because onComplete will not run for them.
			try
			{
				ProcessFolderItemsResult(e, onComplete);
			}
			catch (Exception ex)
			{
				Logger.Debug(ex);
				EDMS.ShowError(ex.Message);
				IsLoading = false;
			}

			// Timing stops when the callback returns, while enumeration of later ranges may still
			// be pending.
			selectFolderMetrics.Stop();
			AnalyticsMonitorService.TrackFeatureValueAnalytic("VE.SelectFolder", selectFolderMetrics.ElapsedMilliseconds);
		}

		/// <summary>
		/// Only file-drop data is accepted; the helper then decides whether those files suit this
		/// folder and the allowed drop effects.
		/// </summary>
		private bool CanDropExternalData(DragCommandParameterBase args)
		{
			var data = args.Data.GetData(DataFormats.FileDrop) as string[];
			return data != null
				&& ExternalDropHelper.TryGetDragFiles(Folder, args.AllowedEffects, data, out var _);
		}

		/// <summary>
		/// Files dropped on a row are uploaded against that row's revision, or with a null revision
		/// when no row was hit; the list is reloaded only when the upload succeeds.
		/// </summary>
		private async Task DoDropExternalData(TreeListViewDragCommandParameter args)
		{
			var revision = (args.ViewCommandParameter.HitItem as BaseItemWrapper)?.GetRevision();
			var files = args.Data.GetData(DataFormats.FileDrop) as string[];
			if (!ExternalDropHelper.TryUploadFreeBinaryExternalFiles(Folder, Vault, args.AllowedEffects, files, revision))
			{
				Logger.Debug("Cannot drop binary item content!");
				return;
			}
			await Reload();
		}

		/// <summary>
		/// Same upload path as a drop, but with no target revision.
		/// </summary>
		private async Task DoCreateNewBinaryItem(DragCommandParameterBase args)
		{
		    var files = args.Data.GetData(DataFormats.FileDrop) as string[];
			if (!ExternalDropHelper.TryUploadFreeBinaryExternalFiles(Folder, Vault, args.AllowedEffects, files))
			{
				Logger.Debug("Cannot create new binary item from content!");
				return;
			}
			await Reload();
		}

	    private void DoOpenTemplateSettings()
	    {
	        const string ckCommand = "SetupPreferences";
	        // Passed by reference because LaunchCommand takes its argument string as a ref
	        // parameter.
	        var ckArguments = "Server=WorkspaceManager|PageName=Templates";
	        DXP.GlobalVars.Client.GetCommandLauncher().LaunchCommand(ckCommand, ref ckArguments);
	    }

    #region Private impl
    /// <summary>
    /// Skips the rebuild without a vault or folder, or when columns already exist and no change is
    /// forced. Saved names become VisibleIndex values: for a saved list ["Comment", "HRID"],
    /// Comment gets 0, HRID gets 1 and every other column gets -1, so after sorting only those two
    /// columns are added, in that order. When no column carries a sort order, HRID, or else the
    /// first visible column, is sorted ascending.
    /// </summary>
    private void SetColumnsVisibility(bool forceChange = false)
		{
			if (Vault == null || Folder == null || !forceChange && Columns.Count > 0)
				return;

			using (ColumnsUpdateMonitor.DeclareBusyBlock())
			using (Columns.DeclareSuppressChangeEventsBlock())
			{
				Columns.Clear();
				var visibleColumns = UserPreferencesService.GetVisibleColumns(Vault.GetVaultGUID(), KeyColumnsSettings, Vault, defaultColumnNames);
				// When the preferences return nothing, Columns stays empty after the Clear above.
				if (visibleColumns != null && visibleColumns.Any())
				{
					foreach (var column in allColumns)
					{
						column.VisibleIndex = visibleColumns.IndexOf(column.FieldName);
					}
					allColumns.Sort();
					foreach (var column in allColumns)
					{
						if (column.VisibleIndex != -1)
						{
							Columns.Add(column);
						}
					}
					if (!Columns.Any(c => c.SortOrder != GridColumnSortOrder.None))
					{
						(Columns.FirstOrDefault(c => c.FieldName == OrderByFieldName) ?? Columns.First()).SortOrder = GridColumnSortOrder.Ascending;
					}
				}
			}
		}

		/// <summary>
		/// The processor always returns true, so the enumerator keeps going; rows hidden by the
		/// revision filter are not added, and they lower the total so paging stays accurate.
		/// </summary>
		private void ProcessFolderItemsResult(AsyncCallbackEventArgs e, Action<object> onComplete)
		{
			enumerator = GetItemsResultEnumerator(e);
			enumerator.Completed = onComplete;
			enumerator.ItemProcessor = (dxpItem, dxpItemRevisions, dxpLifeCycleStates, stateProvider, isItemVisible) =>
			{
				if (isItemVisible)
				{
					AddNewItemWithRevisions(dxpItem, dxpItemRevisions, dxpLifeCycleStates, stateProvider);
				}
				else
				{
					folderItemsAllCount--;
				}
				return true;
			};
			// we have to filter the items since they won't be filtered by database on item access
			enumerator.Filter = item => LicenseAccessibility.IsItemAllowed(item, Vault);

			enumerator.EnumerateNextRange();
		}

		/// <summary>
		/// The content type of the first revision picks the wrapper types for the item row and all
		/// of its revision rows. Rows whose PrimaryKey is already in the list are skipped, so
		/// importing the same item twice adds nothing.
		/// </summary>
		private void AddNewItemWithRevisions(IULB_Item dxpItem,
			IList<KeyValuePair<string, IULB_ItemRevision>> dxpItemRevisions,
			ILookup<string, IULB_LifeCycleStateChange> dxpLifeCycleStates,
			System.Func<string, IULB_LifeCycleState> stateProvider)
		{
			// First() cannot fail here, because the enumerator calls the processor only when the
			// item has at least one revision.
			var contentTypeGUID = dxpItemRevisions.First().Value.GetContentTypeGUID();

			var folderItem = ItemUniquenessHelper.CreateItemWrapper(contentTypeGUID);
			folderItem.Import(Vault, dxpItem, dxpItemRevisions, dxpLifeCycleStates, stateProvider);
			// Items in a planned state are dropped when that exclusion applies, and the total is
			// reduced to match.
			if (NeedExcludePlannedRevisions(false) && ItemStateHelper.IsPlannedStateName(folderItem.State))
			{
				folderItemsAllCount--;
				return;
			}

			if (Items.All(l => l.PrimaryKey != folderItem.PrimaryKey))
			{
				Items.Add(folderItem);
			}

			foreach (var dxpItemRevision in dxpItemRevisions)
			{
				var itemRevision = ItemUniquenessHelper.CreateRevisionWrapper(contentTypeGUID);
				itemRevision.Import(Vault, dxpItem, dxpItemRevision.Value, dxpLifeCycleStates, stateProvider);

				if (Items.All(l => l.PrimaryKey != itemRevision.PrimaryKey))
				{
					Items.Add(itemRevision);
				}
			}
		}

		/// <summary>
		/// A wrong result type, a missing result or a failed result throws. For an outdated
		/// context, an enumerator with CanContinue false and no items is returned, so its first
		/// EnumerateNextRange goes straight to Completed.
		/// </summary>
		private DxpItemsEnumerator GetItemsResultEnumerator(AsyncCallbackEventArgs e)
		{
			if (!(e.Result is IULB_ItemsResult resultItems))
				throw new InvalidCastException(nameof(e.Result));
			if (resultItems.GetResult() == null)
				throw new InvalidOperationException("Search result is empty");
			if (!resultItems.GetResult().GetSuccess())
				throw new InvalidOperationException(resultItems.GetResult().GetMessage());

			var context = resultItems.GetContext();
			var enumerator = new DxpItemsEnumerator(this) { AsyncContext = context };
			if (IsRequestOutdated(context))
			{
				// request asked to cancel.
				enumerator.CanContinue = false;
				return enumerator;
			}

			Logger.DebugIf(DeepDiagnosticsOn, $"({context.GetParameter(RequestNumberParameter, "-1")}) FolderItems: Get Enumerate state ...");
			enumerator.Items = resultItems.GetItems();
			// Revisions are grouped by item GUID and life cycle changes by revision GUID, so each
			// item's data can be found without scanning the whole result.
			enumerator.RevisionsLookup = resultItems.GetItemRevisions().ConvertToLookup(item => item.GetItemGUID());
			enumerator.LifeCycleStatesLookup = resultItems.GetLifeCycleStateChanges().ConvertToLookup(item => item.GetItemRevisionGUID());

			var count = enumerator.Items.GetCount();
			var revsCount = resultItems.GetItemRevisions().GetCount();
			// State lookups are cached by GUID, ignoring case, only when there are more than 10
			// revisions; otherwise the provider stays null.
			if (revsCount > 10)
			{
				var stateCache = new Dictionary<string, IULB_LifeCycleState>(StringComparer.OrdinalIgnoreCase);
				enumerator.LifeCycleStateProvider = stateGuid =>
				{
					if (!stateCache.TryGetValue(stateGuid, out var state))
					{
						stateCache[stateGuid] = state = Vault.LifeCycleStateByGUID(stateGuid);
					}
					return state;
				}; 
			}

			Logger.DebugIf(DeepDiagnosticsOn, $"({context.GetParameter(RequestNumberParameter, "-1")}) FolderItems: Enumerate {count} items...");
			// Room is reserved for one row per item plus one per revision.
			Items.SetCapacity(count + revsCount);

			return enumerator;
		}

		private async void LoadExportedDataEventHandler(List<string> argColumns, EventHandler<DataSourceEventArgs> eventHandlerProcessData)
		{
			if (eventHandlerProcessData == null || Vault == null)
				return;

			var loader = new ExportDataProvider(eventHandlerProcessData);
			// The rows are copied before the await, so later changes to Items do not affect the
			// export.
			var items = new List<BaseItemWrapper>(Items);
			await loader.LoadData(argColumns, items);
		}

		protected override IEDMS_GridDataProvider CreateAndInitExportDataProvider()
		{
			var cols = new DictionaryWideString();
			foreach (var item in allColumns.OrderBy(i => i))
			{
				// Each column's visibility is passed as the "True" or "False" string, in column
				// sort order.
				cols.NewPair(item.FieldName, item.Visible.ToString(), out var _);
			}
			var dataProvider = new GridViewDataProvider();
			dataProvider.OnGetData += LoadExportedDataEventHandler;
			dataProvider.SetColumns(cols);

			return dataProvider;
		}

		/// <summary>
		/// Returns an empty filter unless filtered navigation is set and the focused GUID resolves
		/// to an item, in which case that item's HRID limits the requests.
		/// </summary>
		private string GetItemHRIDFilter(IEDMS_Vault vault, IEDM_AsyncContext context)
		{
			if (!IsNavigationOptionFilteredSet(context))
				return string.Empty;

			var focusedRevisionGuid = GetFocusedItemID(context);
			if (string.IsNullOrWhiteSpace(focusedRevisionGuid))
				return string.Empty;

			var focusedItem = GetFirstItemByGuid(focusedRevisionGuid, vault, context, GetItemOptions());
			return focusedItem?.GetHRID() ?? string.Empty;
		}

		private void GetFolderItemsCount(IEDMS_Vault vault, IULB_Folder folder, IEDM_AsyncContext context)
		{
			if (vault == null || folder == null || context == null)
				return;

			var itemHridFilter = GetItemHRIDFilter(vault, context);
			var flags = Helpers.GetVaultFlagsFromContext(context);
			vault.GetFolderItemsCount(folder.GetGUID(), ContentTypeFilter, itemHridFilter, 
				string.Empty, string.Empty, GetItemOptions(), flags, CreateCallback(OnGetFolderItemsCountRecieveResult), context);
		}

		private void OnGetFolderItemsCountRecieveResult(object sender, AsyncCallbackEventArgs e)
		{
			var result = e.Result as IEDM_ItemsCountResult;
			IEDM_AsyncContext context = null;
			// The context is taken from the result, so the page request keeps the request number
			// that SetState wrote.
			if (result != null && !IsRequestOutdated(context = result.GetContext()))
			{
				SetResultProcessed(result, GetFolderItemsCountName);

				folderItemsAllCount = result.GetItemsCount();
				// Start Loading per Page
				LoadFolderItems(Vault, Folder, context);
			}
		}

		private string FormatResultProcessedParameterKey(string requestId)
		{
			return "ResultProcessed_" + requestId;
		}

		private void SetResultProcessed(IEDM_AsyncResult result, string requestId)
		{
			if (!string.IsNullOrEmpty(requestId) && result != null)
			{
				result.GetContext()?.SetParameter(FormatResultProcessedParameterKey(requestId), bool.TrueString);
			}
		}

		private string ContentTypeFilter
		{
			get { return FolderDetailsFrame?.GetContentTypeFilter() ?? string.Empty; }
		}

		/// <summary>
		/// A missing parameter reads as "-1", and a null context gives null, which fails to parse;
		/// both count as outdated. For example, after two SetState calls lastRequestNumber is 2, so
		/// callbacks carrying "1" are dropped.
		/// </summary>
		private bool IsRequestOutdated(IEDM_AsyncContext context)
		{
			return !int.TryParse(context?.GetParameter(RequestNumberParameter, "-1"), out var requestNumber)
				   || Volatile.Read(ref lastRequestNumber) != requestNumber;
		}

		/// <summary>
		/// Pending requests are cancelled first, so an older page callback cannot arrive after a
		/// newer one. The folder GUID can be replaced by the navigation parent folder parameter.
		/// </summary>
		private void LoadFolderItems(IEDMS_Vault vault, IULB_Folder folder, IEDM_AsyncContext context)
		{
			AsyncResultList.CancelAndClearAll();

			if (IsRequestOutdated(context))
			{
				return;
			}

			IsLoading = true;
			Logger.DebugIf(DeepDiagnosticsOn, $"{context.GetParameter(RequestNumberParameter, "-1")} FolderItems: Start request for new page: {showPageInfo}");

			var folderGuid = context.GetParameter("Nav_ParentFolderGUID", folder.GetGUID());
			context.SetParameter(FormatResultProcessedParameterKey(GetItemsPerPageForFolderName), bool.FalseString);

			var itemHridFilter = GetItemHRIDFilter(vault, context);
			var flags = Helpers.GetVaultFlagsFromContext(context);
			AsyncResultList.Add(vault.GetItemsPerPageForFolderOrdering(folderGuid,
				ContentTypeFilter, itemHridFilter, string.Empty, string.Empty,
				OrderByFieldName, 
				GetItemOptions(), flags, CreateCallback(OnGetFolderItemsRecieveResult),
				context, showPageInfo.Number, showPageInfo.Size));
		}

		/// <summary>
		/// Size -1 requests every item at once; otherwise pages hold 150 items, starting from page
		/// 0.
		/// </summary>
		private void InitializePageParams()
		{
			lastShowOptions = Context.GetShowFolderOptions();
			showPageInfo.Size = lastShowOptions.AllPages ? -1 : 150;
			showPageInfo.Number = 0;
		}
		
		
		/// <summary>
		/// Pending requests are cancelled, and the refresh uses the current Context, so the
		/// callback's request number matches and it is not treated as outdated.
		/// </summary>
		private void RefreshItem(string itemGUID)
		{
			if (string.IsNullOrWhiteSpace(itemGUID))
				return;
			AsyncResultList.CancelAndClearAll();
			DXP.TEDMS_VaultFlagSet flagsAlreadyLocked = new DXP.TEDMS_VaultFlagSet(DXP.TEDMS_VaultFlag.EDMVF_RESERVED1);
			this.AsyncResultList.Add(this.Vault.GetItemsByGUID(itemGUID, GetItemOptions(), flagsAlreadyLocked, 
				CreateCallback(OnGetItemsByGUID), Context));
		}

		/// <summary>
		/// Errors are logged and dropped. Only when the result is current, can continue and
		/// filtered navigation is set does it reselect: the item's last revision if the
		/// Nav_FocusRevisionNode parameter is true, otherwise the item itself. The processor
		/// removes the existing rows and re-imports them.
		/// </summary>
		private void OnGetItemsByGUID(object sender, AsyncCallbackEventArgs e)
		{
			// This call back assumes that at most 1 result is returned because we filtered by item guid
			var selectedGUID = SelectedItem?.GUID;
			var isSelectionNeeded = false;
			DxpItemsEnumerator enumerator;
			try
			{
				enumerator = GetItemsResultEnumerator(e);
			}
			catch (Exception ex)
			{
				Logger.Debug(ex);
				return;
			}
			if (!IsRequestOutdated(enumerator.AsyncContext) && enumerator.CanContinue && IsNavigationOptionFilteredSet(enumerator.AsyncContext))
			{
				isSelectionNeeded = true;
				// Takes the first entry of the result, relying on the lookup by a single item
				// GUID.
				var item = (IULB_Item)enumerator.Items.First();

				if (bool.TryParse(enumerator.AsyncContext.GetParameter("Nav_FocusRevisionNode", bool.FalseString),
					out var focusRevisions) && focusRevisions)
				{
					var itemRevisions = BaseItemWrapper.GetRevisionsForItem(item.GetGUID(), enumerator.RevisionsLookup);
					selectedGUID = itemRevisions.Last().Value.GetGUID();
				}
				else
				{
					selectedGUID = item.GetGUID();
				}
			}

			enumerator.Completed = obj =>
			{
				if (isSelectionNeeded)
				{
					// Forcing the notification makes the master pane update even when the same
					// revision is selected again.
					using (forceSelectedNotificationMonitor.DeclareBusyBlock())
					{
						SelectItem(selectedGUID);
						FocusedItem = SelectedItem;
					}
				}
			};
			enumerator.ItemProcessor = (dxpItem, dxpItemRevisions, dxpLifeCycleStates, stateProvider, isItemVisible) =>
			{
				var itemGUID = dxpItem.GetGUID();
				var existingItem = Items.FirstOrDefault(i => string.Equals(i.GUID, itemGUID, StringComparison.OrdinalIgnoreCase));
				if (existingItem != null)
				{
					// The removal can hit the selected row, in which case the selection is
					// restored in Completed.
					DeleteItem(existingItem.GUID, guid =>
					{
						if (string.Equals(guid, selectedGUID, StringComparison.OrdinalIgnoreCase))
							isSelectionNeeded = true;
						return true;
					});
					// Cancels the decrement made by DeleteItem, because the item is being replaced
					// rather than removed.
					folderItemsAllCount++;
				}

				if (isItemVisible)
				{
					AddNewItemWithRevisions(dxpItem, dxpItemRevisions, dxpLifeCycleStates, stateProvider);
				}
				else
				{
					folderItemsAllCount--;
				}
				// Returning false ends the current range's loop after this item.
				return false;
			};
			enumerator.Filter = item => LicenseAccessibility.IsItemAllowed(item, Vault);
			enumerator.EnumerateNextRange();
		}


		/// <summary>
		/// Matches GUIDs ignoring case and falls back to the first row, or to null when Items is
		/// empty.
		/// </summary>
		private void SelectItem(string selectedItemGUID)
		{
			SelectedItem =
				Items.FirstOrDefault(i => string.Equals(i.GUID, selectedItemGUID, StringComparison.OrdinalIgnoreCase))
				?? Items.FirstOrDefault();
		}

		private void DeleteItem(string itemGUID)
		{
			DeleteItem(itemGUID, guid => true);
		}
		
		/// <summary>
		/// Whitespace GUIDs are ignored. For an item row, its revision rows, whose ForeignKey
		/// equals the item's PrimaryKey, are removed first; the array copy lets rows be removed
		/// while the query is being walked. Only the matched row lowers the total, and the filter
		/// can keep any row.
		/// </summary>
		private void DeleteItem(string itemGUID, Predicate<string> filter)
		{
			if (string.IsNullOrWhiteSpace(itemGUID))
				return;
			var item = Items.FirstOrDefault(x => string.Equals(x.GUID, itemGUID, StringComparison.OrdinalIgnoreCase));
			if (item != null)
			{
				if (item is ItemWrapper)
				{
					// remove linked revision item
					foreach (var child in Items.Where(i => string.Equals(i.ForeignKey, item.PrimaryKey, StringComparison.OrdinalIgnoreCase)).ToArray())
					{
						if (filter(child.GUID))
							Items.Remove(child);
					}
				}
				if (filter(item.GUID))
				{
					Items.Remove(item);
					folderItemsAllCount--;
				}
			}
		}
		

		/// <summary>
		/// Imports a native result in ranges on the UI dispatcher, so large folders load without
		/// freezing the UI. Index marks the next item to read, and CanContinue turns false when a
		/// processor asks to stop or the request is outdated. Completed runs once, when the items
		/// run out or enumeration is stopped.
		/// </summary>
		private sealed class DxpItemsEnumerator
		{
			private readonly FolderBrowseItemsViewModel model;
			private readonly int maxRangeSize;

			public bool CanContinue { get; set; } = true; // in case of quit
			public DxpItemsEnumerator(FolderBrowseItemsViewModel model, int maxRangeSize = 1000)
			{
				this.model = model;
				this.maxRangeSize = maxRangeSize;
			}

			/// <summary>
			/// The index has been processed if Index is larger than.
			/// </summary>
			public int Index { get; private set; }
			public IEDM_AsyncContext AsyncContext { get; set; }
			public IInterfaceList Items { get; set; }
			public ILookup<string, IULB_ItemRevision> RevisionsLookup { get; set; }
			public ILookup<string, IULB_LifeCycleStateChange> LifeCycleStatesLookup { get; set; }
			public Func<string, IULB_LifeCycleState> LifeCycleStateProvider { get; set; }
			public NativeItemDataProcessor ItemProcessor { get; set; }
			public Action<DxpItemsEnumerator> Completed { get; set; }
			public Func<IULB_Item, bool> Filter { get; set; }


			public override string ToString()
			{
				return $"ItemsEnumeratorState(CanContinue:{CanContinue}, Index:{Index})";
			}

			public void EnumerateNextRange()
			{
				// Checked at every range, so a newer SetState stops the enumeration of an older
				// result at its next turn.
				CanContinue = CanContinue && !model.IsRequestOutdated(AsyncContext);
				Logger.DebugIf(DeepDiagnosticsOn, $"Enumerate({this}) Starting ...");
				if (!CanContinue)
				{
					Completed?.Invoke(this);
					return;
				}

				// Ranges grow with progress and are capped at maxRangeSize: from Index 0 a range
				// of 150 ends at 150, then 150 more ends at 300, 300 more ends at 600, and 600
				// more ends at 1200, after which each range holds 1000.
				var rangeSize = Math.Min(maxRangeSize, Math.Max(Index, 150));
				var end = Math.Min(Index + rangeSize, Items.GetCount());
				// Change events are suppressed for the whole range, so the grid sees one update
				// per range rather than one per row.
				using (model.Items.DeclareSuppressChangeEventsBlock())
				{
					while (CanContinue && Index < end)
					{
						var nativeItem = Items.Get(Index) as IULB_Item;
						// Non-item entries and items rejected by Filter are skipped but still
						// advance Index.
						if (nativeItem != null && (Filter == null || Filter(nativeItem)))
						{
							try
							{
								var itemRevisions = BaseItemWrapper.GetRevisionsForItem(nativeItem.GetGUID(), RevisionsLookup);
								if (itemRevisions.Any())
								{
									// An item counts as hidden when hidden items are not shown and
									// its last revision is not visible; it is still passed to the
									// processor, flagged as not visible.
									var isHiddenByRevisionFilter = !model.lastShowOptions.HiddenItems && !itemRevisions.Last().Value.GetIsVisible();
									CanContinue = ItemProcessor(nativeItem, itemRevisions, LifeCycleStatesLookup, LifeCycleStateProvider, !isHiddenByRevisionFilter);
								}
							}
							catch (Exception ex)
							{
								// An error is logged and only that item is skipped; enumeration
								// goes on.
								Logger.Debug(ex);
							}
						}
						Index++;
					}
				}
				model.OnPropertyChanged(nameof(ItemListExist));
				// Reset from the position, so a false returned by the processor stops only the
				// current range, not the enumeration.
				CanContinue = Index < Items.GetCount();
				
				if (CanContinue && !model.IsRequestOutdated(AsyncContext))
				{
					// ApplicationIdle priority lets input and rendering run between ranges.
					model.uiDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(EnumerateNextRange));
					Logger.DebugIf(DeepDiagnosticsOn, $"Enumerate({this}) scheduled next iteration!");
				}
				else
				{
					Completed?.Invoke(this);
					Logger.DebugIf(DeepDiagnosticsOn, $"Enumerate({this}) finished!");
				}
			}
		}

		private delegate bool NativeItemDataProcessor(IULB_Item nativeItem,
			IList<KeyValuePair<string, IULB_ItemRevision>> nativeItemRevisions,
			ILookup<string, IULB_LifeCycleStateChange> nativeStates,
			Func<string, IULB_LifeCycleState> stateProvider,
			bool isItemVisible);
		
		#endregion

		#region Interface: ICustomSortHandler
		/// <summary>
		/// Only HRID comparisons between two revision rows are handled, by their created dates; any
		/// other case returns false with compareResult -2, leaving the grid's default sort in
		/// place.
		/// </summary>
		bool ICustomSortHandler.Handled(object item1, object item2, string fieldName, bool ascendingOrder, out int compareResult)
		{
			compareResult = -2;
			var handled = fieldName == OrderByFieldName;
			if (handled)
			{
				handled = item1 is RevisionWrapper rev1 && item2 is RevisionWrapper rev2;
				if (handled)
				{
					compareResult = Comparer<double>.Default.Compare(((RevisionWrapper)item1).GetRevision().GetCreatedDate(), ((RevisionWrapper)item2).GetRevision().GetCreatedDate());
				}
			}
			return handled;
		}
		
		#endregion

		/// <summary>
		/// Needs an ItemGUID in the parameters. When latest revisions are shown, the vault's new
		/// last revision is added, the item's last listed row is removed, and the item row is
		/// removed entirely if the item has no revisions left. Otherwise the deleted revision's row
		/// is removed, and the item row shows the newest remaining revision by created date or is
		/// removed when none remain.
		/// </summary>
		public override void ProcessDeleteRevision(IVEN_Revision_VaultAction notification)
		{
			var revisionParameters = notification?.GetParameters();
			if (string.IsNullOrWhiteSpace(revisionParameters))
			{
				return;
			}

			var itemGuid = ParseParametersHelper.GetFirstValue(revisionParameters, "ItemGUID", StringComparison.Ordinal);
			var revisionGuid = ParseParametersHelper.GetFirstValue(revisionParameters, "RevisionGUID", StringComparison.Ordinal);
			if (string.IsNullOrWhiteSpace(itemGuid))
			{
				return;
			}

			var itemRevisions = Items.Where(x => x.GetItem().GetGUID() == itemGuid).ToList();
			var item = Items.FirstOrDefault(x => x.GetItem().GetGUID() == itemGuid) as ItemWrapper;
			var vItem = Vault.ItemByGUID(itemGuid);

			var showOptions = Context.GetShowFolderOptions();
			if (showOptions.LatestRevisions)
			{
				var lastRevision = Vault.GetLastItemRevision(itemGuid);
				if (lastRevision != null)
				{
					var newRev = ItemUniquenessHelper.CreateRevisionWrapper(lastRevision.GetContentTypeGUID()); 
					// The new row is imported with the lookups of the latest page enumerator only
					// when one exists.
					if (enumerator != null)
						newRev.Import(Vault, vItem, lastRevision, enumerator.LifeCycleStatesLookup, enumerator.LifeCycleStateProvider);
					if (Items.All(l => l.PrimaryKey != newRev.PrimaryKey))
					{
						Items.Add(newRev);
					}
				}
				if (itemRevisions.Any())
				{
					Items.Remove(itemRevisions.LastOrDefault());
				}
				if (lastRevision == null)
				{
					// New item has no revisions!!
					// Should remove the Item of the tree 
					Items.Remove(item);
				}
				if (item != null && lastRevision != null)
				{
					item.UpdateRevision(lastRevision);
				}

			}
			else
			{
				if (itemRevisions.Any())
				{
					var selectedRevision = itemRevisions.LastOrDefault(x => x.GetRevision().GetGUID() == revisionGuid);
					if (selectedRevision != null)
					{
						Items.Remove(selectedRevision);
					}

					var nextLastRevision = itemRevisions.OrderBy(x => x.GetRevision().GetCreatedDate()).LastOrDefault(x => x.GetRevision().GetGUID() != revisionGuid);
					if (item != null)
					{
						if (nextLastRevision != null)
						{
							item.UpdateRevision(nextLastRevision.GetRevision());
						}
						else
						{
							Items.Remove(item);
						}
					}
				}
			}
		}
	}
}
