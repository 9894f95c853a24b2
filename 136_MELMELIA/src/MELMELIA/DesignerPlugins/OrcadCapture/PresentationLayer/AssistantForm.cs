using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using Autofac;
using MELMELIA.DI;
using MELMELIA.Controls;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using MELMELIA.DesignerPlugins.OrcadCapture.Properties;


namespace MELMELIA.DesignerPlugins.OrcadCapture.PresentationLayer {
	/// <summary>
	/// The assistant form
	/// </summary>
	[Lifetime (Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.MainForm)]
	public class AssistantForm : Form, IMainForm {
		/// <summary>
		/// Initialises a new instance of the <see cref="AssistantForm"/> class.
		/// </summary>
		public AssistantForm (AssistantPanelControl control) {
			m_control = control;

			InitializeComponent ();

			Icon = Resources.AppIcon;

			// Shows the plug-in assembly's version, not the host's.
			control.Version = Assembly.GetExecutingAssembly ().GetName ().Version;
			control.Dock = DockStyle.Fill;
			Controls.Add (control);

			// Parents the message area to the form so messages display over it.
			m_control.Messages.Parent = this;
		}

		//
		// IMainForm
		//

		/// <summary>
		/// Gets a value indicating whether this instance is disposed.
		/// </summary>
		bool IMainForm.IsDisposed => IsDisposed;

		/// <summary>
		/// Raises the <see cref="Form.HelpRequested"/> event.
		/// </summary>
		protected override void OnHelpRequested (HelpEventArgs e) {
			if (!e.Handled) {
				// Marking the event handled stops the base handler from acting on it again.
				Process.Start ("https://www.vendor.example/downloads/dft-assistant-for-orcad-capture-user-guide.pdf");

				e.Handled = true;
			}

			base.OnHelpRequested (e);
		}

		/// <summary>
		/// Disposes the form when its window is destroyed
		/// </summary>
		protected override void WndProc (ref Message m) {
			// The base handler runs first so the window is fully destroyed before disposal.
			base.WndProc (ref m);

			const int WM_DESTROY = 2;

			// Capture can destroy the window directly; disposing here makes sure
			// Assistant_Disposed runs to reset the static state.
			if (m.Msg == WM_DESTROY) {
				Dispose ();
			}
		}
		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="AssistantForm"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose (bool disposing) {
			if (disposing) {
				m_components?.Dispose ();
				// Finalises the Tcl interpreter whenever the form is disposed with disposing set.
				OrcadCaptureMain.Close ();

			}

			base.Dispose (disposing);
		}

		/// <summary>
		/// Sets up the form layout
		/// </summary>
		private void InitializeComponent () {
			SuspendLayout ();
			// Sizes are in 6x13 font units and rescale with the system font.
			AutoScaleDimensions = new SizeF (6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size (344, 721);
			MinimumSize = new Size (340, 730);
			Name = "AssistantForm";
			Text = "MELMELIA DFT Assistant";
			ResumeLayout (false);
		}

		/// <summary>
		/// The control
		/// </summary>
		private readonly AssistantPanelControl m_control;

		/// <summary>
		/// Components added to the designer
		/// </summary>
		private System.ComponentModel.IContainer m_components;
	}
}
