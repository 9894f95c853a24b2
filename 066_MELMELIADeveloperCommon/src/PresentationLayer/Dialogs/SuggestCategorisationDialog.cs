/*
 * Shows the suggestion control in a form and fills it in the background once the form is first
 * shown. During filling, a progress bar whose maximum is the device count tracks progress and OK
 * stays disabled. When the dialog closes, callers read the results back through the pass-through
 * properties. A company part number failure closes the dialog with Abort, and closing or disposing
 * cancels the control's suggestion task and waits for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac.Features.OwnedInstances;

using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.Common.Extensions;
using MELMELIA.Controls;
using MELMELIA.Controls.MsgBox;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.DeveloperCommon.PresentationLayer.Controls;
using MELMELIA.DeveloperCommon.Properties;
using MELMELIA.DI;
using MELMELIA.Errors;
using MELMELIA.Help;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Dialogs
{
	[HelpTopic("screens/catdevicesscreen/suggestedcategorisationdialog.html")]
	public partial class SuggestCategorisationDialog : Form, IQueryConfigValue
	{
		/// <summary>
		/// Returns Owned, so whoever calls the factory is responsible for disposing the dialog.
		/// </summary>
		public delegate Owned<SuggestCategorisationDialog> Factory(SuggestCategorisationConfig dialogConfig);

		public IEnumerable<DeviceSettingsDescriptor> Assignments => m_suggestCategorisationControl.Assignments;

		public IEnumerable<DeviceTestFunction> TestsToAdd => m_suggestCategorisationControl.TestsToAdd;

		public BomField DisplaySetting => m_suggestCategorisationControl.BomInfoToDisplay;

		public bool CancelAddingTests => m_suggestCategorisationControl.CancelAddingTests;

		public bool DontShowAutoTestsMessage => m_suggestCategorisationControl.DontShowAutoTestsMessage;

		private readonly IAutoTestListController m_autoTestListController;
		private readonly IMessageBoxManager m_messageBoxManager;
		private readonly SuggestCategorisationConfig m_settings;

		private string m_companyPartNumErrorMsg;

		public SuggestCategorisationDialog(IAutoTestListController autoTestListController,
			IMessageBoxManager messageBoxManager, IAutowirer autowirer,
			SuggestCategorisationConfig dialogConfig)
		{
			InitializeComponent();

			// This must follow InitializeComponent, which is what creates the control being wired.
			autowirer.Wire(m_suggestCategorisationControl);

			m_messageBoxManager = messageBoxManager;
			m_autoTestListController = autoTestListController;

			m_settings = dialogConfig;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Stops the control's background task before the container's components are
				// disposed.
				m_suggestCategorisationControl.CancelSuggestTaskAndWait();
				components?.Dispose();
			}
			base.Dispose(disposing);
		}
		
		public IEnumerable<ConfigValue> GetConfigValues(DeviceDescriptor device) => m_suggestCategorisationControl.GetConfigValues(device);

		private async Task PopulateAsync()
		{
			// The form may already be closed and disposed before OnShown's await starts this.
			if (IsDisposed)
				return;

			SetTitle();

			// The Progress callback assigns Value directly. With 40 devices, a report of 20 fills
			// half the bar, and a report above 40 would throw.
			var progress = new Progress<int>(i => m_progressBar.Value = i);
			m_progressBar.Maximum = m_settings.Devices.Count;
			SetPopulatingState(true);
			try
			{
				await m_suggestCategorisationControl.PopulateAsync(m_settings, progress);
			}
			catch (CompanyPartNumbersException e)
			{
				m_companyPartNumErrorMsg = e.Message;
			}

			// The await may resume after the form was closed and disposed, and touching its
			// controls then would throw.
			if (IsDisposed)
				return;

			SetPopulatingState(false);
			if (m_companyPartNumErrorMsg != null)
				OnCompanyPartNumberError();
		}

		private void OnCompanyPartNumberError()
		{
			ErrorHelper.ShowErrorMessage(ParentForm, "Company Part Numbers CSV file invalid", m_companyPartNumErrorMsg);
			// Abort lets the caller tell this failure apart from OK and Cancel.
			DialogResult = DialogResult.Abort;
			Close();
		}

		protected override async void OnShown(EventArgs e)
		{
			base.OnShown(e);
			await PopulateAsync();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Waiting here blocks the UI thread until the suggestion task has finished cancelling.
			m_suggestCategorisationControl.CancelSuggestTaskAndWait();
			base.OnClosing(e);
		}

		private void SetPopulatingState(bool populating)
		{
			m_buttonOK.Enabled = !populating;
			m_panelCreating.Visible = populating;
		}

		private void SetTitle()
		{
			var suggestions = m_settings.Suggestions;

			var sb = new System.Text.StringBuilder("Suggested Categorisation");
			// A default SuggestedDeviceType leaves the title without a format suffix.
			if (suggestions != default(SuggestedDeviceType))
			{
				sb.Append(" (" + suggestions.GetOutputFormat() + ")");
			}

			Text = sb.ToString();
		}

		private void m_helpBtn_Click(object sender, EventArgs e)
		{
			this.HandleHelp();
		}

		private void m_buttonOK_Click(object sender, EventArgs e)
		{
			// The warning only appears when some config is unset, and answering No keeps the
			// dialog open.
			if (!m_suggestCategorisationControl.AllAssigningTestDeviceConfigSet() &&
				DialogBoxHelper.Show(() => CheckedMessageBox.Show(Resources.SuggestCategorisationDialog_WarnConfigNotSet,
				Resources.SuggestCategorisationDialog_WarnConfigNotSetTitle,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				m_messageBoxManager.GetSimpleStateProvider(MessageBoxId.SuggestCategorisation, PopupWindowType.System)),
				PopupWindowType.Application) == DialogResult.No)
			{
				return;
			}

			if (TestsToAdd.Any())
			{
				// Cancel keeps the dialog open. No still closes with OK but sets
				// CancelAddingTests, which callers can read through the property.
				var result = m_autoTestListController.ConfirmAddingTests(true, false, null);
				if (result == DialogResult.Cancel)
					return;
				m_suggestCategorisationControl.CancelAddingTests = (result == DialogResult.No);
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void m_buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
