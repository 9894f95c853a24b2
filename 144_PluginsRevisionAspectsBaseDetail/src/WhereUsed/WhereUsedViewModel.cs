/*
 * Drives a grid of item rows that a WhereUsedManager fetches in pages for the current vault item
 * and revision, where top-level rows have an empty ParentGUID and child rows point at a parent.
 * SetState chooses between a full reload when the vault or item changes and a lighter refresh when
 * only the revision changes. The HandleManagerOn handlers clear the rows when a load starts, merge
 * newly fetched rows when it finishes, and keep the message panel and summary in step with the row
 * count. Context-menu, export and navigation code all read the shared Vault, Item, Revision and
 * SelectedItem state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using DXP;
using Plugins.RevisionAspects.BaseDetails.Wpf.Common;
using Plugins.RevisionAspects.BaseDetails.Wpf.Properties;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.RevisionAspects.Helpers;
using VaultExplorer.Common.Wpf.Classes;
using VaultExplorer.Common.Wpf.ViewModels;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.ColumnSettings;
using Melnotro.SDK.Interfaces;
using VaultExplorer.Common.Wpf.Interfaces;
using VaultExplorer.Common;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Utils;
using InterfaceListDxp = VaultExplorer.Common.Classes.InterfaceListDxp;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed
{
	public sealed partial class WhereUsedViewModel : RevisionAspectGridViewModelBase, ICustomSortHandler
	{
		public Dictionary<string, ColumnVisibilityViewModel> ColumnVisibility { get; }

		/// <summary>
		/// Rows shown in the grid. Only rows whose Item reports active are added, and a paged load
		/// only appends rows not already present.
		/// </summary>
		public ObservableCollectionEx<ItemWrapper> LastFetchedItems { get; }

		/// <summary>
		/// Multi-selection that the row context menu hands to the export popup as the items to act
		/// on.
		/// </summary>
		public ObservableCollection<ItemWrapper> SelectedItems { get; }

		public ItemWrapper SelectedItem
		{
			get { return selectedItem; }
			set { this.Set(ref selectedItem, value, "SelectedItem"); }
		}

		public bool HideMessagePanel
		{
			get { return hideMessagePanel; }
			set { this.Set(ref hideMessagePanel, value, "HideMessagePanel"); }
		}

		public string MessagePanelDisplayText
		{
			get { return messagePanelDisplayText; }
			set { base.UnconditionalSet(ref messagePanelDisplayText, value, "MessagePanelDisplayText"); }
		}

		public bool IsLoading
		{
			get { return isLoading; }
			set { this.Set(ref isLoading, value, "IsLoading"); }
		}

		/// <summary>
		/// The value is always true, so bindings can only react to the PropertyChanged that
		/// InvalidateItemsUsage raises for it.
		/// </summary>
		public bool ForceInvalidateVisibleRows
		{
			get { return true; }
		}

		public bool HasInaccessibleParents
		{
			get { return hasInaccessibleParents; }
			set { this.Set(ref hasInaccessibleParents, value, "HasInaccessibleParents"); }
		}

		public ICommand ContextMenuCommand { get; private set; }

		public ICommand LoadNextPageCommand { get; private set; }

		public ICommand NavigateToCommand { get; private set; }

		protected override string ColumnsSettingsKeyForItems
		{
			get { return "Plugins.RevisionAspects.BaseDetails.WhereUsed.GridItems"; }
		}

		protected override IList<string> ColumnsDefaultNames
		{
			get { return defaultColumns; }
		}

		/// <summary>
		/// Null vault or item compares equal to a current null, so two null calls in a row take the
		/// lighter branch.
		/// </summary>
		public sealed override void SetState(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision)
		{
			// Computed before any other state changes, using the latest revision when none is
			// passed, so the else branch knows whether usage must be recomputed.
			bool revisionChanged = modelManager.SetCurrentRevision(revision ?? WhereUsedViewModel.GetRevision(vault, item));
			if (!(Vault?.GetVaultGUID() == vault?.GetVaultGUID()) || !(Item?.GetGUID() == item?.GetGUID()))
			{
				expandedItemsGuids.Clear();
				// Only the vault changed, so top-level rows that are expanded now are remembered
				// and re-expanded when the reload finishes.
				if (Item?.GetGUID() == item?.GetGUID())
				{
					expandedItemsGuids.AddRange(from i in LastFetchedItems
						where string.IsNullOrEmpty(i.ParentGUID) && i.Expanded
						select i.GUID);
				}

				base.SetState(vault, item, revision);
				base.ApplyColumnsVisibilityPreferencesCore(ColumnVisibility.Values);
				// The manager receives base.Revision, which base.SetState has just set from the
				// passed revision, not the latest-revision fallback used above.
				modelManager.SetState(Vault, Item, base.Revision);
				if (Item == null)
				{
					return;
				}

				// 200 matches PageSize. With no item the method returns before this, so nothing is
				// loaded.
				modelManager.StartLoading(200);
			}
			else
			{
				base.UpdateFrameSummary();
				if (revisionChanged)
				{
					// The same item is kept, but a new revision changes its usage, so cached usage
					// is dropped and visible rows are told to refresh instead of reloading.
					InvalidateItemsUsage();
				}
			}
		}

		/// <summary>
		/// With no item, hrid is an empty string. If rows exist but the base summary comes back
		/// empty, a no-information text is shown instead of a usage sentence.
		/// </summary>
		public sealed override string GetSummaryString()
		{
			string hrid = Item?.GetHRID() ?? string.Empty;
			if (LastFetchedItems.Any())
			{
				string usageSummary = base.ComputeSummaryString(LastFetchedItems, null);
				if (usageSummary.Length <= 0)
				{
					return Resources.Text_NoWhereUsedInformationAvailable;
				}

				return string.Format(Resources.Text_ItemIsUsedBy, hrid, usageSummary);
			}

			return string.Format(Resources.Text_ItemIsNotUsed, hrid);
		}

		/// <summary>
		/// Returns null when vault or item is missing. Otherwise it looks up the item's latest
		/// revision by GUID.
		/// </summary>
		internal static IULB_ItemRevision GetRevision(IEDMS_Vault vault, IULB_Item item)
		{
			if (vault == null || item == null)
			{
				return null;
			}

			return AspectViewModelBase.GetFirstItemRevisionByGuid(item.GetGUID(), vault, null, new TEDMS_GetOption[] { TEDMS_GetOption.eGetOption_LatestRevision });
		}

		/// <summary>
		/// Only top-level rows with an Item give a content type. A null ContentTypeGUID still
		/// returns true, with an empty string. Child rows return false.
		/// </summary>
		protected override bool TryGetContentType<TItem>(TItem item, out string contentType)
		{
			contentType = string.Empty;
			ItemWrapper itemWrapper = item as ItemWrapper;
			if (itemWrapper?.Item != null && string.IsNullOrEmpty(itemWrapper.ParentGUID))
			{
				contentType = itemWrapper.ContentTypeGUID ?? string.Empty;
				return true;
			}

			return false;
		}

		public override void NotifyItemsDeleted(List<string> itemGuids)
		{
			// Matching ParentGUID as well means deleting a top-level item also drops its child
			// rows. ToList takes a snapshot so removing rows does not disturb the enumeration.
			foreach (ItemWrapper deletedItem in LastFetchedItems.Where(i => itemGuids.Contains(i.GUID) || itemGuids.Contains(i.ParentGUID)).ToList())
			{
				LastFetchedItems.Remove(deletedItem);
			}
		}

		/// <summary>
		/// Each column is sent with its Visible flag as "True" or "False". Data is pulled later
		/// through OnGetData, so every call builds a new provider with its own subscription.
		/// </summary>
		protected override IEDMS_GridDataProvider CreateAndInitExportDataProvider()
		{
			int pairIndex;
			DictionaryWideString columns = new DictionaryWideString();
			foreach (KeyValuePair<string, ColumnVisibilityViewModel> column in ColumnVisibility.OrderBy(c => c.Value))
			{
				IEDMS_DictionaryWideStringHelper.NewPair(columns, column.Key, column.Value.Visible.ToString(), out pairIndex);
			}

			GridViewDataProvider dataProvider = new GridViewDataProvider();
			DictionaryWideString parameters = new DictionaryWideString();
			IEDMS_DictionaryWideStringHelper.NewPair(parameters, "TargetFileName", "Where Used", out pairIndex);
			dataProvider.SetParameters(parameters);
			dataProvider.OnGetData += OnLoadExportedData;
			dataProvider.SetColumns(columns);
			return dataProvider;
		}

		private static IEnumerable<ColumnVisibilityViewModel> GetCommonColumnsCaptions()
		{
			// Six columns with fixed visible indexes 0 to 5, in the order they are yielded.
			yield return new ColumnVisibilityViewModel
			{
				VisibleIndex = 0,
				FieldName = "HRID",
				Header = Resources.GridColumn_Item
			};
			yield return new ColumnVisibilityViewModel
			{
				VisibleIndex = 1,
				FieldName = "Revision",
				Header = Resources.GridColumn_Revision
			};
			yield return new ColumnVisibilityViewModel
			{
				VisibleIndex = 2,
				FieldName = "StateName",
				Header = Resources.GridColumn_State
			};
			yield return new ColumnVisibilityViewModel
			{
				VisibleIndex = 3,
				FieldName = "Description",
				Header = Resources.GridColumn_Description
			};
			yield return new ColumnVisibilityViewModel
			{
				VisibleIndex = 4,
				FieldName = "Comment",
				Header = Resources.GridColumn_Comment
			};
			yield return new ColumnVisibilityViewModel
			{
				VisibleIndex = 5,
				FieldName = "Note",
				Header = Resources.GridColumn_Note
			};
			yield break;
		}

		private void ShowExportDataPopup(ItemWrapper focusedItem, IEnumerable<ItemWrapper> itemsSelection, Point screenPosition)
		{
			IEDesignData_VaultAspectItemsPopup popup = base.CreateNewPopup();
			InterfaceListDxp itemList = new InterfaceListDxp();
			InterfaceListDxp itemRevisionList = new InterfaceListDxp();
			// The vault list is fetched once and matched against each row's VaultGUID, ignoring
			// case.
			IEnumerable<IEDMS_Vault> vaults = VaultManager.Instance.GetAllVaults(true);
			foreach (ItemWrapper item in itemsSelection)
			{
				IEDMS_Vault vault = vaults.FirstOrDefault((IEDMS_Vault v) => string.Equals(v.GetVaultGUID(), item.VaultGUID, StringComparison.OrdinalIgnoreCase));
				// The revision is always added, but its item only when its vault and item resolve.
				// itemRevisionList can therefore hold more entries than itemList.
				itemRevisionList.Add(item.OriginalRevision);
				IULB_Item revisionRelatedItem = ((vault != null) ? vault.ItemByGUID(item.OriginalRevision.GetItemGUID()) : null);
				if (revisionRelatedItem != null)
				{
					itemList.Add(revisionRelatedItem);
				}
			}

			IEDMS_Vault focusedVault = vaults.FirstOrDefault((IEDMS_Vault v) => string.Equals(v.GetVaultGUID(), focusedItem.VaultGUID, StringComparison.OrdinalIgnoreCase));
			IULB_ItemRevision focusedItemRevision = focusedItem.OriginalRevision;
			// The Navigate To entry is only offered when the focused row has a revision.
			if (focusedItemRevision != null)
			{
				base.AddNavigateToMenuItemToPopup(popup, focusedItemRevision.GetHRID());
			}

			IULB_Folder viewFolder = base.GetItemsFolder(itemList, focusedItemRevision, focusedVault, false);
			IEDMS_GridDataProvider gridDataProvider = CreateAndInitExportDataProvider();
			base.ShowPopupExCore(screenPosition, popup, gridDataProvider, focusedVault, viewFolder, itemList, itemRevisionList, false, "");
		}

		private void DoLoadNextPage(object state)
		{
			// Requests made while a load is running are dropped so pages do not overlap. The state
			// argument is ignored.
			if (isLoading)
			{
				return;
			}

			modelManager.FetchNext(this, EventArgs.Empty);
		}

		private void OnLoadExportedData(List<string> argColumns, EventHandler<DataSourceEventArgs> dataProcessor)
		{
			if (dataProcessor == null)
			{
				return;
			}

			// Data comes from the Vault, Item and Revision current at export time, not from the
			// rows on screen.
			ExportDataProvider exportDataProvider = new ExportDataProvider(dataProcessor);
			exportDataProvider.LoadData(argColumns, Vault, Item, base.Revision);
		}

		private void ContextMenuExecute(GridCommandParameterBase parameter)
		{
			GridViewCommandParameter gridViewCommandParameter = parameter as GridViewCommandParameter;
			if (gridViewCommandParameter != null)
			{
				Point? screenPosition = gridViewCommandParameter.ScreenPosition;
				if (screenPosition != null)
				{
					// A column-header hit takes precedence and opens the column chooser. A row hit
					// opens the export popup, and anything else does nothing.
					bool inColumnHeader = gridViewCommandParameter.InColumnHeader;
					if (inColumnHeader)
					{
						base.ShowSelectColumnsPopup(gridViewCommandParameter.ScreenPosition.Value);
						return;
					}

					bool inRow = gridViewCommandParameter.InRow;
					if (inRow)
					{
						this.ShowExportDataPopup(SelectedItem, SelectedItems, gridViewCommandParameter.ScreenPosition.Value);
					}
				}
			}
		}

		public override void DoNavigateTo(object args)
		{
			GridViewCommandParameter gridViewCommandParameter = args as GridViewCommandParameter;
			// Grid clicks outside a row are ignored. Any other argument, including null, is passed
			// through to the base navigation.
			if (gridViewCommandParameter != null && gridViewCommandParameter.InRow == false)
			{
				return;
			}

			base.DoNavigateTo(args);
		}

		protected override void SelectColumnsImpl()
		{
			base.SelectColumnsCore(ColumnVisibility.Values);
		}

		protected override bool GetItemNavigateToIDs(out string vaultID, out string itemID, out string revisionID)
		{
			// All three outputs start as empty strings, so a false result or a child row leaves
			// the unused ones empty.
			vaultID = (itemID = (revisionID = string.Empty));
			ItemWrapper itemWrapper = selectedItem;
			if (itemWrapper == null || base.EDesignData == null)
			{
				return false;
			}

			IEDMS_Vault vault = Vault;
			vaultID = ((vault != null) ? vault.GetVaultGUID() : null) ?? string.Empty;
			if (string.IsNullOrWhiteSpace(selectedItem.ParentGUID))
			{
				itemID = selectedItem.GUID;
				revisionID = selectedItem.RevisionGUID;
			}
			else
			{
				// A child row's GUID is passed as the revision id, and itemID stays empty.
				revisionID = selectedItem.GUID;
			}

			return true;
		}

		private void HandleManagerOnFailedToDataRetrieve(object sender, ResultsEventArgs resultsEventArgs)
		{
			// A message is shown only when the failure carries an Id, which is used as the message
			// text.
			string id = ((resultsEventArgs != null) ? resultsEventArgs.Id : null);
			if (id != null)
			{
				this.ShowMessage(id);
			}
		}

		private void HandleManagerOnLoadStart()
		{
			// A new load starts from an empty grid, so rows from the previous item never mix with
			// new ones.
			LastFetchedItems.Clear();
			HasInaccessibleParents = false;
		}

		private void HandleManagerOnLoadStartNotification()
		{
			IsLoading = true;
			this.UpdateMessageAndSummaryFrames(Resources.Text_RetrievingInformation);
		}

		private void HandleManagerOnLoadFinishNotification()
		{
			// ShowMessage hides the panel whenever rows exist, so this "not used" text only shows
			// when the load produced no rows.
			this.UpdateMessageAndSummaryFrames(string.Format(Resources.Text_ItemIsNotIsedInConnectedVaults, base.Item.GetHRID()));
		}

		private void HandleManagerOnLoadFinished()
		{
			try
			{
				// Change events are held back while rows are added in bulk, so the grid is not
				// refreshed once per row.
				using (LastFetchedItems.DeclareSuppressChangeEventsBlock())
				{
					// Keys ignore case, and two fetched rows whose GUIDs differ only in case make
					// ToDictionary throw. Removing GUIDs already shown leaves only the new page.
					// For example, with A and B shown and A, B, C fetched, only C is added.
					Dictionary<string, ItemWrapper> itemsAndParents = modelManager.LastFetchedItems.ToDictionary((ItemWrapper i) => i.GUID, (ItemWrapper i) => i, StringComparer.OrdinalIgnoreCase);
					foreach (ItemWrapper existingItem in LastFetchedItems)
					{
						itemsAndParents.Remove(existingItem.GUID);
					}

					foreach (ItemWrapper newItem in itemsAndParents.Values)
					{
						if (string.IsNullOrEmpty(newItem.ParentGUID))
						{
							// Restores expansion remembered by SetState. Child rows keep whatever
							// Expanded value they already have.
							newItem.Expanded = expandedItemsGuids.Contains(newItem.GUID);
						}

						if (newItem.Item.GetIsActive())
						{
							LastFetchedItems.Add(newItem);
						}
					}
				}
				HasInaccessibleParents = !modelManager.IsAllParentItemsAccessible;
			}
			finally
			{
				// Cleared in finally so a failed merge cannot leave DoLoadNextPage blocked for
				// good.
				IsLoading = false;
			}
		}

		private void UpdateMessageAndSummaryFrames(string messageText)
		{
			this.ShowMessage(messageText);
			base.UpdateFrameSummary();
		}

		private void ShowMessage(string message)
		{
			MessagePanelDisplayText = message;
			// The panel is hidden whenever the grid has rows, so the message is only visible over
			// an empty grid.
			HideMessagePanel = LastFetchedItems.Any<ItemWrapper>();
		}

		private void InvalidateItemsUsage()
		{
			modelManager.InvalidateUsage();
			this.OnPropertyChanged("ForceInvalidateVisibleRows");
		}

		bool ICustomSortHandler.Handled(object item1, object item2, string fieldName, bool ascendingOrder, out int compareResult)
		{
			// -2 is left in place whenever the comparison is not handled.
			compareResult = -2;
			bool handled = fieldName == "HRID";
			if (handled)
			{
				ItemWrapper first = item1 as ItemWrapper;
				ItemWrapper second = item2 as ItemWrapper;
				bool bothHaveParents = !string.IsNullOrEmpty((first != null) ? first.ParentGUID : null) && !string.IsNullOrEmpty((second != null) ? second.ParentGUID : null);
				// The custom order applies only to HRID sorting between two child rows, which are
				// ordered by creation date. For example, 45000.5 against 45001.0 gives -1. All
				// other pairs return false and use the grid's default sort.
				handled = bothHaveParents;
				if (bothHaveParents)
				{
					compareResult = Comparer<double>.Default.Compare(first.CreatedOADate, second.CreatedOADate);
				}
			}

			return handled;
		}

		/// <summary>
		/// Same page size that SetState passes to StartLoading.
		/// </summary>
		private const int PageSize = 200;

		private static readonly string[] defaultColumns = new string[]
		{
			"HRID",
			"Comment",
			"Description"
		};

		/// <summary>
		/// GUIDs of top-level rows to re-expand after the next reload. SetState fills it and
		/// HandleManagerOnLoadFinished reads it.
		/// </summary>
		private readonly List<string> expandedItemsGuids;

		private readonly WhereUsedManager modelManager;

		private ItemWrapper selectedItem;

		private string messagePanelDisplayText;

		private bool hideMessagePanel;

		private bool isLoading;

		private bool hasInaccessibleParents;
	}
}
