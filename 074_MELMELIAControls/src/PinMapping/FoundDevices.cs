/*
 * Lets the user review the devices found on a scan chain and give each one either a BSDL file or,
 * in bypass mode, an instruction register length. The host supplies DeviceInfoCollection,
 * LibraryController and the CalculateIrLengthsFuncAsync callback. Every edit writes to the
 * selected DeviceInfo and then calls Populate, which rebuilds the device list from the collection.
 * Choosing a row refills the settings panel inside a ControlUpdater scope, and the combo and
 * checkbox handlers test ControlUpdater.Updating so those refills are not written back to the
 * device. BSDL library changes go through the BsdlLibrary property, which passes the path to the
 * controller and reports failures in a red label.
 */
using MELMELIA.Common;
using MELMELIA.Controls.MsgBox;
using MELMELIA.Controls.Util;
using MELMELIA.BsdlLibrary;
using MELMELIA.Bsdl;
using MELMELIA.ProjectClasses;
using MELMELIA.NetClasses;
using MELMELIA.Test.Ui;
using MELMELIA.Common.Settings;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.DI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELMELIA.Controls.PinMapping
{
    public partial class FoundDevices : UserControl
    {
        #region delegates

        /// <summary>
        /// Callback type for the getDevDetails field, which SetDeviceSelectDelegate sets.
        /// </summary>
        public delegate DeviceRef GetDeviceDetailsHandler();
        /// <summary>
        /// Builds the prompt that AddFileToBSDLLibrary shows for a BSDL path; the Yes answer adds
        /// the file to the library.
        /// </summary>
        public delegate CheckedMessageBox GetMessageBoxHandler(string bsdlPath);

        #endregion
        #region fields

        /// <summary>
        /// Source of the open-file dialogs for the library, BSDL-file and package buttons.
        /// </summary>
        [Autowire]
        private readonly IFileDialogFactory m_fileDialogFactory;

        private bool m_bypassOptionsEnabled = true;
        private bool m_bsdlLibraryBrowsable = true;
        private bool m_nonLibraryBSDLFileAllowed = true;
        /// <summary>
        /// Set while m_comboBoxBsdlFile_SizeChanged replaces the combo items, so
        /// m_comboBoxBsdlFile_SelectedIndexChanged ignores the selection events this causes.
        /// </summary>
        private bool m_comboBoxUpdating = false;
        private string m_libraryPath = "";
        /// <summary>
        /// Number of characters that fit across the BSDL combo box, from getNumComboBoxChars; each
        /// BsdlFileComboItem is built with it.
        /// </summary>
        private int m_numComboBoxChars = 0;
        private bool m_disposed;
        private CursorManager m_cursorManager;
        private bool m_prevScanned = true;
        public GetDeviceDetailsHandler getDevDetails;
        public GetMessageBoxHandler getMsgBox;

        #endregion
        #region properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string BsdlLibrary
        {
            get { return m_libraryPath; }
            // The path is stored and shown before the controller is called, so it stays set even
            // when the controller rejects it. BsdlLibraryUpdated is raised only when no
            // BsdlLibraryException is thrown.
            set
            {
                m_libraryPath = value;
                m_textBoxLibraryPath.Text = value;
                m_buttonEditLibrary.Enabled = true;
                try
                {
                    // At design time, or when the path is empty, only the text box and field
                    // change and the controller is not called.
                    if (!Melmelia.InDesignMode && !string.IsNullOrEmpty(m_libraryPath))
                    {
                        LibraryController.SetBSDLPath(m_libraryPath);
                    }

                    m_labelErrorOpeningBsdlLibrary.Visible = false;
                    if (BsdlLibraryUpdated != null)
                        BsdlLibraryUpdated(value);
                }
                catch (BsdlLibraryException ex)
                {
                    // The exception message replaces the label's designer text and becomes visible
                    // in red below the path box.
                    m_labelErrorOpeningBsdlLibrary.Text = string.Format("ERROR: {0}", ex.Message);
                    m_labelErrorOpeningBsdlLibrary.Visible = true;
                }
            }
        }

        /// <summary>
        /// Carries the new library path, raised from the BsdlLibrary setter after the controller
        /// accepts it.
        /// </summary>
        public event Action<string> BsdlLibraryUpdated;
        /// <summary>
        /// Raised at the end of Populate with DeviceInfoCollection.Resolved, so listeners can
        /// enable or block the next step.
        /// </summary>
        public event Action<bool> DeviceValidityChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILibraryController LibraryController { get; set; }

        /// <summary>
        /// Returns false when the library lookup throws a BsdlLibraryException instead of passing
        /// the error on.
        /// </summary>
        public bool FileInLibrary(string bsdlFile)
        {
            try
            {
                return LibraryController.FindFileInLibrary(bsdlFile);
            }
            catch (BsdlLibraryException )
            { return false; }
        }

        public int MainSplitterDistance
        {
            get { return m_splitContainerMain.SplitterDistance; }
            set { m_splitContainerMain.SplitterDistance = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DeviceInfoCollection DeviceInfoCollection { get; set; }

        /// <summary>
        /// Supplied by the host and awaited by CalculateIrLengthsAsync after any IR length is
        /// chosen or reset; it must be set before those controls are used.
        /// </summary>
        public Func<Task> CalculateIrLengthsFuncAsync { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DeviceRefColumnVisible
        {
            // Column 1 is Device Ref; MELMELIAListView keeps a hidden column in HiddenColumns, so
            // a null slot means the column is shown.
            get
            {
                return (m_listViewDevices.HiddenColumns[1] == null);
            }
            // Hiding the column also unhooks the double-click rename handler that the designer
            // attached, and showing it hooks the handler again, so double-click renaming only
            // works while names are shown. The rename toolbar follows the same flag.
            set
            {
                if (value && !DeviceRefColumnVisible)
                {    // Show column
                    m_listViewDevices.ShowColumn(1);
                    m_listViewDevices.DoubleClick += m_listViewDevices_DoubleClick;
                }
                else if (!value && DeviceRefColumnVisible)
                {   // Hide column
                    m_listViewDevices.HideColumn(1);
                    m_listViewDevices.DoubleClick -= m_listViewDevices_DoubleClick;
                }
                m_toolStripDevices.Visible = DeviceRefColumnVisible;
            }
        }

        [Browsable(true)]
        public bool BypassOptionsEnabled
        {
            get { return m_bypassOptionsEnabled; }
            // Passing false forces "Use BSDL File" on and locks it, so no device can be set to
            // bypass. Passing true again only updates the field and leaves the checkbox as it is.
            set
            {
                m_bypassOptionsEnabled = value;
                if (!m_bypassOptionsEnabled)
                {
                    m_checkBoxUseBsdl.Enabled = false;
                    m_checkBoxUseBsdl.Checked = true;
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(true)]
        public bool BsdlLibraryCreateEdit
        {
            get { return m_bsdlLibraryBrowsable; }
            // Shows or hides the Select Library and Create New Library buttons; View/Edit Library
            // is not affected.
            set
            {
                m_bsdlLibraryBrowsable = value;
                m_buttonSetBsdlLibrary.Visible = value;
                m_buttonNewLibraryFile.Visible = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(true)]
        public bool NonLibraryBSDLFileAllowed
        {
            get { return m_nonLibraryBSDLFileAllowed; }
            // Hides the Browse File button; m_listViewDevices_SelectedIndexChanged also uses the
            // field to enable it.
            set
            {
                m_nonLibraryBSDLFileAllowed = value;
                m_buttonChooseBSDLFile.Visible = value;
            }
        }

        #endregion
        #region constructors

        /// <summary>
        /// InitializeComponent must run first because every later step touches designer controls.
        /// Setting DeviceRefColumnVisible to false hides the Device Ref column, removes the
        /// designer's double-click handler and hides the rename toolbar. The character count is
        /// measured once the combo box has its size and font.
        /// </summary>
        public FoundDevices()
        {
            InitializeComponent();
            DeviceRefColumnVisible = false;
            m_libraryPath = "";
            m_numComboBoxChars = getNumComboBoxChars();
            m_cursorManager = new CursorManager(this);
        }

        #endregion
        #region events

        private void m_buttonNewLibraryFile_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty or null path means the user cancelled, and the current library is kept.
                var filePath = LibraryController.CreateNewFile(ParentForm);
                if (!string.IsNullOrEmpty(filePath))
                    SetLibrary(filePath);
            }
            catch (BsdlLibraryException ex)
            {
                ErrorHelper.ShowErrorMessage(this, "Create BSDL Library",
                    "Failed to create the BSDL library file", ex.Message);
            }
        }

        /// <summary>
        /// The device file info is refreshed and the list rebuilt after the edit dialog returns,
        /// because editing can change which files match each device.
        /// </summary>
        private void m_buttonEditLibrary_Click(object sender, EventArgs e)
        {
            try
            {
                LibraryController.AllowEditLibrary(ParentForm);
                DeviceInfoCollection.UpdateBsdlFileInfo();
                Populate();
            }
            catch (BsdlLibraryException ex)
            {
                ErrorHelper.ShowErrorMessage(this, "BSDL Library",
                    "Failed to open the BSDL library", ex.Message);
            }
        }

        private void m_buttonSetBsdlLibrary_Click(object sender, EventArgs e)
        {
            using (var fileDialog = m_fileDialogFactory.GetOpenDialog("Open [BSDL Library]", FileDialogType.BSDLLibrary))
            {
                if (DialogBoxHelper.Show(ParentForm, fileDialog) == DialogResult.OK)
                {
                    SetLibrary(fileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Runs only for user choices: ControlUpdater.Updating is set while a device row is being
        /// loaded, and m_comboBoxUpdating while items are rebuilt after a resize. The first
        /// selected device row is used, so a row must be selected.
        /// </summary>
        private void m_comboBoxBsdlFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!ControlUpdater.Updating && !m_comboBoxUpdating)
            {
                var devInfo = m_listViewDevices.SelectedItems[0].Tag as DeviceInfo;
                LibraryFile dev = (m_comboBoxBsdlFile.SelectedItem as BsdlFileComboItem).LibraryFile;

                // The file is assigned even when it has errors; the errors are only listed to the
                // user before the list and packages are refreshed.
                var errors = devInfo.SetLibraryFile(dev, true);
                if (errors.Count > 0)
                    ErrorHelper.ShowErrorMessages(ParentForm, "BSDL File Errors",
                        "Matched BSDL file(s) contain errors. Fix these and try again.", errors);

                Populate();
                PopulatePackages();
            }
        }

        /// <summary>
        /// Clear also removes any columns; the package list is in List view, so only the items
        /// matter. With no combo selection the list stays empty.
        /// </summary>
        private void PopulatePackages()
        {
            m_listViewPackages.Clear();
            var libraryFile = m_comboBoxBsdlFile.SelectedItem as BsdlFileComboItem;
            if (libraryFile != null)
            {
                foreach (var package in libraryFile.Packages)
                    m_listViewPackages.Items.Add(package);
            }
        }

        /// <summary>
        /// The combo holds the device's PossibleIRLengths as text, so the parsed value is always
        /// one of them. For example choosing "8" sets ChosenIRLength to 8 before the whole chain is
        /// recalculated.
        /// </summary>
        private async void m_comboBoxIRLength_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!ControlUpdater.Updating)
            {
                var devInfo = m_listViewDevices.SelectedItems[0].Tag as DeviceInfo;
                devInfo.ChosenIRLength = Convert.ToUInt32(m_comboBoxIRLength.Text);
                await CalculateIrLengthsAsync();
            }
        }

        /// <summary>
        /// Panel visibility always follows the checkbox. The device is only updated for user
        /// clicks, not when a row load sets Checked.
        /// </summary>
        private void m_checkBoxUseBsdl_CheckedChanged(object sender, EventArgs e)
        {
            m_panelBsdlSettings.Visible = m_checkBoxUseBsdl.Checked;
            m_panelIRLengthSettings.Visible = !m_checkBoxUseBsdl.Checked;
            if (!ControlUpdater.Updating)
            {
                if (m_listViewDevices.SelectedItems.Count > 0)
                {
                    var realDev = m_listViewDevices.SelectedItems[0].Tag as DeviceInfo;
                    realDev.UseBSDLFile = m_checkBoxUseBsdl.Checked;
                }
                Populate();
            }
        }

        /// <summary>
        /// Both reset buttons are disabled while the host callback runs so a second reset cannot
        /// start during it; Populate then shows the new lengths before the buttons come back.
        /// </summary>
        private async Task CalculateIrLengthsAsync()
        {
            m_buttonResetIRLengths.Enabled = false;
            m_buttonResetIRLength.Enabled = false;
            await CalculateIrLengthsFuncAsync();
            Populate();
            m_buttonResetIRLengths.Enabled = true;
            m_buttonResetIRLength.Enabled = true;
        }

        /// <summary>
        /// Clears the chosen length of the selected device only, then recalculates the chain.
        /// </summary>
        private async void m_buttonResetIRLength_Click(object sender, EventArgs e)
        {
            var realDev = m_listViewDevices.SelectedItems[0].Tag as DeviceInfo;
            realDev.ResetIRLength();
            await CalculateIrLengthsAsync();
        }

        /// <summary>
        /// Clears every device's chosen length, then recalculates the chain.
        /// </summary>
        private async void m_buttonResetIRLengths_Click(object sender, EventArgs e)
        {
            DeviceInfoCollection.ClearIRLengths();
            await CalculateIrLengthsAsync();
        }

        private void m_toolStripButtonAddPackage_Click(object sender, EventArgs e)
        {
            // Unlike the other file dialogs this one is shown directly with ShowDialog rather than
            // through DialogBoxHelper.
            using (OpenFileDialog fileDialog = m_fileDialogFactory.GetOpenDialog("Select Custom Cell-Type Package", FileDialogType.CustomPackage))
            {
                if (fileDialog.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    AddPackage(fileDialog.FileName);
                }
            }
        }

        private void m_buttonChooseBSDLFile_Click(object sender, EventArgs e)
        {
            using (var fileDialog = m_fileDialogFactory.GetOpenDialog("Select BSDL File", FileDialogType.BSDLFile))
            {
                if (DialogBoxHelper.Show(ParentForm, fileDialog) == DialogResult.OK)
                {
                    AddAndSelectBSDLFile(fileDialog.FileName, false);
                }
            }
        }

        /// <summary>
        /// This button is enabled only for a device whose ID code is -1, so the library list of
        /// files is the way to pick a file when no ID code can filter matches.
        /// </summary>
        private void m_buttonChoseBSDLFileFromLibrary_Click(object sender, EventArgs e)
        {
            try
            {
                using (BsdlFileSelector selector = new BsdlFileSelector(m_libraryPath))
                {
                    if (selector.ShowDialog(ParentForm) == DialogResult.OK)
                    {
                        AddAndSelectBSDLFile(selector.SelectedBsdlFile, true);
                    }
                }
            }
            catch (BsdlLibraryException ex)
            {
                ErrorHelper.ShowErrorMessage(this, "BSDL Library",
                    "Failed to open the BSDL library", ex.Message);
            }
        }

        /// <summary>
        /// The package name is removed both from the device's LibraryFile and from the file behind
        /// the selected combo item, then from the list. The Remove button is enabled only while a
        /// package is selected.
        /// </summary>
        private void m_toolStripButtonRemovePackage_Click(object sender, EventArgs e)
        {
            if (m_listViewPackages.SelectedItems.Count != 0)
            {
                ListViewItem realPackage = m_listViewPackages.SelectedItems[0];
                var realDev = m_listViewDevices.SelectedItems[0].Tag as DeviceInfo;
                if (realDev.LibraryFile != null)
                    realDev.LibraryFile.RemovePackage(realPackage.Text);
                var bsdlFile = m_comboBoxBsdlFile.SelectedItem as BsdlFileComboItem;

                if (bsdlFile != null
                    && bsdlFile.LibraryFile != null)
                    bsdlFile.LibraryFile.RemovePackage(realPackage.Text);

                realPackage.Remove();
            }
        }

        private void m_listViewPackages_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_toolStripButtonRemovePackage.Enabled = m_listViewPackages.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Each item is rebuilt with the new character count so its text fits the new width. For
        /// example, widening the combo so that 48 characters fit instead of 40 gives every item 48
        /// characters to work with.
        /// </summary>
        private void m_comboBoxBsdlFile_SizeChanged(object sender, EventArgs e)
        {
            m_numComboBoxChars = getNumComboBoxChars();

            int i = 0;
            m_comboBoxUpdating = true;
            for (i = 0; i < m_comboBoxBsdlFile.Items.Count; ++i)
            {
                BsdlFileComboItem current = m_comboBoxBsdlFile.Items[i] as BsdlFileComboItem;
                m_comboBoxBsdlFile.Items[i] = new BsdlFileComboItem(current.LibraryFile, m_numComboBoxChars);
            }
            m_comboBoxUpdating = false;
        }

        /// <summary>
        /// All setup runs inside the ControlUpdater scope so the handlers that check
        /// ControlUpdater.Updating do not write these values back. Renaming needs exactly one
        /// selected row; the settings panel needs at least one.
        /// </summary>
        private void m_listViewDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (var controlUpdater = new ControlUpdater())
            {
                m_toolStripButtonRenameDevice.Enabled = (m_listViewDevices.SelectedItems.Count == 1);

                m_panelDeviceSettings.Visible = (m_listViewDevices.SelectedItems.Count > 0);
                if (m_listViewDevices.SelectedItems.Count > 0)
                {
                    var thisDev = m_listViewDevices.SelectedItems[0].Tag as DeviceInfo;
                    m_checkBoxUseBsdl.Checked = thisDev.UseBSDLFile;
                    m_panelIRLengthSettings.Visible = !thisDev.UseBSDLFile;
                    m_panelBsdlSettings.Visible = thisDev.UseBSDLFile;

                    // The tooltip is cleared first and set again only if the device's current file
                    // is found among the candidates.
                    m_comboBoxBsdlFile.Items.Clear();
                    m_toolTip.SetToolTip(m_comboBoxBsdlFile, "");
                    var libraryFiles = DeviceInfoCollection.GetLibraryFilesForDevice(thisDev);
                    foreach (var bsdlFile in libraryFiles)
                    {
                        m_comboBoxBsdlFile.Items.Add(new BsdlFileComboItem(bsdlFile, m_numComboBoxChars));
                    }
                    if (thisDev.LibraryFile != null)
                    {
                        foreach (BsdlFileComboItem file in m_comboBoxBsdlFile.Items)
                        {
                            MelmeliaFile theirFile = thisDev.LibraryFile.MelmeliaFile;
                            // Files are matched by MelmeliaFile equality, not by object identity,
                            // because the combo items wrap separate LibraryFile objects.
                            if (file.MelmeliaFile.Equals(theirFile))
                            {
                                m_comboBoxBsdlFile.SelectedItem = file;

                                m_toolTip.SetToolTip(m_comboBoxBsdlFile, thisDev.BsdlFile);
                                break;
                            }
                        }
                    }
                    PopulatePackages();

                    m_comboBoxIRLength.Items.Clear();
                    foreach (var irLength in thisDev.PossibleIRLengths)
                    {
                        m_comboBoxIRLength.Items.Add(irLength.ToString());
                    }
                    // The IR length text is only restored for a bypass device with a chosen
                    // length; zero means no length is set, so the combo is left with no selection.
                    if (!thisDev.UseBSDLFile && thisDev.ChosenIRLength != 0)
                    {
                        m_comboBoxIRLength.Text = thisDev.ChosenIRLength.ToString();
                    }
                    // Library browsing is only allowed when the ID code is -1, since a known ID
                    // code already selects the matching library files.
                    m_buttonChooseBSDLFileFromLibrary.Enabled = thisDev.IdCode == -1;
                    m_buttonChooseBSDLFile.Enabled = m_nonLibraryBSDLFileAllowed;
                }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// A package can only be attached to a device that already has a BSDL file; otherwise a
        /// warning is shown and nothing changes.
        /// </summary>
        private void AddPackage(string fileName)
        {
            var realDev = m_listViewDevices.SelectedItems[0].Tag as DeviceInfo;
            var dev = realDev.LibraryFile;
            if (dev != null)
            {
                ListViewItem newPackage = new ListViewItem(fileName);
                m_listViewPackages.Items.Add(newPackage);
                dev.AddPackage(fileName);
            }
            else
            {
                DialogBoxHelper.Show(() =>
                    MessageBox.Show(
                    this,
                    "Unable to add a package file because the BSDL file for this device is not set.",
                         "Unable to add package file",
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Warning));
            }
        }

        /// <summary>
        /// Throws ArgumentException for a relative path before doing anything else. If no device
        /// row is selected the method returns without parsing.
        /// </summary>
        private void AddAndSelectBSDLFile(string fullPath, bool isFromLibrary)
        {
            if (!PathUtils.IsAbsolute(fullPath))
                throw new ArgumentException("The file path must be absolute", "fullPath");

            var melmeliaBsdlFile = new MelmeliaFile(fullPath, MelmeliaFileType.BSDLFile, new BaseIoContext(string.Empty));
            if (m_listViewDevices.SelectedItems.Count == 0)
                return;
            var realDev = m_listViewDevices.SelectedItems[0].Tag as DeviceInfo;

            //Check if it contains any errors and/or the id codes match
            var file = new BsdlParser(melmeliaBsdlFile.ProjectIoContext, melmeliaBsdlFile.ProjectFileName);
            NCComponent nc = new NCComponent("ref");
            file.Parse(nc);
            // The ID code check is skipped when the parse reports errors or the device's ID code
            // is unknown (-1). Otherwise a file whose ID code mask does not match the chain's
            // value is refused and nothing is changed.
            if (!file.Errors.Any() && realDev.IdCode != -1)
            {
                var idCodeMask = nc.Bsdl.IdCode;

                if (!idCodeMask.Matches((uint)realDev.IdCode))
                {
                    ErrorHelper.ShowErrorMessage(ParentForm,
                        "Error choosing BSDL file",
                        "There is a mismatch between the ID code in the bsdl file and the ID code read from the chain.\nPlease choose another file.");
                    return;
                }
            }

            // A new combo item is added only when the collection does not already hold this file
            // for the device, so choosing the same file twice does not duplicate it.
            LibraryFile libraryFile = new LibraryFile(melmeliaBsdlFile);
            if (!DeviceInfoCollection.ContainsLibraryFile(realDev, libraryFile))
            {
                m_comboBoxBsdlFile.Items.Add(new BsdlFileComboItem(libraryFile, m_numComboBoxChars));
                DeviceInfoCollection.AddLibraryFileForDevice(realDev, libraryFile);
            }

            foreach (BsdlFileComboItem item in m_comboBoxBsdlFile.Items)
            {
                if (item.MelmeliaFile.Equals(melmeliaBsdlFile))
                {
                    m_comboBoxBsdlFile.SelectedItem = item;
                    m_toolTip.SetToolTip(m_comboBoxBsdlFile, melmeliaBsdlFile.FileName);
                    break;
                }
            }

            // The second SetLibraryFile argument is true when the file came from the library or
            // was just added to it, and false for a file that stays outside the library.
            if (isFromLibrary || AddFileToBSDLLibrary(melmeliaBsdlFile))
                realDev.SetLibraryFile(libraryFile, true);
            else
                realDev.SetLibraryFile(libraryFile, false);
        }

        /// <summary>
        /// Returns true only when the user accepts the prompt and the controller adds the file. It
        /// returns false with no prompt when getMsgBox is unset, when the file is already in the
        /// library, or when the lookup throws.
        /// </summary>
        private bool AddFileToBSDLLibrary(MelmeliaFile melmeliaFileToAdd)
        {
            if (getMsgBox == null)
                return false;
            try
            {
                if (LibraryController.FindFileInLibrary(melmeliaFileToAdd.ProjectFileName))
                    return false; // In the library already;
            }
            catch (BsdlLibraryException ex)
            {
                ErrorHelper.ShowErrorMessage(this, "BSDL Library",
                    "Failed to access the BSDL library", ex.Message);
                return false;
            }
            if (DialogBoxHelper.Show(() => getMsgBox((string)melmeliaFileToAdd).Show(false), DialogResult.Yes) == DialogResult.Yes)
            {
                try
                {
                    LibraryController.AddFileToLibrary(melmeliaFileToAdd.ProjectFileName);
                    return true;
                }
                catch (BsdlLibraryException ex)
                {
                    ErrorHelper.ShowErrorMessage(this, "BSDL Library",
                        "Failed to add BSDL file to the library", ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Red marks a device that has neither a BSDL file nor a chosen IR length, which appears as
        /// an unresolved row; all others are black.
        /// </summary>
        private void UpdateColour(ListViewItem item)
        {
            DeviceInfo thisDev = item.Tag as DeviceInfo;
            if (string.IsNullOrEmpty(thisDev.BsdlFile) && thisDev.ChosenIRLength == 0)
                item.ForeColor = Color.Red;
            else
                item.ForeColor = Color.Black;
        }

        /// <summary>
        /// Measures a 1000-character sample in the combo font and scales the usable width by it.
        /// For example, if 306 pixels less a 17-pixel scrollbar leaves 289, and the sample measures
        /// 6000 pixels, the result is 289 * 1000 / 6000 = 48 characters in integer division.
        /// </summary>
        private int getNumComboBoxChars()
        {
            int width = Math.Max(m_comboBoxBsdlFile.Width, m_comboBoxBsdlFile.DropDownWidth) - SystemInformation.VerticalScrollBarWidth;

            StringBuilder teststring = new StringBuilder();
            for (int i = 0; i < 100; ++i)
            {
                // This controls the accuracy of the measurement - the longer the better
                //but will also take longer to check
                teststring.Append("ABDCEFGHIJ");
            }
            int nchar = width * teststring.Length / TextRenderer.MeasureText(teststring.ToString(), m_comboBoxBsdlFile.Font).Width;
            return nchar;
        }

        private void PopulateDictionary(DeviceInfo dev)
        {
            List<LibraryFile> libraryFileList;
            try
            {
                // Some files might appear twice - once with a .bsd file extension and once with a .bsdl
                // that have the same idcode - ignore these duplicates
                libraryFileList = LibraryController.MatchIdCode((uint)dev.IdCode).DistinctBy(x => x.MelmeliaFile).ToList();
            }
            catch (BsdlLibraryException)
            {
                libraryFileList = new List<LibraryFile>();
            }

            if (dev.LibraryFile != null
                && !libraryFileList.Any(lf => lf.MelmeliaFile.Equals(dev.LibraryFile.MelmeliaFile))
                && NonLibraryBSDLFileAllowed)
                libraryFileList.Add(dev.LibraryFile);

            DeviceInfoCollection.SetLibraryFilesForDevice(dev, libraryFileList);
        }

        public void SetLibrary(string newLibrary)
        {
            BsdlLibrary = newLibrary;
            DeviceInfoCollection.UpdateBsdlFileInfo();
            Populate();
        }

        /// <summary>
        /// The selected index and top visible row are recorded before the list is cleared so both
        /// can be restored afterwards. With no devices the method returns after clearing, without
        /// raising DeviceValidityChanged.
        /// </summary>
        public void Populate()
        {
            int oldIndex = 0;
            if (m_listViewDevices.SelectedItems.Count > 0)
            {
                oldIndex = m_listViewDevices.SelectedIndices[0];
                m_listViewDevices.Items[oldIndex].Selected = false;
            }

            int topItemIndex = m_listViewDevices.TopItem == null ? -1 : m_listViewDevices.TopItem.Index;

            m_listViewDevices.Items.Clear();

            if (DeviceInfoCollection.Devices.Count() == 0)
                return;

            // Names are generated before the rows are built so the Device Ref column shows current
            // values.
            DeviceInfoCollection.GenerateNames();

            foreach (DeviceInfo item in DeviceInfoCollection.Devices)
            {
                string[] subitems = new String[6];
                int count = 0;
                subitems[count++] = item.Position.ToString();
                subitems[count++] = item.Name;
                // ID code -1 is shown as text, 0 as "0b0", and any other value as eight hex
                // digits, for example 0x12AB becomes "0x000012AB".
                if (item.IdCode == -1)
                {
                    subitems[count++] = m_prevScanned ? "Invalid" : "ID Code yet to be read from chain";
                }
                else if (item.IdCode == 0)
                {
                    subitems[count++] = "0b0";
                }
                else
                {
                    subitems[count++] = "0x" + item.IdCode.ToString("X8");
                }

                int idCode = item.IdCode;

                subitems[count++] = GetManufacturer(idCode);
                // The status column has three cases in order: a BSDL device with a file set, a
                // bypass device with a chosen IR length, and otherwise the number of candidate
                // BSDL files.
                if (item.UseBSDLFile && !String.IsNullOrEmpty(item.BsdlFile))
                {
                    if (idCode == -1)
                    {
                        subitems[count++] = m_prevScanned ? "Bsdl file chosen for device with invalid ID code" : "Bsdl file chosen but not compared to chain data";
                    }
                    else
                    {
                        subitems[count++] = m_prevScanned ? "Matched with BSDL file" : "Bsdl file chosen";
                    }
                }
                else if (!item.UseBSDLFile && item.ChosenIRLength != 0)
                {
                    subitems[count++] = "Set as bypass device";
                }
                else
                {
                    // How many possible bsdl files can there be for this chain or bypass
                    int numMatches = DeviceInfoCollection.GetLibraryFilesForDevice(item).Count();
                    if (numMatches == 0)
                        subitems[count++] = "No BSDL matches found";
                    else
                        subitems[count++] = numMatches.ToString() + " BSDL matches found";
                }

                ListViewItem nextItem = new ListViewItem(subitems);
                nextItem.Tag = item;
                UpdateColour(nextItem);
                m_listViewDevices.Items.Add(nextItem);
            }

            // Reselection is skipped inside a ControlUpdater scope, and skipped when the old index
            // is past the new end of the list.
            if (!ControlUpdater.Updating && oldIndex != -1 && oldIndex < m_listViewDevices.Items.Count)
                m_listViewDevices.Items[oldIndex].Selected = true;
            if (topItemIndex > -1 && topItemIndex < m_listViewDevices.Items.Count && m_listViewDevices.Items.Count > 0)
                m_listViewDevices.EnsureVisible(topItemIndex);

            if (DeviceValidityChanged != null)
                DeviceValidityChanged(DeviceInfoCollection.Resolved);
        }

        public void SetDeviceSelectDelegate(GetDeviceDetailsHandler handler)
        {
            this.getDevDetails = handler;
        }

        /// <summary>
        /// An ID code of -1 is passed on as 0xFFFFFFFF after the cast. A null result or a
        /// BsdlLibraryException both give "Unknown".
        /// </summary>
        private string GetManufacturer(int idCode)
        {
            string manufacturer = null;
            try
            {
                manufacturer = LibraryController.FindManufacturerFromIdCode((uint)idCode);
            }
            catch (BsdlLibraryException) { }

            return manufacturer ?? "Unknown";
        }

        /// <summary>
        /// The index refers to the current list items; Populate rebuilds every row after an
        /// accepted rename, so the new name shows at once.
        /// </summary>
        private void RenameDevice(int index)
        {
            using (var renameDeviceDialog = new RenameDeviceDialog())
            {
                var thisDev = m_listViewDevices.Items[index].Tag as DeviceInfo;
                renameDeviceDialog.DeviceName = thisDev.Name;
                if (renameDeviceDialog.ShowDialog(this) == DialogResult.OK)
                {
                    thisDev.Name = renameDeviceDialog.DeviceName;
                    Populate();
                }
            }
        }

        private void m_listViewDevices_DoubleClick(object sender, EventArgs e)
        {
            if (m_listViewDevices.SelectedItems.Count == 1)
            {
                RenameDevice(m_listViewDevices.SelectedItems[0].Index);
            }
        }

        #endregion

        /// <summary>
        /// The m_disposed flag makes repeated calls do nothing. base.Dispose runs in the finally
        /// block so the control is released even if disposing the components or the cursor manager
        /// throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                try
                {
                    if (disposing)
                    {
                        if (components != null)
                        {
                            components.Dispose();
                        }
                        if (m_cursorManager != null)
                        {
                            m_cursorManager.Dispose();
                        }
                    }
                }
                finally
                {
                    m_disposed = true;
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Same path as a double-click, so renaming works from the toolbar even when the
        /// double-click handler is unhooked.
        /// </summary>
        private void m_toolStripButtonRenameDevice_Click(object sender, EventArgs e)
        {
            if (m_listViewDevices.SelectedItems.Count == 1)
            {
                RenameDevice(m_listViewDevices.SelectedItems[0].Index);
            }
        }
    }
}
