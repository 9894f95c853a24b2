using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    partial class PdfView
    {
        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_mergeToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_searchLabel = new System.Windows.Forms.ToolStripLabel();
            this.m_mergeMenuStrip = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.textSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mergeToolStrip.SuspendLayout();
            this.m_mergeMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_mergeToolStrip
            // 
            this.m_mergeToolStrip.AllowMerge = false;
            this.m_mergeToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_searchLabel});
            this.m_mergeToolStrip.Location = new System.Drawing.Point(0, 0);
            this.m_mergeToolStrip.Name = "m_mergeToolStrip";
            this.m_mergeToolStrip.Size = new System.Drawing.Size(823, 25);
            this.m_mergeToolStrip.TabIndex = 4;
            this.m_mergeToolStrip.Visible = false;
            // 
            // m_searchLabel
            // 
            this.m_searchLabel.Margin = new System.Windows.Forms.Padding(10, 1, 8, 2);
            this.m_searchLabel.MergeIndex = 0;
            this.m_searchLabel.Name = "m_searchLabel";
            this.m_searchLabel.Size = new System.Drawing.Size(67, 22);
            this.m_searchLabel.Text = "Text Search";
            // 
            // m_mergeMenuStrip
            // 
            this.m_mergeMenuStrip.AllowMerge = false;
            this.m_mergeMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem});
            this.m_mergeMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.m_mergeMenuStrip.Name = "m_mergeMenuStrip";
            this.m_mergeMenuStrip.Size = new System.Drawing.Size(823, 24);
            this.m_mergeMenuStrip.TabIndex = 5;
            this.m_mergeMenuStrip.Text = "menuStrip1";
            this.m_mergeMenuStrip.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.textSearchToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.MergeIndex = 6;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
            // 
            // textSearchToolStripMenuItem
            // 
            this.textSearchToolStripMenuItem.MergeIndex = 7;
            this.textSearchToolStripMenuItem.Name = "textSearchToolStripMenuItem";
            this.textSearchToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.textSearchToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.textSearchToolStripMenuItem.Text = "Text Search";
            this.textSearchToolStripMenuItem.Click += new System.EventHandler(this.textSearchToolStripMenuItem_Click);
            // 
            // PdfViewerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(823, 836);
            this.Controls.Add(this.m_mergeToolStrip);
            this.Controls.Add(this.m_mergeMenuStrip);
            this.Name = "PdfViewerView";
            this.TabText = "PdfViewerView";
            this.Text = "PdfViewerView";
            this.m_mergeToolStrip.ResumeLayout(false);
            this.m_mergeToolStrip.PerformLayout();
            this.m_mergeMenuStrip.ResumeLayout(false);
            this.m_mergeMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ToolStrip m_mergeToolStrip;
        private ToolStripLabel m_searchLabel;
        private MenuStrip m_mergeMenuStrip;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem textSearchToolStripMenuItem;
    }
}
