namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
  partial class PinmapSelectSubchain
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button m_buttonOK;
    private System.Windows.Forms.Button m_buttonCancel;
    private System.Windows.Forms.ComboBox m_comboBoxSubchains;

    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.m_buttonOK = new System.Windows.Forms.Button();
      this.m_buttonCancel = new System.Windows.Forms.Button();
      this.m_comboBoxSubchains = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      // 
      // m_buttonOK
      // 
      this.m_buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_buttonOK.Location = new System.Drawing.Point(124, 42);
      this.m_buttonOK.Name = "m_buttonOK";
      this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
      this.m_buttonOK.TabIndex = 2;
      this.m_buttonOK.Text = "OK";
      this.m_buttonOK.UseVisualStyleBackColor = true;
      this.m_buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // m_buttonCancel
      // 
      this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_buttonCancel.Location = new System.Drawing.Point(205, 42);
      this.m_buttonCancel.Name = "m_buttonCancel";
      this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.m_buttonCancel.TabIndex = 3;
      this.m_buttonCancel.Text = "Cancel";
      this.m_buttonCancel.UseVisualStyleBackColor = true;
      // 
      // m_comboBoxSubchains
      // 
      this.m_comboBoxSubchains.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.m_comboBoxSubchains.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      this.m_comboBoxSubchains.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      this.m_comboBoxSubchains.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboBoxSubchains.FormattingEnabled = true;
      this.m_comboBoxSubchains.Location = new System.Drawing.Point(13, 13);
      this.m_comboBoxSubchains.Name = "m_comboBoxSubchains";
      this.m_comboBoxSubchains.Size = new System.Drawing.Size(267, 21);
      this.m_comboBoxSubchains.TabIndex = 4;
      this.m_comboBoxSubchains.SelectedIndexChanged += new System.EventHandler(this.comboBoxSubchains_SelectedIndexChanged);
      // 
      // PinmapSelectSubchain
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.m_buttonCancel;
      this.ClientSize = new System.Drawing.Size(288, 73);
      this.Controls.Add(this.m_comboBoxSubchains);
      this.Controls.Add(this.m_buttonCancel);
      this.Controls.Add(this.m_buttonOK);
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(800, 112);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(304, 112);
      this.Name = "PinmapSelectSubchain";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Select Subchain";
      this.ResumeLayout(false);
    }
  }
}
