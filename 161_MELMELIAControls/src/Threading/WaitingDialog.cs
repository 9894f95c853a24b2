/*
 * Shows a waiting form with a message, a marquee progress bar and an optional Cancel button.
 * Finished closes it with OK, and its event-handler overload first moves to the UI thread through
 * BeginInvoke. If Finished runs before the form is shown, m_finished makes OnShown hide it at
 * once. Each time the form becomes visible, the title bar is stripped and the progress bar is
 * sized to fill the strip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Controls.Threading
{
	[Lifetime(Lifetime.Standalone)]
	public partial class WaitingDialog : Form, IWaitingDialog
	{
		private bool m_finished;
		private bool m_hiddenTitleBar;

		public string Message
		{
			get => m_message.Text;
			set => m_message.Text = value;
		}

		[DefaultValue(false)]
		public bool CancelButtonEnabled
		{
			get => m_buttonCancel.Visible;
			set => m_buttonCancel.Visible = value;
		}

		public WaitingDialog()
		{
			InitializeComponent();
			StartPosition = FormStartPosition.CenterParent;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (Visible)
			{
				HideTitleBar();

				// The bar takes the strip width less its own margins, and less the Cancel button
				// and its margins when that button is visible.
				int width = m_statusStrip.Width - m_progressBar.Margin.Left - m_progressBar.Margin.Right - 3;
				if (m_buttonCancel.Visible)
				{
					width -= m_buttonCancel.Width + m_buttonCancel.Margin.Left + m_buttonCancel.Margin.Right;
				}
				m_progressBar.Width = width;
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Escape acts as Cancel only while the Cancel button is visible.
			if (CancelButtonEnabled && e.KeyCode == Keys.Escape)
			{
				m_buttonCancel.PerformClick();
				e.Handled = true;
			}

			base.OnKeyDown(e);
		}

		public void Finished()
		{
			m_finished = true;

			DialogResult = DialogResult.OK;
			Hide();
		}

		public void Finished(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(Finished));
				return;
			}

			Finished();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			if (m_finished)
			{
				DialogResult = DialogResult.OK;
				Hide();
			}
		}

		private void HideTitleBar()
		{
			if (m_hiddenTitleBar)
			{
				return;
			}

			// Clearing DialogFrame removes the caption, and m_hiddenTitleBar stops this from
			// running again on later shows.
			WindowStyle windowStyle = (WindowStyle)User.GetWindowLong(Handle, GetWindowLong.WindowStyle);
			windowStyle &= ~(WindowStyle.DialogFrame);
			User.SetWindowLong(Handle, GetWindowLong.WindowStyle, (int)windowStyle);

			Rectangle screenRectangle = RectangleToScreen(ClientRectangle);
			// The height without the title bar: with Height 180 and the client top 30 below the
			// window top, the result is 150.
			int titleBarOffset = Height - (screenRectangle.Top - Top);

			User.SetWindowPos(
				Handle, IntPtr.Zero,
				0, 0, Width, titleBarOffset,
				SetWindowPosFlags.FrameChanged | SetWindowPosFlags.NoMove | SetWindowPosFlags.NoZeposition | SetWindowPosFlags.NoActivate);
			m_hiddenTitleBar = true;
		}

		private void m_buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}

	internal interface IWaitingDialog
	{
		DialogResult ShowDialog();
	}
}
