/*
 * A links dialog variant whose exit button reads Cancel and whose window keeps its control box.
 */
using MELMELIA.DI;

namespace MELMELIA.Controls.XJLinks
{
	public class AllXJLinksDialog : XJLinksDialog
	{
		public AllXJLinksDialog(IAutowirer autowirer, IFormLayoutSettings formSettings) : base(autowirer, formSettings)
		{
			m_buttonExitCancel.Text = "Cancel";
			this.ControlBox = true;
		}
	}
}
