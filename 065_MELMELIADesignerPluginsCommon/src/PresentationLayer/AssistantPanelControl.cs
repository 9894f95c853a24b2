/*
 * Hosts a step-by-step WinForms side panel that takes a board through several stages: netlist
 * generation, JTAG device categorisation, chain definition by TDI/TDO pins, passive device
 * categorisation, and then chain checks, JTAG access colouring and project export. The flag behind
 * NetlistUpToDate is the shared state that gates all of it. GenerateNetlist sets it from a
 * background task's outcome, while designer notifications and every error path clear it, and
 * SetNetlistUpToDate then enables or disables the controls and reloads both lists. Project-scoped
 * controllers and dialog factories are not passed to the constructor; they arrive through a
 * ScopeCollection registered there, so the handlers that use them depend on that scope having
 * supplied them. Button handlers run their work through CheckProjectAndWrapExceptions, which
 * checks the project first and sends any exception to HandleException, where the project is closed
 * and the netlist marked stale.
 */
namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using Autofac.Features.OwnedInstances;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using MELMELIA.AppsCommon;
    using MELMELIA.AppsCommon.QueryProject;
    using MELMELIA.Common;
    using MELMELIA.Controls;
    using MELMELIA.CrashReporter;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
    using MELMELIA.DeveloperCommon.BusinessLayer;
    using MELMELIA.DeveloperCommon.PresentationLayer.Dialogs;
    using MELMELIA.DI;
    using MELMELIA.Hwif;
    using MELMELIA.NetClasses;
    using MELMELIA.ProjectClasses;

    [Lifetime(Lifetime.SingleInstance, LifetimeScope.Project)]
    public class AssistantPanelControl : UserControl
    {
        /// <summary>
        /// Baseline DPI that the designer's pixel sizes assume; the constructor scales
        /// AutoScrollMinSize by the screen DPI over this value.
        /// </summary>
        private const int DefaultDpi = 96;

        /// <summary>
        /// Registered with the project scope manager in the constructor; each entry pairs a type
        /// with a lambda that stores the supplied instance in one of the fields below.
        /// </summary>
        private readonly ScopeCollection m_projectScope;
        private readonly ProjectScopeManager m_projectScopeManager;
        private readonly IProjectController m_projectController;
        private readonly INotificationController m_notificationController;
        private readonly IFileDialogFactory m_fileDialogFactory;
        private readonly INetAccessColours m_colours;
        private readonly IExportLicenceOptions m_exportLicenceOptions;
        private readonly IDesignerSettings m_designerSettings;
        private readonly IRegistration m_registration;
        private readonly Func<Owned<IRegistrationDialog>> m_registrationDialog;
        /// <summary>
        /// This field and the others down to m_jtagAccessSettings are not readonly because only the
        /// ScopeCollection lambdas assign them; until those run they hold null.
        /// </summary>
        private Func<Owned<AddJtagDeviceDialog>> m_addJtagDeviceDialogFactory;
        private Func<Owned<UncategorisedDevicesDialog>> m_uncategorisedDevicesDialogFactory;
        private SuggestCategorisationDialog.Factory m_suggestCategorisationDialogFactory;
        private Func<Owned<CategorisedDevicesDialog>> m_categorisedDevicesDialogFactory;
        private ICategorisationController m_categorisationController;
        private INetColouringController m_netColouringController;
        private IQueryDeviceController m_queryDeviceController;
        private Func<Owned<ChainSetupDialog>> m_chainSetupDialogFactory;
        private IDesignerPluginChainCheck m_chainChecks;
        private JtagAccessSettings m_jtagAccessSettings;

        /// <summary>
        /// Backing value for NetlistUpToDate; write it only through the property so the controls
        /// stay in step and the write happens on the UI thread.
        /// </summary>
        private bool m_netlistUpToDate;
        /// <summary>
        /// Created by the JTAG access button each time access is shown, and disposed in
        /// HideJtagAccess and Dispose.
        /// </summary>
        private JtagAccessLegend m_legendDialog;
        private Version m_version;

        public IDesignerMessages Messages { get; set; }

        /// <summary>
        /// Write-only; setting it reveals the version label, which the constructor hides.
        /// </summary>
        public Version Version
        {
            set
            {
                m_version = value;
                m_labelVersion.Text = string.Format("v{0}", m_version.ToString(3));
                m_labelVersion.Visible = true;
            }
        }

        public bool NetlistUpToDate
        {
            get
            {
                return m_netlistUpToDate;
            }

            set
            {
                // Skipping equal values avoids reloading both lists and re-running the enable
                // logic when nothing changed.
                if (m_netlistUpToDate == value)
                {
                    return;
                }

                // Background work such as GenerateNetlist's task sets this property, so the write
                // is posted to the UI thread and applied later; BeginInvoke does not wait, so a
                // caller reading the property straight after may still see the old value.
                if (this.InvokeRequired)
                {
                    BeginInvoke(new Func<bool>(() => NetlistUpToDate = value));
                    return;
                }

                m_netlistUpToDate = value;
                // The field is stored first so the list refreshes inside SetNetlistUpToDate, which
                // read NetlistUpToDate, see the new value.
                SetNetlistUpToDate(value);
            }
        }

        /// <summary>
        /// Builds the controls, scales the scroll area for the screen DPI, stores the injected
        /// services, subscribes to designer notifications and registers the project-scoped
        /// collection.
        /// </summary>
        public AssistantPanelControl(
            ProjectScopeManager projectScopeManager,
            IProjectController projectController,
            INotificationController notificationController,
            IFileDialogFactory fileDialogFactory,
            IDesignerPluginChainCheck chainChecks,
            IDesignerMessages designerMessages,
            INetAccessColours colours,
            IExportLicenceOptions exportLicenceOptions,
            IDesignerSettings designerSettings,
            IRegistration registration,
            Func<Owned<IRegistrationDialog>> registrationDialog)
        {
            InitializeComponent();

            // A Transparent back colour in WinForms paints the parent's content, so reparenting
            // the logo onto the background picture lets the banner image show around it.
            m_pictureLogo.Parent = m_pictureBackground;

            Graphics g = CreateGraphics();

            // Horizontal DPI rounded up; at 96 the sizes below are unchanged.
            int width = (int)Math.Ceiling(g.DpiX);

            // Scales the designer's 336 x 596 minimum scroll size; at 144 DPI this gives
            // 336*144/96 = 504 by 596*144/96 = 894.
            int minWidth = m_panelMain.AutoScrollMinSize.Width * width / DefaultDpi;
            int height = m_panelMain.AutoScrollMinSize.Height * width / DefaultDpi;

            m_panelMain.AutoScrollMinSize = new Size(minWidth, height);

            m_projectScopeManager = projectScopeManager;
            m_projectController = projectController;
            m_notificationController = notificationController;
            m_fileDialogFactory = fileDialogFactory;
            m_chainChecks = chainChecks;
            Messages = designerMessages;
            m_colours = colours;
            m_exportLicenceOptions = exportLicenceOptions;
            m_designerSettings = designerSettings;
            m_labelVersion.Visible = false;
            m_registration = registration;
            m_registrationDialog = registrationDialog;

            // The settings button only appears when the project controller reports that netlist
            // settings are required.
            m_buttonNetlistSettings.Visible = m_projectController.RequireNetlistSettings;

            // Document changes, project changes and project close each clear NetlistUpToDate,
            // which forces a regenerate before the later steps can be used again.
            m_notificationController.ShutDownStarted += m_notificationController_ShutDownStarted;
            m_listViewJtagDevices.SelectedIndexChanged += m_listViewJtagDevices_SelectedIndexChanged;

            m_notificationController.ShutDownFinished += m_notificationController_ShutDownFinished;
            m_notificationController.ProjectClosed += m_notificationController_ProjectClosed;
            m_notificationController.ProjectChanged += m_notificationController_ProjectChanged;
            m_notificationController.DocumentModified += m_notificationController_DocumentModified;

            // Each entry's lambda receives an instance of its parameter type and stores it in the
            // matching field; the second value of every entry is null.
            ScopeCollection projectScope = new ScopeCollection()
            {
                { (Func<Owned<AddJtagDeviceDialog>> x) => m_addJtagDeviceDialogFactory = x, null },
                { (Func<Owned<UncategorisedDevicesDialog>> x) => m_uncategorisedDevicesDialogFactory = x, null },
                { (SuggestCategorisationDialog.Factory x) => m_suggestCategorisationDialogFactory = x, null },
                { (Func<Owned<CategorisedDevicesDialog>> x) => m_categorisedDevicesDialogFactory = x, null },
                { (ICategorisationController x) => m_categorisationController = x, null },
                { (INetColouringController x) => m_netColouringController = x, null },
                { (IQueryDeviceController x) => m_queryDeviceController = x, null },
                { (Func<Owned<ChainSetupDialog>> x) => m_chainSetupDialogFactory = x, null },
                { (JtagAccessSettings x) => m_jtagAccessSettings = x, null },
            };

            m_projectScope = projectScope;
            // Registering the collection with the manager is the only place the project-scoped
            // fields are wired up.
            m_projectScopeManager.AddCollection(m_projectScope);
        }

        /// <summary>
        /// Runs on ShutDownFinished as well as on normal disposal. JTAG access is hidden before the
        /// project is closed, then the legend dialog and the designer components are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Done first, while the project is still open, so the net colouring controller can
                // undo the colouring with saving left on.
                HideJtagAccess();

                if (m_projectController != null)
                {
                    m_projectController.CloseProject();
                }

                if (m_legendDialog != null)
                {
                    m_legendDialog.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs the netlist check and the project open or update on a thread-pool task while a
        /// modal progress dialog blocks the UI thread; the final up-to-date state comes from the
        /// dialog's Success flag once both have finished.
        /// </summary>
        private void GenerateNetlist()
        {
            using (ProgressDialog progressDialog = new ProgressDialog())
            {
                // Created on the UI thread, so Progress<T> captures its synchronization context
                // and UpdateProgress runs on the UI thread even when the task reports.
                Progress<Progress> progress = new Progress<Progress>(progressDialog.UpdateProgress);
                Task task = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // An existing project state means the netlist is refreshed into that
                        // project; otherwise a new project is opened from the netlist.
                        if (m_projectController.ProjectState != null)
                        {
                            // errorIfNewer is false here, whereas every button handler passes
                            // true.
                            m_projectController.CheckProjectReadyToEdit(false);

                            if (!m_projectController.IsProvidedNetlistUpToDate(progress))
                            {
                                ((IProgress<Progress>)progress).Report(Progress.Fail);
                                // This runs off the UI thread, so the write goes through the
                                // property's BeginInvoke.
                                NetlistUpToDate = false;
                                return;
                            }

                            m_projectController.UpdateMelmeliaProject(updateDesigner: true, progress: progress);
                        }
                        else
                        {
                            if (!m_projectController.IsProvidedNetlistUpToDate(progress))
                            {
                                // With no netlist settings yet, the user gets one chance to enter
                                // them and the check is repeated; if settings already exist, a
                                // stale netlist fails straight away.
                                if (m_projectController.NetlistSettings == null)
                                {
                                    // DisplayNetlistSettings marshals to the UI thread with a
                                    // blocking Invoke, so this task waits for the user's answer.
                                    bool displayNetlistSettings = DisplayNetlistSettings();

                                    if (!displayNetlistSettings || !m_projectController.IsProvidedNetlistUpToDate(progress))
                                    {
                                        ((IProgress<Progress>)progress).Report(Progress.Fail);
                                        NetlistUpToDate = false;
                                        return;
                                    }
                                }
                                else
                                {
                                    ((IProgress<Progress>)progress).Report(Progress.Fail);
                                    NetlistUpToDate = false;
                                    return;
                                }
                            }

                            // Reached only when the provided netlist passed the up-to-date check,
                            // possibly after the settings dialog.
                            m_projectController.OpenMelmeliaProject(progress);
                        }
                    }
                    catch (Exception ex)
                    {
                        ((IProgress<Progress>)progress).Report(Progress.Fail);
                        NetlistUpToDate = false;
                        // The progress object is passed so HandleException also reports the
                        // failure to the dialog.
                        HandleException(ex, progress, "Generate Netlist Error");
                    }
                });

                // Blocks the UI thread until the progress dialog closes, while the task keeps
                // running and reporting into it.
                progressDialog.ShowDialog(this);

                // Waiting after the dialog closes ensures no step of the task is still running
                // when Success is read.
                task.Wait();
                OutputSource.Log.WriteLine(string.Format("Setting up-to-date to {0}", progressDialog.Success));
                // This is the only place the flag is ever set to true.
                NetlistUpToDate = progressDialog.Success;
            }
        }

        /// <summary>
        /// Applies a new up-to-date state to the controls. The step buttons follow the value, and
        /// both remove buttons start disabled because the lists are rebuilt with no selection. A
        /// stale netlist also hides JTAG access.
        /// </summary>
        private void SetNetlistUpToDate(bool value)
        {
            string not = value ? string.Empty : "not ";

            m_labelUpToDate.Text = string.Format("Netlist is {0}up to date", not);
            m_labelUpToDate.ForeColor = value ? Color.Green : Color.Red;
            m_listViewTdiTdo.Enabled = value;
            m_listViewJtagDevices.Enabled = value;
            m_buttonAddJtag.Enabled = value;
            m_buttonJtagAccess.Enabled = value;
            m_buttonUncategorisedDevices.Enabled = value;
            m_buttonSuggest.Enabled = value;
            m_buttonCategorised.Enabled = value;
            m_buttonRemoveJtag.Enabled = false;
            m_buttonRemoveTdiTdo.Enabled = false;
            m_buttonExport.Enabled = value;

            // When the value is true, the add-chain and check-chain buttons are instead set by
            // RefreshTdiTdoListFromProject from the row count.
            if (!value)
            {
                m_buttonAddTdiTdo.Enabled = false;
                m_buttonCheckChain.Enabled = false;
                ResizeListViewColumns();
                HideJtagAccess();
            }

            RefreshJtagDeviceList(updateProject: false);
            RefreshTdiTdoListFromProject();
        }

        /// <summary>
        /// Fills the device list from the categorisation controller's device-to-BSDL pairs, one row
        /// per key, after optionally pushing changes to the designer project; the list stays empty
        /// while the netlist is stale.
        /// </summary>
        private void RefreshJtagDeviceList(bool updateProject)
        {
            if (updateProject)
            {
                m_projectController.UpdateDesignerProject(null);
            }

            m_listViewJtagDevices.Items.Clear();

            if (NetlistUpToDate)
            {
                foreach (KeyValuePair<string, string> pair in m_categorisationController.JtagDevices)
                {
                    m_listViewJtagDevices.Items.Add(new ListViewItem(new[] { pair.Key, pair.Value }));
                }
            }

            ResizeListViewColumns();
        }

        /// <summary>
        /// Rebuilds the chain rows from the project: index i takes its name from the JTAGChainNames
        /// entry with Index i, and its pins from position i of the TDI and TDO pin lists.
        /// </summary>
        private void RefreshTdiTdoListFromProject()
        {
            m_listViewTdiTdo.Items.Clear();

            if (NetlistUpToDate)
            {
                MelmeliaProject project = m_projectController.ProjectState.DeveloperProject;
                IChainDescription chainDescription = m_projectController.ProjectState.Preamble.Chain;

                for (int i = 0; i < chainDescription.TdiPins.Count; i++)
                {
                    ExtraChainInfo chainName = project.JTAGChainNames.FirstOrDefault(c => c.Index == i);

                    // An index lacking a name, a TDI pin or a TDO pin is left out; for example,
                    // with two TDI entries but a name only for index 1, a single row for chain 1
                    // appears.
                    if (chainName != null && chainDescription.TdiPins[i] != null && chainDescription.TdoPins[i] != null)
                    {
                        AddTdiTdoListItem(chainName.Name, chainDescription.TdiPins[i].Pin.ToDescriptor(), chainDescription.TdoPins[i].Pin.ToDescriptor());
                    }
                }
            }

            ResizeListViewColumns();
            // Check Chain needs at least one chain, and Add is disabled once there are exactly
            // four rows; both also need an up-to-date netlist.
            m_buttonCheckChain.Enabled = m_listViewTdiTdo.Items.Count > 0 && NetlistUpToDate;
            m_buttonAddTdiTdo.Enabled = m_listViewTdiTdo.Items.Count != 4 && NetlistUpToDate;
        }

        /// <summary>
        /// Stores the pin descriptors in the TDI and TDO sub-item Tags, which is where
        /// ReapplyTdiTdoPins reads them back from; the displayed text is not used to rebuild pins.
        /// </summary>
        private void AddTdiTdoListItem(string chainName, PinDescriptor tdi, PinDescriptor tdo)
        {
            ListViewItem item = new ListViewItem(new[] { chainName, tdi.ToString(false, true, false), tdo.ToString(false, true, false) });
            item.SubItems[1].Tag = tdi;
            item.SubItems[2].Tag = tdo;

            m_listViewTdiTdo.Items.Add(item);
        }

        /// <summary>
        /// Does nothing unless access is currently on. Otherwise it clears the flag, asks the
        /// colouring controller to hide access (optionally saving), disposes the legend dialog and
        /// restores the button caption.
        /// </summary>
        private void HideJtagAccess(bool saveProject = true)
        {
            if (m_projectController.JtagAccessEnabled)
            {
                // Cleared first, so any re-entry, such as through the legend's FormClosed handler,
                // finds access already off and returns.
                m_projectController.JtagAccessEnabled = false;

                if (m_netColouringController != null)
                {
                    m_netColouringController.HideJtagAccess(saveProject);
                }

                m_legendDialog.Dispose();
                m_buttonJtagAccess.Text = "Show JTAG Access";
            }
        }

        /// <summary>
        /// Any edit to the designer document makes the loaded netlist stale.
        /// </summary>
        private void m_notificationController_DocumentModified(object sender, EventArgs e)
        {
            OutputSource.Log.WriteLine("Designer document modified.");
            NetlistUpToDate = false;
        }

        private void m_notificationController_ProjectChanged(object sender, EventArgs e)
        {
            OutputSource.Log.WriteLine("Designer project changed.");
            NetlistUpToDate = false;
        }

        private void m_notificationController_ProjectClosed(object sender, EventArgs e)
        {
            OutputSource.Log.WriteLine("Designer project closed.");
            NetlistUpToDate = false;
        }

        /// <summary>
        /// Hides JTAG access while the designer is still running; Dispose does the rest once
        /// ShutDownFinished arrives.
        /// </summary>
        private void m_notificationController_ShutDownStarted(object sender, EventArgs e)
        {
            HideJtagAccess();
        }

        private void m_notificationController_ShutDownFinished(object sender, EventArgs e)
        {
            Dispose();
        }

        private void m_btnGenerate_Click(object sender, EventArgs e)
        {
            GenerateNetlist();
        }

        /// <summary>
        /// Opens the add-device dialog and, on OK, registers the chosen device reference with its
        /// BSDL file, then updates the designer project and reloads the list.
        /// </summary>
        private void m_buttonAddJtag_Click(object sender, EventArgs e)
        {
            CheckProjectAndWrapExceptions(() =>
            {
                // The owned dialog and the DocumentUpdater are disposed together when the block
                // ends, in reverse order of creation.
                using (Owned<AddJtagDeviceDialog> dialog = m_addJtagDeviceDialogFactory())
                using (new DocumentUpdater(m_notificationController))
                {
                    if (dialog.Value.ShowDialog(this) == DialogResult.OK)
                    {
                        m_categorisationController.AddJtagDevice(dialog.Value.DeviceReference, dialog.Value.BsdlFilePath);
                        RefreshJtagDeviceList(updateProject: true);
                    }
                }
            }, "Add Jtag Device Error", errorIfNewer: true);
        }

        /// <summary>
        /// Acts only on a single selection; the row's Text is its first column, which is the device
        /// key added by RefreshJtagDeviceList.
        /// </summary>
        private void m_buttonRemoveJtag_Click(object sender, EventArgs e)
        {
            CheckProjectAndWrapExceptions(() =>
            {
                if (m_listViewJtagDevices.SelectedItems.Count != 1)
                {
                    return;
                }

                ListViewItem item = m_listViewJtagDevices.SelectedItems[0];

                using (new DocumentUpdater(m_notificationController))
                {
                    m_categorisationController.RemoveJtagDevice(item.Text);
                }

                RefreshJtagDeviceList(updateProject: true);
            }, "Remove Jtag Device Error", errorIfNewer: true);
        }

        /// <summary>
        /// Removal needs exactly one selected row and a current netlist.
        /// </summary>
        private void m_listViewJtagDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_buttonRemoveJtag.Enabled = m_listViewJtagDevices.SelectedItems.Count == 1 && NetlistUpToDate;
        }

        private void m_listViewTdiTdo_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_buttonRemoveTdiTdo.Enabled = m_listViewTdiTdo.SelectedItems.Count == 1 && NetlistUpToDate;
        }

        /// <summary>
        /// Updates and saves the project only when the dialog closes with OK and reports that a
        /// device was added.
        /// </summary>
        private void m_buttonAccessibleDevices_Click(object sender, EventArgs e)
        {
            CheckProjectAndWrapExceptions(() =>
            {
                using (Owned<UncategorisedDevicesDialog> dialog = m_uncategorisedDevicesDialogFactory())
                using (new DocumentUpdater(m_notificationController))
                {
                    if (dialog.Value.ShowDialog(this) == DialogResult.OK)
                    {
                        if (dialog.Value.DeviceAdded)
                        {
                            m_projectController.UpdateDesignerProject(null);
                            m_projectController.SaveProject();
                        }
                    }
                }
            }, "Accessible Devices Error", errorIfNewer: true);
        }

        /// <summary>
        /// Offers the circuit's uncategorised devices, sorted by DeviceDescriptorComparer, for
        /// passive categorisation, then records the accepted assignments grouped by file.
        /// </summary>
        private void m_buttonSuggest_Click(object sender, EventArgs e)
        {
            CheckProjectAndWrapExceptions(() =>
            {
                var uncategorisedDevices = m_queryDeviceController.GetDevicesInCircuit()
                    .Where(dev => m_queryDeviceController.IsDeviceUncategorised(dev, false))
                    .OrderBy(d => d, DeviceDescriptorComparer.Instance);

                SuggestCategorisationConfig config = new SuggestCategorisationConfig(
                    uncategorisedDevices.ToList(),
                    SuggestedDeviceType.Passive,
                    BomField.Value,
                    true,
                    false);

                using (SuggestCategorisationDialog dialog = m_suggestCategorisationDialogFactory(config).Unwrap())
                using (new DocumentUpdater(m_notificationController))
                {
                    dialog.StartPosition = FormStartPosition.CenterParent;

                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        IEnumerable<ConnectPDDDeviceDescriptor> assignments = dialog.Assignments.OfType<ConnectPDDDeviceDescriptor>();
                        // Groups device references by assigned file name; assigning R1 and R2 to
                        // one file and R3 to another gives two AddPassiveDevices calls, the first
                        // with R1 and R2.
                        IEnumerable<IGrouping<string, string>> perFileDevices = assignments.GroupBy(d => d.Filename.FileName, d => d.Device.Reference);

                        foreach (IGrouping<string, string> devicesGroup in perFileDevices)
                        {
                            m_categorisationController.AddPassiveDevices(devicesGroup, devicesGroup.Key);
                        }

                        // Only assignments of the ConnectPDDDeviceDescriptor type are counted, so
                        // other assignment types neither add devices nor trigger a save.
                        if (assignments.Any())
                        {
                            m_projectController.UpdateDesignerProject(null);
                            m_projectController.SaveProject();
                        }
                    }
                }
            }, "Suggest Categorisation Error", errorIfNewer: true);
        }

        /// <summary>
        /// Follows the uncategorised-devices flow, but updates and saves only when a device was
        /// removed.
        /// </summary>
        private void m_buttonCategorised_Click(object sender, EventArgs e)
        {
            CheckProjectAndWrapExceptions(() =>
            {
                using (Owned<CategorisedDevicesDialog> dialog = m_categorisedDevicesDialogFactory())
                using (new DocumentUpdater(m_notificationController))
                {
                    if (dialog.Value.ShowDialog(this) == DialogResult.OK)
                    {
                        if (dialog.Value.DeviceRemoved)
                        {
                            m_projectController.UpdateDesignerProject(null);
                            m_projectController.SaveProject();
                        }
                    }
                }
            }, "Categorised Devices Error", errorIfNewer: true);
        }

        /// <summary>
        /// Returns true when no registration is needed or the registration dialog closes with OK;
        /// any other result cancels the caller's action, whose name is passed to the dialog.
        /// </summary>
        private bool PerformRegistration(string action)
        {
            if (m_registration.IsRegistrationRequired())
            {
                using (Owned<IRegistrationDialog> dialog = m_registrationDialog())
                {
                    dialog.Value.Populate(m_registration, action);

                    if (dialog.Value.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Registration runs before the project readiness check and outside the exception wrapper.
        /// Showing access sets the flag, builds the legend from the shared colours and settings,
        /// starts the colouring and shows the legend as an owned window; a second click hides it.
        /// </summary>
        private void m_buttonJtagAccess_Click(object sender, EventArgs e)
        {
            if (!PerformRegistration("Show JTAG Access"))
            {
                return;
            }

            CheckProjectAndWrapExceptions(() =>
            {
                if (!m_projectController.JtagAccessEnabled)
                {
                    m_projectController.JtagAccessEnabled = true;
                    m_legendDialog = new JtagAccessLegend(m_colours, m_netColouringController, m_projectController, m_jtagAccessSettings, m_designerSettings);
                    m_netColouringController.ShowInitialJtagAccess();
                    // The handler is attached before Show, so closing the legend always routes
                    // back through m_legendDialog_FormClosed.
                    m_legendDialog.FormClosed += m_legendDialog_FormClosed;
                    m_legendDialog.Show(this);
                    m_buttonJtagAccess.Text = "Hide JTAG Access";
                }
                else
                {
                    HideJtagAccess();
                }
            }, "Toggle Jtag Access Error", errorIfNewer: true);
        }

        /// <summary>
        /// A normal close turns access off; if the legend recorded an error, the project is closed
        /// and the netlist marked stale, which forces a regenerate.
        /// </summary>
        private void m_legendDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!m_legendDialog.HasError)
            {
                HideJtagAccess();
            }
            else
            {
                m_projectController.CloseProject();
                OutputSource.Log.WriteLine("Error in legend dialog.");
                NetlistUpToDate = false;
            }
        }

        private void m_linkMelmelia_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the link through the shell's default handler for it.
            Process.Start("https://www.melmelia.com");
        }

        /// <summary>
        /// Adds one chain from the chain setup dialog, then writes all listed chains back to the
        /// project.
        /// </summary>
        private void m_buttonAddTdiTdo_Click(object sender, EventArgs e)
        {
            CheckProjectAndWrapExceptions(() =>
            {
                using (Owned<ChainSetupDialog> dialog = m_chainSetupDialogFactory())
                {
                    dialog.Value.HideSuggestButton();
                    if (dialog.Value.ShowDialog(this) == DialogResult.OK)
                    {
                        // Returning here leaves the lambda early, so the resize and button updates
                        // below are skipped in this case.
                        if (dialog.Value.TDO == null)
                        {
                            Messages.DisplayErrorInDesigner("No TDO pin defined.", "Add Chain Error");
                            return;
                        }

                        AddTdiTdoListItem(dialog.Value.ChainName, dialog.Value.TDI, dialog.Value.TDO);
                        ReapplyTdiTdoPins();
                    }
                }

                ResizeListViewColumns();
                m_buttonCheckChain.Enabled = m_listViewTdiTdo.Items.Count > 0 && NetlistUpToDate;
                m_buttonAddTdiTdo.Enabled = m_listViewTdiTdo.Items.Count != 4 && NetlistUpToDate;
            }, "Add Tdi Tdo Error", errorIfNewer: true);
        }

        /// <summary>
        /// Removing a row renumbers the others: with chains at indices 0, 1 and 2, removing 0 makes
        /// ReapplyTdiTdoPins write the old chains 1 and 2 as 0 and 1.
        /// </summary>
        private void m_buttonRemoveTdiTdo_Click(object sender, EventArgs e)
        {
            CheckProjectAndWrapExceptions(() =>
            {
                if (m_listViewTdiTdo.SelectedItems.Count == 1)
                {
                    // Index 0 is enough because the list view allows only one selection.
                    m_listViewTdiTdo.Items.RemoveAt(m_listViewTdiTdo.SelectedIndices[0]);
                    ReapplyTdiTdoPins();
                    ResizeListViewColumns();
                }

                m_buttonCheckChain.Enabled = m_listViewTdiTdo.Items.Count > 0 && NetlistUpToDate;
                m_buttonAddTdiTdo.Enabled = m_listViewTdiTdo.Items.Count != 4 && NetlistUpToDate;
            }, "Remove Tdi Tdo Error", errorIfNewer: true);
        }

        private void m_panelMain_Resize(object sender, EventArgs e)
        {
            ResizeListViewColumns();
        }

        /// <summary>
        /// A width of -2 makes WinForms size each column to fit its header and contents, with the
        /// last column filling the remaining width; it is rerun after list changes and panel
        /// resizes.
        /// </summary>
        private void ResizeListViewColumns()
        {
            for (int i = 0; i < m_listViewJtagDevices.Columns.Count; i++)
            {
                m_listViewJtagDevices.Columns[i].Width = -2;
            }

            for (int j = 0; j < m_listViewTdiTdo.Columns.Count; j++)
            {
                m_listViewTdiTdo.Columns[j].Width = -2;
            }
        }

        /// <summary>
        /// Runs the chain checks on the project's chain names and preamble and shows the report. If
        /// the dialog returns OK with the add-to-messages option ticked, the errors and warnings
        /// are also sent to the designer.
        /// </summary>
        private void m_buttonCheckChain_Click(object sender, EventArgs e)
        {
            if (!PerformRegistration("Check Chain"))
            {
                return;
            }

            CheckProjectAndWrapExceptions(() =>
            {
                m_chainChecks.DoChecks(m_projectController.ProjectState.DeveloperProject.JTAGChainNames, m_projectController.ProjectState.Preamble);

                using (ChainCheckResultsDialog dialog = new ChainCheckResultsDialog())
                {
                    dialog.Populate(m_chainChecks.ChainReport, m_designerSettings.ShowAddToMessagesPanel);
                    dialog.ShowDialog(this);

                    if (dialog.DialogResult == DialogResult.OK && dialog.AddMessagesChecked)
                    {
                        m_chainChecks.ReportErrorsAndWarnings(m_projectController.ProjectState.Preamble);
                    }
                }
            }, "Check Chain Error", errorIfNewer: true);
        }

        /// <summary>
        /// Makes the chain list view the source for the project's chains: after ClearTapPins, row i
        /// is added as chain index i with its name and the TDI and TDO pins from the row's Tags,
        /// then the project is saved.
        /// </summary>
        private void ReapplyTdiTdoPins()
        {
            m_projectController.ClearTapPins();

            IChainDescription chainDescription = m_projectController.ProjectState.Preamble.Chain;
            MelmeliaProject project = m_projectController.ProjectState.DeveloperProject;

            for (int i = 0; i < m_listViewTdiTdo.Items.Count; i++)
            {
                ListViewItem item = m_listViewTdiTdo.Items[i];

                project.JTAGChainNames.Add(new ExtraChainInfo(i, item.SubItems[0].Text));
                chainDescription.AddTDIPin(i, (item.SubItems[1].Tag as PinDescriptor).ToPinRef());
                chainDescription.AddTDOPin(i, (item.SubItems[2].Tag as PinDescriptor).ToPinRef());
            }

            m_projectController.SaveProject();
        }

        /// <summary>
        /// Requires a licence before exporting, then saves a copy of the project under a name and
        /// place the user picks.
        /// </summary>
        private void m_buttonExport_Click(object sender, EventArgs e)
        {
            CheckProjectAndWrapExceptions(() =>
            {
                using (ExportLicenceDialog licenceDialog = new ExportLicenceDialog(m_exportLicenceOptions))
                {
                    // Repeats until a licence checks out; each failure shows the licence dialog
                    // again, and Cancel abandons the export.
                    while (!CheckLicence())
                    {
                        if (licenceDialog.ShowDialog(this) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }

                string projectName = m_projectController.ProjectState.ProjectName;
                // Suggests the folder above the project's base directory as the save location.
                string defaultPath = Directory.GetParent(m_projectController.ProjectState.Preamble.Io.BaseDir).FullName;

                using (SaveFileDialog saveDialog = m_fileDialogFactory.GetSaveProjectDialog("Export Project To", projectName, defaultPath))
                {
                    // SaveProjectAs runs only if the dialog returned OK, and the success message
                    // appears only if it returned true.
                    if (saveDialog.ShowDialog(this) == DialogResult.OK && m_projectController.SaveProjectAs(saveDialog.FileName))
                    {
                        MessageBox.Show(this, "XJDeveloper project exported successfully.", "Export Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }, "Export Error", errorIfNewer: true);
        }

        /// <summary>
        /// A HardwareException while starting the link manager or checking out counts as no
        /// licence, so the export loop prompts again; other exceptions reach the export handler's
        /// wrapper.
        /// </summary>
        private bool CheckLicence()
        {
            try
            {
                XJLink.EnsureXJLinkManager();
                return (bool)Licensing.Checkout(AuthModule.DeveloperLicense);
            }
            catch (HardwareException)
            {
                return false;
            }
        }

        /// <summary>
        /// Gathers the process log, written to a temporary file, and the error log file when that
        /// log is enabled, then sends the report on the UI thread.
        /// </summary>
        private void ReportCrash()
        {
            List<ErrorReportFile> fileList = new List<ErrorReportFile>();
            ProcessLog log = new ProcessLog();
            string processLog = log.Write();

            fileList.Add(new ErrorReportFile(processLog, isTemporary: true));

            if (StandardLogFile.ErrorEnabled)
            {
                fileList.Add(new ErrorReportFile(StandardLogFile.Error.FileName, isTemporary: false));
            }

            ErrorReport report = new ErrorReport(this, fileList) { AppName = "MELMELIA DFT Assistant" };

            if (InvokeRequired)
            {
                BeginInvoke(new Func<bool>(() => report.Send()));
                return;
            }

            report.Send();
        }

        /// <summary>
        /// The project must pass CheckProjectReadyToEdit before the action runs, and any exception
        /// from either goes to HandleException under the given title; every caller here passes
        /// errorIfNewer as true and no progress.
        /// </summary>
        private void CheckProjectAndWrapExceptions(Action action, string error, IProgress<Progress> progress = null, bool errorIfNewer = true)
        {
            try
            {
                m_projectController.CheckProjectReadyToEdit(errorIfNewer);

                if (action != null)
                {
                    action();
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, progress, error);
            }
        }

        /// <summary>
        /// All three branches close the project, report failure to any progress object and mark the
        /// netlist stale; they differ only in what is logged and shown.
        /// </summary>
        private void HandleException(Exception ex, IProgress<Progress> progress, string error)
        {
            // A project that is not ready shows the exception's own message to the user.
            if (ex is ProjectNotReadyException pe)
            {
                m_projectController.CloseProject();

                if (progress != null)
                {
                    progress.Report(Progress.Fail);
                }

                OutputSource.Log.WriteLine("Project not ready error");
                Messages.DisplayErrorInPluginMessageBox(pe.Message, "Project error");
                NetlistUpToDate = false;
            }
            else if (ex is DesignerPluginException dpe)
            {
                // Plugin errors are logged and shown under the Generate Netlist Error title,
                // whatever the error argument says.
                m_projectController.CloseProject();

                if (progress != null)
                {
                    progress.Report(Progress.Fail);
                }

                OutputSource.Log.WriteLine("Generate Netlist Error");
                OutputSource.Log.WriteLine(dpe.Message);
                Messages.DisplayErrorInPluginMessageBox(dpe.Message, "Generate Netlist Error");
                NetlistUpToDate = false;
            }
            else
            {
                // Any other exception is logged with the caller's title and a full dump, then sent
                // as a crash report instead of a message box.
                m_projectController.CloseProject();

                if (progress != null)
                {
                    progress.Report(Progress.Fail);
                }

                OutputSource.Log.WriteLine(error);
                OutputSource.Log.WriteLine(ex.Dump());
                ReportCrash();
                NetlistUpToDate = false;
            }
        }

        /// <summary>
        /// Errors from the settings dialog get the same close-and-reset handling, with no progress
        /// object.
        /// </summary>
        private void m_buttonNetlistSettings_Click(object sender, EventArgs e)
        {
            try
            {
                DisplayNetlistSettings();
            }
            catch (Exception ex)
            {
                HandleException(ex, null, "Netlist Settings Error");
            }
        }

        /// <summary>
        /// Called from the UI thread and from GenerateNetlist's task; on the task, the synchronous
        /// Invoke hands the dialog's result back to the worker.
        /// </summary>
        private bool DisplayNetlistSettings()
        {
            if (InvokeRequired)
            {
                return (bool)Invoke(new Func<bool>(() => { return DisplayNetlistSettings(); }));
            }

            return m_projectController.DisplayNetlistSettings(this);
        }

        /// <summary>
        /// Owns the tooltip component and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        private Label m_labelVersion;
        private Button m_buttonNetlistSettings;

        /// <summary>
        /// Designer-generated layout: builds every control, sets sizes at 96 DPI and wires the
        /// click, selection and resize handlers; only the JTAG device list's selection handler is
        /// attached in the constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AssistantPanelControl));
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
            m_linkMelmelia = new LinkLabel();
            m_panelMain = new Panel();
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
            m_buttonUncategorisedDevices = new Button();
            m_buttonCategorised = new Button();
            m_buttonSuggest = new Button();
            toolTip1 = new ToolTip(components);
            m_labelVersion = new Label();
            m_buttonNetlistSettings = new Button();
            m_buttonExport = new Button();
            m_pictureBox2 = new PictureBox();
            m_pictureBoxArrow2 = new PictureBox();
            m_pictureBox3 = new PictureBox();
            m_pictureBoxArrow3 = new PictureBox();
            m_buttonCheckChain = new Button();
            pictureBox1 = new PictureBox();
            m_pictureBoxArrow4 = new PictureBox();
            m_buttonJtagAccess = new Button();
            m_pictureBox4 = new PictureBox();
            m_pictureBoxArrow1 = new PictureBox();
            m_pictureBox1 = new PictureBox();
            m_pictureLogo = new PictureBox();
            m_pictureBackground = new PictureBox();
            m_panelMain.SuspendLayout();
            m_layoutPanelJtag.SuspendLayout();
            m_panelJtagDevices.SuspendLayout();
            m_panelTdiTdo.SuspendLayout();
            ((ISupportInitialize)m_pictureBox2).BeginInit();
            ((ISupportInitialize)m_pictureBoxArrow2).BeginInit();
            ((ISupportInitialize)m_pictureBox3).BeginInit();
            ((ISupportInitialize)m_pictureBoxArrow3).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)m_pictureBoxArrow4).BeginInit();
            ((ISupportInitialize)m_pictureBox4).BeginInit();
            ((ISupportInitialize)m_pictureBoxArrow1).BeginInit();
            ((ISupportInitialize)m_pictureBox1).BeginInit();
            ((ISupportInitialize)m_pictureLogo).BeginInit();
            ((ISupportInitialize)m_pictureBackground).BeginInit();
            SuspendLayout();

            // m_labelGenerateNetlist
            m_labelGenerateNetlist.AutoSize = true;
            m_labelGenerateNetlist.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_labelGenerateNetlist.Location = new Point(68, 23);
            m_labelGenerateNetlist.Name = "m_labelGenerateNetlist";
            m_labelGenerateNetlist.Size = new Size(173, 16);
            m_labelGenerateNetlist.TabIndex = 1;
            m_labelGenerateNetlist.Text = "Generate netlist and BOM";
            toolTip1.SetToolTip(m_labelGenerateNetlist, "Generate a netlist from the schematic or update it if it has already been generated. This will also load any information stored from a previous session.");

            // m_labelCategoriseJtag
            m_labelCategoriseJtag.AutoSize = true;
            m_labelCategoriseJtag.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_labelCategoriseJtag.Location = new Point(56, 16);
            m_labelCategoriseJtag.Name = "m_labelCategoriseJtag";
            m_labelCategoriseJtag.Size = new Size(166, 16);
            m_labelCategoriseJtag.TabIndex = 5;
            m_labelCategoriseJtag.Text = "Categorise JTAG devices";
            toolTip1.SetToolTip(m_labelCategoriseJtag, "Categorise any JTAG devices on the schematic by assigning them a BSDL file.");

            // m_labelCategorisePassive
            m_labelCategorisePassive.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_labelCategorisePassive.AutoSize = true;
            m_labelCategorisePassive.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_labelCategorisePassive.Location = new Point(68, 374);
            m_labelCategorisePassive.Name = "m_labelCategorisePassive";
            m_labelCategorisePassive.Size = new Size(184, 16);
            m_labelCategorisePassive.TabIndex = 13;
            m_labelCategorisePassive.Text = "Categorise passive devices";
            toolTip1.SetToolTip(m_labelCategorisePassive, "Categorise any resistors or other passive devices that extend JTAG access. It is also necessary to categorise any passive devices in series with the JTAG chain.");

            // m_labelBoardComplete
            m_labelBoardComplete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_labelBoardComplete.AutoSize = true;
            m_labelBoardComplete.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_labelBoardComplete.Location = new Point(68, 492);
            m_labelBoardComplete.Name = "m_labelBoardComplete";
            m_labelBoardComplete.Size = new Size(150, 16);
            m_labelBoardComplete.TabIndex = 17;
            m_labelBoardComplete.Text = "Board setup complete";

            // m_btnGenerate
            m_btnGenerate.Location = new Point(71, 74);
            m_btnGenerate.Name = "m_btnGenerate";
            m_btnGenerate.Size = new Size(75, 23);
            m_btnGenerate.TabIndex = 2;
            m_btnGenerate.Text = "Generate";
            m_btnGenerate.UseVisualStyleBackColor = true;
            m_btnGenerate.Click += m_btnGenerate_Click;

            // m_labelUpToDate
            m_labelUpToDate.AutoSize = true;
            m_labelUpToDate.ForeColor = Color.Red;
            m_labelUpToDate.Location = new Point(114, 49);
            m_labelUpToDate.Name = "m_labelUpToDate";
            m_labelUpToDate.Size = new Size(118, 13);
            m_labelUpToDate.TabIndex = 3;
            m_labelUpToDate.Text = "Netlist is not up to date.";

            // label5
            label5.AutoSize = true;
            label5.Location = new Point(152, 79);
            label5.Name = "label5";
            label5.Size = new Size(101, 13);
            label5.TabIndex = 4;
            label5.Text = "Click here to reload.";

            // m_listViewJtagDevices
            m_listViewJtagDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_listViewJtagDevices.Columns.AddRange(new ColumnHeader[] { m_columnJtagDevice, m_columnJtagBsdlFile });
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

            // m_columnJtagDevice
            m_columnJtagDevice.Text = "Device";
            m_columnJtagDevice.Width = 50;

            // m_columnJtagBsdlFile
            m_columnJtagBsdlFile.Text = "BSDL File";
            m_columnJtagBsdlFile.Width = 50;

            // m_buttonAddJtag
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

            // m_buttonRemoveJtag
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

            // m_linkMelmelia
            m_linkMelmelia.ActiveLinkColor = SystemColors.ControlText;
            m_linkMelmelia.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_linkMelmelia.AutoSize = true;
            m_linkMelmelia.DisabledLinkColor = SystemColors.ControlText;
            m_linkMelmelia.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_linkMelmelia.ForeColor = SystemColors.ControlDarkDark;
            m_linkMelmelia.LinkArea = new LinkArea(19, 14);
            m_linkMelmelia.LinkBehavior = LinkBehavior.HoverUnderline;
            m_linkMelmelia.LinkColor = SystemColors.ControlText;
            m_linkMelmelia.Location = new Point(117, 686);
            m_linkMelmelia.Name = "m_linkMelmelia";
            m_linkMelmelia.Size = new Size(207, 19);
            m_linkMelmelia.TabIndex = 1;
            m_linkMelmelia.TabStop = true;
            m_linkMelmelia.Text = "Powered by MELMELIA - www.melmelia.com";
            m_linkMelmelia.UseCompatibleTextRendering = true;
            m_linkMelmelia.VisitedLinkColor = SystemColors.ControlText;
            m_linkMelmelia.LinkClicked += m_linkMelmelia_LinkClicked;

            // m_panelMain
            m_panelMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_panelMain.AutoScroll = true;
            m_panelMain.AutoScrollMinSize = new Size(336, 596);
            m_panelMain.Controls.Add(m_buttonNetlistSettings);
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

            // m_layoutPanelJtag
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

            // m_panelJtagDevices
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

            // m_panelTdiTdo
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

            // m_labelDefineChains
            m_labelDefineChains.AutoSize = true;
            m_labelDefineChains.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_labelDefineChains.Location = new Point(56, 13);
            m_labelDefineChains.Name = "m_labelDefineChains";
            m_labelDefineChains.Size = new Size(141, 16);
            m_labelDefineChains.TabIndex = 9;
            m_labelDefineChains.Text = "Define JTAG chain(s)";
            toolTip1.SetToolTip(m_labelDefineChains, "Define any JTAG chains by specifying the pins where they enter (TDI) and leave (TDO) the board eg. at a testpoint or connector.");

            // m_listViewTdiTdo
            m_listViewTdiTdo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_listViewTdiTdo.Columns.AddRange(new ColumnHeader[] { m_columnChainName, m_columnTdi, m_columnTdo });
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

            // m_columnChainName
            m_columnChainName.Text = "Chain";
            m_columnChainName.Width = 53;

            // m_columnTdi
            m_columnTdi.Text = "TDI";
            m_columnTdi.Width = 50;

            // m_columnTdo
            m_columnTdo.Text = "TDO";
            m_columnTdo.Width = 50;

            // m_buttonAddTdiTdo
            m_buttonAddTdiTdo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonAddTdiTdo.Enabled = false;
            m_buttonAddTdiTdo.Location = new Point(244, 49);
            m_buttonAddTdiTdo.Name = "m_buttonAddTdiTdo";
            m_buttonAddTdiTdo.Size = new Size(64, 23);
            m_buttonAddTdiTdo.TabIndex = 11;
            m_buttonAddTdiTdo.Text = "Add";
            m_buttonAddTdiTdo.UseVisualStyleBackColor = true;
            m_buttonAddTdiTdo.Click += m_buttonAddTdiTdo_Click;

            // m_buttonRemoveTdiTdo
            m_buttonRemoveTdiTdo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonRemoveTdiTdo.Enabled = false;
            m_buttonRemoveTdiTdo.Location = new Point(244, 78);
            m_buttonRemoveTdiTdo.Name = "m_buttonRemoveTdiTdo";
            m_buttonRemoveTdiTdo.Size = new Size(64, 23);
            m_buttonRemoveTdiTdo.TabIndex = 12;
            m_buttonRemoveTdiTdo.Text = "Remove";
            m_buttonRemoveTdiTdo.UseVisualStyleBackColor = true;
            m_buttonRemoveTdiTdo.Click += m_buttonRemoveTdiTdo_Click;

            // m_buttonUncategorisedDevices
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

            // m_buttonCategorised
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

            // m_buttonSuggest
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

            // m_labelVersion
            m_labelVersion.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_labelVersion.AutoSize = true;
            m_labelVersion.Location = new Point(10, 686);
            m_labelVersion.Name = "m_labelVersion";
            m_labelVersion.Size = new Size(37, 13);
            m_labelVersion.TabIndex = 17;
            m_labelVersion.Text = "v0.0.1";

            // m_buttonNetlistSettings
            m_buttonNetlistSettings.BackColor = Color.FromArgb(239, 206, 51);
            m_buttonNetlistSettings.Image = Properties.Resources.Settings;
            m_buttonNetlistSettings.Location = new Point(287, 69);
            m_buttonNetlistSettings.Name = "m_buttonNetlistSettings";
            m_buttonNetlistSettings.Size = new Size(32, 32);
            m_buttonNetlistSettings.TabIndex = 28;
            m_buttonNetlistSettings.UseVisualStyleBackColor = false;
            m_buttonNetlistSettings.Click += m_buttonNetlistSettings_Click;

            // m_buttonExport
            m_buttonExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_buttonExport.BackColor = Color.FromArgb(239, 206, 51);
            m_buttonExport.Enabled = false;
            m_buttonExport.Image = Properties.Resources.ExportIcon36x28px;
            m_buttonExport.Location = new Point(250, 530);
            m_buttonExport.Name = "m_buttonExport";
            m_buttonExport.Size = new Size(69, 54);
            m_buttonExport.TabIndex = 20;
            m_buttonExport.Text = "Export";
            m_buttonExport.TextImageRelation = TextImageRelation.ImageAboveText;
            toolTip1.SetToolTip(m_buttonExport, "Export an XJDeveloper project containing all setup completed so far.");
            m_buttonExport.UseVisualStyleBackColor = false;
            m_buttonExport.Click += m_buttonExport_Click;

            // m_pictureBox2
            m_pictureBox2.Image = Properties.Resources.NumberBox2;
            m_pictureBox2.Location = new Point(-1, 3);
            m_pictureBox2.Name = "m_pictureBox2";
            m_pictureBox2.Size = new Size(42, 42);
            m_pictureBox2.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureBox2.TabIndex = 1;
            m_pictureBox2.TabStop = false;

            // m_pictureBoxArrow2
            m_pictureBoxArrow2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            m_pictureBoxArrow2.Image = Properties.Resources.DownArrowGrey15x60px;
            m_pictureBoxArrow2.Location = new Point(11, 51);
            m_pictureBoxArrow2.Name = "m_pictureBoxArrow2";
            m_pictureBoxArrow2.Size = new Size(18, 65);
            m_pictureBoxArrow2.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureBoxArrow2.TabIndex = 4;
            m_pictureBoxArrow2.TabStop = false;

            // m_pictureBox3
            m_pictureBox3.Image = Properties.Resources.NumberBox3;
            m_pictureBox3.Location = new Point(-1, 1);
            m_pictureBox3.Name = "m_pictureBox3";
            m_pictureBox3.Size = new Size(42, 42);
            m_pictureBox3.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureBox3.TabIndex = 3;
            m_pictureBox3.TabStop = false;

            // m_pictureBoxArrow3
            m_pictureBoxArrow3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            m_pictureBoxArrow3.Image = Properties.Resources.DownArrowGrey15x60px;
            m_pictureBoxArrow3.Location = new Point(11, 49);
            m_pictureBoxArrow3.Name = "m_pictureBoxArrow3";
            m_pictureBoxArrow3.Size = new Size(18, 65);
            m_pictureBoxArrow3.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureBoxArrow3.TabIndex = 6;
            m_pictureBoxArrow3.TabStop = false;

            // m_buttonCheckChain
            m_buttonCheckChain.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_buttonCheckChain.BackColor = Color.FromArgb(239, 206, 51);
            m_buttonCheckChain.Enabled = false;
            m_buttonCheckChain.FlatAppearance.BorderColor = Color.Red;
            m_buttonCheckChain.FlatAppearance.MouseDownBackColor = Color.Red;
            m_buttonCheckChain.FlatAppearance.MouseOverBackColor = Color.Red;
            m_buttonCheckChain.Image = Properties.Resources.CheckChainIcon36x28px;
            m_buttonCheckChain.Location = new Point(12, 530);
            m_buttonCheckChain.Name = "m_buttonCheckChain";
            m_buttonCheckChain.Size = new Size(113, 54);
            m_buttonCheckChain.TabIndex = 18;
            m_buttonCheckChain.Text = "Check Chain";
            m_buttonCheckChain.TextImageRelation = TextImageRelation.ImageAboveText;
            toolTip1.SetToolTip(m_buttonCheckChain, "Check the JTAG chains for any potential errors or warnings.");
            m_buttonCheckChain.UseVisualStyleBackColor = false;
            m_buttonCheckChain.Click += m_buttonCheckChain_Click;

            // pictureBox1
            pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            pictureBox1.Image = Properties.Resources.NumberBox5;
            pictureBox1.Location = new Point(12, 481);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(42, 42);
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.TabIndex = 24;
            pictureBox1.TabStop = false;

            // m_pictureBoxArrow4
            m_pictureBoxArrow4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_pictureBoxArrow4.Image = Properties.Resources.DownArrowGrey15x60px;
            m_pictureBoxArrow4.Location = new Point(24, 410);
            m_pictureBoxArrow4.Name = "m_pictureBoxArrow4";
            m_pictureBoxArrow4.Size = new Size(18, 65);
            m_pictureBoxArrow4.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureBoxArrow4.TabIndex = 22;
            m_pictureBoxArrow4.TabStop = false;

            // m_buttonJtagAccess
            m_buttonJtagAccess.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_buttonJtagAccess.BackColor = Color.FromArgb(239, 206, 51);
            m_buttonJtagAccess.Enabled = false;
            m_buttonJtagAccess.Image = Properties.Resources.JtagAccess36x28px;
            m_buttonJtagAccess.Location = new Point(131, 530);
            m_buttonJtagAccess.Name = "m_buttonJtagAccess";
            m_buttonJtagAccess.Size = new Size(113, 54);
            m_buttonJtagAccess.TabIndex = 19;
            m_buttonJtagAccess.Text = "Show JTAG Access";
            m_buttonJtagAccess.TextImageRelation = TextImageRelation.ImageAboveText;
            toolTip1.SetToolTip(m_buttonJtagAccess, "Colour-code nets by level of JTAG access.");
            m_buttonJtagAccess.UseVisualStyleBackColor = false;
            m_buttonJtagAccess.Click += m_buttonJtagAccess_Click;

            // m_pictureBox4
            m_pictureBox4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_pictureBox4.Image = Properties.Resources.NumberBox4;
            m_pictureBox4.Location = new Point(12, 362);
            m_pictureBox4.Name = "m_pictureBox4";
            m_pictureBox4.Size = new Size(42, 42);
            m_pictureBox4.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureBox4.TabIndex = 5;
            m_pictureBox4.TabStop = false;

            // m_pictureBoxArrow1
            m_pictureBoxArrow1.Image = Properties.Resources.DownArrowGrey15x60px;
            m_pictureBoxArrow1.Location = new Point(24, 58);
            m_pictureBoxArrow1.Name = "m_pictureBoxArrow1";
            m_pictureBoxArrow1.Size = new Size(18, 65);
            m_pictureBoxArrow1.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureBoxArrow1.TabIndex = 2;
            m_pictureBoxArrow1.TabStop = false;

            // m_pictureBox1
            m_pictureBox1.Image = (Image)resources.GetObject("m_pictureBox1.Image");
            m_pictureBox1.Location = new Point(12, 10);
            m_pictureBox1.Name = "m_pictureBox1";
            m_pictureBox1.Size = new Size(42, 42);
            m_pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureBox1.TabIndex = 0;
            m_pictureBox1.TabStop = false;

            // m_pictureLogo
            m_pictureLogo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_pictureLogo.BackColor = Color.Transparent;
            m_pictureLogo.Image = Properties.Resources.MelmeliaLogoWithDropshadow;
            m_pictureLogo.Location = new Point(0, 2);
            m_pictureLogo.Name = "m_pictureLogo";
            m_pictureLogo.Size = new Size(336, 72);
            m_pictureLogo.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureLogo.TabIndex = 16;
            m_pictureLogo.TabStop = false;

            // m_pictureBackground
            m_pictureBackground.BackgroundImage = Properties.Resources.BgBlueWithYellowBar950x94px;
            m_pictureBackground.BackgroundImageLayout = ImageLayout.Stretch;
            m_pictureBackground.Dock = DockStyle.Top;
            m_pictureBackground.Location = new Point(0, 0);
            m_pictureBackground.Name = "m_pictureBackground";
            m_pictureBackground.Size = new Size(336, 92);
            m_pictureBackground.TabIndex = 15;
            m_pictureBackground.TabStop = false;

            // AssistantPanelControl
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Controls.Add(m_labelVersion);
            Controls.Add(m_panelMain);
            Controls.Add(m_linkMelmelia);
            Controls.Add(m_pictureLogo);
            Controls.Add(m_pictureBackground);
            Name = "AssistantPanelControl";
            Size = new Size(336, 713);
            m_panelMain.ResumeLayout(false);
            m_panelMain.PerformLayout();
            m_layoutPanelJtag.ResumeLayout(false);
            m_panelJtagDevices.ResumeLayout(false);
            m_panelJtagDevices.PerformLayout();
            m_panelTdiTdo.ResumeLayout(false);
            m_panelTdiTdo.PerformLayout();
            ((ISupportInitialize)m_pictureBox2).EndInit();
            ((ISupportInitialize)m_pictureBoxArrow2).EndInit();
            ((ISupportInitialize)m_pictureBox3).EndInit();
            ((ISupportInitialize)m_pictureBoxArrow3).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)m_pictureBoxArrow4).EndInit();
            ((ISupportInitialize)m_pictureBox4).EndInit();
            ((ISupportInitialize)m_pictureBoxArrow1).EndInit();
            ((ISupportInitialize)m_pictureBox1).EndInit();
            ((ISupportInitialize)m_pictureLogo).EndInit();
            ((ISupportInitialize)m_pictureBackground).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
