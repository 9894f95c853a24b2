namespace MELMELIA.Controls.XJLinks
{
    partial class XJLinksDialog
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_buttonExitCancel = new System.Windows.Forms.Button();
            this.m_listView = new XJLinkListView();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.m_buttonOK);
            this.panel1.Controls.Add(this.m_buttonExitCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 174);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(262, 29);
            this.panel1.TabIndex = 9;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Enabled = false;
            this.m_buttonOK.Location = new System.Drawing.Point(94, 3);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
            this.m_buttonOK.TabIndex = 0;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.UseVisualStyleBackColor = true;
            // 
            // m_buttonExitCancel
            // 
            this.m_buttonExitCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonExitCancel.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.m_buttonExitCancel.Location = new System.Drawing.Point(175, 3);
            this.m_buttonExitCancel.Name = "m_buttonExitCancel";
            this.m_buttonExitCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonExitCancel.TabIndex = 1;
            this.m_buttonExitCancel.Text = "Exit";
            this.m_buttonExitCancel.UseVisualStyleBackColor = true;
            // 
            // m_listView
            // 
            this.m_listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listView.HideSelection = false;
            this.m_listView.Location = new System.Drawing.Point(0, 0);
            this.m_listView.MultiSelect = false;
            this.m_listView.Name = "m_listView";
            this.m_listView.Size = new System.Drawing.Size(262, 174);
            this.m_listView.TabIndex = 10;
            this.m_listView.UseCompatibleStateImageBehavior = false;
            this.m_listView.View = System.Windows.Forms.View.Details;
            this.m_listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_listView_MouseDoubleClick);
            this.m_listView.SelectedIndexChanged += new System.EventHandler(this.m_listView_SelectedIndexChanged);
            // 
            // XJLinksDialog
            // 
            this.AcceptButton = this.m_buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonExitCancel;
            this.ClientSize = new System.Drawing.Size(262, 203);
            this.ControlBox = false;
            this.Controls.Add(this.m_listView);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(270, 230);
            this.Name = "XJLinksDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Select XJLink";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.XJLinksDialog_FormClosing);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button m_buttonOK;
        protected System.Windows.Forms.Button m_buttonExitCancel;
        private XJLinkListView m_listView;
    }
}
