/*
 * Drives a step-by-step board setup panel: generate or update a netlist, categorise JTAG and
 * passive devices, define up to four TDI/TDO chains, check the chains, then export. The
 * constructor registers a ScopeCollection with the ProjectScopeManager, and its callbacks fill the
 * dialog factory and controller fields that the button handlers later read. The NetlistUpToDate
 * property gates almost every control: its setter calls SetNetlistUpToDate, which enables or
 * disables the controls and rebuilds the lists. The TDI/TDO list view is the working copy of the
 * chains, and ReapplyTdiTdoPins writes it back into the project state by row index. Netlist
 * generation runs on a background task while a modal progress dialog keeps the UI thread
 * responsive.
 */
namespace MELMELIA.Melnotro.PresentationLayer {
	using GenerateNetlistProgress = MELMELIA.DesignerPlugins.Common.BusinessLayer.Progress;
	using GenerateNetlistProgressDialog = MELMELIA.DesignerPlugins.Common.PresentationLayer.ProgressDialog;
	using MELMELIA.DesignerPlugins.Common.PresentationLayer;
	using MELMELIA.DI;
	using RT_ClientServerInterface;
	using IContainer = System.ComponentModel.IContainer;
	using EDP = RT_Workspace;
	using Utils = global::DXP.Utils;
	using GlobalVars = global::DXP.GlobalVars;
	using Autofac;
	using Autofac.Features.OwnedInstances;
	using BusinessLayer;
	using BusinessLayer.Controllers;
	using Common;
	using Common.Container;
	using CrashReporter;
	using DeveloperCommon.BusinessLayer;
	using DeveloperCommon.PresentationLayer.Dialogs;
	using DXP;
	using EDP;
	using Properties;
	using ProjectClasses;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using MELMELIA.AppsCommon;
	using MELMELIA.AppsCommon.QueryProject;
	using MELMELIA.Controls;
	using MELMELIA.Hwif;
	using Task = System.Threading.Tasks.Task;

	/// <summary>
	/// Main user form for controlling the Assistant.
	/// </summary>
	internal class AssistantPanelForm : ServerPanelForm {
		/// <summary>
		/// DPI that the form was initially designed for - the AutoScaleDimensions property at the form scope is
		/// set to this value.
		/// </summary>
		private const int DefaultDpi = 96;

		#region Fields
		/// <summary>
		/// Last position of the JTAG access legend. It starts at (100,100) and is overwritten by
		/// HideJtagAccess each time the legend closes, so reopening puts the legend where the user
		/// left it.
		/// </summary>
		private Point m_legendLocation = new Point(100,100);
		/// <summary>
		/// Registered with the scope manager in the constructor. Its setter callbacks are the only
		/// code shown that assigns the factory and controller fields below.
		/// </summary>
		private readonly ScopeCollection m_projectScope;
		private readonly ProjectScopeManager m_projectScopeManager;
		private readonly ProjectController m_projectController;
		private readonly NotificationController m_notificationController;
		private readonly IFileDialogFactory m_fileDialogFactory;
		/// <summary>
		/// Each Owned wrapper is disposed by the using block in its handler, which ends that dialog
		/// instance's lifetime scope.
		/// </summary>
		private Func<Owned<AddJtagDeviceDialog>> m_addJtagDeviceDialogFactory;
		private Func<Owned<UncategorisedDevicesDialog>> m_uncategorisedDevicesDialogFactory;
		private SuggestCategorisationDialog.Factory m_suggestCategorisationDialogFactory;
		private Func<Owned<CategorisedDevicesDialog>> m_categorisedDevicesDialogFactory;
		private CategorisationController m_categorisationController;
		private NetColouringController m_netColouringController;
		private IQueryDeviceController m_queryDeviceController;
		private Func<Owned<ChainSetupDialog>> m_chainSetupDialogFactory;
		/// <summary>
		/// Created once per form. It keeps the report from the last DoChecks call, so the results
		/// dialog and ReportErrorsToMelnotro both read the same run.
		/// </summary>
		private MelnotroChainCheck m_chainChecks;
		/// <summary>
		/// Backing field for NetlistUpToDate. Assign through the property instead, or the controls
		/// will not follow the value.
		/// </summary>
		private bool m_netlistUpToDate;
		/// <summary>
		/// True while net colouring and the legend are shown. HideJtagAccess checks it, so hiding
		/// and disposing happen once per show.
		/// </summary>
		private bool m_showingJtagAccess;
		/// <summary>
		/// A new legend is created on each show and disposed on each hide, so between shows this
		/// field can refer to a disposed instance.
		/// </summary>
		private JtagAccessLegend m_legendDialog;
		#endregion Fields

		#region Designer Fields
		private IContainer components;
		private PictureBox m_pictureBox1;
		private PictureBox m_pictureBox2;
		private PictureBox m_pictureBoxArrow1;
		private PictureBox m_pictureBoxArrow2;
		private PictureBox m_pictureBox3;
		private PictureBox m_pictureBoxArrow3;
		private PictureBox m_pictureBox4;
		private Label m_labelGenerateNetlist;
		private Label m_labelCategoriseJtag;
		private Label m_labelCategorisePassive;
		private Label m_labelBoardComplete;
		private Button m_btnGenerate;
		private Label m_labelUpToDate;
		private Label label5;
		private ListView m_listViewJtagDevices;
		private ColumnHeader m_columnJtagDevice;
		private ColumnHeader m_columnJtagBsdlFile;
		private Button m_buttonAddJtag;
		private Button m_buttonRemoveJtag;
		private Button m_buttonJtagAccess;
		private PictureBox m_pictureBackground;
		private LinkLabel m_linkMelmelia;
		private PictureBox m_pictureLogo;
		private Panel m_panelMain;
		private PictureBox m_pictureBoxArrow4;
		private Label m_labelDefineChains;
		private PictureBox pictureBox1;
		private ListView m_listViewTdiTdo;
		private Button m_buttonSuggest;
		private Button m_buttonRemoveTdiTdo;
		private Button m_buttonCategorised;
		private Button m_buttonAddTdiTdo;
		private Button m_buttonUncategorisedDevices;
		private ColumnHeader m_columnChainName;
		private ColumnHeader m_columnTdi;
		private ColumnHeader m_columnTdo;
		private Button m_buttonCheckChain;
		private Panel m_panelJtagDevices;
		private Panel m_panelTdiTdo;
		private TableLayoutPanel m_layoutPanelJtag;
		private Button m_buttonExport;
		private ToolTip toolTip1;
		#endregion Designer Fields

