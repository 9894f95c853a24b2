using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using DXP;
using Plugins.RevisionAspects.BaseDetails.Wpf.Properties;
using VaultExplorer.Common;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Framework;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Wpf.Utils;
using VaultExplorer.Common.Wpf.ViewModels;
using IView = VaultExplorer.Common.Interfaces.IView;
using RelayCommand = Melnotro.Controls.Wpf.RelayCommand<object>;
using WinFormsHost = Melnotro.Controls.Wpf.WinFormsHost;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Origin
{
	public class OriginViewModel : RevisionAspectViewModelBase
	{
		#region Private Fields

		/// <summary>
		/// Built from the class name plus the construction time, so each instance passes its own
		/// key when asking the plugins manager for preview aspects.
		/// </summary>
		private readonly string uniqueID = $"{nameof(OriginViewModel)}{DateTime.Now}";

		/// <summary>
		/// Specific revision's source vault
		/// For information purpose only
		/// </summary>
		private IEDMS_Vault sourceVault;

		/// <summary>
		/// Specific revision's source revision
		/// For information purpose only
		/// </summary>
		private IULB_ItemRevision sourceRevision;

		/// <summary>
		/// A single WinForms container that hosts whichever legacy preview form is shown; its
		/// controls are replaced rather than added to.
		/// </summary>
		private readonly UserControl miniViewer = new UserControl();

		/// <summary>
		/// Async operation to get revisionsource's itemrevisions to query source revision's info
		/// so we can cancel the operation if we're no longer intereseted
		/// </summary>
		private IULB_ItemRevisionsResult requestItemRevisions;

		#region Message
		private string messagePanelDisplayText;
		private bool hideMessagePanel;
		#endregion

		private RevisionInfo revisionInfo;
		private object previewControl;
		private bool previewExists;

		[Import]
		private IPluginsManager pluginsManager;

		#endregion

		#region Public Members
		public object PreviewControl
		{
			get { return previewControl; }
			set
			{
				Set(ref previewControl, value, nameof(PreviewControl));
			}
		}

		public bool PreviewExists
		{
			get { return previewExists; }
			set
			{
				Set(ref previewExists, value, nameof(PreviewExists));
			}
		}

		public bool HideMessagePanel
		{
			get { return hideMessagePanel; }
			set { Set(ref hideMessagePanel, value, nameof(HideMessagePanel)); }
		}

		public string MessagePanelDisplayText
		{
			get { return messagePanelDisplayText; }
			set { Set(ref messagePanelDisplayText, value, nameof(MessagePanelDisplayText)); }
		}

		public RevisionInfo RevisionInformation
		{
			get { return revisionInfo; }
			set { Set(ref revisionInfo, value, nameof(RevisionInformation)); }
		}

		/// <summary>
		/// A command to show the item view of the source revision
		/// </summary>
		public ICommand DetailsCommand { get; private set; }

		/// <summary>
		/// A command to show the source revision in the vault explorer
		/// </summary>
		public ICommand ShowInExplorerCommand { get; private set; }

		/// <summary>
		/// Wraps miniViewer so a WinForms preview can be placed in the WPF PreviewControl slot.
		/// </summary>
		public readonly WinFormsHost WinFormContentHostPanel = new WinFormsHost();
		#endregion

		#region Constructor
		public OriginViewModel()
		{
			// Both commands use the source vault and source revision, so they stay disabled until
			// the source fetch has set both.
			DetailsCommand = new RelayCommand(DetailsExecute, CanExecuteCommand);
			ShowInExplorerCommand = new RelayCommand(ShowInExplorerExecute, CanExecuteCommand);

			HideMessagePanel = false;
			// Starts true, but the first SetState resets it to false through Clear until a preview
			// is bound.
			PreviewExists = true;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Query source revision
		/// </summary>
		private void GetItemRevisions()
		{
			// Retrieve the source vault
			sourceVault = VaultManager.Instance.GetVault(Revision.GetSourceVaultGUID());
			// An unknown source vault ends the fetch here with a message, and no async request is
			// started.
			if (sourceVault != null)
			{
				IEDM_AsyncContext context = sourceVault.CreateAsyncContext();
				// The vault and revision GUIDs travel with the request so the callback can tell
				// whether its result still matches the current selection.
				context.SetParameter("VaultGUID", sourceVault.GetVaultGUID());
				context.SetParameter("RevisionGUID", Revision.GetSourceGUID());

				ShowMessage(Resources.Text_RetrievingSourceItems);
				RevisionDetailsFrame.SetOnSummaryFrame_RetrievingAspectSummary(AspectName);

				requestItemRevisions = sourceVault.GetItemRevisionsByGUID(Revision.GetSourceGUID()
					, new TEDMS_VaultFlagSet()
					, CreateCallback(Callback_OnRecieveItemRevisionsResult)
					, context);
			}
			else
			{
				ShowMessage(string.Format(Resources.Text_VaultNotFound, Revision.GetSourceVaultGUID()));
				RevisionDetailsFrame.SetOnSummaryFrame_UpdateAspectSummary(AspectName);
			}
		}

		private bool CheckStateIsValid()
		{
			bool dataPopulated = false;

			if (Revision != null && Vault != null)
			{
				// Any request still pending for a previous selection is cancelled before a new one
				// can start.
				requestItemRevisions?.CancelCallback();

				// An empty or blank source GUID means the revision was not acquired, so there is
				// nothing to look up.
				if (string.IsNullOrWhiteSpace(Revision.GetSourceGUID()))
				{
					ShowMessage(string.Format(Resources.Text_RevisionWasNotAcquired, Revision.GetHRID()));
					RevisionDetailsFrame.SetOnSummaryFrame_UpdateAspectSummary(AspectName);
				}
				else
				{
					dataPopulated = true;
				}

			}

			return dataPopulated;
		}

		private void Callback_OnRecieveItemRevisionsResult(object sender, AsyncCallbackEventArgs e)
		{
			var result = (IULB_ItemRevisionsResult)e.Result;

			// Check if the context and the result arrived corresponds to the appropriate request (source item and revision)
			// It may be the case that while waiting, we've selected another different revision
			// In that case, the results are invalid/obsolete
			IEDM_AsyncContext context = result.GetContext();
			string vaultGuid = context.GetParameter("VaultGUID", "");
			string revisionGuid = context.GetParameter("RevisionGUID", "");
			// A stale result is dropped silently and never reaches FinishFetchData, because a
			// newer request now owns the message and the summary.
			if (Vault == null || Revision == null || Revision.GetSourceVaultGUID() != vaultGuid || Revision.GetSourceGUID() != revisionGuid)
			{
				return;
			}

			// Query resulting information
			sourceRevision = result.GetFirstItemRevision();
			if (result.GetResult().GetSuccess() && sourceRevision != null)
			{
				var info = new RevisionInfo();
				info.Name = sourceRevision.GetHRID();
				info.VaultName = sourceVault.GetHRID();
				// Joins comment and description with " - ", for example "Initial - 10k resistor";
				// the separator still appears when either is empty.
				info.Details = $"{sourceRevision.GetComment()} - {sourceRevision.GetDescription()}";

				var state = sourceVault.LifeCycleStateByGUID(sourceRevision.GetLifeCycleStateGUID());
				if (state != null)
				{
					info.StateHtmlColor = PaintHelper.GetRevisionStateTrueHtmlColor(state.GetTextColor());
					info.State = state.GetHRID();
				}
				else
				{
					// An unknown lifecycle state is shown in red with the text from Text_Unknown.
					info.StateHtmlColor = System.Windows.Media.Colors.Red.ToString();
					info.State = Resources.Text_Unknown;
				}

				RevisionInformation = info;

				SetStatePreview();
			}
			else
			{
				// A failed request is treated the same as a missing revision, so FinishFetchData
				// shows the unavailable message.
				sourceRevision = null;
			}

			FinishFetchData();
		}

		private void SetStatePreview()
		{
			// Reset first, so the preview stays hidden when no preview aspect exists for the
			// content type.
			PreviewExists = false;
			if (sourceVault == null || sourceRevision == null)
			{
				return;
			}

			var aspect = GetPreviewAspect(sourceRevision.GetContentTypeGUID());
			if (aspect != null)
			{
				// The preview aspect is handed the selected Vault, Item and Revision, not the
				// source ones.
				aspect.AspectView.SetState(Vault, Item, Revision);

				// Check whether View is a legacy ExternalForm or a UWP View, and proceed accordingly
				SetPreview(aspect.AspectView);
			}
		}

		/// <summary>
		/// Check whether AspectView is a legacy ExternalForm or a UWP View, and proceed with the appropriate binding
		/// </summary>
		/// <param name="aspectView"></param>
		private void SetPreview(IAspectView aspectView)
		{
			// The legacy form check runs first; only a non-ExternalForm view falls through to the
			// IView check.
			if (aspectView is ExternalForm externalForm)
			{
				BindExternalFormToHostPane(externalForm);
				return;
			}

			if (aspectView is IView wpfView)
			{
				BindExternalFormToHostPane(wpfView);
			}
		}

		private void BindExternalFormToHostPane(ExternalForm externalForm)
		{
			if (externalForm != null)
			{
				// The form is re-parented only when it is not already hosted, so showing the same
				// preview twice does not clear and rebuild the host.
				if (!miniViewer.Controls.Contains(externalForm.Frm))
				{
					// A WinForms Form must stop being top-level before it can be added as a child
					// control.
					externalForm.Frm.TopLevel = false;
					externalForm.Frm.Dock = DockStyle.Fill;
					miniViewer.Controls.Clear();
					miniViewer.Controls.Add(externalForm.Frm);
					externalForm.Frm.Show();

					WinFormContentHostPanel.ChildControl = miniViewer;
				}

				PreviewExists = true;
				PreviewControl = WinFormContentHostPanel;
			}
		}

		private void BindExternalFormToHostPane(IView wpfView)
		{
			// The view content is used directly, detached from any previous parent
			PreviewControl = (wpfView.ViewContent as System.Windows.UIElement)?.EnsureNoParent();

			PreviewExists = true;
		}

		private AspectViewInfo GetPreviewAspect(string contentType)
		{
			// Takes the first aspect marked as a preview for this content type, or null when there
			// is none.
			return pluginsManager.GetRevisionAspectsDelphi(contentType, uniqueID).FirstOrDefault(aspect => aspect.PluginDescriptor.IsPreview);
		}

		private void FinishFetchData()
		{
			if (sourceRevision == null)
			{
				ShowMessage(string.Format(Resources.Text_RevisionFromUnavailableResource, Revision.GetHRID()));
			}

			// The message panel hides only when a source revision was found; otherwise the
			// unavailable text set above stays visible.
			HideMessagePanel = sourceRevision != null;
			RevisionDetailsFrame.SetOnSummaryFrame_UpdateAspectSummary(AspectName);
		}
		#endregion

		#region Command

		private void ShowInExplorerExecute(object obj)
		{
			// Runs only while CanExecuteCommand holds, which guarantees sourceVault and
			// sourceRevision are set.
			IEDesignDataInterfaceHelper.GetState_ReleaseManager(EDesignData).ShowInVaultExplorer(sourceVault.GetVaultGUID(), sourceRevision.GetFolderGUID(), sourceRevision.GetItemGUID(), sourceRevision.GetGUID());
		}

		private void DetailsExecute(object obj)
		{
			IEDesignDataInterfaceHelper.GetState_ReleaseManager(EDesignData).ShowItemView(sourceVault.GetVaultGUID(), sourceRevision.GetItemGUID());
		}

		private bool CanExecuteCommand(object parameters)
		{
			return sourceVault != null && sourceRevision != null;
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Get summary string
		/// </summary>
		/// <returns>Text shown while the origin information is retrieved</returns>
		public sealed override string GetRetrievingSummaryString()
		{
			return Resources.Text_RetrievingOriginInformation;
		}

		/// <summary>
		/// Get summary string
		/// </summary>
		/// <returns>Text shown when no origin information is available</returns>
		public sealed override string GetNoSummaryString()
		{
			return Resources.Text_OriginInformationNotAvailable;
		}

		/// <summary>
		/// Get summary string
		/// </summary>
		/// <returns>Text based on the source revision of the selected revision</returns>
		public sealed override string GetSummaryString()
		{
			string summary = Resources.Text_OriginInformationNotAvailable;

			// We need an item revision and valid vault to start.
			if (Vault != null && Revision != null)
			{
				// The checks run in the same order as CheckStateIsValid and FinishFetchData so
				// that the summary agrees with the panel message.
				if (string.IsNullOrWhiteSpace(Revision.GetSourceGUID()))
				{
					// If the source revision is empty, it means that the revision was not acquired
					summary = string.Format(Resources.Text_RevisionWasNotAcquired, Revision.GetHRID());
				}
				else if (sourceRevision != null)
				{
					summary = string.Format(Resources.Text_RevisionInfo, Revision.GetHRID(), sourceRevision.GetHRID(), sourceVault.GetHRID());
				}
				else
				{
					// If the above conditions are not fullfilled, then we dont have valid vault and/or valid source revision
					summary = string.Format(Resources.Text_RevisionFromUnavailableResource, Revision.GetHRID());
				}
			}

			return summary;
		}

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
			// The base state has to be set first, because CheckStateIsValid and the fetch read
			// Revision and Vault from it.
			base.SetState(vault, item, revision);

			// Clear fields
			Clear();

			// Check if data is populated.
			if (CheckStateIsValid())
			{
				// Retrieve data
				GetItemRevisions();
			}
		}

		#endregion

		#region help methods
		/// <summary>
		/// Clear fields and variables
		/// </summary>
		private void Clear()
		{
			sourceVault = null;
			sourceRevision = null;
			PreviewControl = null;
			PreviewExists = false;
			HideMessagePanel = false;
		}

		private void ShowMessage(string message)
		{
			MessagePanelDisplayText = message;
			HideMessagePanel = false;
		}
		#endregion
	}
}
