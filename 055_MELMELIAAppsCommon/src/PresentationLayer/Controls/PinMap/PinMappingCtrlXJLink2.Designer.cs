namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
	partial class PinMappingCtrlXJLink2
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_menuPowerOn = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuPowerOff = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSepBeforePinUsage = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuHeadingSetDriveStrength = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuHeadingSetInputVoltage = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSetInputVoltageUseBank = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSetInputVoltage3_3V = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSetInputVoltage1_8V = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSetInputVoltage1_5V = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSetInputVoltage1_2V = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuHeadingSetSlewRate = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSetSlewRateFast = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSetSlewRateMedium = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSetSlewRateSlow = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTmsDriver = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTmsDriverTms = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTmsDriverTmsb = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTmsDriverTmsc = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTmsDriverTmsd = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTckDriver = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTckDriverTck = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTckDriverTckb = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTckDriverTckc = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTckDriverTckd = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuFixPinTypeInAutoDetect = new System.Windows.Forms.ToolStripMenuItem();
			this.m_panelBank2SettingsGlobal = new MELMELIA.Controls.XJPanel();
			this.m_groupBoxBank2 = new System.Windows.Forms.GroupBox();
			this.m_domainUpDownBank2InputVoltage = new System.Windows.Forms.DomainUpDown();
			this.m_comboBoxBank2InputVoltage = new System.Windows.Forms.ComboBox();
			this.m_domainUpDownBank2OutputVoltage = new System.Windows.Forms.DomainUpDown();
			this.m_textBoxOutputVoltageVREF2 = new MELMELIA.Controls.XJTextBox();
			this.m_labelBank2OutputVoltage = new System.Windows.Forms.Label();
			this.m_comboBoxBank2OutputVoltage = new System.Windows.Forms.ComboBox();
			this.m_labelBank2InputVoltage = new System.Windows.Forms.Label();
			this.m_checkBoxPowerBank2 = new System.Windows.Forms.CheckBox();
			this.m_panelBank1SettingsGlobal = new MELMELIA.Controls.XJPanel();
			this.m_groupBoxBank1 = new System.Windows.Forms.GroupBox();
			this.m_domainUpDownBank1InputVoltage = new System.Windows.Forms.DomainUpDown();
			this.m_labelBank1OutputVoltage = new System.Windows.Forms.Label();
			this.m_comboBoxBank1InputVoltage = new System.Windows.Forms.ComboBox();
			this.m_domainUpDownBank1OutputVoltage = new System.Windows.Forms.DomainUpDown();
			this.m_comboBoxBank1OutputVoltage = new System.Windows.Forms.ComboBox();
			this.m_textBoxOutputVoltageVREF1 = new MELMELIA.Controls.XJTextBox();
			this.m_labelBank1InputVoltage = new System.Windows.Forms.Label();
			this.m_checkBoxPowerBank1 = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.m_pinDrawing)).BeginInit();
			this.m_groupBoxPinDetails.SuspendLayout();
			this.m_contextMenuStrip.SuspendLayout();
			this.m_panelBank2SettingsGlobal.ContentPanel.SuspendLayout();
			this.m_panelBank2SettingsGlobal.SuspendLayout();
			this.m_groupBoxBank2.SuspendLayout();
			this.m_panelBank1SettingsGlobal.ContentPanel.SuspendLayout();
			this.m_panelBank1SettingsGlobal.SuspendLayout();
			this.m_groupBoxBank1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pinDrawing
			// 
			this.m_pinDrawing.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_pinDrawing.ContextMenuStrip = this.m_contextMenuStrip;
			this.m_pinDrawing.Location = new System.Drawing.Point(249, 6);
			this.m_pinDrawing.Size = new System.Drawing.Size(245, 276);
			this.m_pinDrawing.TabIndex = 13;
			this.m_pinDrawing.Click += new System.EventHandler(this.m_pinDrawing_Click);
			this.m_pinDrawing.DoubleClick += new System.EventHandler(this.m_pinDrawing_DoubleClick);
			// 
			// m_groupBoxPinDetails
			// 
			this.m_groupBoxPinDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_groupBoxPinDetails.ContentPanel.Size = new System.Drawing.Size(236, 250);
			this.m_groupBoxPinDetails.Location = new System.Drawing.Point(495, 6);
			this.m_groupBoxPinDetails.TabIndex = 3;
			// 
			// m_contextMenuStrip
			// 
			this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuPowerOn,
            this.m_menuPowerOff,
            this.m_menuSepBeforePinUsage,
            this.m_menuSep2,
            this.m_menuHeadingSetDriveStrength,
            this.m_menuHeadingSetInputVoltage,
            this.m_menuHeadingSetSlewRate,
            this.m_menuTmsDriver,
            this.m_menuTckDriver,
            this.m_menuSep3,
            this.m_menuFixPinTypeInAutoDetect});
			this.m_contextMenuStrip.Name = "contextMenuStrip1";
			this.m_contextMenuStrip.Size = new System.Drawing.Size(212, 198);
			this.m_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuStrip_Opening);
			// 
			// m_menuPowerOn
			// 
			this.m_menuPowerOn.Name = "m_menuPowerOn";
			this.m_menuPowerOn.Size = new System.Drawing.Size(211, 22);
			this.m_menuPowerOn.Text = "Power On";
			this.m_menuPowerOn.Click += new System.EventHandler(this.m_menuPowerOn_Click);
			// 
			// m_menuPowerOff
			// 
			this.m_menuPowerOff.Name = "m_menuPowerOff";
			this.m_menuPowerOff.Size = new System.Drawing.Size(211, 22);
			this.m_menuPowerOff.Text = "Power Off";
			this.m_menuPowerOff.Click += new System.EventHandler(this.m_menuPowerOff_Click);
			// 
			// m_menuSepBeforePinUsage
			// 
			this.m_menuSepBeforePinUsage.Name = "m_menuSepBeforePinUsage";
			this.m_menuSepBeforePinUsage.Size = new System.Drawing.Size(208, 6);
			// 
			// m_menuSep2
			// 
			this.m_menuSep2.Name = "m_menuSep2";
			this.m_menuSep2.Size = new System.Drawing.Size(208, 6);
			// 
			// m_menuHeadingSetDriveStrength
			// 
			this.m_menuHeadingSetDriveStrength.Name = "m_menuHeadingSetDriveStrength";
			this.m_menuHeadingSetDriveStrength.Size = new System.Drawing.Size(211, 22);
			this.m_menuHeadingSetDriveStrength.Text = "Set Target Termination";
			// 
			// m_menuHeadingSetInputVoltage
			// 
			this.m_menuHeadingSetInputVoltage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuSetInputVoltageUseBank,
            this.m_menuSetInputVoltage3_3V,
            this.m_menuSetInputVoltage1_8V,
            this.m_menuSetInputVoltage1_5V,
            this.m_menuSetInputVoltage1_2V});
			this.m_menuHeadingSetInputVoltage.Name = "m_menuHeadingSetInputVoltage";
			this.m_menuHeadingSetInputVoltage.Size = new System.Drawing.Size(211, 22);
			this.m_menuHeadingSetInputVoltage.Text = "Set Input Voltage";
			// 
			// m_menuSetInputVoltageUseBank
			// 
			this.m_menuSetInputVoltageUseBank.Name = "m_menuSetInputVoltageUseBank";
			this.m_menuSetInputVoltageUseBank.Size = new System.Drawing.Size(122, 22);
			this.m_menuSetInputVoltageUseBank.Text = "Use Bank";
			this.m_menuSetInputVoltageUseBank.Click += new System.EventHandler(this.m_menuSetInputVoltageUseBank_Click);
			// 
			// m_menuSetInputVoltage3_3V
			// 
			this.m_menuSetInputVoltage3_3V.Name = "m_menuSetInputVoltage3_3V";
			this.m_menuSetInputVoltage3_3V.Size = new System.Drawing.Size(122, 22);
			this.m_menuSetInputVoltage3_3V.Text = "3.3V";
			this.m_menuSetInputVoltage3_3V.Click += new System.EventHandler(this.m_menuSetInputVoltage3_3V_Click);
			// 
			// m_menuSetInputVoltage1_8V
			// 
			this.m_menuSetInputVoltage1_8V.Name = "m_menuSetInputVoltage1_8V";
			this.m_menuSetInputVoltage1_8V.Size = new System.Drawing.Size(122, 22);
			this.m_menuSetInputVoltage1_8V.Text = "1.8V";
			this.m_menuSetInputVoltage1_8V.Click += new System.EventHandler(this.m_menuSetInputVoltage1_8V_Click);
			// 
			// m_menuSetInputVoltage1_5V
			// 
			this.m_menuSetInputVoltage1_5V.Name = "m_menuSetInputVoltage1_5V";
			this.m_menuSetInputVoltage1_5V.Size = new System.Drawing.Size(122, 22);
			this.m_menuSetInputVoltage1_5V.Text = "1.5V";
			this.m_menuSetInputVoltage1_5V.Click += new System.EventHandler(this.m_menuSetInputVoltage1_5V_Click);
			// 
			// m_menuSetInputVoltage1_2V
			// 
			this.m_menuSetInputVoltage1_2V.Name = "m_menuSetInputVoltage1_2V";
			this.m_menuSetInputVoltage1_2V.Size = new System.Drawing.Size(122, 22);
			this.m_menuSetInputVoltage1_2V.Text = "1.2V";
			this.m_menuSetInputVoltage1_2V.Click += new System.EventHandler(this.m_menuSetInputVoltage1_2V_Click);
			// 
			// m_menuHeadingSetSlewRate
			// 
			this.m_menuHeadingSetSlewRate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuSetSlewRateFast,
            this.m_menuSetSlewRateMedium,
            this.m_menuSetSlewRateSlow});
			this.m_menuHeadingSetSlewRate.Name = "m_menuHeadingSetSlewRate";
			this.m_menuHeadingSetSlewRate.Size = new System.Drawing.Size(211, 22);
			this.m_menuHeadingSetSlewRate.Text = "Set Slew Rate";
			// 
			// m_menuSetSlewRateFast
			// 
			this.m_menuSetSlewRateFast.Name = "m_menuSetSlewRateFast";
			this.m_menuSetSlewRateFast.Size = new System.Drawing.Size(119, 22);
			this.m_menuSetSlewRateFast.Text = "Fast";
			this.m_menuSetSlewRateFast.Click += new System.EventHandler(this.m_menuSetSlewRateFast_Click);
			// 
			// m_menuSetSlewRateMedium
			// 
			this.m_menuSetSlewRateMedium.Name = "m_menuSetSlewRateMedium";
			this.m_menuSetSlewRateMedium.Size = new System.Drawing.Size(119, 22);
			this.m_menuSetSlewRateMedium.Text = "Medium";
			this.m_menuSetSlewRateMedium.Click += new System.EventHandler(this.m_menuSetSlewRateMedium_Click);
			// 
			// m_menuSetSlewRateSlow
			// 
			this.m_menuSetSlewRateSlow.Name = "m_menuSetSlewRateSlow";
			this.m_menuSetSlewRateSlow.Size = new System.Drawing.Size(119, 22);
			this.m_menuSetSlewRateSlow.Text = "Slow";
			this.m_menuSetSlewRateSlow.Click += new System.EventHandler(this.m_menuSetSlewRateSlow_Click);
			// 
			// m_menuTmsDriver
			// 
			this.m_menuTmsDriver.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuTmsDriverTms,
            this.m_menuTmsDriverTmsb,
            this.m_menuTmsDriverTmsc,
            this.m_menuTmsDriverTmsd});
			this.m_menuTmsDriver.Name = "m_menuTmsDriver";
			this.m_menuTmsDriver.Size = new System.Drawing.Size(211, 22);
			this.m_menuTmsDriver.Text = "Set TMS driver";
			// 
			// m_menuTmsDriverTms
			// 
			this.m_menuTmsDriverTms.Name = "m_menuTmsDriverTms";
			this.m_menuTmsDriverTms.Size = new System.Drawing.Size(104, 22);
			this.m_menuTmsDriverTms.Text = "TMS";
			this.m_menuTmsDriverTms.Click += new System.EventHandler(this.m_menuSetTdiTmsDriverTms);
			// 
			// m_menuTmsDriverTmsb
			// 
			this.m_menuTmsDriverTmsb.Name = "m_menuTmsDriverTmsb";
			this.m_menuTmsDriverTmsb.Size = new System.Drawing.Size(104, 22);
			this.m_menuTmsDriverTmsb.Text = "TMSb";
			this.m_menuTmsDriverTmsb.Click += new System.EventHandler(this.m_menuSetTdiTmsDriverTmsb);
			// 
			// m_menuTmsDriverTmsc
			// 
			this.m_menuTmsDriverTmsc.Name = "m_menuTmsDriverTmsc";
			this.m_menuTmsDriverTmsc.Size = new System.Drawing.Size(104, 22);
			this.m_menuTmsDriverTmsc.Text = "TMSc";
			this.m_menuTmsDriverTmsc.Click += new System.EventHandler(this.m_menuSetTdiTmsDriverTmsc);
			// 
			// m_menuTmsDriverTmsd
			// 
			this.m_menuTmsDriverTmsd.Name = "m_menuTmsDriverTmsd";
			this.m_menuTmsDriverTmsd.Size = new System.Drawing.Size(104, 22);
			this.m_menuTmsDriverTmsd.Text = "TMSd";
			this.m_menuTmsDriverTmsd.Click += new System.EventHandler(this.m_menuSetTdiTmsDriverTmsd);
			// 
			// m_menuTckDriver
			// 
			this.m_menuTckDriver.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuTckDriverTck,
            this.m_menuTckDriverTckb,
            this.m_menuTckDriverTckc,
            this.m_menuTckDriverTckd});
			this.m_menuTckDriver.Name = "m_menuTckDriver";
			this.m_menuTckDriver.Size = new System.Drawing.Size(211, 22);
			this.m_menuTckDriver.Text = "Set TCK driver";
			// 
			// m_menuTckDriverTck
			// 
			this.m_menuTckDriverTck.Name = "m_menuTckDriverTck";
			this.m_menuTckDriverTck.Size = new System.Drawing.Size(101, 22);
			this.m_menuTckDriverTck.Text = "TCK";
			this.m_menuTckDriverTck.Click += new System.EventHandler(this.m_menuSetTdiTckDriverTck);
			// 
			// m_menuTckDriverTckb
			// 
			this.m_menuTckDriverTckb.Name = "m_menuTckDriverTckb";
			this.m_menuTckDriverTckb.Size = new System.Drawing.Size(101, 22);
			this.m_menuTckDriverTckb.Text = "TCKb";
			this.m_menuTckDriverTckb.Click += new System.EventHandler(this.m_menuSetTdiTckDriverTckb);
			// 
			// m_menuTckDriverTckc
			// 
			this.m_menuTckDriverTckc.Name = "m_menuTckDriverTckc";
			this.m_menuTckDriverTckc.Size = new System.Drawing.Size(101, 22);
			this.m_menuTckDriverTckc.Text = "TCKc";
			this.m_menuTckDriverTckc.Click += new System.EventHandler(this.m_menuSetTdiTckDriverTckc);
			// 
			// m_menuTckDriverTckd
			// 
			this.m_menuTckDriverTckd.Name = "m_menuTckDriverTckd";
			this.m_menuTckDriverTckd.Size = new System.Drawing.Size(101, 22);
			this.m_menuTckDriverTckd.Text = "TCKd";
			this.m_menuTckDriverTckd.Click += new System.EventHandler(this.m_menuSetTdiTckDriverTckd);
			// 
			// m_menuSep3
			// 
			this.m_menuSep3.Name = "m_menuSep3";
			this.m_menuSep3.Size = new System.Drawing.Size(208, 6);
			// 
			// m_menuFixPinTypeInAutoDetect
			// 
			this.m_menuFixPinTypeInAutoDetect.Name = "m_menuFixPinTypeInAutoDetect";
			this.m_menuFixPinTypeInAutoDetect.Size = new System.Drawing.Size(211, 22);
			this.m_menuFixPinTypeInAutoDetect.Text = "Fix pin type in auto detect";
			this.m_menuFixPinTypeInAutoDetect.Click += new System.EventHandler(this.m_menuFixPinTypeInAutoDetect_Click);
			// 
			// m_panelBank2SettingsGlobal
			// 
			this.m_panelBank2SettingsGlobal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			// 
			// m_panelBank2SettingsGlobal.ContentPanel
			// 
			this.m_panelBank2SettingsGlobal.ContentPanel.Controls.Add(this.m_groupBoxBank2);
			this.m_panelBank2SettingsGlobal.ContentPanel.Controls.Add(this.m_checkBoxPowerBank2);
			this.m_panelBank2SettingsGlobal.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelBank2SettingsGlobal.ContentPanel.Location = new System.Drawing.Point(0, 22);
			this.m_panelBank2SettingsGlobal.ContentPanel.Name = "ContentPanel";
			this.m_panelBank2SettingsGlobal.ContentPanel.Size = new System.Drawing.Size(228, 110);
			this.m_panelBank2SettingsGlobal.ContentPanel.TabIndex = 1;
			this.m_panelBank2SettingsGlobal.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.ClickToShowHide;
			this.m_panelBank2SettingsGlobal.HeaderText = "Bank 2 (Pins 11-20)";
			this.m_panelBank2SettingsGlobal.Location = new System.Drawing.Point(6, 144);
			this.m_panelBank2SettingsGlobal.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelBank2SettingsGlobal.Name = "m_panelBank2SettingsGlobal";
			this.m_panelBank2SettingsGlobal.Size = new System.Drawing.Size(232, 136);
			this.m_panelBank2SettingsGlobal.TabIndex = 2;
			// 
			// m_groupBoxBank2
			// 
			this.m_groupBoxBank2.Controls.Add(this.m_domainUpDownBank2InputVoltage);
			this.m_groupBoxBank2.Controls.Add(this.m_comboBoxBank2InputVoltage);
			this.m_groupBoxBank2.Controls.Add(this.m_domainUpDownBank2OutputVoltage);
			this.m_groupBoxBank2.Controls.Add(this.m_textBoxOutputVoltageVREF2);
			this.m_groupBoxBank2.Controls.Add(this.m_labelBank2OutputVoltage);
			this.m_groupBoxBank2.Controls.Add(this.m_comboBoxBank2OutputVoltage);
			this.m_groupBoxBank2.Controls.Add(this.m_labelBank2InputVoltage);
			this.m_groupBoxBank2.Location = new System.Drawing.Point(0, 26);
			this.m_groupBoxBank2.Name = "m_groupBoxBank2";
			this.m_groupBoxBank2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_groupBoxBank2.Size = new System.Drawing.Size(228, 85);
			this.m_groupBoxBank2.TabIndex = 18;
			this.m_groupBoxBank2.TabStop = false;
			this.m_groupBoxBank2.Text = "Voltage settings";
			this.m_groupBoxBank2.Visible = false;
			// 
			// m_domainUpDownBank2InputVoltage
			// 
			this.m_domainUpDownBank2InputVoltage.BackColor = System.Drawing.SystemColors.Window;
			this.m_domainUpDownBank2InputVoltage.Location = new System.Drawing.Point(173, 47);
			this.m_domainUpDownBank2InputVoltage.Name = "m_domainUpDownBank2InputVoltage";
			this.m_domainUpDownBank2InputVoltage.ReadOnly = true;
			this.m_domainUpDownBank2InputVoltage.Size = new System.Drawing.Size(50, 20);
			this.m_domainUpDownBank2InputVoltage.TabIndex = 17;
			this.m_domainUpDownBank2InputVoltage.Visible = false;
			this.m_domainUpDownBank2InputVoltage.SelectedItemChanged += new System.EventHandler(this.m_domainUpDownBank2InputVoltage_SelectedItemChanged);
			// 
			// m_comboBoxBank2InputVoltage
			// 
			this.m_comboBoxBank2InputVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxBank2InputVoltage.FormattingEnabled = true;
			this.m_comboBoxBank2InputVoltage.Location = new System.Drawing.Point(57, 47);
			this.m_comboBoxBank2InputVoltage.Name = "m_comboBoxBank2InputVoltage";
			this.m_comboBoxBank2InputVoltage.Size = new System.Drawing.Size(110, 21);
			this.m_comboBoxBank2InputVoltage.TabIndex = 20;
			this.m_comboBoxBank2InputVoltage.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxInputVoltageBank2_SelectedIndexChanged);
			// 
			// m_domainUpDownBank2OutputVoltage
			// 
			this.m_domainUpDownBank2OutputVoltage.BackColor = System.Drawing.SystemColors.Window;
			this.m_domainUpDownBank2OutputVoltage.Location = new System.Drawing.Point(173, 22);
			this.m_domainUpDownBank2OutputVoltage.Name = "m_domainUpDownBank2OutputVoltage";
			this.m_domainUpDownBank2OutputVoltage.ReadOnly = true;
			this.m_domainUpDownBank2OutputVoltage.Size = new System.Drawing.Size(48, 20);
			this.m_domainUpDownBank2OutputVoltage.TabIndex = 16;
			this.m_domainUpDownBank2OutputVoltage.Visible = false;
			this.m_domainUpDownBank2OutputVoltage.SelectedItemChanged += new System.EventHandler(this.m_domainUpDownBank2OutputVoltage_SelectedItemChanged);
			// 
			// m_textBoxOutputVoltageVREF2
			// 
			this.m_textBoxOutputVoltageVREF2.Location = new System.Drawing.Point(57, 22);
			this.m_textBoxOutputVoltageVREF2.Name = "m_textBoxOutputVoltageVREF2";
			this.m_textBoxOutputVoltageVREF2.ReadOnly = true;
			this.m_textBoxOutputVoltageVREF2.Size = new System.Drawing.Size(110, 20);
			this.m_textBoxOutputVoltageVREF2.TabIndex = 15;
			this.m_textBoxOutputVoltageVREF2.Visible = false;
			// 
			// m_labelBank2OutputVoltage
			// 
			this.m_labelBank2OutputVoltage.AutoSize = true;
			this.m_labelBank2OutputVoltage.Location = new System.Drawing.Point(6, 25);
			this.m_labelBank2OutputVoltage.Name = "m_labelBank2OutputVoltage";
			this.m_labelBank2OutputVoltage.Size = new System.Drawing.Size(42, 13);
			this.m_labelBank2OutputVoltage.TabIndex = 17;
			this.m_labelBank2OutputVoltage.Text = "Output:";
			// 
			// m_comboBoxBank2OutputVoltage
			// 
			this.m_comboBoxBank2OutputVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxBank2OutputVoltage.FormattingEnabled = true;
			this.m_comboBoxBank2OutputVoltage.Location = new System.Drawing.Point(57, 22);
			this.m_comboBoxBank2OutputVoltage.Name = "m_comboBoxBank2OutputVoltage";
			this.m_comboBoxBank2OutputVoltage.Size = new System.Drawing.Size(110, 21);
			this.m_comboBoxBank2OutputVoltage.TabIndex = 19;
			this.m_comboBoxBank2OutputVoltage.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxOutputVoltageBank2_SelectedIndexChanged);
			// 
			// m_labelBank2InputVoltage
			// 
			this.m_labelBank2InputVoltage.AutoSize = true;
			this.m_labelBank2InputVoltage.Location = new System.Drawing.Point(6, 50);
			this.m_labelBank2InputVoltage.Name = "m_labelBank2InputVoltage";
			this.m_labelBank2InputVoltage.Size = new System.Drawing.Size(34, 13);
			this.m_labelBank2InputVoltage.TabIndex = 14;
			this.m_labelBank2InputVoltage.Text = "Input:";
			this.m_labelBank2InputVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_checkBoxPowerBank2
			// 
			this.m_checkBoxPowerBank2.AutoCheck = false;
			this.m_checkBoxPowerBank2.AutoSize = true;
			this.m_checkBoxPowerBank2.Location = new System.Drawing.Point(7, 3);
			this.m_checkBoxPowerBank2.Name = "m_checkBoxPowerBank2";
			this.m_checkBoxPowerBank2.Size = new System.Drawing.Size(73, 17);
			this.m_checkBoxPowerBank2.TabIndex = 16;
			this.m_checkBoxPowerBank2.Text = "Power On";
			this.m_checkBoxPowerBank2.UseVisualStyleBackColor = true;
			this.m_checkBoxPowerBank2.Click += new System.EventHandler(this.m_checkBoxPowerBank2_Clicked);
			// 
			// m_panelBank1SettingsGlobal
			// 
			this.m_panelBank1SettingsGlobal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			// 
			// m_panelBank1SettingsGlobal.ContentPanel
			// 
			this.m_panelBank1SettingsGlobal.ContentPanel.Controls.Add(this.m_groupBoxBank1);
			this.m_panelBank1SettingsGlobal.ContentPanel.Controls.Add(this.m_checkBoxPowerBank1);
			this.m_panelBank1SettingsGlobal.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelBank1SettingsGlobal.ContentPanel.Location = new System.Drawing.Point(0, 22);
			this.m_panelBank1SettingsGlobal.ContentPanel.Name = "ContentPanel";
			this.m_panelBank1SettingsGlobal.ContentPanel.Size = new System.Drawing.Size(228, 110);
			this.m_panelBank1SettingsGlobal.ContentPanel.TabIndex = 1;
			this.m_panelBank1SettingsGlobal.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.ClickToShowHide;
			this.m_panelBank1SettingsGlobal.HeaderText = "Bank 1 (Pins 1-10)";
			this.m_panelBank1SettingsGlobal.Location = new System.Drawing.Point(6, 6);
			this.m_panelBank1SettingsGlobal.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelBank1SettingsGlobal.Name = "m_panelBank1SettingsGlobal";
			this.m_panelBank1SettingsGlobal.Size = new System.Drawing.Size(232, 136);
			this.m_panelBank1SettingsGlobal.TabIndex = 1;
			// 
			// m_groupBoxBank1
			// 
			this.m_groupBoxBank1.Controls.Add(this.m_domainUpDownBank1InputVoltage);
			this.m_groupBoxBank1.Controls.Add(this.m_labelBank1OutputVoltage);
			this.m_groupBoxBank1.Controls.Add(this.m_comboBoxBank1InputVoltage);
			this.m_groupBoxBank1.Controls.Add(this.m_domainUpDownBank1OutputVoltage);
			this.m_groupBoxBank1.Controls.Add(this.m_comboBoxBank1OutputVoltage);
			this.m_groupBoxBank1.Controls.Add(this.m_textBoxOutputVoltageVREF1);
			this.m_groupBoxBank1.Controls.Add(this.m_labelBank1InputVoltage);
			this.m_groupBoxBank1.Location = new System.Drawing.Point(0, 26);
			this.m_groupBoxBank1.Name = "m_groupBoxBank1";
			this.m_groupBoxBank1.Size = new System.Drawing.Size(228, 85);
			this.m_groupBoxBank1.TabIndex = 16;
			this.m_groupBoxBank1.TabStop = false;
			this.m_groupBoxBank1.Text = "Voltage settings";
			this.m_groupBoxBank1.Visible = false;
			// 
			// m_domainUpDownBank1InputVoltage
			// 
			this.m_domainUpDownBank1InputVoltage.BackColor = System.Drawing.SystemColors.Window;
			this.m_domainUpDownBank1InputVoltage.Location = new System.Drawing.Point(173, 47);
			this.m_domainUpDownBank1InputVoltage.Name = "m_domainUpDownBank1InputVoltage";
			this.m_domainUpDownBank1InputVoltage.ReadOnly = true;
			this.m_domainUpDownBank1InputVoltage.Size = new System.Drawing.Size(50, 20);
			this.m_domainUpDownBank1InputVoltage.TabIndex = 20;
			this.m_domainUpDownBank1InputVoltage.Visible = false;
			this.m_domainUpDownBank1InputVoltage.SelectedItemChanged += new System.EventHandler(this.m_domainUpDownBank1InputVoltage_SelectedItemChanged);
			// 
			// m_labelBank1OutputVoltage
			// 
			this.m_labelBank1OutputVoltage.AutoSize = true;
			this.m_labelBank1OutputVoltage.Location = new System.Drawing.Point(6, 25);
			this.m_labelBank1OutputVoltage.Name = "m_labelBank1OutputVoltage";
			this.m_labelBank1OutputVoltage.Size = new System.Drawing.Size(42, 13);
			this.m_labelBank1OutputVoltage.TabIndex = 1;
			this.m_labelBank1OutputVoltage.Text = "Output:";
			// 
			// m_comboBoxBank1InputVoltage
			// 
			this.m_comboBoxBank1InputVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxBank1InputVoltage.FormattingEnabled = true;
			this.m_comboBoxBank1InputVoltage.Location = new System.Drawing.Point(57, 47);
			this.m_comboBoxBank1InputVoltage.Name = "m_comboBoxBank1InputVoltage";
			this.m_comboBoxBank1InputVoltage.Size = new System.Drawing.Size(110, 21);
			this.m_comboBoxBank1InputVoltage.TabIndex = 19;
			this.m_comboBoxBank1InputVoltage.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxInputVoltageBank1_SelectedIndexChanged);
			// 
			// m_domainUpDownBank1OutputVoltage
			// 
			this.m_domainUpDownBank1OutputVoltage.BackColor = System.Drawing.SystemColors.Window;
			this.m_domainUpDownBank1OutputVoltage.Location = new System.Drawing.Point(173, 22);
			this.m_domainUpDownBank1OutputVoltage.Name = "m_domainUpDownBank1OutputVoltage";
			this.m_domainUpDownBank1OutputVoltage.ReadOnly = true;
			this.m_domainUpDownBank1OutputVoltage.Size = new System.Drawing.Size(50, 20);
			this.m_domainUpDownBank1OutputVoltage.TabIndex = 12;
			this.m_domainUpDownBank1OutputVoltage.Visible = false;
			this.m_domainUpDownBank1OutputVoltage.SelectedItemChanged += new System.EventHandler(this.m_domainUpDownBank1OutputVoltage_SelectedItemChanged);
			// 
			// m_comboBoxBank1OutputVoltage
			// 
			this.m_comboBoxBank1OutputVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxBank1OutputVoltage.FormattingEnabled = true;
			this.m_comboBoxBank1OutputVoltage.Location = new System.Drawing.Point(57, 22);
			this.m_comboBoxBank1OutputVoltage.Name = "m_comboBoxBank1OutputVoltage";
			this.m_comboBoxBank1OutputVoltage.Size = new System.Drawing.Size(110, 21);
			this.m_comboBoxBank1OutputVoltage.TabIndex = 17;
			this.m_comboBoxBank1OutputVoltage.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxOutputVoltageBank1_SelectedIndexChanged);
			// 
			// m_textBoxOutputVoltageVREF1
			// 
			this.m_textBoxOutputVoltageVREF1.Location = new System.Drawing.Point(57, 22);
			this.m_textBoxOutputVoltageVREF1.Name = "m_textBoxOutputVoltageVREF1";
			this.m_textBoxOutputVoltageVREF1.ReadOnly = true;
			this.m_textBoxOutputVoltageVREF1.Size = new System.Drawing.Size(110, 20);
			this.m_textBoxOutputVoltageVREF1.TabIndex = 19;
			this.m_textBoxOutputVoltageVREF1.Visible = false;
			// 
			// m_labelBank1InputVoltage
			// 
			this.m_labelBank1InputVoltage.AutoSize = true;
			this.m_labelBank1InputVoltage.Location = new System.Drawing.Point(6, 50);
			this.m_labelBank1InputVoltage.Name = "m_labelBank1InputVoltage";
			this.m_labelBank1InputVoltage.Size = new System.Drawing.Size(34, 13);
			this.m_labelBank1InputVoltage.TabIndex = 14;
			this.m_labelBank1InputVoltage.Text = "Input:";
			// 
			// m_checkBoxPowerBank1
			// 
			this.m_checkBoxPowerBank1.AutoCheck = false;
			this.m_checkBoxPowerBank1.AutoSize = true;
			this.m_checkBoxPowerBank1.Location = new System.Drawing.Point(7, 3);
			this.m_checkBoxPowerBank1.Name = "m_checkBoxPowerBank1";
			this.m_checkBoxPowerBank1.Size = new System.Drawing.Size(73, 17);
			this.m_checkBoxPowerBank1.TabIndex = 15;
			this.m_checkBoxPowerBank1.Text = "Power On";
			this.m_checkBoxPowerBank1.UseVisualStyleBackColor = true;
			this.m_checkBoxPowerBank1.Click += new System.EventHandler(this.m_checkBoxPowerBank1_Clicked);
			// 
			// PinMappingCtrlXJLink2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.m_panelBank2SettingsGlobal);
			this.Controls.Add(this.m_panelBank1SettingsGlobal);
			this.Name = "PinMappingCtrlXJLink2";
			this.Size = new System.Drawing.Size(805, 286);
			this.Controls.SetChildIndex(this.m_panelBank1SettingsGlobal, 0);
			this.Controls.SetChildIndex(this.m_panelBank2SettingsGlobal, 0);
			this.Controls.SetChildIndex(this.m_groupBoxPinDetails, 0);
			this.Controls.SetChildIndex(this.m_pinDrawing, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_pinDrawing)).EndInit();
			this.m_groupBoxPinDetails.ResumeLayout(false);
			this.m_contextMenuStrip.ResumeLayout(false);
			this.m_panelBank2SettingsGlobal.ContentPanel.ResumeLayout(false);
			this.m_panelBank2SettingsGlobal.ContentPanel.PerformLayout();
			this.m_panelBank2SettingsGlobal.ResumeLayout(false);
			this.m_groupBoxBank2.ResumeLayout(false);
			this.m_groupBoxBank2.PerformLayout();
			this.m_panelBank1SettingsGlobal.ContentPanel.ResumeLayout(false);
			this.m_panelBank1SettingsGlobal.ContentPanel.PerformLayout();
			this.m_panelBank1SettingsGlobal.ResumeLayout(false);
			this.m_groupBoxBank1.ResumeLayout(false);
			this.m_groupBoxBank1.PerformLayout();
			this.ResumeLayout(false);

        }

		#endregion

		private MELMELIA.Controls.XJPanel m_panelBank1SettingsGlobal;
		private MELMELIA.Controls.XJPanel m_panelBank2SettingsGlobal;
		private System.Windows.Forms.Label m_labelBank1InputVoltage;
		private System.Windows.Forms.Label m_labelBank1OutputVoltage;
		private System.Windows.Forms.CheckBox m_checkBoxPowerBank2;
		private System.Windows.Forms.CheckBox m_checkBoxPowerBank1;
		private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
		private System.Windows.Forms.ToolStripSeparator m_menuSep2;
		private System.Windows.Forms.ToolStripMenuItem m_menuPowerOn;
		private System.Windows.Forms.ToolStripMenuItem m_menuPowerOff;
		private System.Windows.Forms.ToolStripMenuItem m_menuFixPinTypeInAutoDetect;
		private System.Windows.Forms.ToolStripMenuItem m_menuHeadingSetDriveStrength;
		private System.Windows.Forms.ToolStripMenuItem m_menuHeadingSetSlewRate;
		private System.Windows.Forms.ToolStripMenuItem m_menuSetSlewRateFast;
		private System.Windows.Forms.ToolStripMenuItem m_menuSetSlewRateMedium;
		private System.Windows.Forms.ToolStripMenuItem m_menuSetSlewRateSlow;
		private System.Windows.Forms.ToolStripMenuItem m_menuHeadingSetInputVoltage;
		private System.Windows.Forms.ToolStripMenuItem m_menuSetInputVoltageUseBank;
		private System.Windows.Forms.ToolStripMenuItem m_menuSetInputVoltage3_3V;
		private System.Windows.Forms.ToolStripMenuItem m_menuSetInputVoltage1_8V;
		private System.Windows.Forms.ToolStripMenuItem m_menuSetInputVoltage1_5V;
		private System.Windows.Forms.ToolStripMenuItem m_menuSetInputVoltage1_2V;
		private System.Windows.Forms.ToolStripSeparator m_menuSepBeforePinUsage;
		private System.Windows.Forms.ToolStripSeparator m_menuSep3;
		private System.Windows.Forms.Label m_labelBank2InputVoltage;
		private System.Windows.Forms.Label m_labelBank2OutputVoltage;
		private System.Windows.Forms.ComboBox m_comboBoxBank2InputVoltage;
		private System.Windows.Forms.ComboBox m_comboBoxBank1InputVoltage;
		private System.Windows.Forms.ComboBox m_comboBoxBank1OutputVoltage;
		private System.Windows.Forms.ComboBox m_comboBoxBank2OutputVoltage;
		private MELMELIA.Controls.XJTextBox m_textBoxOutputVoltageVREF2;
		private System.Windows.Forms.DomainUpDown m_domainUpDownBank1InputVoltage;
		private System.Windows.Forms.DomainUpDown m_domainUpDownBank1OutputVoltage;
		private System.Windows.Forms.DomainUpDown m_domainUpDownBank2InputVoltage;
		private System.Windows.Forms.DomainUpDown m_domainUpDownBank2OutputVoltage;
		private System.Windows.Forms.ToolStripMenuItem m_menuTmsDriver;
		private System.Windows.Forms.ToolStripMenuItem m_menuTmsDriverTms;
		private System.Windows.Forms.ToolStripMenuItem m_menuTmsDriverTmsb;
		private System.Windows.Forms.ToolStripMenuItem m_menuTmsDriverTmsc;
		private System.Windows.Forms.ToolStripMenuItem m_menuTmsDriverTmsd;
		private System.Windows.Forms.ToolStripMenuItem m_menuTckDriver;
		private System.Windows.Forms.ToolStripMenuItem m_menuTckDriverTck;
		private System.Windows.Forms.ToolStripMenuItem m_menuTckDriverTckb;
		private System.Windows.Forms.ToolStripMenuItem m_menuTckDriverTckc;
		private System.Windows.Forms.ToolStripMenuItem m_menuTckDriverTckd;
		private System.Windows.Forms.GroupBox m_groupBoxBank1;
		private System.Windows.Forms.GroupBox m_groupBoxBank2;
		private MELMELIA.Controls.XJTextBox m_textBoxOutputVoltageVREF1;
	}
}