		#region Properties
		/// <summary>
		/// Whether the netlist has been generated and is up to date. Changing the value updates the form's controls.
		/// </summary>
		public bool NetlistUpToDate {
			get {
				return m_netlistUpToDate;
			}
			set {
				// The early return skips SetNetlistUpToDate when the value is unchanged, so the
				// lists are not rebuilt needlessly. The initial false matches the designer
				// defaults: disabled buttons and a red label.
				if (m_netlistUpToDate == value) {
					return;
				}

				m_netlistUpToDate = value;
				SetNetlistUpToDate(value);
			}
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// Factory constructor for the <see cref="AssistantPanelForm"/> class.
		/// </summary>
		/// <param name="projectScopeManager"></param>
		/// <param name="projectController"></param>
		/// <param name="notificationController"></param>
		/// <param name="fileDialogFactory"></param>
		public AssistantPanelForm(ProjectScopeManager projectScopeManager, ProjectController projectController,
			NotificationController notificationController, IFileDialogFactory fileDialogFactory) {
			// Must run first: every later line reads controls that InitializeComponent creates.
			InitializeComponent();

			// Not clear why I have to do this again in order to get the logo to the right place...
			m_pictureLogo.Parent = m_pictureBackground;

			// Get the target DPI for this form and use it to extend the form's client area given that the GUI was
			// designed at DefaultDpi, to ensure the user can reach all of the controls within the form.
			Graphics graphics = CreateGraphics();
			// Only DpiX is used, and it scales both dimensions. For example, at 144 DPI the
			// designed 336x596 becomes 504x894 (336*144/96 and 596*144/96). The integer division
			// truncates any remainder.
			int targetDpiX = (int)Math.Ceiling(graphics.DpiX);
			var targetWidth = (m_panelMain.AutoScrollMinSize.Width * targetDpiX) / DefaultDpi;
			var targetHeight = (m_panelMain.AutoScrollMinSize.Height * targetDpiX) / DefaultDpi;
			m_panelMain.AutoScrollMinSize = new Size(targetWidth, targetHeight);

			m_projectScopeManager = projectScopeManager;
			m_projectController = projectController;
			m_notificationController = notificationController;
			m_fileDialogFactory = fileDialogFactory;
			m_chainChecks = new MelnotroChainCheck();

			// Clears net colouring and the legend when the host starts shutting down.
			notificationController.ShutDownStarted += m_notificationController_ShutDownStarted;
			// The TDI/TDO list's selection handler is wired in InitializeComponent; the JTAG
			// list's handler is wired here instead.
			m_listViewJtagDevices.SelectedIndexChanged += m_listViewJtagDevices_SelectedIndexChanged;

			// Factories and shared services required by dialogs opened from within the form.
			var projectScope = new ScopeCollection();
			// Each entry pairs a service type with a callback that stores the supplied instance in
			// a field. The handlers below read those fields, so they depend on these callbacks
			// having run.
			projectScope.Add<Func<Owned<AddJtagDeviceDialog>>>(x => m_addJtagDeviceDialogFactory = x);
			projectScope.Add<Func<Owned<UncategorisedDevicesDialog>>>(x => m_uncategorisedDevicesDialogFactory = x);
			projectScope.Add<SuggestCategorisationDialog.Factory>(x => m_suggestCategorisationDialogFactory = x);
			projectScope.Add<Func<Owned<CategorisedDevicesDialog>>>(x => m_categorisedDevicesDialogFactory = x);
			projectScope.Add<CategorisationController>(x => m_categorisationController = x);
			projectScope.Add<NetColouringController>(x => m_netColouringController = x);
			projectScope.Add<IQueryDeviceController>(x => m_queryDeviceController = x);
			projectScope.Add<Func<Owned<ChainSetupDialog>>>(x => m_chainSetupDialogFactory = x);
			m_projectScope = projectScope;

			// Registering hands the callbacks to the scope manager.
			m_projectScopeManager.AddCollection(m_projectScope);
		}
		#endregion Constructors

		#region Methods
		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Runs before the legend is disposed below, so colouring is cleared and the legend
				// position is saved while the legend is still usable.
				HideJtagAccess();

				if (m_legendDialog != null) {
					m_legendDialog.Dispose();
				}

				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Use the MELMELIA user guide as online help instead of the MELMELIA online help.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHelpRequested(HelpEventArgs e) {
			// Only unhandled requests open the guide. Marking them handled before calling base
			// tells the base handler the request is dealt with.
			if (!e.Handled) {
				// If required, this can be quite specific to a control, but using the user guide is
				// straightforward and works as intended.
				Process.Start("https://www.vendor.example/docs/" +
					"dft-assistant-user-guide.pdf");
				e.Handled = true;
			}

			base.OnHelpRequested(e);
		}

		private void GenerateNetlist() {
			// Progress<T> captures the UI thread's synchronization context when it is created
			// here. Reports from the worker task are therefore posted back to UpdateProgress on
			// the UI thread.
			using (var progressDialog = new GenerateNetlistProgressDialog()) {
				var progress = new Progress<GenerateNetlistProgress>(
					progressDialog.UpdateProgress);

				// Start task but don't await it so that the main GUI thread doesn't block and the dialogue will
				// update.
				Task queryTask = Task.Factory.StartNew(()=> {
					try {
						// If a project state exists it is updated in place; otherwise the project
						// is located or created from the workspace.
						if (m_projectController.ProjectState != null) {
							m_projectController.UpdateMelmeliaProject(true, progress);
						}
						else {
							OpenMelmeliaProject(progress);
						}
					}
					catch (MelnotroException exception) {
						// Expected errors are shown to the user, while anything else is logged and
						// crash-reported. Both paths report Fail so the progress dialog learns the
						// outcome.
						Utils.ShowError(exception.Message, "Generate Netlist Error");
						((IProgress<GenerateNetlistProgress>)progress).Report(GenerateNetlistProgress.Fail);
					}
					catch (Exception exception) {
						Common.OutputSource.Log.WriteLine(exception.Dump());
						ReportCrash();
						((IProgress<GenerateNetlistProgress>)progress).Report(GenerateNetlistProgress.Fail);
					}
					});

				// The meat of the method runs on a different thread in the XJEaseLibrary, and will close this.
				progressDialog.ShowDialog(this);
				// Make sure thread completes.
				queryTask.Wait();

				// A failure leaves NetlistUpToDate at its previous value.
				if (progressDialog.Success) {
					// Flag the netlist as being up to date - main action can now be undertaken.
					NetlistUpToDate = true;
				}
			}
		}

		/// <summary>
		/// Finds the focused schematic project, compiles it if needed, then creates or opens the
		/// matching .xjd project. For example, a project file named Board with any extension maps
		/// to Board.xjd in the directory that GetProjectDirectory returns.
		/// </summary>
		private void OpenMelmeliaProject(IProgress<GenerateNetlistProgress> progress) {
			IDXPWorkSpace workspace = GlobalVars.DXPWorkSpace;

			// A missing workspace, a missing focused project and the "Free Documents" path all
			// raise the same message, which the worker's catch shows to the user.
			if (workspace == null) {
				throw new MelnotroException("No schematic project found.");
			}

			var melnotroProject = workspace.DM_FocusedProject() as EDP.IProject;
			// Revoking the ISO writer licence in Melnotro initially results in a popup but then will no longer
			// generate a netlist. This means that the call below to DM_ProjectFileName() will cause Melnotro to crash
			// here, where it can't be captured, if the licence has been revoked. This is desired behaviour,
			// because otherwise Melnotro is left in an unknown state with no DFT Assistant functionality.
			// For this reason, DO NOT REMOVE the call, even though it is not obviously needed.
			// This allows the outcome to be reported to the user at the point its alerted.
			if (melnotroProject != null) {
				melnotroProject.DM_ProjectFileName();
			}

			if (melnotroProject == null || melnotroProject.DM_ProjectFullPath() == "Free Documents") {
				throw new MelnotroException("No schematic project found.");
			}

			// ManuallyCompiling is set before DM_Compile and cleared after it returns.
			if (melnotroProject.DM_NeedsCompile()) {
				m_notificationController.ManuallyCompiling = true;
				melnotroProject.DM_Compile();
				m_notificationController.ManuallyCompiling = false;
			}

			String projectDir = m_projectController.GetProjectDirectory(melnotroProject.DM_ProjectFullPath());
			String melmeliaProject = Path.GetFileNameWithoutExtension(melnotroProject.DM_ProjectFileName());

			var melmeliaProjectPath = Path.Combine(projectDir, melmeliaProject + ".xjd");

			// A missing file means a new project is built from the schematic. An existing file is
			// opened and checked against the schematic.
			if (!File.Exists(melmeliaProjectPath)) {
				m_projectController.CreateProject(melnotroProject, progress);
			}
			else {
				m_projectController.OpenProjectAndCheckConsistency(melmeliaProjectPath, melnotroProject, progress);
			}
			// Reached after either branch, telling the dialog the run succeeded.
			progress.Report(GenerateNetlistProgress.Complete);
		}

		/// <summary>
		/// Both Remove buttons are disabled whatever the value, because the lists are about to be
		/// rebuilt with no selection. The selection handlers re-enable them.
		/// </summary>
		private void SetNetlistUpToDate(bool value) {
			String text = value ? "" : "not ";
			m_labelUpToDate.Text = String.Format("Netlist is {0}up to date", text);
			m_labelUpToDate.ForeColor = value ? Color.Green : Color.Red;
			m_listViewTdiTdo.Enabled = value;
			m_listViewJtagDevices.Enabled = value;
			m_buttonAddJtag.Enabled = value;
			m_buttonJtagAccess.Enabled = value;
			m_buttonUncategorisedDevices.Enabled = value;
			m_buttonSuggest.Enabled = value;
			m_buttonCategorised.Enabled = value;
			m_buttonRemoveJtag.Enabled = false;	// These values depend on whether devices have been added to the lists.
			m_buttonRemoveTdiTdo.Enabled = false;
			m_buttonExport.Enabled = value;

			// When true, both lists are rebuilt from current state. When false, the add-chain and
			// check-chain buttons are disabled and any JTAG access display is hidden.
			if (value) {
				// The Melnotro project is not updated here, only the displayed list.
				RefreshJtagDeviceList(false);
				RefreshTdiTdoListFromProject();
			}
			else {
				m_buttonAddTdiTdo.Enabled = false;
				m_buttonCheckChain.Enabled = false;
				ResizeListViewColumns();
				HideJtagAccess();
			}
		}

		/// <summary>
		/// Rebuilds the device list from the categorisation controller, one row per key/value pair
		/// (device and BSDL file). The designer sets ascending sorting, so rows appear in device
		/// order.
		/// </summary>
		private void RefreshJtagDeviceList(bool updateProject) {
			// Pass true after a change to the categorisation so Melnotro picks it up before the list
			// is rebuilt.
			if (updateProject) {
				m_projectController.UpdateMelnotroProject();
			}

			m_listViewJtagDevices.Items.Clear();

			foreach (KeyValuePair<string, string> pair in m_categorisationController.JtagDevices) {
				m_listViewJtagDevices.Items.Add(new ListViewItem(new[] {pair.Key, pair.Value}));
			}

			ResizeListViewColumns();
		}

		private void RefreshTdiTdoListFromProject() {
			m_listViewTdiTdo.Items.Clear();

			// Pins are stored per chain index in Preamble.Chain, while chain names live separately
			// in JTAGChainNames, matched by Index.
			MelmeliaProject melmeliaProject = m_projectController.ProjectState.DeveloperProject;
			IChainDescription tap = m_projectController.ProjectState.Preamble.Chain;

			// A row is shown only where an index has a name entry and both pins. For example,
			// three TDI entries with no name at index 1 give rows for chains 0 and 2.
			for (var i = 0; i < tap.TdiPins.Count; i++) {
				var extraInfoChain = melmeliaProject.JTAGChainNames.FirstOrDefault(c => c.Index == i);

			    if (extraInfoChain == null || tap.TdiPins[i] == null || tap.TdoPins[i] == null) {
			        continue;
			    }

                AddTdiTdoListItem(extraInfoChain.Name, tap.TdiPins[i].Pin.ToDescriptor(), tap.TdoPins[i].Pin.ToDescriptor());
			}

			ResizeListViewColumns();
			m_buttonCheckChain.Enabled = m_listViewTdiTdo.Items.Count > 0 && NetlistUpToDate;
			// Adding is blocked at exactly four rows, which caps the chains at four.
			m_buttonAddTdiTdo.Enabled = m_listViewTdiTdo.Items.Count != 4;
		}

		/// <summary>
		/// The tags keep the PinDescriptor objects, so ReapplyTdiTdoPins rebuilds pins from the
		/// list without parsing display text.
		/// </summary>
		private void AddTdiTdoListItem(string chainName, PinDescriptor tdi, PinDescriptor tdo) {
			var item = new ListViewItem(new[] {chainName, tdi.ToString(false, true, false),
				tdo.ToString(false, true, false)});
			item.SubItems[1].Tag = tdi;
			item.SubItems[2].Tag = tdo;
			m_listViewTdiTdo.Items.Add(item);
		}

		/// <summary>
		/// Does nothing unless access is currently shown.
		/// </summary>
		private void HideJtagAccess() {
			if (m_showingJtagAccess) {
				m_showingJtagAccess = false;
				m_netColouringController.HideJtagAccess();
				// Store the location of the dialogue to reopen it in the same place next. Mostly because I think
				// this reduces the amount of disruption done to the user's Melnotro interface.
				m_legendLocation = m_legendDialog.Location;
				m_legendDialog.Dispose();
				m_buttonJtagAccess.Text = "Show JTAG Access";
			}
		}
		#endregion Methods

		#region Event Handlers

		#region Notifications
		private void m_notificationController_ShutDownStarted(object sender, EventArgs e) {
			HideJtagAccess();
		}
		#endregion Notifications

		private void m_btnGenerate_Click(object sender, EventArgs e) {
			GenerateNetlist();
		}

		private void m_buttonAddJtag_Click(object sender, EventArgs e) {
			using (Owned<AddJtagDeviceDialog> dialog = m_addJtagDeviceDialogFactory()) {
				DialogResult result = dialog.Value.ShowDialog(this);

				if (result == DialogResult.OK) {
					// The device is added to the categorisation first; RefreshJtagDeviceList(true)
					// then pushes the change to the project before rebuilding the list.
					m_categorisationController.AddJtagDevice(dialog.Value.DeviceReference,
						dialog.Value.BsdlFilePath);
					RefreshJtagDeviceList(true);
				}
			}
		}

		private void m_buttonRemoveJtag_Click(object sender, EventArgs e) {
			// The list is single-select, so this needs exactly one selected row.
			if (m_listViewJtagDevices.SelectedItems.Count != 1) {
				return;
			}

			ListViewItem item = m_listViewJtagDevices.SelectedItems[0];
			// item.Text is the first column, the device key.
			m_categorisationController.RemoveJtagDevice(item.Text);
			RefreshJtagDeviceList(true);
		}

		private void m_listViewJtagDevices_SelectedIndexChanged(object sender, EventArgs e) {
			m_buttonRemoveJtag.Enabled = m_listViewJtagDevices.SelectedItems.Count == 1 && NetlistUpToDate;
		}

		private void m_listViewTdiTdo_SelectedIndexChanged(object sender, EventArgs e) {
			m_buttonRemoveTdiTdo.Enabled = m_listViewTdiTdo.SelectedItems.Count == 1 && NetlistUpToDate;
		}

		private void m_buttonAccessibleDevices_Click(object sender, EventArgs e) {
			// Although named for accessible devices, this handler is wired to the
			// uncategorised-devices button in InitializeComponent.
			using (Owned<UncategorisedDevicesDialog> dialog = m_uncategorisedDevicesDialogFactory()) {
				DialogResult result = dialog.Value.ShowDialog(this);

				// Update Melnotro project to pick up newly added device using its normal refresh action if required.
				if (result == DialogResult.OK && dialog.Value.DeviceAdded) {
					m_projectController.UpdateMelnotroProject();
				}
			}
		}

		private void m_buttonSuggest_Click(object sender, EventArgs e) {
			// Offers only devices that IsDeviceUncategorised accepts, ordered by
			// DeviceDescriptorComparer.
			IOrderedEnumerable<DeviceDescriptor> deviceList = m_queryDeviceController.GetDevicesInCircuit()
				.Where(dev => m_queryDeviceController.IsDeviceUncategorised(dev, true))
				.OrderBy(d => d, DeviceDescriptorComparer.Instance);

			using (var dialog = m_suggestCategorisationDialogFactory(new SuggestCategorisationConfig(deviceList.ToList(),
					SuggestedDeviceType.Passive, MELMELIA.NetClasses.BomField.Value, true))) {
				DialogResult result = dialog.Value.ShowDialog(this);

				if (result != DialogResult.OK) {
					return;
				}

				// Only ConnectPDDDeviceDescriptor assignments are used, grouped by file name so
				// each file gets one AddPassiveDevices call. For example, R1 and R2 on file a with
				// R3 on file b give two calls.
				IEnumerable<ConnectPDDDeviceDescriptor> selectedDevices = dialog.Value.Assignments
					.OfType<ConnectPDDDeviceDescriptor>();
				IEnumerable<IGrouping<string, string>> fileGroup = selectedDevices
					.GroupBy(d => d.Filename.FileName, d => d.Device.Reference);

				foreach (var device in fileGroup) {
					m_categorisationController.AddPassiveDevices(device, device.Key);
				}

				// The Melnotro refresh is skipped when nothing was assigned.
				if (selectedDevices.Any()) {
					// Update Melnotro project to pick up newly assigned element using its normal refresh action.
					m_projectController.UpdateMelnotroProject();
				}
			}
		}

		private void m_buttonCategorised_Click(object sender, EventArgs e) {
			using (Owned<CategorisedDevicesDialog> dialog = m_categorisedDevicesDialogFactory()) {
				DialogResult result = dialog.Value.ShowDialog(this);

				// Update Melnotro project to remove device using its normal refresh action if required.
				if (result == DialogResult.OK && dialog.Value.DeviceRemoved) {
					m_projectController.UpdateMelnotroProject();
				}
			}
		}

		private void m_buttonJtagAccess_Click(object sender, EventArgs e) {
			// Toggles colouring; the button text shows which action the next click takes.
			if (!m_showingJtagAccess) {
				m_showingJtagAccess = true;
				m_netColouringController.ShowJtagAccess();
				// A new legend is placed at the last saved location. Show(this) makes it a
				// non-modal window owned by this form.
				m_legendDialog = new JtagAccessLegend(new MelnotroNetAccessColours());
				m_legendDialog.Location = m_legendLocation;
				m_legendDialog.Show(this);
				m_buttonJtagAccess.Text = "Hide JTAG Access";
			}
			else {
				HideJtagAccess();
			}
		}

		private void m_linkMelmelia_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			Process.Start("https://www.vendor.example");
		}

