using System.Linq;
using System.Windows.Controls;
using DXP;
using Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes;
using Plugins.RevisionAspects.BaseDetails.Wpf.Properties;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Wpf.ViewModels;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle
{
	public class ItemLifeCycleViewModel : RevisionAspectViewModelBase
	{
		#region FIELDS
		private string messagePanelDisplayText;
		private bool isMessagePanelVisible;
		/// <summary>
		/// Guards the three pending results, which SetState cancels while the definition and scheme
		/// callbacks assign them.
		/// </summary>
		private readonly object lockLastResults = new object();
		private readonly RevisionScheme revisionScheme = new RevisionScheme();
		private readonly LifecycleDefinition lifecycleDefinition = new LifecycleDefinition();

		/// <summary>
		/// Async respose to CPDMS_Item::GetItemsByGUID
		/// Used to extract the revision scheme guid
		/// And lifecycle guid
		/// </summary>
		private IULB_ItemsResult itemResult;

		/// <summary>
		/// Async respose to CPDMS_Vault::GetLifeCycleDefinitionsByGUID
		/// Used to extract the LifecycleDefinition Caption
		/// </summary>
		private IULB_LifeCycleDefinitionsResult definitionResult;

		/// <summary>
		/// Async respose to CPDMS_Vault::GetRevisionNamingSchemesByGUID
		/// Used to extract the RevisionScheme Caption
		/// </summary>
		private IULB_RevisionNamingSchemesResult schemeResult;

		#endregion

		#region PROPERTIES
		public string MessagePanelDisplayText
		{
			get { return messagePanelDisplayText; }
			set { Set(ref messagePanelDisplayText, value, nameof(MessagePanelDisplayText)); }
		}

		public bool MessagePanelVisible
		{
			get { return isMessagePanelVisible; }
			set { Set(ref isMessagePanelVisible, value, nameof(MessagePanelVisible)); }
		}

		public UserControl View { get; set; }

		/// <summary>
		/// A single instance is reused and cleared on each SetState, so bindings to it stay valid.
		/// </summary>
		public ReleasedItem ReleasedItem { get; } = new ReleasedItem(false);
		#endregion

		#region Constructor

		public ItemLifeCycleViewModel()
		{
			// None panel is visible
			MessagePanelVisible = false;
			MessagePanelDisplayText = string.Empty;
		}

		#endregion

		#region OVERRIDES

		/// <summary>
		/// Set/Get state associated from aspect UI
		/// </summary>
		/// <param name="vault">Selected vault</param>
		/// 
		/// <remarks>
		/// Plugin can get the selected item, revision and vault through this method.
		/// Aspect has access the following base
		/// Revision, Vault, Item
		/// </remarks>
		public override void SetState(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision)
		{
			base.SetState(vault, item, revision);

			// Pending requests from the previous selection are cancelled so their callbacks do not
			// write into the new state.
			lock (lockLastResults)
			{
				if (schemeResult != null)
				{
					schemeResult.CancelCallback();
					schemeResult = null;
				}

				if (definitionResult != null)
				{
					definitionResult.CancelCallback();
					definitionResult = null;
				}

				if (itemResult != null)
				{
					itemResult.CancelCallback();
					itemResult = null;
				}
			}

			// Clear any previous information
			Clear();

			// Check whether we have a valid item (and vault)
			if (vault == null || item == null)
			{
				// Items are required to determine lifecycle data
				return;
			}

			// Inform the RevisionDetailsFrame				
			RevisionDetailsFrame?.SetOnSummaryFrame_RetrievingAspectSummary("B7853954-5A76-40A1-A555-A89FFC228889");

			// Get the item information
			AsyncCallbackDXP callback = new AsyncCallbackDXP();
			// This chain continues in HandleGetItem, which starts the definition and scheme
			// requests in parallel.
			callback.OnRecieveResult += HandleGetItem;

			ShowMessage(Resources.Text_RetrievingLifecycleInf);
			vault.GetItemsByGUID(item.GetGUID(),
				new TEDMS_GetOptionSet(TEDMS_GetOption.eDGO_Nothing, TEDMS_GetOption.eDGO_RetrieveShareGroupPermissions),
				new TEDMS_VaultFlagSet(TEDMS_VaultFlag.eDVF_DisableCallbackWhenHandlePumped),
				callback);
		}

		/// <summary>
		/// Get summary string about lifecycle information.
		/// </summary>
		/// <returns>Lifecycle Summary</returns>
		public override string GetSummaryString()
		{
			// No lifecycle information
			if (ReleasedItem == null || ReleasedItem.RevisionCount == 0)
			{
				return Resources.Text_NolifecycleInfAvailable;
			}

			// Get information from the configuration table based on the revision guid.
			Revision revision = ReleasedItem.FindRevisionByGuid(Revision.GetGUID());

			// No information about the selected revision
			if (revision?.LatestRevisionState == null)
			{
				return Resources.Text_ItemLifecycleInf;
			}

			// The selected revision has not yet been released
			if (revision.LatestRevisionState.State.IsInitialState)
			{
				return string.Format(Resources.Text_RevisionHasNotYetBeenReleased, Revision.GetHRID());
			}

			// The selected revision has undergone one or more lifecycle changes
			if (revision.States.Count > 1)
			{
				// The first state is the starting point, so the number of changes is one less: 3
				// states gives 2 changes.
				return string.Format(Resources.Text_RevisionHasUndergone, Revision.GetHRID(), revision.States.Count - 1);
			}

			// The selected revision is in the first lifecycle change state
			return string.Format(Resources.Text_RevisionIsInTheState, Revision.GetHRID(), revision.LatestRevisionState.State.Caption);
		}

		/// <summary>
		/// Get summary string, showing Retrieving Lifecycle Information.
		/// </summary>
		/// <returns>Retrieving Lifecycle Information</returns>
		public override string GetRetrievingSummaryString()
		{
			return Resources.Text_RetrievingLifecycleInf;
		}

		/// <summary>
		/// Get summary string, showing there is no lifecycle information
		/// </summary>
		/// <returns>no lifecycle information</returns>
		public override string GetNoSummaryString()
		{
			return Resources.Text_LifecycleInfNotAvailable;
		}

		public override void ReceiveNotification(object argNotification)
		{
			base.ReceiveNotification(argNotification);

			// The notification may be a COM-style interface or the managed notification type, so
			// both forms are accepted.
			if (VaultExplorer.Common.Utils.Helpers.Supports(argNotification, typeof(IVEN_Revision_VaultAction)) ||
				argNotification is VaultExplorer.Common.Entities.SDK.Notifications.RevisionVaultAction)
			{
				var notification = (argNotification as IVEN_Revision_VaultAction);

				// Release automation plugins (HF, Quote)
				// updates the item data after the revision is released
				var action = notification.GetAction();
				// Only actions that change revisions or their lifecycle cause the whole state to
				// be fetched again.
				if (action == TVaultActionNotification.eVAN_UpgradeRevision ||
					action == TVaultActionNotification.eVAN_DeleteRevision ||
					action == TVaultActionNotification.eVAN_UpdateStatusChangeComment)
				{
					SetState(Vault, Item, Revision);
				}
			}
		}
		#endregion

		#region HELPER METHODS
		/// <summary>
		/// Clear fields and variables
		/// </summary>
		private void Clear()
		{
			revisionScheme.Clear();
			lifecycleDefinition.Clear();
			itemResult = null;
			definitionResult = null;
			schemeResult = null;
			ReleasedItem.Clear();
		}

		/// <summary>
		/// GetItem report
		/// </summary>
		private void HandleGetItem(object sender, AsyncCallbackEventArgs e)
		{
			itemResult = e.Result as IULB_ItemsResult;
			// Retrieve the item
			// A failed item request, like one that found no item, starts neither follow-up request,
			// so the else branch below sets the message and summary.
			if (itemResult.GetOutput().GetSuccess() && itemResult.GetFirstItem() != null)
			{
				// Get LifecycleDefinition GUIDs
				AsyncCallbackDXP callback = new AsyncCallbackDXP();
				callback.OnRecieveResult += HandleGetDefinition;
				// Both follow-up requests run concurrently, and whichever finishes second
				// completes the retrieval.
				Vault.GetLifeCycleDefinitionsByGUID(itemResult.GetFirstItem().GetLifeCycleDefinitionGUID(), new TEDMS_VaultFlagSet(), callback);

				// Get RevisionScheme GUIDs
				AsyncCallbackDXP callback1 = new AsyncCallbackDXP();
				callback1.OnRecieveResult += HandleGetScheme;
				Vault.GetRevisionNamingSchemesByGUID(itemResult.GetFirstItem().GetRevisionNamingSchemeGUID(), new TEDMS_VaultFlagSet(), callback1);
			}
			else
			{
				ShowMessage(Resources.Text_LifecycleInfNotAvailable);
				RevisionDetailsFrame.SetOnSummaryFrame_UpdateAspectSummary("B7853954-5A76-40A1-A555-A89FFC228889");
			}
		}

		/// <summary>
		/// GetDefinition report
		/// </summary>
		private void HandleGetDefinition(object sender, AsyncCallbackEventArgs e)
		{
			IULB_LifeCycleDefinitionsResult def = e.Result as IULB_LifeCycleDefinitionsResult;

			// we don't proceed if there's any potential error
			if (def == null || !def.GetOutput().GetSuccess()) return;

			lock (lockLastResults)
			{
				definitionResult = def;
				HandleRetrievalDone();
			}
		}

		/// <summary>
		/// Handle Items and Definitions and Schemes gathering
		/// </summary>
		private void HandleRetrievalDone()
		{
			bool success = false;
			// Runs on every callback and carries on only once the item, definition and scheme
			// results are all present.
			if (schemeResult == null || definitionResult == null || itemResult == null) return;

			try
			{
				// We only need 1 definition
				if (definitionResult.GetFirstLifeCycleDefinition() == null || !lifecycleDefinition.SetStateFromObject(definitionResult.GetFirstLifeCycleDefinition(), VaultExplorer.Common.Utils.Helpers.TaskServiceIsAvailable(Vault)))
				{
					return;
				}

				// We only need 1 scheme
				if (schemeResult.GetFirstRevisionNamingScheme() == null || !revisionScheme.SetStateFromObject(schemeResult.GetFirstRevisionNamingScheme()))
				{
					return;
				}

				// Transfer the info to the released items
				if (ReleasedItem.SetStateItem(Vault, revisionScheme, lifecycleDefinition, itemResult.GetFirstItem(), itemResult.GetItemRevisions(), itemResult.GetLifeCycleStateChanges()))
				{
					HideMessage();
					success = true;
				}
			}
			finally
			{
				// The summary is refreshed on every exit path, early returns included, and the
				// unavailable message appears unless everything succeeded.
				RevisionDetailsFrame.SetOnSummaryFrame_UpdateAspectSummary("B7853954-5A76-40A1-A555-A89FFC228889");
				if (!success)
				{
					ShowMessage(Resources.Text_LifecycleInfNotAvailable);
				}
			}
		}

		/// <summary>
		/// GetScheme report
		/// </summary>
		private void HandleGetScheme(object sender, AsyncCallbackEventArgs e)
		{
			IULB_RevisionNamingSchemesResult result = e.Result as IULB_RevisionNamingSchemesResult;

			// we don't proceed if there's any potential error
			if (result == null || !result.GetOutput().GetSuccess()) return;

			lock (lockLastResults)
			{
				schemeResult = result;
				HandleRetrievalDone();
			}
		}

		/// <summary>
		/// Set the view message panel.
		/// </summary>
		/// <param name="message"></param>
		private void ShowMessage(string message)
		{
			MessagePanelDisplayText = message;
			MessagePanelVisible = true;
		}

		/// <summary>
		/// Show the base view control.
		/// </summary>
		private void HideMessage()
		{
			this.MessagePanelVisible = false;
		}
		#endregion
	}
}
