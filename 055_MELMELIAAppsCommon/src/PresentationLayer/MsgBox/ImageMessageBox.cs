/*
 * Shows a caller-built image-and-message control above a caller-built button row in a dialog. A
 * button click stores the clicked result as DialogResult and closes the form. The form is sized
 * from the image control, with the button row's minimum width as its minimum width and the row's
 * minimum height as extra height.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox
{
	internal partial class ImageMessageBox : Form
	{
		private readonly MessageBoxImageControl m_imageControl;
		private readonly MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons.ButtonsControl m_buttonsControl;

		public ImageMessageBox(MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons.ButtonsControl buttonsControl, MessageBoxImageControl imageControl, string title,
			Icon? icon = null)
		{
			InitializeComponent();

			m_imageControl = imageControl;
			m_buttonsControl = buttonsControl;

			m_panelMessageAndImage.Controls.Add(imageControl);
			imageControl.Dock = DockStyle.Fill;
			m_panelButtons.Controls.Add(buttonsControl);
			buttonsControl.Dock = DockStyle.Fill;
			buttonsControl.ButtonClicked += ButtonsControl_ButtonClicked;
			Text = title;
			// Runs after the image control is placed on the panel, because the resize works
			// through that control's ParentForm.
			SetMinimumAndInitialSize();

			if (icon != null)
				DisplayIcon(icon);
		}

		private void DisplayIcon(Icon icon)
		{
			// Switches from the designer's tool-window border to a plain sizable border, so the
			// given icon shows in the title bar.
			FormBorderStyle = FormBorderStyle.Sizable;
			Icon = icon;
			MaximizeBox = false;
			MinimizeBox = false;
		}

		private void SetMinimumAndInitialSize()
		{
			var constraints =
				new MessageBoxImageControl.ParentSizeConstraints(MinWidth: m_buttonsControl.MinimumSize.Width,
					AdditionalHeight: m_buttonsControl.MinimumSize.Height);

			m_imageControl.ResizeParentDialogToFit(constraints);
		}

		private void ButtonsControl_ButtonClicked(object sender, DialogResult dialogResult)
		{
			DialogResult = dialogResult;
			Close();
		}
	}
}
