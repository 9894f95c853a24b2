/*
 * WinForms form whose one child is WpfHost, an ElementHost docked to fill it, where the painter
 * view places its WPF content.
 */
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using DXP;
using RT_ClientServerInterface;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
	public class LayerStackPainterForm : BaseForm
	{
		public ElementHost WpfHost;

		public LayerStackPainterForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.WpfHost = new ElementHost();
			this.SuspendLayout();
			// 
			// wpfHost
			// 
			this.WpfHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WpfHost.Location = new System.Drawing.Point(0, 0);
			this.WpfHost.Name = "wpfHost";
			this.WpfHost.Size = new System.Drawing.Size(300, 300);
			this.WpfHost.TabIndex = 0;
			this.WpfHost.Text = "wpfHost";
			this.WpfHost.Child = null;
			// 
			// LayerStackServerDocumentEditorForm
			// 
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(552, 416);
			this.Controls.Add(WpfHost);
			this.KeyPreview = true;
			this.Name = "LayerStackServerDocumentEditorForm";
			this.ResumeLayout(false);
		}
	}
}
