using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MELMELIA.XJEase.Runtime;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox
{
	/// <summary>
	/// This control holds a message and image. It resizes its ParentForm to try to fit the message and image exactly,
	/// provided there is space.
	/// </summary>
	public partial class MessageBoxImageControl : UserControl
	{
		private const int MinimumMinWidth = 225;
		/// <summary>
		/// Measured once per process; screens attached or resized later are not seen.
		/// </summary>
		private static readonly Lazy<Size> MinScreenSize = new(GetMinimumScreenSize);
		private readonly Image m_image;

		private int ImageHeight => m_image.Height + m_panelImage.Padding.Top + m_panelImage.Padding.Bottom;
		private int ImageWidth => m_image.Width + m_panelImage.Padding.Left + m_panelImage.Padding.Right;
		private int MinWidth => ImageWidth;
		private int MinHeight => ImageHeight + m_panelLabel.Height;

		public MessageBoxImageControl(Image.Factory imageFactory, MessageBoxImageBase xjeaseImage, string prompt)
		{
			InitializeComponent();
			m_labelMessage.Text = prompt;
			m_image = imageFactory(xjeaseImage);
			m_pictureBox.Image = m_image;
		}

		private static Size GetMinimumScreenSize()
		{
			// Each dimension is the smallest over all screens.
			static int GetMinScreenWidth() => Screen.AllScreens.Select(x => x.Bounds.Width).Min();
			static int GetMinScreenHeight() => Screen.AllScreens.Select(x => x.Bounds.Height).Min();

			return new Size(GetMinScreenWidth(), GetMinScreenHeight());
		}

		/// <summary>
		/// Resize the parent to fit the image and label inside it, taking into account the calling dialog's pre-requisite
		/// minimum size and internal padding. Does not add constraints to auto-resizing.
		/// </summary>
		internal void ResizeParentDialogToFit(ParentSizeConstraints constraints)
		{
			int CalculateMinimumWidth()
			{
				return Math.Min(CalculateIdealMinimumWidth(), MinScreenSize.Value.Width);
			}

			int CalculateMinimumHeight()
			{
				return Math.Min(CalculateIdealMinimumHeight(), MinScreenSize.Value.Height);
			}

			int CalculateIdealMinimumWidth()
			{
				return CalculateIdealMinimumClientWidth() + (ParentForm!.Width - ParentForm.ClientSize.Width);
			}

			int CalculateIdealMinimumClientWidth()
			{
				// E.g. a 300-pixel image plus 5 padding each side gives 310; a button row needing
				// 250 leaves 310.
				return Math.Max(constraints.MinWidth, MinWidth + constraints.AdditionalWidth);
			}

			int CalculateIdealMinimumHeight()
			{
				return CalculateIdealMinimumClientHeight() + (ParentForm!.Height - ParentForm.ClientSize.Height);
			}

			int CalculateIdealMinimumClientHeight()
			{
				return Math.Max(constraints.MinHeight, constraints.AdditionalHeight + MinHeight);
			}

			// Set before the height is computed: the new width rewraps the label, changing the
			// panel height MinHeight reads. The 225 floor overrides the screen cap.
			var minWidth = Math.Max(CalculateMinimumWidth(), MinimumMinWidth);
			ParentForm!.Width = minWidth;
			var minHeight = CalculateMinimumHeight();
			ParentForm.Height = minHeight;

			// The starting size is also the minimum, so the user can only enlarge the dialog.
			ParentForm.MinimumSize = new Size(minWidth, minHeight);
		}

		internal record ParentSizeConstraints(int MinWidth = 0, int MinHeight = 0, int AdditionalWidth = 0, int AdditionalHeight = 0);

		private void MessageBoxImageControl_SizeChanged(object sender, EventArgs e)
		{
			// A zero height means no limit; the width limit makes the message wrap.
			m_labelMessage.MaximumSize = new Size(m_panelLabel.Width, 0);
		}
	}
}