		private void m_buttonAddTdiTdo_Click(object sender, EventArgs e) {
			using (Owned<ChainSetupDialog> dialog = m_chainSetupDialogFactory()) {
				dialog.Value.HideSuggestButton();
				DialogResult result = dialog.Value.ShowDialog(this);

				if (result == DialogResult.OK) {
					// With no TDO pin, the row is not added, and the method returns before the
					// button states below are recomputed.
					if (dialog.Value.TDO == null) {
						Utils.ShowError("No TDO pin defined.", "Add Chain Error");
						return;
					}

					AddTdiTdoListItem(dialog.Value.ChainName, dialog.Value.TDI, dialog.Value.TDO);
					// After the row is added, the whole list is rewritten into the project so
					// chain indices match row order.
					ReapplyTdiTdoPins();
				}
			}

			// Also runs when the dialog is cancelled.
			ResizeListViewColumns();
			m_buttonCheckChain.Enabled = m_listViewTdiTdo.Items.Count > 0 && NetlistUpToDate;
			m_buttonAddTdiTdo.Enabled = m_listViewTdiTdo.Items.Count != 4;
		}

		private void m_buttonRemoveTdiTdo_Click(object sender, EventArgs e) {
			if (m_listViewTdiTdo.SelectedItems.Count == 1) {
				// Removing a row shifts later rows up. ReapplyTdiTdoPins then renumbers from 0, so
				// with rows A, B, C, removing B makes C chain 1.
				m_listViewTdiTdo.Items.RemoveAt(m_listViewTdiTdo.SelectedIndices[0]);
				ReapplyTdiTdoPins();
				ResizeListViewColumns();
			}
			m_buttonCheckChain.Enabled = m_listViewTdiTdo.Items.Count > 0 && NetlistUpToDate;
			m_buttonAddTdiTdo.Enabled = m_listViewTdiTdo.Items.Count != 4;
		}

