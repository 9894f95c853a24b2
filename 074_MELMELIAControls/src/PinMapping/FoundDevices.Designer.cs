namespace MELMELIA.Controls.PinMapping
{
    partial class FoundDevices
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FoundDevices));
            this.m_splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.m_toolStripDevices = new System.Windows.Forms.ToolStrip();
            this.m_toolStripButtonRenameDevice = new System.Windows.Forms.ToolStripButton();
            this.m_panelDeviceSettings = new System.Windows.Forms.Panel();
            this.m_checkBoxUseBsdl = new System.Windows.Forms.CheckBox();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.m_listViewDevices = new MELMELIAListView();
            this.m_columnDevicePos = new System.Windows.Forms.ColumnHeader();
            this.m_columnDeviceRef = new System.Windows.Forms.ColumnHeader();
            this.m_columnIDCode = new System.Windows.Forms.ColumnHeader();
            this.m_columnManufacturer = new System.Windows.Forms.ColumnHeader();
            this.m_columnStatus = new System.Windows.Forms.ColumnHeader();
            this.m_panelIRLengthSettings = new XJPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_buttonResetIRLengths = new System.Windows.Forms.Button();
            this.m_buttonResetIRLength = new System.Windows.Forms.Button();
            this.m_comboBoxIRLength = new System.Windows.Forms.ComboBox();
            this.m_panelBsdlSettings = new XJPanel();
            this.m_splitContainerBsdlSettings = new System.Windows.Forms.SplitContainer();
            this.m_labelChooseMatch = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_comboBoxBsdlFile = new System.Windows.Forms.ComboBox();
            this.m_buttonChooseBSDLFile = new System.Windows.Forms.Button();
            this.m_buttonChooseBSDLFileFromLibrary = new System.Windows.Forms.Button();
            this.m_panelPackagesMain = new System.Windows.Forms.Panel();
            this.label2 = new XJPanel();
            this.m_listViewPackages = new System.Windows.Forms.ListView();
            this.xjToolStrip1 = new XJToolStrip();
            this.m_toolStripButtonAddPackage = new System.Windows.Forms.ToolStripButton();
            this.m_toolStripButtonRemovePackage = new System.Windows.Forms.ToolStripButton();
            this.m_panelBsdlLibrary = new XJPanel();
            this.m_labelErrorOpeningBsdlLibrary = new System.Windows.Forms.Label();
            this.m_buttonSetBsdlLibrary = new System.Windows.Forms.Button();
            this.m_buttonNewLibraryFile = new System.Windows.Forms.Button();
            this.m_buttonEditLibrary = new System.Windows.Forms.Button();
            this.m_textBoxLibraryPath = new XJTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerMain)).BeginInit();
            this.m_splitContainerMain.Panel1.SuspendLayout();
            this.m_splitContainerMain.Panel2.SuspendLayout();
            this.m_splitContainerMain.SuspendLayout();
            this.m_toolStripDevices.SuspendLayout();
            this.m_panelDeviceSettings.SuspendLayout();
            this.m_panelIRLengthSettings.ContentPanel.SuspendLayout();
            this.m_panelIRLengthSettings.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.m_panelBsdlSettings.ContentPanel.SuspendLayout();
            this.m_panelBsdlSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerBsdlSettings)).BeginInit();
            this.m_splitContainerBsdlSettings.Panel1.SuspendLayout();
            this.m_splitContainerBsdlSettings.Panel2.SuspendLayout();
            this.m_splitContainerBsdlSettings.SuspendLayout();
            this.m_panelPackagesMain.SuspendLayout();
            this.label2.ContentPanel.SuspendLayout();
            this.label2.SuspendLayout();
            this.xjToolStrip1.SuspendLayout();
            this.m_panelBsdlLibrary.ContentPanel.SuspendLayout();
            this.m_panelBsdlLibrary.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainerMain
            // 
            this.m_splitContainerMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_splitContainerMain.Location = new System.Drawing.Point(0, 80);
            this.m_splitContainerMain.Name = "m_splitContainerMain";
            // 
            // m_splitContainerMain.Panel1
            // 
            this.m_splitContainerMain.Panel1.Controls.Add(this.m_listViewDevices);
            this.m_splitContainerMain.Panel1.Controls.Add(this.m_toolStripDevices);
            this.m_splitContainerMain.Panel1.Padding = new System.Windows.Forms.Padding(3);
            // 
            // m_splitContainerMain.Panel2
            // 
            this.m_splitContainerMain.Panel2.Controls.Add(this.m_panelDeviceSettings);
            this.m_splitContainerMain.Panel2.Padding = new System.Windows.Forms.Padding(3);
            this.m_splitContainerMain.Size = new System.Drawing.Size(703, 258);
            this.m_splitContainerMain.SplitterDistance = 353;
            this.m_splitContainerMain.TabIndex = 12;
            // 
            // m_toolStripDevices
            // 
            this.m_toolStripDevices.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_toolStripDevices.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStripDevices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripButtonRenameDevice});
            this.m_toolStripDevices.Location = new System.Drawing.Point(3, 228);
            this.m_toolStripDevices.Name = "m_toolStripDevices";
            this.m_toolStripDevices.Size = new System.Drawing.Size(345, 25);
            this.m_toolStripDevices.TabIndex = 1;
            this.m_toolStripDevices.Text = "toolStrip1";
            // 
            // m_toolStripButtonRenameDevice
            // 
            this.m_toolStripButtonRenameDevice.Image = global::MELMELIA.Controls.PinMapping.Properties.Resources.edit_device;
            this.m_toolStripButtonRenameDevice.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_toolStripButtonRenameDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripButtonRenameDevice.Name = "m_toolStripButtonRenameDevice";
            this.m_toolStripButtonRenameDevice.Size = new System.Drawing.Size(122, 22);
            this.m_toolStripButtonRenameDevice.Text = "Rename Device...";
            this.m_toolStripButtonRenameDevice.Click += new System.EventHandler(this.m_toolStripButtonRenameDevice_Click);
            // 
            // m_panelDeviceSettings
            // 
            this.m_panelDeviceSettings.Controls.Add(this.m_panelIRLengthSettings);
            this.m_panelDeviceSettings.Controls.Add(this.m_checkBoxUseBsdl);
            this.m_panelDeviceSettings.Controls.Add(this.m_panelBsdlSettings);
            this.m_panelDeviceSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelDeviceSettings.Location = new System.Drawing.Point(3, 3);
            this.m_panelDeviceSettings.Name = "m_panelDeviceSettings";
            this.m_panelDeviceSettings.Size = new System.Drawing.Size(338, 250);
            this.m_panelDeviceSettings.TabIndex = 17;
            this.m_panelDeviceSettings.Visible = false;
            // 
            // m_checkBoxUseBsdl
            // 
            this.m_checkBoxUseBsdl.AutoSize = true;
            this.m_checkBoxUseBsdl.Checked = true;
            this.m_checkBoxUseBsdl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxUseBsdl.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_checkBoxUseBsdl.Location = new System.Drawing.Point(0, 0);
            this.m_checkBoxUseBsdl.Name = "m_checkBoxUseBsdl";
            this.m_checkBoxUseBsdl.Size = new System.Drawing.Size(338, 17);
            this.m_checkBoxUseBsdl.TabIndex = 0;
            this.m_checkBoxUseBsdl.Text = "Use BSDL File";
            this.m_checkBoxUseBsdl.UseVisualStyleBackColor = true;
            this.m_checkBoxUseBsdl.CheckedChanged += new System.EventHandler(this.m_checkBoxUseBsdl_CheckedChanged);
            // 
            // m_toolTip
            // 
            this.m_toolTip.Tag = "";
            // 
            // ContentPanel
            // 
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(0, 19);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(96, 27);
            this.ContentPanel.TabIndex = 1;
            // 
            // m_listViewDevices
            // 
            this.m_listViewDevices.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listViewDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnDevicePos,
            this.m_columnDeviceRef,
            this.m_columnIDCode,
            this.m_columnManufacturer,
            this.m_columnStatus});
            this.m_listViewDevices.ColumnSortingEnabled = false;
            this.m_listViewDevices.CursorState = MELMELIAListView.ListViewCursorState.Default;
            this.m_listViewDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewDevices.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_listViewDevices.FullRowSelect = true;
            this.m_listViewDevices.HideSelection = false;
            this.m_listViewDevices.Location = new System.Drawing.Point(3, 3);
            this.m_listViewDevices.MultiSelect = false;
            this.m_listViewDevices.Name = "m_listViewDevices";
            this.m_listViewDevices.Size = new System.Drawing.Size(345, 225);
            this.m_listViewDevices.TabIndex = 0;
            this.m_listViewDevices.UseCompatibleStateImageBehavior = false;
            this.m_listViewDevices.View = System.Windows.Forms.View.Details;
            this.m_listViewDevices.SelectedIndexChanged += new System.EventHandler(this.m_listViewDevices_SelectedIndexChanged);
            this.m_listViewDevices.DoubleClick += new System.EventHandler(this.m_listViewDevices_DoubleClick);
            // 
            // m_columnDevicePos
            // 
            this.m_columnDevicePos.Text = "#";
            this.m_columnDevicePos.Width = 28;
            // 
            // m_columnDeviceRef
            // 
            this.m_columnDeviceRef.Text = "Device Ref";
            this.m_columnDeviceRef.Width = 68;
            // 
            // m_columnIDCode
            // 
            this.m_columnIDCode.Text = "ID Code";
            this.m_columnIDCode.Width = 81;
            // 
            // m_columnManufacturer
            // 
            this.m_columnManufacturer.Text = "Manufacturer";
            this.m_columnManufacturer.Width = 81;
            // 
            // m_columnStatus
            // 
            this.m_columnStatus.Text = "Status";
            this.m_columnStatus.Width = 170;
            // 
            // m_panelIRLengthSettings
            // 
            // 
            // m_panelIRLengthSettings.ContentPanel
            // 
            this.m_panelIRLengthSettings.ContentPanel.Controls.Add(this.groupBox1);
            this.m_panelIRLengthSettings.ContentPanel.Controls.Add(this.m_comboBoxIRLength);
            this.m_panelIRLengthSettings.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelIRLengthSettings.ContentPanel.Location = new System.Drawing.Point(0, 21);
            this.m_panelIRLengthSettings.ContentPanel.Name = "ContentPanel";
            this.m_panelIRLengthSettings.ContentPanel.Size = new System.Drawing.Size(338, 212);
            this.m_panelIRLengthSettings.ContentPanel.TabIndex = 1;
            this.m_panelIRLengthSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelIRLengthSettings.HeaderStyle = HeaderStripStyle.Small;
            this.m_panelIRLengthSettings.HeaderText = "Instruction Register Length";
            this.m_panelIRLengthSettings.Location = new System.Drawing.Point(0, 17);
            this.m_panelIRLengthSettings.Name = "m_panelIRLengthSettings";
            this.m_panelIRLengthSettings.Size = new System.Drawing.Size(338, 233);
            this.m_panelIRLengthSettings.TabIndex = 16;
            this.m_panelIRLengthSettings.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_buttonResetIRLengths);
            this.groupBox1.Controls.Add(this.m_buttonResetIRLength);
            this.groupBox1.Location = new System.Drawing.Point(9, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(321, 82);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Reset Instruction Register Lengths";
            // 
            // m_buttonResetIRLengths
            // 
            this.m_buttonResetIRLengths.Location = new System.Drawing.Point(7, 50);
            this.m_buttonResetIRLengths.Name = "m_buttonResetIRLengths";
            this.m_buttonResetIRLengths.Size = new System.Drawing.Size(151, 23);
            this.m_buttonResetIRLengths.TabIndex = 3;
            this.m_buttonResetIRLengths.Text = "Reset all devices";
            this.m_buttonResetIRLengths.UseVisualStyleBackColor = true;
            this.m_buttonResetIRLengths.Click += new System.EventHandler(this.m_buttonResetIRLengths_Click);
            // 
            // m_buttonResetIRLength
            // 
            this.m_buttonResetIRLength.Location = new System.Drawing.Point(6, 19);
            this.m_buttonResetIRLength.Name = "m_buttonResetIRLength";
            this.m_buttonResetIRLength.Size = new System.Drawing.Size(152, 23);
            this.m_buttonResetIRLength.TabIndex = 2;
            this.m_buttonResetIRLength.Text = "Reset this device";
            this.m_buttonResetIRLength.UseVisualStyleBackColor = true;
            this.m_buttonResetIRLength.Click += new System.EventHandler(this.m_buttonResetIRLength_Click);
            // 
            // m_comboBoxIRLength
            // 
            this.m_comboBoxIRLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBoxIRLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxIRLength.FormattingEnabled = true;
            this.m_comboBoxIRLength.Location = new System.Drawing.Point(8, 10);
            this.m_comboBoxIRLength.Name = "m_comboBoxIRLength";
            this.m_comboBoxIRLength.Size = new System.Drawing.Size(324, 21);
            this.m_comboBoxIRLength.TabIndex = 1;
            this.m_comboBoxIRLength.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxIRLength_SelectedIndexChanged);
            // 
            // m_panelBsdlSettings
            // 
            this.m_panelBsdlSettings.AutoSize = true;
            // 
            // m_panelBsdlSettings.ContentPanel
            // 
            this.m_panelBsdlSettings.ContentPanel.Controls.Add(this.m_splitContainerBsdlSettings);
            this.m_panelBsdlSettings.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelBsdlSettings.ContentPanel.Location = new System.Drawing.Point(0, 21);
            this.m_panelBsdlSettings.ContentPanel.Name = "ContentPanel";
            this.m_panelBsdlSettings.ContentPanel.Size = new System.Drawing.Size(338, 229);
            this.m_panelBsdlSettings.ContentPanel.TabIndex = 1;
            this.m_panelBsdlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelBsdlSettings.HeaderStyle = HeaderStripStyle.Small;
            this.m_panelBsdlSettings.HeaderText = "BSDL Settings";
            this.m_panelBsdlSettings.Location = new System.Drawing.Point(0, 0);
            this.m_panelBsdlSettings.Name = "m_panelBsdlSettings";
            this.m_panelBsdlSettings.Size = new System.Drawing.Size(338, 250);
            this.m_panelBsdlSettings.TabIndex = 14;
            // 
            // m_splitContainerBsdlSettings
            // 
            this.m_splitContainerBsdlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainerBsdlSettings.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_splitContainerBsdlSettings.IsSplitterFixed = true;
            this.m_splitContainerBsdlSettings.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainerBsdlSettings.Name = "m_splitContainerBsdlSettings";
            this.m_splitContainerBsdlSettings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_splitContainerBsdlSettings.Panel1
            // 
            this.m_splitContainerBsdlSettings.Panel1.Controls.Add(this.m_labelChooseMatch);
            this.m_splitContainerBsdlSettings.Panel1.Controls.Add(this.label1);
            this.m_splitContainerBsdlSettings.Panel1.Controls.Add(this.m_comboBoxBsdlFile);
            this.m_splitContainerBsdlSettings.Panel1.Controls.Add(this.m_buttonChooseBSDLFile);
            this.m_splitContainerBsdlSettings.Panel1.Controls.Add(this.m_buttonChooseBSDLFileFromLibrary);
            // 
            // m_splitContainerBsdlSettings.Panel2
            // 
            this.m_splitContainerBsdlSettings.Panel2.Controls.Add(this.m_panelPackagesMain);
            this.m_splitContainerBsdlSettings.Size = new System.Drawing.Size(338, 229);
            this.m_splitContainerBsdlSettings.SplitterDistance = 79;
            this.m_splitContainerBsdlSettings.SplitterWidth = 1;
            this.m_splitContainerBsdlSettings.TabIndex = 12;
            // 
            // m_labelChooseMatch
            // 
            this.m_labelChooseMatch.AutoSize = true;
            this.m_labelChooseMatch.Location = new System.Drawing.Point(3, 7);
            this.m_labelChooseMatch.Name = "m_labelChooseMatch";
            this.m_labelChooseMatch.Size = new System.Drawing.Size(268, 13);
            this.m_labelChooseMatch.TabIndex = 11;
            this.m_labelChooseMatch.Text = "Choose a match by selecting a file from the drop down..";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "File: ";
            // 
            // m_comboBoxBsdlFile
            // 
            this.m_comboBoxBsdlFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBoxBsdlFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxBsdlFile.DropDownWidth = 306;
            this.m_comboBoxBsdlFile.FormattingEnabled = true;
            this.m_comboBoxBsdlFile.Location = new System.Drawing.Point(38, 24);
            this.m_comboBoxBsdlFile.Name = "m_comboBoxBsdlFile";
            this.m_comboBoxBsdlFile.Size = new System.Drawing.Size(293, 21);
            this.m_comboBoxBsdlFile.TabIndex = 7;
            this.m_comboBoxBsdlFile.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxBsdlFile_SelectedIndexChanged);
            this.m_comboBoxBsdlFile.SizeChanged += new System.EventHandler(this.m_comboBoxBsdlFile_SizeChanged);
            // 
            // m_buttonChooseBSDLFile
            // 
            this.m_buttonChooseBSDLFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonChooseBSDLFile.Location = new System.Drawing.Point(145, 51);
            this.m_buttonChooseBSDLFile.Name = "m_buttonChooseBSDLFile";
            this.m_buttonChooseBSDLFile.Size = new System.Drawing.Size(86, 23);
            this.m_buttonChooseBSDLFile.TabIndex = 8;
            this.m_buttonChooseBSDLFile.Text = "Browse File...";
            this.m_buttonChooseBSDLFile.UseVisualStyleBackColor = true;
            this.m_buttonChooseBSDLFile.Click += new System.EventHandler(this.m_buttonChooseBSDLFile_Click);
            // 
            // m_buttonChooseBSDLFileFromLibrary
            // 
            this.m_buttonChooseBSDLFileFromLibrary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonChooseBSDLFileFromLibrary.Location = new System.Drawing.Point(237, 51);
            this.m_buttonChooseBSDLFileFromLibrary.Name = "m_buttonChooseBSDLFileFromLibrary";
            this.m_buttonChooseBSDLFileFromLibrary.Size = new System.Drawing.Size(95, 23);
            this.m_buttonChooseBSDLFileFromLibrary.TabIndex = 9;
            this.m_buttonChooseBSDLFileFromLibrary.Text = "Browse Library...";
            this.m_buttonChooseBSDLFileFromLibrary.UseVisualStyleBackColor = true;
            this.m_buttonChooseBSDLFileFromLibrary.Click += new System.EventHandler(this.m_buttonChoseBSDLFileFromLibrary_Click);
            // 
            // m_panelPackagesMain
            // 
            this.m_panelPackagesMain.Controls.Add(this.label2);
            this.m_panelPackagesMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelPackagesMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelPackagesMain.Name = "m_panelPackagesMain";
            this.m_panelPackagesMain.Size = new System.Drawing.Size(338, 149);
            this.m_panelPackagesMain.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            // 
            // label2.ContentPanel
            // 
            this.label2.ContentPanel.Controls.Add(this.m_listViewPackages);
            this.label2.ContentPanel.Controls.Add(this.xjToolStrip1);
            this.label2.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.ContentPanel.Location = new System.Drawing.Point(0, 21);
            this.label2.ContentPanel.Name = "ContentPanel";
            this.label2.ContentPanel.Size = new System.Drawing.Size(338, 128);
            this.label2.ContentPanel.TabIndex = 1;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.HeaderStyle = HeaderStripStyle.Small;
            this.label2.HeaderText = "Packages";
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(338, 149);
            this.label2.TabIndex = 18;
            // 
            // m_listViewPackages
            // 
            this.m_listViewPackages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewPackages.Location = new System.Drawing.Point(0, 0);
            this.m_listViewPackages.Name = "m_listViewPackages";
            this.m_listViewPackages.Size = new System.Drawing.Size(338, 103);
            this.m_listViewPackages.TabIndex = 9;
            this.m_listViewPackages.UseCompatibleStateImageBehavior = false;
            this.m_listViewPackages.View = System.Windows.Forms.View.List;
            this.m_listViewPackages.SelectedIndexChanged += new System.EventHandler(this.m_listViewPackages_SelectedIndexChanged);
            // 
            // xjToolStrip1
            // 
            this.xjToolStrip1.ClickThrough = true;
            this.xjToolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.xjToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.xjToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripButtonAddPackage,
            this.m_toolStripButtonRemovePackage});
            this.xjToolStrip1.Location = new System.Drawing.Point(0, 103);
            this.xjToolStrip1.Name = "xjToolStrip1";
            this.xjToolStrip1.Size = new System.Drawing.Size(338, 25);
            this.xjToolStrip1.TabIndex = 17;
            this.xjToolStrip1.Text = "xjToolStrip1";
            // 
            // m_toolStripButtonAddPackage
            // 
            this.m_toolStripButtonAddPackage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_toolStripButtonAddPackage.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripButtonAddPackage.Image")));
            this.m_toolStripButtonAddPackage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripButtonAddPackage.Name = "m_toolStripButtonAddPackage";
            this.m_toolStripButtonAddPackage.Size = new System.Drawing.Size(42, 22);
            this.m_toolStripButtonAddPackage.Text = "Add...";
            this.m_toolStripButtonAddPackage.Click += new System.EventHandler(this.m_toolStripButtonAddPackage_Click);
            // 
            // m_toolStripButtonRemovePackage
            // 
            this.m_toolStripButtonRemovePackage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_toolStripButtonRemovePackage.Enabled = false;
            this.m_toolStripButtonRemovePackage.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripButtonRemovePackage.Image")));
            this.m_toolStripButtonRemovePackage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripButtonRemovePackage.Name = "m_toolStripButtonRemovePackage";
            this.m_toolStripButtonRemovePackage.Size = new System.Drawing.Size(54, 22);
            this.m_toolStripButtonRemovePackage.Text = "Remove";
            this.m_toolStripButtonRemovePackage.Click += new System.EventHandler(this.m_toolStripButtonRemovePackage_Click);
            // 
            // m_panelBsdlLibrary
            // 
            this.m_panelBsdlLibrary.AutoSize = true;
            this.m_panelBsdlLibrary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // m_panelBsdlLibrary.ContentPanel
            // 
            this.m_panelBsdlLibrary.ContentPanel.AutoSize = true;
            this.m_panelBsdlLibrary.ContentPanel.Controls.Add(this.m_labelErrorOpeningBsdlLibrary);
            this.m_panelBsdlLibrary.ContentPanel.Controls.Add(this.m_buttonSetBsdlLibrary);
            this.m_panelBsdlLibrary.ContentPanel.Controls.Add(this.m_buttonNewLibraryFile);
            this.m_panelBsdlLibrary.ContentPanel.Controls.Add(this.m_buttonEditLibrary);
            this.m_panelBsdlLibrary.ContentPanel.Controls.Add(this.m_textBoxLibraryPath);
            this.m_panelBsdlLibrary.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelBsdlLibrary.ContentPanel.Location = new System.Drawing.Point(0, 21);
            this.m_panelBsdlLibrary.ContentPanel.Name = "ContentPanel";
            this.m_panelBsdlLibrary.ContentPanel.Size = new System.Drawing.Size(701, 57);
            this.m_panelBsdlLibrary.ContentPanel.TabIndex = 1;
            this.m_panelBsdlLibrary.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelBsdlLibrary.HeaderStyle = HeaderStripStyle.Small;
            this.m_panelBsdlLibrary.HeaderText = "BSDL Library";
            this.m_panelBsdlLibrary.Location = new System.Drawing.Point(0, 0);
            this.m_panelBsdlLibrary.Name = "m_panelBsdlLibrary";
            this.m_panelBsdlLibrary.Size = new System.Drawing.Size(703, 80);
            this.m_panelBsdlLibrary.TabIndex = 1;
            // 
            // m_labelErrorOpeningBsdlLibrary
            // 
            this.m_labelErrorOpeningBsdlLibrary.AutoSize = true;
            this.m_labelErrorOpeningBsdlLibrary.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelErrorOpeningBsdlLibrary.ForeColor = System.Drawing.Color.Red;
            this.m_labelErrorOpeningBsdlLibrary.Location = new System.Drawing.Point(7, 36);
            this.m_labelErrorOpeningBsdlLibrary.Name = "m_labelErrorOpeningBsdlLibrary";
            this.m_labelErrorOpeningBsdlLibrary.Size = new System.Drawing.Size(191, 13);
            this.m_labelErrorOpeningBsdlLibrary.TabIndex = 11;
            this.m_labelErrorOpeningBsdlLibrary.Text = "ERROR : BSDL library not found";
            this.m_labelErrorOpeningBsdlLibrary.Visible = false;
            // 
            // m_buttonSetBsdlLibrary
            // 
            this.m_buttonSetBsdlLibrary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonSetBsdlLibrary.Location = new System.Drawing.Point(333, 31);
            this.m_buttonSetBsdlLibrary.Name = "m_buttonSetBsdlLibrary";
            this.m_buttonSetBsdlLibrary.Size = new System.Drawing.Size(115, 23);
            this.m_buttonSetBsdlLibrary.TabIndex = 0;
            this.m_buttonSetBsdlLibrary.Text = "Select Library";
            this.m_buttonSetBsdlLibrary.UseVisualStyleBackColor = true;
            this.m_buttonSetBsdlLibrary.Click += new System.EventHandler(this.m_buttonSetBsdlLibrary_Click);
            // 
            // m_buttonNewLibraryFile
            // 
            this.m_buttonNewLibraryFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonNewLibraryFile.Location = new System.Drawing.Point(454, 31);
            this.m_buttonNewLibraryFile.Name = "m_buttonNewLibraryFile";
            this.m_buttonNewLibraryFile.Size = new System.Drawing.Size(115, 23);
            this.m_buttonNewLibraryFile.TabIndex = 10;
            this.m_buttonNewLibraryFile.Text = "Create New Library";
            this.m_buttonNewLibraryFile.UseVisualStyleBackColor = true;
            this.m_buttonNewLibraryFile.Click += new System.EventHandler(this.m_buttonNewLibraryFile_Click);
            // 
            // m_buttonEditLibrary
            // 
            this.m_buttonEditLibrary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonEditLibrary.Enabled = false;
            this.m_buttonEditLibrary.Location = new System.Drawing.Point(575, 31);
            this.m_buttonEditLibrary.Name = "m_buttonEditLibrary";
            this.m_buttonEditLibrary.Size = new System.Drawing.Size(115, 23);
            this.m_buttonEditLibrary.TabIndex = 9;
            this.m_buttonEditLibrary.Text = "View/Edit Library";
            this.m_buttonEditLibrary.UseVisualStyleBackColor = true;
            this.m_buttonEditLibrary.Click += new System.EventHandler(this.m_buttonEditLibrary_Click);
            // 
            // m_textBoxLibraryPath
            // 
            this.m_textBoxLibraryPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxLibraryPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxLibraryPath.Location = new System.Drawing.Point(10, 7);
            this.m_textBoxLibraryPath.Name = "m_textBoxLibraryPath";
            this.m_textBoxLibraryPath.ReadOnly = true;
            this.m_textBoxLibraryPath.Size = new System.Drawing.Size(680, 20);
            this.m_textBoxLibraryPath.TabIndex = 6;
            // 
            // FoundDevices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitContainerMain);
            this.Controls.Add(this.m_panelBsdlLibrary);
            this.MinimumSize = new System.Drawing.Size(703, 338);
            this.Name = "FoundDevices";
            this.Size = new System.Drawing.Size(703, 338);
            this.m_splitContainerMain.Panel1.ResumeLayout(false);
            this.m_splitContainerMain.Panel1.PerformLayout();
            this.m_splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerMain)).EndInit();
            this.m_splitContainerMain.ResumeLayout(false);
            this.m_toolStripDevices.ResumeLayout(false);
            this.m_toolStripDevices.PerformLayout();
            this.m_panelDeviceSettings.ResumeLayout(false);
            this.m_panelDeviceSettings.PerformLayout();
            this.m_panelIRLengthSettings.ContentPanel.ResumeLayout(false);
            this.m_panelIRLengthSettings.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.m_panelBsdlSettings.ContentPanel.ResumeLayout(false);
            this.m_panelBsdlSettings.ResumeLayout(false);
            this.m_splitContainerBsdlSettings.Panel1.ResumeLayout(false);
            this.m_splitContainerBsdlSettings.Panel1.PerformLayout();
            this.m_splitContainerBsdlSettings.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerBsdlSettings)).EndInit();
            this.m_splitContainerBsdlSettings.ResumeLayout(false);
            this.m_panelPackagesMain.ResumeLayout(false);
            this.m_panelPackagesMain.PerformLayout();
            this.label2.ContentPanel.ResumeLayout(false);
            this.label2.ContentPanel.PerformLayout();
            this.label2.ResumeLayout(false);
            this.xjToolStrip1.ResumeLayout(false);
            this.xjToolStrip1.PerformLayout();
            this.m_panelBsdlLibrary.ContentPanel.ResumeLayout(false);
            this.m_panelBsdlLibrary.ContentPanel.PerformLayout();
            this.m_panelBsdlLibrary.ResumeLayout(false);
            this.m_panelBsdlLibrary.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MELMELIAListView m_listViewDevices;
        private System.Windows.Forms.ColumnHeader m_columnDevicePos;
        private System.Windows.Forms.ColumnHeader m_columnIDCode;
        private System.Windows.Forms.ColumnHeader m_columnManufacturer;
        private System.Windows.Forms.ColumnHeader m_columnStatus;
        private XJTextBox m_textBoxLibraryPath;
        private System.Windows.Forms.Button m_buttonEditLibrary;
        private System.Windows.Forms.SplitContainer m_splitContainerMain;
        private System.Windows.Forms.ListView m_listViewPackages;
        private System.Windows.Forms.CheckBox m_checkBoxUseBsdl;
        private System.Windows.Forms.ComboBox m_comboBoxBsdlFile;
        private System.Windows.Forms.Panel m_panelPackagesMain;
        private XJPanel m_panelBsdlSettings;
        private XJToolStrip xjToolStrip1;
        private System.Windows.Forms.ToolStripButton m_toolStripButtonAddPackage;
        private System.Windows.Forms.ToolStripButton m_toolStripButtonRemovePackage;
        private XJPanel m_panelIRLengthSettings;
        private System.Windows.Forms.ComboBox m_comboBoxIRLength;
        private System.Windows.Forms.SplitContainer m_splitContainerBsdlSettings;
        private System.Windows.Forms.Button m_buttonChooseBSDLFile;
        private System.Windows.Forms.Button m_buttonSetBsdlLibrary;
        private System.Windows.Forms.Button m_buttonResetIRLength;
        private System.Windows.Forms.Button m_buttonChooseBSDLFileFromLibrary;
        private System.Windows.Forms.Button m_buttonNewLibraryFile;
        private XJPanel m_panelBsdlLibrary;
        private System.Windows.Forms.Button m_buttonResetIRLengths;
        private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.Label label1;
        private XJPanel label2;
        private System.Windows.Forms.Label m_labelErrorOpeningBsdlLibrary;
        private System.Windows.Forms.Label m_labelChooseMatch;
        private System.Windows.Forms.Panel ContentPanel;
        private System.Windows.Forms.Panel m_panelDeviceSettings;
        private System.Windows.Forms.ColumnHeader m_columnDeviceRef;
        private System.Windows.Forms.ToolStrip m_toolStripDevices;
        private System.Windows.Forms.ToolStripButton m_toolStripButtonRenameDevice;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
