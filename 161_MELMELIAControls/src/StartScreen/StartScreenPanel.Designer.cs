namespace MELMELIA.Controls.StartScreen
{
    partial class StartScreenPanel
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelButtons;
        private MELMELIA.Controls.ToolStrips.ClickThruToolStrip m_toolStripMru;
        private MELMELIA.Controls.ToolStrips.ClickThruToolStrip m_toolStripCommands;
        private XJPanel m_panelNews;
        private XJPanel m_panelMru;
        private System.Windows.Forms.SplitContainer m_splitContainer;
        private System.Windows.Forms.ContextMenuStrip m_contextMru;
        private System.Windows.Forms.ToolStripMenuItem m_contextMruRemove;
        private System.Windows.Forms.ToolStripMenuItem m_contextMruRemoveAll;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_panelButtons = new System.Windows.Forms.Panel();
            this.m_contextMru = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_contextMruRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.m_contextMruRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.m_panelNews = new XJPanel();
            this.m_panelMru = new XJPanel();
            this.m_toolStripMru = new MELMELIA.Controls.ToolStrips.ClickThruToolStrip();
            this.m_toolStripCommands = new MELMELIA.Controls.ToolStrips.ClickThruToolStrip();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_panelButtons.SuspendLayout();
            this.m_contextMru.SuspendLayout();
            this.m_panelNews.SuspendLayout();
            this.m_panelMru.ContentPanel.SuspendLayout();
            this.m_panelMru.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_splitContainer.IsSplitterFixed = true;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_panelNews);
            this.m_splitContainer.Panel1.Controls.Add(this.m_panelMru);
            this.m_splitContainer.Panel1.Controls.Add(this.m_panelButtons);
            this.m_splitContainer.Size = new System.Drawing.Size(1250, 817);
            this.m_splitContainer.SplitterDistance = 176;
            this.m_splitContainer.SplitterWidth = 2;
            this.m_splitContainer.TabIndex = 1;
            // 
            // m_panelButtons
            // 
            this.m_panelButtons.AutoSize = true;
            this.m_panelButtons.Controls.Add(this.m_toolStripCommands);
            this.m_panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelButtons.Location = new System.Drawing.Point(0, 0);
            this.m_panelButtons.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_panelButtons.Name = "m_panelButtons";
            this.m_panelButtons.Size = new System.Drawing.Size(172, 32);
            this.m_panelButtons.TabIndex = 0;
            this.m_panelButtons.Paint += new System.Windows.Forms.PaintEventHandler(this.m_panelButtons_Paint);
            // 
            // m_contextMru
            // 
            this.m_contextMru.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.m_contextMru.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_contextMruRemove,
            this.m_contextMruRemoveAll});
            this.m_contextMru.Name = "m_contextMru";
            this.m_contextMru.Size = new System.Drawing.Size(241, 97);
            this.m_contextMru.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMru_Opening);
            // 
            // m_contextMruRemove
            // 
            this.m_contextMruRemove.Name = "m_contextMruRemove";
            this.m_contextMruRemove.Size = new System.Drawing.Size(240, 30);
            this.m_contextMruRemove.Text = "&Remove";
            this.m_contextMruRemove.Click += new System.EventHandler(this.m_contextMruRemove_Click);
            // 
            // m_contextMruRemoveAll
            // 
            this.m_contextMruRemoveAll.Name = "m_contextMruRemoveAll";
            this.m_contextMruRemoveAll.Size = new System.Drawing.Size(240, 30);
            this.m_contextMruRemoveAll.Text = "Remove &All";
            this.m_contextMruRemoveAll.Click += new System.EventHandler(this.m_contextMruRemoveAll_Click);
            // 
            // m_panelNews
            // 
            // 
            // m_panelNews.ContentPanel
            // 
            this.m_panelNews.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelNews.ContentPanel.Location = new System.Drawing.Point(0, 35);
            this.m_panelNews.ContentPanel.Name = "ContentPanel";
            this.m_panelNews.ContentPanel.Size = new System.Drawing.Size(172, 583);
            this.m_panelNews.ContentPanel.TabIndex = 1;
            this.m_panelNews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelNews.HeaderStyle = HeaderStripStyle.Start;
            this.m_panelNews.HeaderText = "News";
            this.m_panelNews.Location = new System.Drawing.Point(0, 195);
            this.m_panelNews.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.m_panelNews.Name = "m_panelNews";
            this.m_panelNews.Size = new System.Drawing.Size(172, 618);
            this.m_panelNews.TabIndex = 2;
            // 
            // m_panelMru
            // 
            this.m_panelMru.AutoSize = true;
            this.m_panelMru.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // m_panelMru.ContentPanel
            // 
            this.m_panelMru.ContentPanel.AutoSize = true;
            this.m_panelMru.ContentPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_panelMru.ContentPanel.Controls.Add(this.m_toolStripMru);
            this.m_panelMru.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMru.ContentPanel.Location = new System.Drawing.Point(0, 61);
            this.m_panelMru.ContentPanel.Name = "ContentPanel";
            this.m_panelMru.ContentPanel.Size = new System.Drawing.Size(172, 102);
            this.m_panelMru.ContentPanel.TabIndex = 1;
            this.m_panelMru.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelMru.HeaderStyle = HeaderStripStyle.Start;
            this.m_panelMru.HeaderText = "Recent Projects";
            this.m_panelMru.Location = new System.Drawing.Point(0, 32);
            this.m_panelMru.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.m_panelMru.Name = "m_panelMru";
            this.m_panelMru.Size = new System.Drawing.Size(172, 163);
            this.m_panelMru.TabIndex = 1;
            // 
            // m_toolStripMru
            // 
            this.m_toolStripMru.BackColor = System.Drawing.Color.Transparent;
            this.m_toolStripMru.ClickThrough = true;
            this.m_toolStripMru.ContextMenuStrip = this.m_contextMru;
            this.m_toolStripMru.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStripMru.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.m_toolStripMru.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.m_toolStripMru.Location = new System.Drawing.Point(0, 0);
            this.m_toolStripMru.Name = "m_toolStripMru";
            this.m_toolStripMru.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.m_toolStripMru.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.m_toolStripMru.Size = new System.Drawing.Size(172, 102);
            this.m_toolStripMru.TabIndex = 0;
            this.m_toolStripMru.Text = "clickThruToolStrip1";
            // 
            // m_toolStripCommands
            // 
            this.m_toolStripCommands.AutoSize = false;
            this.m_toolStripCommands.BackColor = System.Drawing.Color.Transparent;
            this.m_toolStripCommands.ClickThrough = true;
            this.m_toolStripCommands.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_toolStripCommands.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStripCommands.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.m_toolStripCommands.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.m_toolStripCommands.Location = new System.Drawing.Point(0, 0);
            this.m_toolStripCommands.Name = "m_toolStripCommands";
            this.m_toolStripCommands.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.m_toolStripCommands.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.m_toolStripCommands.Size = new System.Drawing.Size(172, 32);
            this.m_toolStripCommands.TabIndex = 1;
            this.m_toolStripCommands.Text = "clickThruToolStrip1";
            // 
            // StartScreenPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitContainer);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "StartScreenPanel";
            this.Size = new System.Drawing.Size(1250, 817);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.m_panelButtons.ResumeLayout(false);
            this.m_contextMru.ResumeLayout(false);
            this.m_panelNews.ResumeLayout(false);
            this.m_panelMru.ContentPanel.ResumeLayout(false);
            this.m_panelMru.ContentPanel.PerformLayout();
            this.m_panelMru.ResumeLayout(false);
            this.m_panelMru.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