		private void m_panelMain_Resize(object sender, EventArgs e) {
			ResizeListViewColumns();
		}

		/// <summary>
		/// A width of -2 makes a ListView size each column to its header, with the last column
		/// filling the remaining width.
		/// </summary>
		private void ResizeListViewColumns() {
			for (var i = 0; i < m_listViewJtagDevices.Columns.Count; i++) {
				m_listViewJtagDevices.Columns[i].Width = -2;
			}
			for (var i = 0; i < m_listViewTdiTdo.Columns.Count; i++) {
				m_listViewTdiTdo.Columns[i].Width = -2;
			}
		}

		private void m_buttonCheckChain_Click(object sender, EventArgs e) {
			// Checks run before any dialog opens. On any exception the error is logged and
			// crash-reported, and no results are shown.
			try {
				// Note that no messages are added to Melnotro here because the dialog is opened first, so the Melnotro
				// window isn't brought forwards, so the list of messages added wouldn't be visible anyway until the
				// dialog is closed. Cases where Melnotro messages are added are handled by code in the dialogue.
				m_chainChecks.DoChecks(m_projectController.ProjectState.DeveloperProject.JTAGChainNames,
					m_projectController.ProjectState.Preamble);
			}
			catch (Exception exception) {
				Common.OutputSource.Log.WriteLine(exception.Dump());
				ReportCrash();
				return;
			}

			using (var dialog = new ChainCheckResultsDialog()) {
				dialog.Populate(m_chainChecks.ChainReport, true);
				dialog.ShowDialog(this);

				// Errors are pushed to Melnotro only when the user confirmed and ticked the option.
				if (dialog.DialogResult == DialogResult.OK && dialog.AddMessagesChecked) {
					m_chainChecks.ReportErrorsToMelnotro(m_projectController.ProjectState.Preamble);
				}
			}
		}

		/// <summary>
		/// The list view is the source of truth. ClearTapPins runs first, then row i adds a chain
		/// name and TDI/TDO pins at index i from the tagged descriptors.
		/// </summary>
		private void ReapplyTdiTdoPins() {
			m_projectController.ClearTapPins();
			var chainDescription = m_projectController.ProjectState.Preamble.Chain;
			var melmeliaProject = m_projectController.ProjectState.DeveloperProject;

			for (var i = 0; i < m_listViewTdiTdo.Items.Count; i++) {
				ListViewItem item = m_listViewTdiTdo.Items[i];
				melmeliaProject.JTAGChainNames.Add(new ExtraChainInfo(i, item.SubItems[0].Text));
				chainDescription.AddTDIPin(i, (item.SubItems[1].Tag as PinDescriptor).ToPinRef());
				chainDescription.AddTDOPin(i, (item.SubItems[2].Tag as PinDescriptor).ToPinRef());
			}
		}

