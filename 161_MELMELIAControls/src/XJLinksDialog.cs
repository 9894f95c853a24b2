/*
 * Two variants of the XJLink list dialog that differ only in the exit button's caption and whether
 * the window shows its control box.
 */
using MELMELIA.DI;

namespace MELMELIA.Controls
{
	public class AllXJLinksDialog : XJLinksDialog
	{
		public AllXJLinksDialog(IAutowirer autowirer) : base(autowirer)
		{
			m_buttonExitCancel.Text = "Cancel";
			ControlBox = true;
		}
	}

	public class AvailableXJLinksDialog : XJLinksDialog
	{
		public AvailableXJLinksDialog(IAutowirer autowirer) : base(autowirer)
		{
			m_buttonExitCancel.Text = "Exit";
			ControlBox = false;
		}			
	}
}
