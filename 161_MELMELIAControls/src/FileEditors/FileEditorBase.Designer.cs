namespace MELMELIA.Controls.FileEditors
{
    using System.Collections.Generic;

    using MELMELIA.Controls.ToolStrips;

    partial class FileEditorBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        protected MELMELIA.Docking.DockPanel m_dockPanel;
        protected System.Windows.Forms.ToolStripMenuItem m_menuFile;
        protected System.Windows.Forms.ToolStripMenuItem m_menuFileCloseEditor;
        private System.Windows.Forms.ToolStripMenuItem m_menuFileClose;
        private System.Windows.Forms.ToolStripMenuItem m_menuFileCloseAll;
        private System.Windows.Forms.ToolStripMenuItem m_menuWindow;
        private System.Windows.Forms.ToolStripMenuItem m_menuEdit;
        private ClickThruToolStrip m_toolStrip;
        private System.Windows.Forms.MenuStrip m_menuStrip;

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    UnRegisterEvents();

                    if (components != null)
                    {
                        components.Dispose();
                    }

                    if (this.Explorer != null)
                    {
                        this.Explorer.Dispose();
                    }

                    this.FileController.CloseAllFilesWithoutSaving(canCancel: true);
                }

                base.Dispose(disposing);
            }

            m_isDisposed = true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ToolStripSeparator m_toolStripSeparator;
            var dockPanelGradient1 = new Docking.DockPanelGradient();
            var tabGradient1 = new Docking.TabGradient();
            var dockPanelSkin1 = new Docking.DockPanelSkin();
            var autoHideStripSkin1 = new Docking.AutoHideStripSkin();
            var dockPaneStripSkin1 = new Docking.DockPaneStripSkin();
            var tabGradient2 = new Docking.TabGradient();
            var dockPanelGradient2 = new Docking.DockPanelGradient();
            var tabGradient3 = new Docking.TabGradient();
            var dockPaneStripGradient1 = new Docking.DockPaneStripGradient();
            var tabGradient4 = new Docking.TabGradient();
            var dockPanelGradient3 = new Docking.DockPanelGradient();
            var tabGradient5 = new Docking.TabGradient();
            var dockPaneStripToolWindowGradient1 = new Docking.DockPaneStripToolWindowGradient();
            var tabGradient6 = new Docking.TabGradient();
            var tabGradient7 = new Docking.TabGradient();
            this.m_dockPanel = new MELMELIA.Docking.DockPanel();
            this.m_menuStrip = new System.Windows.Forms.MenuStrip();
            this.m_menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuFileCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuFileCloseEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStrip = new ClickThruToolStrip();
            m_toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_toolStripSeparator
            // 
            m_toolStripSeparator.Name = "toolStripSeparator5";
            m_toolStripSeparator.Size = new System.Drawing.Size(149, 6);
            // 
            // m_dockPanel
            // 
            this.m_dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dockPanel.Location = new System.Drawing.Point(0, 49);
            this.m_dockPanel.Name = "m_dockPanel";
            this.m_dockPanel.Size = new System.Drawing.Size(292, 217);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.m_dockPanel.Skin = dockPanelSkin1;
            this.m_dockPanel.TabIndex = 0;
            // 
            // m_menuStrip
            // 
            this.m_menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuFile,
            this.m_menuEdit,
            this.m_menuWindow});
            this.m_menuStrip.Location = new System.Drawing.Point(0, 0);
            this.m_menuStrip.MdiWindowListItem = this.m_menuWindow;
            this.m_menuStrip.Name = "m_menuStrip";
            this.m_menuStrip.Size = new System.Drawing.Size(292, 24);
            this.m_menuStrip.TabIndex = 3;
            this.m_menuStrip.Text = "m_menuStrip";
            // 
            // m_menuFile
            // 
            this.m_menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuFileClose,
            this.m_menuFileCloseAll,
            m_toolStripSeparator,
            this.m_menuFileCloseEditor});
            this.m_menuFile.MergeIndex = 1;
            this.m_menuFile.Name = "m_menuFile";
            this.m_menuFile.Size = new System.Drawing.Size(37, 20);
            this.m_menuFile.Text = "&File";
            // 
            // m_menuFileClose
            // 
            this.m_menuFileClose.Name = "m_menuFileClose";
            this.m_menuFileClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.m_menuFileClose.Size = new System.Drawing.Size(152, 22);
            this.m_menuFileClose.Text = "&Close";
            this.m_menuFileClose.Click += new System.EventHandler(this.Close_Click);
            // 
            // m_menuFileCloseAll
            // 
            this.m_menuFileCloseAll.Name = "m_menuFileCloseAll";
            this.m_menuFileCloseAll.Size = new System.Drawing.Size(152, 22);
            this.m_menuFileCloseAll.Text = "C&lose All";
            this.m_menuFileCloseAll.Click += new System.EventHandler(this.CloseAll_Click);
            // 
            // m_menuFileCloseEditor
            // 
            this.m_menuFileCloseEditor.MergeIndex = 99;
            this.m_menuFileCloseEditor.Name = "m_menuFileCloseEditor";
            this.m_menuFileCloseEditor.Size = new System.Drawing.Size(152, 22);
            this.m_menuFileCloseEditor.Text = "Close &Editor";
            this.m_menuFileCloseEditor.Click += new System.EventHandler(this.CloseEditor_Click);
            // 
            // m_menuEdit
            // 
            this.m_menuEdit.MergeIndex = 2;
            this.m_menuEdit.Name = "m_menuEdit";
            this.m_menuEdit.Size = new System.Drawing.Size(39, 20);
            this.m_menuEdit.Text = "&Edit";
            // 
            // m_menuWindow
            // 
            this.m_menuWindow.MergeIndex = 5;
            this.m_menuWindow.Name = "m_menuWindow";
            this.m_menuWindow.Size = new System.Drawing.Size(63, 20);
            this.m_menuWindow.Text = "&Window";
            // 
            // m_toolStrip
            // 
            this.m_toolStrip.ClickThrough = true;
            this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStrip.Location = new System.Drawing.Point(0, 24);
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.Size = new System.Drawing.Size(292, 25);
            this.m_toolStrip.TabIndex = 4;
            this.m_toolStrip.Text = "toolStrip";
            // 
            // FileEditorBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.m_dockPanel);
            this.Controls.Add(this.m_toolStrip);
            this.Controls.Add(this.m_menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.m_menuStrip;
            this.Name = "FileEditorBase";
            this.Text = "DocumentViewer";
            this.m_menuStrip.ResumeLayout(false);
            this.m_menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