		private void m_buttonExport_Click(object sender, EventArgs e) {
			using (var dialog = new ExportLicenceDialog(new ExportLicenceOptions())) {
				// Repeats while the licence check fails: Cancel leaves the export, and any other
				// result checks again. The licence dialog is disposed before the save dialog
				// opens.
				while (!CheckLicence()) {
					if (dialog.ShowDialog(this) == DialogResult.Cancel) {
						return;
					}
				}
			}

			String filename = m_projectController.ProjectState.ProjectName;
			// The save dialog starts in the parent of BaseDir, with the project name as the
			// default file name.
			String startingDir = Directory.GetParent(m_projectController.ProjectState.Preamble.Io.BaseDir).FullName;

			using (SaveFileDialog dialog = m_fileDialogFactory.GetSaveProjectDialog("Export Project To", filename,
				startingDir)) {
				// The success message appears only if the user chose a file and SaveProjectAs
				// returned true.
				if (dialog.ShowDialog(this) == DialogResult.OK && m_projectController.SaveProjectAs(dialog.FileName)) {
					MessageBox.Show(this, "XJDeveloper project exported successfully.",
						"Export Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		/// <summary>
		/// A HardwareException counts as no licence; other exceptions propagate to the caller.
		/// </summary>
		private bool CheckLicence() {
			try {
				return Licensing.CheckAuth(AuthModule.DeveloperLicense);
			}
			catch (HardwareException) {
				return false;
			}
		}

		/// <summary>
		/// Writes the process log and always attaches it, and attaches the error log as well when
		/// StandardLogFile.ErrorEnabled is set.
		/// </summary>
		private void ReportCrash() {
			// Send an error report about the crash.
			var files = new List<ErrorReportFile>();

			var log = new ProcessLog();
			string logFileName = log.Write();
			files.Add(new ErrorReportFile(logFileName, true));

			if (StandardLogFile.ErrorEnabled) {
				files.Add(new ErrorReportFile(StandardLogFile.Error.FileName, false));
			}

			var report = new ErrorReport(this, files) {
				AppName = "SellaTor"
			};
			report.Send();
		}
		#endregion Event Handlers

		#region Designer
		/// <summary>
		/// Builds the layout: a scrolling main panel with the generate step, a two-row table
		/// splitting the JTAG device and TDI/TDO panels 50/50, the passive-device buttons, and the
		/// bottom action buttons. Most action controls start disabled until SetNetlistUpToDate
		/// enables them, and most event handlers are wired here.
		/// </summary>
		private void InitializeComponent() {
			components = new Container();
			var resources = new ComponentResourceManager(typeof(AssistantPanelForm));
			m_pictureBoxArrow3 = new PictureBox();
			m_pictureBox4 = new PictureBox();
			m_pictureBoxArrow2 = new PictureBox();
			m_pictureBox3 = new PictureBox();
			m_pictureBoxArrow1 = new PictureBox();
			m_pictureBox2 = new PictureBox();
			m_pictureBox1 = new PictureBox();
			m_labelGenerateNetlist = new Label();
			m_labelCategoriseJtag = new Label();
			m_labelCategorisePassive = new Label();
			m_labelBoardComplete = new Label();
			m_btnGenerate = new Button();
			m_labelUpToDate = new Label();
			label5 = new Label();
			m_listViewJtagDevices = new ListView();
			m_columnJtagDevice = new ColumnHeader();
			m_columnJtagBsdlFile = new ColumnHeader();
			m_buttonAddJtag = new Button();
			m_buttonRemoveJtag = new Button();
			m_buttonJtagAccess = new Button();
			m_pictureBackground = new PictureBox();
			m_linkMelmelia = new LinkLabel();
			m_pictureLogo = new PictureBox();
			m_panelMain = new Panel();
			m_buttonExport = new Button();
			m_layoutPanelJtag = new TableLayoutPanel();
			m_panelJtagDevices = new Panel();
			m_panelTdiTdo = new Panel();
			m_labelDefineChains = new Label();
			m_listViewTdiTdo = new ListView();
			m_columnChainName = new ColumnHeader();
			m_columnTdi = new ColumnHeader();
			m_columnTdo = new ColumnHeader();
			m_buttonAddTdiTdo = new Button();
			m_buttonRemoveTdiTdo = new Button();
			m_buttonCheckChain = new Button();
			m_buttonUncategorisedDevices = new Button();
			m_buttonCategorised = new Button();
			m_buttonSuggest = new Button();
			pictureBox1 = new PictureBox();
			m_pictureBoxArrow4 = new PictureBox();
			toolTip1 = new ToolTip(components);
			((ISupportInitialize)m_pictureBoxArrow3).BeginInit();
			((ISupportInitialize)m_pictureBox4).BeginInit();
			((ISupportInitialize)m_pictureBoxArrow2).BeginInit();
			((ISupportInitialize)m_pictureBox3).BeginInit();
			((ISupportInitialize)m_pictureBoxArrow1).BeginInit();
			((ISupportInitialize)m_pictureBox2).BeginInit();
			((ISupportInitialize)m_pictureBox1).BeginInit();
			((ISupportInitialize)m_pictureBackground).BeginInit();
			((ISupportInitialize)m_pictureLogo).BeginInit();
			m_panelMain.SuspendLayout();
			m_layoutPanelJtag.SuspendLayout();
			m_panelJtagDevices.SuspendLayout();
			m_panelTdiTdo.SuspendLayout();
			((ISupportInitialize)pictureBox1).BeginInit();
			((ISupportInitialize)m_pictureBoxArrow4).BeginInit();
			SuspendLayout();
			//
			// m_pictureBoxArrow3
			//
			m_pictureBoxArrow3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			m_pictureBoxArrow3.Image = Properties.Resources.down_arrow_grey_15x60px;
			m_pictureBoxArrow3.Location = new Point(11, 49);
			m_pictureBoxArrow3.Name = "m_pictureBoxArrow3";
			m_pictureBoxArrow3.Size = new Size(18, 65);
			m_pictureBoxArrow3.SizeMode = PictureBoxSizeMode.CenterImage;
			m_pictureBoxArrow3.TabIndex = 6;
			m_pictureBoxArrow3.TabStop = false;
			//
			// m_pictureBox4
			//
			m_pictureBox4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_pictureBox4.Image = Properties.Resources.NumberBox4;
			m_pictureBox4.Location = new Point(12, 362);
			m_pictureBox4.Name = "m_pictureBox4";
			m_pictureBox4.Size = new Size(42, 42);
			m_pictureBox4.SizeMode = PictureBoxSizeMode.CenterImage;
			m_pictureBox4.TabIndex = 5;
			m_pictureBox4.TabStop = false;
			//
			// m_pictureBoxArrow2
			//
			m_pictureBoxArrow2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			m_pictureBoxArrow2.Image = Properties.Resources.down_arrow_grey_15x60px;
			m_pictureBoxArrow2.Location = new Point(11, 51);
			m_pictureBoxArrow2.Name = "m_pictureBoxArrow2";
			m_pictureBoxArrow2.Size = new Size(18, 65);
			m_pictureBoxArrow2.SizeMode = PictureBoxSizeMode.CenterImage;
			m_pictureBoxArrow2.TabIndex = 4;
			m_pictureBoxArrow2.TabStop = false;
			//
			// m_pictureBox3
			//
			m_pictureBox3.Image = Properties.Resources.NumberBox3;
			m_pictureBox3.Location = new Point(-1, 1);
			m_pictureBox3.Name = "m_pictureBox3";
			m_pictureBox3.Size = new Size(42, 42);
			m_pictureBox3.SizeMode = PictureBoxSizeMode.CenterImage;
			m_pictureBox3.TabIndex = 3;
			m_pictureBox3.TabStop = false;
			//
			// m_pictureBoxArrow1
			//
			m_pictureBoxArrow1.Image = Properties.Resources.down_arrow_grey_15x60px;
			m_pictureBoxArrow1.Location = new Point(24, 58);
			m_pictureBoxArrow1.Name = "m_pictureBoxArrow1";
			m_pictureBoxArrow1.Size = new Size(18, 65);
			m_pictureBoxArrow1.SizeMode = PictureBoxSizeMode.CenterImage;
			m_pictureBoxArrow1.TabIndex = 2;
			m_pictureBoxArrow1.TabStop = false;
			//
			// m_pictureBox2
			//
			m_pictureBox2.Image = Properties.Resources.NumberBox2;
			m_pictureBox2.Location = new Point(-1, 3);
			m_pictureBox2.Name = "m_pictureBox2";
			m_pictureBox2.Size = new Size(42, 42);
			m_pictureBox2.SizeMode = PictureBoxSizeMode.CenterImage;
			m_pictureBox2.TabIndex = 1;
			m_pictureBox2.TabStop = false;
			//
			// m_pictureBox1
			//
			m_pictureBox1.Image = (Image)resources.GetObject("m_pictureBox1.Image");
			m_pictureBox1.Location = new Point(12, 10);
			m_pictureBox1.Name = "m_pictureBox1";
			m_pictureBox1.Size = new Size(42, 42);
			m_pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
			m_pictureBox1.TabIndex = 0;
			m_pictureBox1.TabStop = false;
			//
			// m_labelGenerateNetlist
			//
			m_labelGenerateNetlist.AutoSize = true;
			m_labelGenerateNetlist.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			m_labelGenerateNetlist.Location = new Point(68, 23);
			m_labelGenerateNetlist.Name = "m_labelGenerateNetlist";
			m_labelGenerateNetlist.Size = new Size(173, 16);
			m_labelGenerateNetlist.TabIndex = 1;
			m_labelGenerateNetlist.Text = "Generate netlist and BOM";
			toolTip1.SetToolTip(m_labelGenerateNetlist, "Generate a netlist from the schematic or update it if it has already been generated. This will also load any information stored from a previous Melnotro session.");
			//
			// m_labelCategoriseJtag
			//
			m_labelCategoriseJtag.AutoSize = true;
			m_labelCategoriseJtag.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			m_labelCategoriseJtag.Location = new Point(56, 16);
			m_labelCategoriseJtag.Name = "m_labelCategoriseJtag";
			m_labelCategoriseJtag.Size = new Size(166, 16);
			m_labelCategoriseJtag.TabIndex = 5;
			m_labelCategoriseJtag.Text = "Categorise JTAG devices";
			toolTip1.SetToolTip(m_labelCategoriseJtag, "Categorise any JTAG devices on the schematic by assigning them a BSDL file.");
			//
			// m_labelCategorisePassive
			//
			m_labelCategorisePassive.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_labelCategorisePassive.AutoSize = true;
			m_labelCategorisePassive.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			m_labelCategorisePassive.Location = new Point(68, 374);
			m_labelCategorisePassive.Name = "m_labelCategorisePassive";
			m_labelCategorisePassive.Size = new Size(184, 16);
			m_labelCategorisePassive.TabIndex = 13;
			m_labelCategorisePassive.Text = "Categorise passive devices";
			toolTip1.SetToolTip(m_labelCategorisePassive, "Categorise any resistors or other passive devices that extend JTAG access. It is also necessary to categorise any passive devices in series with the JTAG chain.");
			//
			// m_labelBoardComplete
			//
			m_labelBoardComplete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_labelBoardComplete.AutoSize = true;
			m_labelBoardComplete.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			m_labelBoardComplete.Location = new Point(68, 492);
			m_labelBoardComplete.Name = "m_labelBoardComplete";
			m_labelBoardComplete.Size = new Size(150, 16);
			m_labelBoardComplete.TabIndex = 17;
			m_labelBoardComplete.Text = "Board setup complete";
			//
			// m_btnGenerate
			//
			m_btnGenerate.Location = new Point(68, 70);
			m_btnGenerate.Name = "m_btnGenerate";
			m_btnGenerate.Size = new Size(75, 23);
			m_btnGenerate.TabIndex = 2;
			m_btnGenerate.Text = "Generate";
			m_btnGenerate.UseVisualStyleBackColor = true;
			m_btnGenerate.Click += m_btnGenerate_Click;
			//
			// m_labelUpToDate
			//
			m_labelUpToDate.AutoSize = true;
			m_labelUpToDate.ForeColor = Color.Red;
			m_labelUpToDate.Location = new Point(161, 69);
			m_labelUpToDate.Name = "m_labelUpToDate";
			m_labelUpToDate.Size = new Size(118, 13);
			m_labelUpToDate.TabIndex = 3;
			m_labelUpToDate.Text = "Netlist is not up to date.";
			//
			// label5
			//
			label5.AutoSize = true;
			label5.Location = new Point(161, 85);
			label5.Name = "label5";
			label5.Size = new Size(101, 13);
			label5.TabIndex = 4;
			label5.Text = "Click here to reload.";
			//
			// m_listViewJtagDevices
			//
			m_listViewJtagDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_listViewJtagDevices.Columns.AddRange(new[] {m_columnJtagDevice, m_columnJtagBsdlFile});
			m_listViewJtagDevices.FullRowSelect = true;
			m_listViewJtagDevices.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			m_listViewJtagDevices.Location = new Point(56, 51);
			m_listViewJtagDevices.MultiSelect = false;
			m_listViewJtagDevices.Name = "m_listViewJtagDevices";
			m_listViewJtagDevices.Size = new Size(182, 65);
			m_listViewJtagDevices.Sorting = SortOrder.Ascending;
			m_listViewJtagDevices.TabIndex = 6;
			m_listViewJtagDevices.UseCompatibleStateImageBehavior = false;
			m_listViewJtagDevices.View = View.Details;
			//
			// m_columnJtagDevice
			//
			m_columnJtagDevice.Text = "Device";
			m_columnJtagDevice.Width = 50;
			//
			// m_columnJtagBsdlFile
			//
			m_columnJtagBsdlFile.Text = "BSDL File";
			m_columnJtagBsdlFile.Width = 50;
			//
			// m_buttonAddJtag
			//
			m_buttonAddJtag.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_buttonAddJtag.Enabled = false;
			m_buttonAddJtag.Location = new Point(244, 51);
			m_buttonAddJtag.Name = "m_buttonAddJtag";
			m_buttonAddJtag.Size = new Size(64, 23);
			m_buttonAddJtag.TabIndex = 7;
			m_buttonAddJtag.Tag = "2";
			m_buttonAddJtag.Text = "Add";
			m_buttonAddJtag.UseVisualStyleBackColor = true;
			m_buttonAddJtag.Click += m_buttonAddJtag_Click;
			//
			// m_buttonRemoveJtag
			//
			m_buttonRemoveJtag.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_buttonRemoveJtag.Enabled = false;
			m_buttonRemoveJtag.Location = new Point(244, 80);
			m_buttonRemoveJtag.Name = "m_buttonRemoveJtag";
			m_buttonRemoveJtag.Size = new Size(64, 23);
			m_buttonRemoveJtag.TabIndex = 8;
			m_buttonRemoveJtag.Tag = "3";
			m_buttonRemoveJtag.Text = "Remove";
			m_buttonRemoveJtag.UseVisualStyleBackColor = true;
			m_buttonRemoveJtag.Click += m_buttonRemoveJtag_Click;
			//
			// m_buttonJtagAccess
			//
			m_buttonJtagAccess.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_buttonJtagAccess.BackColor = Color.FromArgb(239, 206, 51);
			m_buttonJtagAccess.Enabled = false;
			m_buttonJtagAccess.Image = Properties.Resources.jtag_access_icon36x28px;
			m_buttonJtagAccess.Location = new Point(131, 530);
			m_buttonJtagAccess.Name = "m_buttonJtagAccess";
			m_buttonJtagAccess.Size = new Size(113, 54);
			m_buttonJtagAccess.TabIndex = 19;
			m_buttonJtagAccess.Text = "Show JTAG Access";
			m_buttonJtagAccess.TextImageRelation = TextImageRelation.ImageAboveText;
			toolTip1.SetToolTip(m_buttonJtagAccess, "Colour-code nets by level of JTAG access.");
			m_buttonJtagAccess.UseVisualStyleBackColor = false;
			m_buttonJtagAccess.Click += m_buttonJtagAccess_Click;
			//
			// m_pictureBackground
			//
			m_pictureBackground.BackgroundImage = Properties.Resources.bg_blue_with_yellow_bar_950x94px;
			m_pictureBackground.BackgroundImageLayout = ImageLayout.Stretch;
			m_pictureBackground.Dock = DockStyle.Top;
			m_pictureBackground.Location = new Point(0, 0);
			m_pictureBackground.Name = "m_pictureBackground";
			m_pictureBackground.Size = new Size(336, 92);
			m_pictureBackground.TabIndex = 15;
			m_pictureBackground.TabStop = false;
			//
			// m_linkMelmelia
			//
			m_linkMelmelia.ActiveLinkColor = SystemColors.ControlText;
			m_linkMelmelia.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_linkMelmelia.AutoSize = true;
			m_linkMelmelia.DisabledLinkColor = SystemColors.ControlText;
			m_linkMelmelia.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			m_linkMelmelia.ForeColor = SystemColors.ControlDarkDark;
			m_linkMelmelia.LinkArea = new LinkArea(19, 18);
			m_linkMelmelia.LinkBehavior = LinkBehavior.HoverUnderline;
			m_linkMelmelia.LinkColor = SystemColors.ControlText;
			m_linkMelmelia.Location = new Point(117, 686);
			m_linkMelmelia.Name = "m_linkMelmelia";
			m_linkMelmelia.Size = new Size(207, 19);
			m_linkMelmelia.TabIndex = 1;
			m_linkMelmelia.TabStop = true;
			m_linkMelmelia.Text = "Powered by MELMELIA - www.vendor.example";
			m_linkMelmelia.UseCompatibleTextRendering = true;
			m_linkMelmelia.VisitedLinkColor = SystemColors.ControlText;
			m_linkMelmelia.LinkClicked += m_linkMelmelia_LinkClicked;
			//
			// m_pictureLogo
			//
			m_pictureLogo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_pictureLogo.BackColor = Color.Transparent;
			m_pictureLogo.Image = Properties.Resources.melmelia_logo_with_dropshadow;
			m_pictureLogo.Location = new Point(0, 2);
			m_pictureLogo.Name = "m_pictureLogo";
			m_pictureLogo.Size = new Size(336, 72);
			m_pictureLogo.SizeMode = PictureBoxSizeMode.CenterImage;
			m_pictureLogo.TabIndex = 16;
			m_pictureLogo.TabStop = false;
			//
			// m_panelMain
			//
			m_panelMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_panelMain.AutoScroll = true;
			m_panelMain.AutoScrollMinSize = new Size(336, 596);
			m_panelMain.Controls.Add(m_buttonExport);
			m_panelMain.Controls.Add(m_layoutPanelJtag);
			m_panelMain.Controls.Add(m_buttonCheckChain);
			m_panelMain.Controls.Add(m_buttonUncategorisedDevices);
			m_panelMain.Controls.Add(m_buttonCategorised);
			m_panelMain.Controls.Add(m_buttonSuggest);
			m_panelMain.Controls.Add(pictureBox1);
			m_panelMain.Controls.Add(m_pictureBoxArrow4);
			m_panelMain.Controls.Add(m_buttonJtagAccess);
			m_panelMain.Controls.Add(label5);
			m_panelMain.Controls.Add(m_labelUpToDate);
			m_panelMain.Controls.Add(m_btnGenerate);
			m_panelMain.Controls.Add(m_labelBoardComplete);
			m_panelMain.Controls.Add(m_labelCategorisePassive);
			m_panelMain.Controls.Add(m_labelGenerateNetlist);
			m_panelMain.Controls.Add(m_pictureBox4);
			m_panelMain.Controls.Add(m_pictureBoxArrow1);
			m_panelMain.Controls.Add(m_pictureBox1);
			m_panelMain.Location = new Point(0, 88);
			m_panelMain.Name = "m_panelMain";
			m_panelMain.Size = new Size(336, 596);
			m_panelMain.TabIndex = 0;
			m_panelMain.Resize += m_panelMain_Resize;
			//
			// m_buttonExport
			//
			m_buttonExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_buttonExport.BackColor = Color.FromArgb(239, 206, 51);
			m_buttonExport.Enabled = false;
			m_buttonExport.Image = Properties.Resources.export_icon_36x28px;
			m_buttonExport.Location = new Point(250, 530);
			m_buttonExport.Name = "m_buttonExport";
			m_buttonExport.Size = new Size(69, 54);
			m_buttonExport.TabIndex = 20;
			m_buttonExport.Text = "Export";
			m_buttonExport.TextImageRelation = TextImageRelation.ImageAboveText;
			toolTip1.SetToolTip(m_buttonExport, "Export an XJDeveloper project containing all setup completed so far.");
			m_buttonExport.UseVisualStyleBackColor = false;
			m_buttonExport.Click += m_buttonExport_Click;
			//
			// m_layoutPanelJtag
			//
			m_layoutPanelJtag.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_layoutPanelJtag.BackColor = Color.Transparent;
			m_layoutPanelJtag.ColumnCount = 1;
			m_layoutPanelJtag.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			m_layoutPanelJtag.Controls.Add(m_panelJtagDevices, 0, 0);
			m_layoutPanelJtag.Controls.Add(m_panelTdiTdo, 0, 1);
			m_layoutPanelJtag.Location = new Point(10, 118);
			m_layoutPanelJtag.Name = "m_layoutPanelJtag";
			m_layoutPanelJtag.RowCount = 2;
			m_layoutPanelJtag.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			m_layoutPanelJtag.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			m_layoutPanelJtag.Size = new Size(314, 246);
			m_layoutPanelJtag.TabIndex = 27;
			//
			// m_panelJtagDevices
			//
			m_panelJtagDevices.Controls.Add(m_pictureBox2);
			m_panelJtagDevices.Controls.Add(m_labelCategoriseJtag);
			m_panelJtagDevices.Controls.Add(m_pictureBoxArrow2);
			m_panelJtagDevices.Controls.Add(m_listViewJtagDevices);
			m_panelJtagDevices.Controls.Add(m_buttonAddJtag);
			m_panelJtagDevices.Controls.Add(m_buttonRemoveJtag);
			m_panelJtagDevices.Dock = DockStyle.Fill;
			m_panelJtagDevices.Location = new Point(3, 3);
			m_panelJtagDevices.Name = "m_panelJtagDevices";
			m_panelJtagDevices.Size = new Size(308, 117);
			m_panelJtagDevices.TabIndex = 25;
			//
			// m_panelTdiTdo
			//
			m_panelTdiTdo.Controls.Add(m_pictureBox3);
			m_panelTdiTdo.Controls.Add(m_labelDefineChains);
			m_panelTdiTdo.Controls.Add(m_pictureBoxArrow3);
			m_panelTdiTdo.Controls.Add(m_listViewTdiTdo);
			m_panelTdiTdo.Controls.Add(m_buttonAddTdiTdo);
			m_panelTdiTdo.Controls.Add(m_buttonRemoveTdiTdo);
			m_panelTdiTdo.Dock = DockStyle.Fill;
			m_panelTdiTdo.Location = new Point(3, 126);
			m_panelTdiTdo.Name = "m_panelTdiTdo";
			m_panelTdiTdo.Size = new Size(308, 117);
			m_panelTdiTdo.TabIndex = 26;
			//
			// m_labelDefineChains
			//
			m_labelDefineChains.AutoSize = true;
			m_labelDefineChains.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			m_labelDefineChains.Location = new Point(56, 13);
			m_labelDefineChains.Name = "m_labelDefineChains";
			m_labelDefineChains.Size = new Size(141, 16);
			m_labelDefineChains.TabIndex = 9;
			m_labelDefineChains.Text = "Define JTAG chain(s)";
			toolTip1.SetToolTip(m_labelDefineChains, "Define any JTAG chains by specifying the pins where they enter (TDI) and leave (TDO) the board eg. at a testpoint or connector.");
			//
			// m_listViewTdiTdo
			//
			m_listViewTdiTdo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_listViewTdiTdo.Columns.AddRange(new[] {m_columnChainName, m_columnTdi, m_columnTdo});
			m_listViewTdiTdo.FullRowSelect = true;
			m_listViewTdiTdo.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			m_listViewTdiTdo.Location = new Point(56, 49);
			m_listViewTdiTdo.MultiSelect = false;
			m_listViewTdiTdo.Name = "m_listViewTdiTdo";
			m_listViewTdiTdo.Size = new Size(182, 65);
			m_listViewTdiTdo.TabIndex = 10;
			m_listViewTdiTdo.Tag = "4";
			m_listViewTdiTdo.UseCompatibleStateImageBehavior = false;
			m_listViewTdiTdo.View = View.Details;
			m_listViewTdiTdo.SelectedIndexChanged += m_listViewTdiTdo_SelectedIndexChanged;
			//
			// m_columnChainName
			//
			m_columnChainName.Text = "Chain";
			m_columnChainName.Width = 53;
			//
			// m_columnTdi
			//
			m_columnTdi.Text = "TDI";
			m_columnTdi.Width = 50;
			//
			// m_columnTdo
			//
			m_columnTdo.Text = "TDO";
			m_columnTdo.Width = 50;
			//
			// m_buttonAddTdiTdo
			//
			m_buttonAddTdiTdo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_buttonAddTdiTdo.Enabled = false;
			m_buttonAddTdiTdo.Location = new Point(244, 49);
			m_buttonAddTdiTdo.Name = "m_buttonAddTdiTdo";
			m_buttonAddTdiTdo.Size = new Size(64, 23);
			m_buttonAddTdiTdo.TabIndex = 11;
			m_buttonAddTdiTdo.Text = "Add";
			m_buttonAddTdiTdo.UseVisualStyleBackColor = true;
			m_buttonAddTdiTdo.Click += m_buttonAddTdiTdo_Click;
			//
			// m_buttonRemoveTdiTdo
			//
			m_buttonRemoveTdiTdo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_buttonRemoveTdiTdo.Enabled = false;
			m_buttonRemoveTdiTdo.Location = new Point(244, 78);
			m_buttonRemoveTdiTdo.Name = "m_buttonRemoveTdiTdo";
			m_buttonRemoveTdiTdo.Size = new Size(64, 23);
			m_buttonRemoveTdiTdo.TabIndex = 12;
			m_buttonRemoveTdiTdo.Text = "Remove";
			m_buttonRemoveTdiTdo.UseVisualStyleBackColor = true;
			m_buttonRemoveTdiTdo.Click += m_buttonRemoveTdiTdo_Click;
			//
			// m_buttonCheckChain
			//
			m_buttonCheckChain.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_buttonCheckChain.BackColor = Color.FromArgb(239, 206, 51);
			m_buttonCheckChain.Enabled = false;
			m_buttonCheckChain.FlatAppearance.BorderColor = Color.Red;
			m_buttonCheckChain.FlatAppearance.MouseDownBackColor = Color.Red;
			m_buttonCheckChain.FlatAppearance.MouseOverBackColor = Color.Red;
			m_buttonCheckChain.Image = Properties.Resources.check_chain_icon_36x28px;
			m_buttonCheckChain.Location = new Point(12, 530);
			m_buttonCheckChain.Name = "m_buttonCheckChain";
			m_buttonCheckChain.Size = new Size(113, 54);
			m_buttonCheckChain.TabIndex = 18;
			m_buttonCheckChain.Text = "Check Chain";
			m_buttonCheckChain.TextImageRelation = TextImageRelation.ImageAboveText;
			toolTip1.SetToolTip(m_buttonCheckChain, "Check the JTAG chains for any potential errors or warnings.");
			m_buttonCheckChain.UseVisualStyleBackColor = false;
			m_buttonCheckChain.Click += m_buttonCheckChain_Click;
			//
			// m_buttonUncategorisedDevices
			//
			m_buttonUncategorisedDevices.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_buttonUncategorisedDevices.Enabled = false;
			m_buttonUncategorisedDevices.Location = new Point(57, 419);
			m_buttonUncategorisedDevices.Name = "m_buttonUncategorisedDevices";
			m_buttonUncategorisedDevices.Size = new Size(86, 48);
			m_buttonUncategorisedDevices.TabIndex = 14;
			m_buttonUncategorisedDevices.Text = "View uncategorised devices";
			m_buttonUncategorisedDevices.TextImageRelation = TextImageRelation.ImageBeforeText;
			m_buttonUncategorisedDevices.UseVisualStyleBackColor = true;
			m_buttonUncategorisedDevices.Click += m_buttonAccessibleDevices_Click;
			//
			// m_buttonCategorised
			//
			m_buttonCategorised.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_buttonCategorised.Enabled = false;
			m_buttonCategorised.Location = new Point(247, 419);
			m_buttonCategorised.Name = "m_buttonCategorised";
			m_buttonCategorised.Size = new Size(72, 48);
			m_buttonCategorised.TabIndex = 16;
			m_buttonCategorised.Text = "View categorised devices";
			m_buttonCategorised.TextImageRelation = TextImageRelation.ImageBeforeText;
			m_buttonCategorised.UseVisualStyleBackColor = true;
			m_buttonCategorised.Click += m_buttonCategorised_Click;
			//
			// m_buttonSuggest
			//
			m_buttonSuggest.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_buttonSuggest.Enabled = false;
			m_buttonSuggest.Location = new Point(148, 419);
			m_buttonSuggest.Name = "m_buttonSuggest";
			m_buttonSuggest.Size = new Size(93, 48);
			m_buttonSuggest.TabIndex = 15;
			m_buttonSuggest.Text = "Suggest categorisations";
			m_buttonSuggest.TextImageRelation = TextImageRelation.ImageBeforeText;
			m_buttonSuggest.UseVisualStyleBackColor = true;
			m_buttonSuggest.Click += m_buttonSuggest_Click;
			//
			// pictureBox1
			//
			pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			pictureBox1.Image = Properties.Resources.NumberBox5;
			pictureBox1.Location = new Point(12, 481);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(42, 42);
			pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
			pictureBox1.TabIndex = 24;
			pictureBox1.TabStop = false;
			//
			// m_pictureBoxArrow4
			//
			m_pictureBoxArrow4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_pictureBoxArrow4.Image = Properties.Resources.down_arrow_grey_15x60px;
			m_pictureBoxArrow4.Location = new Point(24, 410);
			m_pictureBoxArrow4.Name = "m_pictureBoxArrow4";
			m_pictureBoxArrow4.Size = new Size(18, 65);
			m_pictureBoxArrow4.SizeMode = PictureBoxSizeMode.CenterImage;
			m_pictureBoxArrow4.TabIndex = 22;
			m_pictureBoxArrow4.TabStop = false;
			//
			// AssistantPanelForm
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoScroll = true;
			ClientSize = new Size(336, 713);
			Controls.Add(m_panelMain);
			Controls.Add(m_linkMelmelia);
			Controls.Add(m_pictureLogo);
			Controls.Add(m_pictureBackground);
			KeyPreview = true;
			Name = "AssistantPanelForm";
			Text = "AssistantPanelForm";
			((ISupportInitialize)m_pictureBoxArrow3).EndInit();
			((ISupportInitialize)m_pictureBox4).EndInit();
			((ISupportInitialize)m_pictureBoxArrow2).EndInit();
			((ISupportInitialize)m_pictureBox3).EndInit();
			((ISupportInitialize)m_pictureBoxArrow1).EndInit();
			((ISupportInitialize)m_pictureBox2).EndInit();
			((ISupportInitialize)m_pictureBox1).EndInit();
			((ISupportInitialize)m_pictureBackground).EndInit();
			((ISupportInitialize)m_pictureLogo).EndInit();
			m_panelMain.ResumeLayout(false);
			m_panelMain.PerformLayout();
			m_layoutPanelJtag.ResumeLayout(false);
			m_panelJtagDevices.ResumeLayout(false);
			m_panelJtagDevices.PerformLayout();
			m_panelTdiTdo.ResumeLayout(false);
			m_panelTdiTdo.PerformLayout();
			((ISupportInitialize)pictureBox1).EndInit();
			((ISupportInitialize)m_pictureBoxArrow4).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion Designer
	}
}
