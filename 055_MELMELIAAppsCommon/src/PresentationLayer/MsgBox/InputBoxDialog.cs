/*
 * Collects one line of text beneath a caller-built image-and-message control. The form is sized
 * from that control, taking the input panel's width as minimum width and its height as extra
 * height.
 */
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox
{
	public partial class InputBoxDialog : Form
	{
		public string InputString
		{
			get => m_txtInput.Text;
			// Init-only; object initializers run after the constructor, so the text box already
			// exists when this is set.
			init => m_txtInput.Text = value!;
		}

		private readonly MessageBoxImageControl m_imageControl;

		public InputBoxDialog(MessageBoxImageControl imageControl, string title)
		{
			InitializeComponent();
			m_imageControl = imageControl;
			this.Text = title;
			m_panelImage.Controls.Add(imageControl);
			imageControl.Dock = DockStyle.Fill;
			SetMinimumAndInitialSize();
		}

		private void SetMinimumAndInitialSize()
		{
			var constraints =
				new MessageBoxImageControl.ParentSizeConstraints(MinWidth: m_panelInput.Width, AdditionalHeight: m_panelInput.Height);
			m_imageControl.ResizeParentDialogToFit(constraints);
		}
	}
}
