namespace MELMELIA.DeveloperCommon.PresentationLayer.Controls
{
    partial class SuggestCategorisationControl
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripLabel toolStripLabel1;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuggestCategorisationControl));
            this.m_toolStrip = new System.Windows.Forms.ToolStrip();
            this.m_comboBoxDisplayOptions = new MELMELIA.AppsCommon.PresentationLayer.Controls.BomDisplayToolStripComboBox();
            this.m_buttonConfiguration = new System.Windows.Forms.ToolStripButton();
            this.m_buttonDetails = new System.Windows.Forms.ToolStripButton();
            this.m_assignButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.m_onlyLogicDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_onlyPassiveDevicesToolStripMenuItems = new System.Windows.Forms.ToolStripMenuItem();
            this.m_onlyTestDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_onlyIgnoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_onlyUnfittedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripSeparatorAssignMenu = new System.Windows.Forms.ToolStripSeparator();
            this.m_allDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_librariesLabel = new System.Windows.Forms.ToolStripLabel();
            this.m_libraryComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.m_devicesGridPanel = new MELMELIA.Controls.ModelGridPanel();
            this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_toolStrip.SuspendLayout();
            this.m_contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripLabel1
            // 
            toolStripLabel1.Name = "toolStripLabel1";
            toolStripLabel1.Size = new System.Drawing.Size(61, 25);
            toolStripLabel1.Text = "Display:";
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 28);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 28);
            // 
            // m_toolStrip
            // 
            this.m_toolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_toolStrip.Enabled = false;
            this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripLabel1,
            this.m_comboBoxDisplayOptions,
            toolStripSeparator2,
            this.m_buttonConfiguration,
            toolStripSeparator3,
            this.m_buttonDetails,
            this.m_assignButton,
            this.m_librariesLabel,
            this.m_libraryComboBox});
            this.m_toolStrip.Location = new System.Drawing.Point(0, 528);
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.Size = new System.Drawing.Size(939, 28);
            this.m_toolStrip.TabIndex = 2;
            this.m_toolStrip.Text = "toolStrip1";
            // 
            // m_comboBoxDisplayOptions
            // 
            this.m_comboBoxDisplayOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxDisplayOptions.Name = "m_comboBoxDisplayOptions";
            this.m_comboBoxDisplayOptions.Size = new System.Drawing.Size(160, 28);
            this.m_comboBoxDisplayOptions.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxDisplayOptions_SelectedIndexChanged);
            // 
            // m_buttonConfiguration
            // 
            this.m_buttonConfiguration.Image = global::MELMELIA.DeveloperCommon.Properties.Resources.edit;
            this.m_buttonConfiguration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonConfiguration.Name = "m_buttonConfiguration";
            this.m_buttonConfiguration.Size = new System.Drawing.Size(163, 25);
            this.m_buttonConfiguration.Text = "Edit Configuration...";
            this.m_buttonConfiguration.Click += new System.EventHandler(this.ButtonConfigurationClick);
            // 
            // m_buttonDetails
            // 
            this.m_buttonDetails.Image = global::MELMELIA.DeveloperCommon.Properties.Resources.additional_code_file;
            this.m_buttonDetails.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_buttonDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonDetails.Name = "m_buttonDetails";
            this.m_buttonDetails.Size = new System.Drawing.Size(84, 25);
            this.m_buttonDetails.Text = "Details...";
            this.m_buttonDetails.Click += new System.EventHandler(this.m_buttonDetails_Click);
            // 
            // m_assignButton
            // 
            this.m_assignButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_assignButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_onlyLogicDevicesToolStripMenuItem,
            this.m_onlyPassiveDevicesToolStripMenuItems,
            this.m_onlyTestDevicesToolStripMenuItem,
            this.m_onlyIgnoreToolStripMenuItem,
            this.m_onlyUnfittedToolStripMenuItem,
            this.m_toolStripSeparatorAssignMenu,
            this.m_allDevicesToolStripMenuItem,
            this.m_noneToolStripMenuItem});
            this.m_assignButton.Image = ((System.Drawing.Image)(resources.GetObject("m_assignButton.Image")));
            this.m_assignButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_assignButton.Name = "m_assignButton";
            this.m_assignButton.Size = new System.Drawing.Size(66, 25);
            this.m_assignButton.Text = "Assign";
            // 
            // m_onlyLogicDevicesToolStripMenuItem
            // 
            this.m_onlyLogicDevicesToolStripMenuItem.Name = "m_onlyLogicDevicesToolStripMenuItem";
            this.m_onlyLogicDevicesToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.m_onlyLogicDevicesToolStripMenuItem.Text = "Only Logic Devices";
            this.m_onlyLogicDevicesToolStripMenuItem.Click += new System.EventHandler(this.onlyLogicDevicesToolStripMenuItem_Click);
            // 
            // m_onlyPassiveDevicesToolStripMenuItems
            // 
            this.m_onlyPassiveDevicesToolStripMenuItems.Name = "m_onlyPassiveDevicesToolStripMenuItems";
            this.m_onlyPassiveDevicesToolStripMenuItems.Size = new System.Drawing.Size(227, 26);
            this.m_onlyPassiveDevicesToolStripMenuItems.Text = "Only Passive Devices";
            this.m_onlyPassiveDevicesToolStripMenuItems.Click += new System.EventHandler(this.onlyPassiveDevicesToolStripMenuItem_Click);
            // 
            // m_onlyTestDevicesToolStripMenuItem
            // 
            this.m_onlyTestDevicesToolStripMenuItem.Name = "m_onlyTestDevicesToolStripMenuItem";
            this.m_onlyTestDevicesToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.m_onlyTestDevicesToolStripMenuItem.Text = "Only Test Devices";
            this.m_onlyTestDevicesToolStripMenuItem.Click += new System.EventHandler(this.onlyTestDevicesToolStripMenuItem_Click);
            // 
            // m_onlyIgnoreToolStripMenuItem
            // 
            this.m_onlyIgnoreToolStripMenuItem.Name = "m_onlyIgnoreToolStripMenuItem";
            this.m_onlyIgnoreToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.m_onlyIgnoreToolStripMenuItem.Text = "Only Ignore Devices";
            this.m_onlyIgnoreToolStripMenuItem.Click += new System.EventHandler(this.m_onlyIgnoreToolStripMenuItem_Click);
            // 
            // m_onlyUnfittedToolStripMenuItem
            // 
            this.m_onlyUnfittedToolStripMenuItem.Name = "m_onlyUnfittedToolStripMenuItem";
            this.m_onlyUnfittedToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.m_onlyUnfittedToolStripMenuItem.Text = "Only Unfitted Devices";
            this.m_onlyUnfittedToolStripMenuItem.Click += new System.EventHandler(this.m_onlyUnfittedToolStripMenuItem_Click);
            // 
            // m_toolStripSeparatorAssignMenu
            // 
            this.m_toolStripSeparatorAssignMenu.Name = "m_toolStripSeparatorAssignMenu";
            this.m_toolStripSeparatorAssignMenu.Size = new System.Drawing.Size(224, 6);
            // 
            // m_allDevicesToolStripMenuItem
            // 
            this.m_allDevicesToolStripMenuItem.Name = "m_allDevicesToolStripMenuItem";
            this.m_allDevicesToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.m_allDevicesToolStripMenuItem.Text = "All Devices";
            this.m_allDevicesToolStripMenuItem.Click += new System.EventHandler(this.allDevicesToolStripMenuItem_Click);
            // 
            // m_noneToolStripMenuItem
            // 
            this.m_noneToolStripMenuItem.Name = "m_noneToolStripMenuItem";
            this.m_noneToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.m_noneToolStripMenuItem.Text = "Nothing";
            this.m_noneToolStripMenuItem.Click += new System.EventHandler(this.noneToolStripMenuItem_Click);
            // 
            // m_librariesLabel
            // 
            this.m_librariesLabel.Name = "m_librariesLabel";
            this.m_librariesLabel.Size = new System.Drawing.Size(57, 25);
            this.m_librariesLabel.Text = "Library:";
            // 
            // m_libraryComboBox
            // 
            this.m_libraryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_libraryComboBox.Name = "m_libraryComboBox";
            this.m_libraryComboBox.Size = new System.Drawing.Size(121, 28);
            this.m_libraryComboBox.SelectedIndexChanged += new System.EventHandler(this.m_libraryComboBox_SelectedIndexChangedAsync);
            // 
            // m_devicesGridPanel
            // 
            this.m_devicesGridPanel.AutoScroll = true;
            this.m_devicesGridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // m_devicesGridPanel.Grid
            // 
            this.m_devicesGridPanel.Grid.EnableSort = true;
            this.m_devicesGridPanel.Grid.Location = new System.Drawing.Point(4, 4);
            this.m_devicesGridPanel.Grid.Margin = new System.Windows.Forms.Padding(4);
            this.m_devicesGridPanel.Grid.Name = "m_grid";
            this.m_devicesGridPanel.Grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.m_devicesGridPanel.Grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.m_devicesGridPanel.Grid.Size = new System.Drawing.Size(267, 123);
            this.m_devicesGridPanel.Grid.TabIndex = 0;
            this.m_devicesGridPanel.Grid.TabStop = true;
            this.m_devicesGridPanel.Grid.ToolTipText = "";
            this.m_devicesGridPanel.Location = new System.Drawing.Point(0, 0);
            this.m_devicesGridPanel.Margin = new System.Windows.Forms.Padding(4);
            this.m_devicesGridPanel.Name = "m_devicesGridPanel";
            this.m_devicesGridPanel.Size = new System.Drawing.Size(939, 528);
            this.m_devicesGridPanel.TabIndex = 3;
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_detailsToolStripMenuItem});
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new System.Drawing.Size(129, 30);
            this.m_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuStrip_Opening);
            // 
            // m_detailsToolStripMenuItem
            // 
            this.m_detailsToolStripMenuItem.Image = global::MELMELIA.DeveloperCommon.Properties.Resources.additional_code_file;
            this.m_detailsToolStripMenuItem.Name = "m_detailsToolStripMenuItem";
            this.m_detailsToolStripMenuItem.Size = new System.Drawing.Size(128, 26);
            this.m_detailsToolStripMenuItem.Text = "Details";
            this.m_detailsToolStripMenuItem.Click += new System.EventHandler(this.m_detailsToolStripMenuItem_Click);
            // 
            // SuggestCategorisationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.m_contextMenuStrip;
            this.Controls.Add(this.m_devicesGridPanel);
            this.Controls.Add(this.m_toolStrip);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SuggestCategorisationControl";
            this.Size = new System.Drawing.Size(939, 556);
            this.m_toolStrip.ResumeLayout(false);
            this.m_toolStrip.PerformLayout();
            this.m_contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip m_toolStrip;
        private MELMELIA.AppsCommon.PresentationLayer.Controls.BomDisplayToolStripComboBox m_comboBoxDisplayOptions;
        private System.Windows.Forms.ToolStripButton m_buttonConfiguration;
        private System.Windows.Forms.ToolStripButton m_buttonDetails;
        private System.Windows.Forms.ToolStripDropDownButton m_assignButton;
        private System.Windows.Forms.ToolStripMenuItem m_onlyLogicDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_onlyPassiveDevicesToolStripMenuItems;
        private System.Windows.Forms.ToolStripMenuItem m_onlyTestDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_onlyIgnoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_onlyUnfittedToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_toolStripSeparatorAssignMenu;
        private System.Windows.Forms.ToolStripMenuItem m_allDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_noneToolStripMenuItem;
        private MELMELIA.Controls.ModelGridPanel m_devicesGridPanel;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_detailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel m_librariesLabel;
        private System.Windows.Forms.ToolStripComboBox m_libraryComboBox;
    }
}
