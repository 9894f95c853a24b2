/*
 * A dialog that asks for one line of text under a prompt, with Prompt and Title setters that
 * resize the form. The width is the larger of the prompt's width and the title text's width plus
 * caption extras (the close button, the icon and both frame edges). The height grows by however
 * much extra height the prompt needs at its current width.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VisualStyles = System.Windows.Forms.VisualStyles;

namespace MELMELIA.Controls
{
	public partial class InputBoxDialog : Form
	{
		public string Prompt {
			get { return m_lblPrompt.Text; }
			set { m_lblPrompt.Text = value; CalculateSize(); }
		}

		public string Title {
			get { return this.Text; }
			set { this.Text = value; CalculateSize(); }
		}

		public string InputString {
			get { return m_txtInput.Text; }
			set { m_txtInput.Text = value; }
		}

		public InputBoxDialog()
		{
			this.InitializeComponent();
		}

		private void CalculateSize()
		{
			SetWidth();
			SetHeight();
		}

		private void SetWidth()
		{
			Graphics g = this.CreateGraphics();
			int extra = 0;

			VisualStyles.VisualStyleRenderer renderer = null;
			if (TrySetRenderer(VisualStyles.VisualStyleElement.Window.CloseButton.Normal, ref renderer))
			{
				extra += renderer.GetPartSize(g, VisualStyles.ThemeSizeType.True).Width;
			}
			else
			{
				// Without visual styles or a defined close-button element, a fixed 10 pixels is
				// assumed.
				extra += 10;
			}


			if (this.ShowIcon)
			{
				extra += this.Icon.Width;
			}

			if (TrySetRenderer(VisualStyles.VisualStyleElement.Window.FrameLeft.Active, ref renderer))
			{
				// Doubled for the left and right frame edges.
				extra += renderer.GetPartSize(g, VisualStyles.ThemeSizeType.True).Width * 2;
			}
			else
			{
				extra += 2;
			}

			// Example: title 150 plus close 25, icon 16 and frames 2 × 8 gives 207; with a prompt
			// 299 wide the form becomes 299 wide.
			int titleWidth = TextRenderer.MeasureText(this.Title, SystemFonts.CaptionFont).Width + extra;

			this.Width = Math.Max(titleWidth, m_lblPrompt.Width);
		}

		/// <summary>
		/// Reuses a single renderer, creating it on first success and re-targeting it after that;
		/// it returns false and leaves the renderer untouched when visual styles are off or the
		/// element is undefined.
		/// </summary>
		private bool TrySetRenderer(VisualStyles.VisualStyleElement element, ref VisualStyles.VisualStyleRenderer renderer)
		{
			if (!Application.RenderWithVisualStyles) {
				return false;
			}

			bool success = VisualStyles.VisualStyleRenderer.IsElementDefined(element);
			if (success && renderer == null) {
				renderer = new VisualStyles.VisualStyleRenderer(element);
			}
			else if (success) {
				renderer.SetParameters(element);
			}
			return success;
		}

		private void SetHeight()
		{
			// A height of 0 asks for the preferred height at the label's current width.
			Size size = m_lblPrompt.GetPreferredSize(new Size(m_lblPrompt.Width, 0));

			// Only grows: a label 15 high needing 45 adds 30 to both the form and the top panel,
			// while a shorter prompt shrinks only the label.
			if (size.Height > m_lblPrompt.Height)
			{
				this.Height += size.Height - m_lblPrompt.Height;
				m_topPanel.Height += size.Height - m_lblPrompt.Height;
			}

			m_lblPrompt.Height = size.Height;
		}
	}
}
