/*
 * A links dialog variant whose exit button reads Exit, with the window's control box hidden.
 */
using MELMELIA.DI;

namespace MELMELIA.Controls.XJLinks
{
	public class AvailableXJLinksDialog : XJLinksDialog
	{
		public AvailableXJLinksDialog(IAutowirer autowirer, IFormLayoutSettings formSettings) : base(autowirer, formSettings)
		{
			m_buttonExitCancel.Text = "Exit";
			this.ControlBox = false;
		}
	}
}
