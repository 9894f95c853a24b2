using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons
{
	internal partial class ButtonsAbortRetryIgnore : TripleMessageBoxButtonControl
	{
		private IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
