/*
 * Shows the message box that a MessageBoxState describes and records the user's choice back into
 * that state. Show calls Display, which picks either a form from the image factory or the standard
 * DialogBoxHelper box, depending on whether the arguments carry an image.
 */
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer
{
	public class MessageBoxDisplay
	{
		private readonly MessageBoxState m_state;
		private readonly IWin32Window m_owner;
		private readonly MsgBox.ImageMessageBoxFactory m_imageMessageBoxFactory;
		readonly TitleFormatter m_titleFormatter;

		private MELMELIA.XJEase.Runtime.MessageBoxEventArgs Args => m_state.Args;
		
		public MessageBoxDisplay(MessageBoxState state, IWin32Window owner, MsgBox.ImageMessageBoxFactory imageMessageBoxFactory, TitleFormatter titleFormatter = null)
		{
			m_state = state;
			m_owner = owner;
			m_imageMessageBoxFactory = imageMessageBoxFactory;
			m_titleFormatter = titleFormatter ?? TitleFormatter.Default;
		}

		public void Show()
		{
			DialogResult result = Display();
			// A None result is not passed to SetResult, so the state records only an actual dialog
			// outcome.
			if (result != DialogResult.None)
			{
				m_state.SetResult(result);
			}
		}

		private DialogResult Display()
		{
			string title = m_titleFormatter.FormatTitle(Args.Title);

			// Image messages use the factory form, which gets the title formatter rather than the
			// title formatted above.
			if (Args.Image.HaveImage)
			{
				return DisplayWithImage();
			}

			return Common.DialogBoxHelper.ShowMessageBox(m_owner,
			                                             Args.Message,
			                                             title,
			                                             Args.Buttons,
			                                             Args.Icon,
			                                             MessageBoxDefaultButton.Button1, 
				DialogResult.None, 
				DialogResult.None);
		}

		private DialogResult DisplayWithImage()
		{
			return Common.DialogBoxHelper.Show(() =>
				{
					// The form is disposed as soon as the modal ShowDialog returns, and its result
					// flows back through DialogBoxHelper.Show.
					using (Form form = m_imageMessageBoxFactory.Create(Args, m_titleFormatter))
					{
						return form.ShowDialog(m_owner);
					}
				}, Common.PopupWindowType.Dialog);
		}
	}
}
