/*
 * Fills a device selector with the project's first board's devices and lets the user categorise
 * the selected ones as passive. Selection or filter changes enable the categorise button only
 * while at least one device is selected. A click opens a library-file dialog; on OK, the selected
 * references go to the categorisation controller, the selector is notified, and DeviceAdded is set
 * for the caller to read after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon;
using MELMELIA.Common.Container;
using MELMELIA.Melnotro.BusinessLayer.Controllers;
using MELMELIA.DeveloperCommon.PresentationLayer.Dialogs;

namespace MELMELIA.Melnotro.PresentationLayer
{
	/// <summary>
	/// Dialog to display uncategorised devices and allow them to be categorised as passive.
	/// </summary>
	internal partial class UncategorisedDevicesDialog : Form
	{
		private readonly IAutowirer m_autowirer;
		private readonly IProjectState m_projState;
		private readonly CategorisationController m_categorisationController;
		/// <summary>
		/// Set once any categorisation succeeds and never reset, so it means at least one device
		/// was added.
		/// </summary>
		public bool DeviceAdded;


		public UncategorisedDevicesDialog(IAutowirer autowirer, IProjectState projState,
		                                  CategorisationController categorisationController, IFiltersController filters)
		{
			InitializeComponent();
			m_autowirer = autowirer;
			m_projState = projState;
			m_categorisationController = categorisationController;

			autowirer.Wire(m_selector);
			string board = projState.Preamble.FirstBoard.Name;
			m_selector.CreateCategoriesAndPopulate(filters.GetDeviceCategories(), new[] { board }, true);
			m_selector.SelectionChanged += m_selector_SelectionChanged;
			// Filter changes share the selection handler, so the button state is rechecked after
			// filtering.
			m_selector.FilterChanged += m_selector_SelectionChanged;
		}


		void m_selector_SelectionChanged(object sender, EventArgs e)
		{
			m_buttonCategorise.Enabled = m_selector.SelectedDevices.Any();
		}


		private void m_buttonCategorise_Click(object sender, EventArgs e)
		{
			using (var dlg = ConnectPDDDeviceDialog.CreateDialogWithNonPDDDevices(CategoriseDevicesDialog.DialogType.Standard,
			                                                                      m_selector.SelectedItems, m_autowirer, m_projState,
			                                                                      false, "", true))
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					// A chosen library file wins; otherwise the dialog's FileName path is used.
					string libFilePath = (dlg.LibraryFile != null) ? dlg.LibraryFile.FileName : dlg.FileName.FileName;
					// Deferred query: SelectedDevices is read only when AddPassiveDevices iterates
					// it.
					IEnumerable<string> refDesigs = m_selector.SelectedDevices.Select(d => d.Device.Reference);

					m_categorisationController.AddPassiveDevices(refDesigs, libFilePath);
					m_selector.DevicesCategorised();
					DeviceAdded = true;
				}
			}
		}
	}
}
