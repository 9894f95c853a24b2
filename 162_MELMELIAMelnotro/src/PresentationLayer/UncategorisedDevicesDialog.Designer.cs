using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.DeveloperCommon.PresentationLayer.Controls;

namespace MELMELIA.Melnotro.PresentationLayer
{
	internal partial class UncategorisedDevicesDialog
	{
		private IContainer components;
		private UncategorisedDevicesSelector m_selector;
		private Button m_buttonClose;
		private Button m_buttonCategorise;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			m_buttonClose = new Button();
			m_selector = new UncategorisedDevicesSelector();
			m_buttonCategorise = new Button();
			SuspendLayout();
			//
			// m_buttonClose
			//
			m_buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_buttonClose.DialogResult = DialogResult.OK;
			m_buttonClose.Location = new Point(396, 327);
			m_buttonClose.Name = "m_buttonClose";
			m_buttonClose.Size = new Size(75, 23);
			m_buttonClose.TabIndex = 1;
			m_buttonClose.Text = "Close";
			m_buttonClose.UseVisualStyleBackColor = true;
			//
			// m_selector
			//
			m_selector.AccessibleDevicesChecked = false;
			m_selector.AccessibleDevicesEnabled = true;
			m_selector.AdditionalFilter = null;
			m_selector.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_selector.DragDropHdlr = null;
			m_selector.HeaderStyle = HeaderStripStyle.Small;
			m_selector.Location = new Point(12, -18);
			m_selector.Name = "m_selector";
			m_selector.ShowSubCategoriesChecked = false;
			m_selector.ShowSubCategoriesEnabled = false;
			m_selector.Size = new Size(460, 339);
			m_selector.TabIndex = 0;
			//
			// m_buttonCategorise
			//
			m_buttonCategorise.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_buttonCategorise.Enabled = false;
			m_buttonCategorise.Location = new Point(13, 327);
			m_buttonCategorise.Name = "m_buttonCategorise";
			m_buttonCategorise.Size = new Size(131, 23);
			m_buttonCategorise.TabIndex = 2;
			m_buttonCategorise.Text = "Categorise As Passive";
			m_buttonCategorise.UseVisualStyleBackColor = true;
			m_buttonCategorise.Click += m_buttonCategorise_Click;
			//
			// UncategorisedDevicesDialog
			//
			AcceptButton = m_buttonClose;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = m_buttonClose;
			ClientSize = new Size(484, 362);
			Controls.Add(m_buttonCategorise);
			Controls.Add(m_buttonClose);
			Controls.Add(m_selector);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(300, 250);
			Name = "UncategorisedDevicesDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "Uncategorised Devices";
			ResumeLayout(false);
		}
	}
}
