/*
 * Shows a list of ErrorBase entries with links turned off, each as an ErrorListBoxItem that shares
 * the box's ToolTip.
 */
using MELMELIA.Errors;

namespace MELMELIA.Controls.ExtendedListBox
{
	/// <summary>
	/// Standardised list of errors.
	/// </summary>
	[NonDesignable]
	public class ErrorListBox : ExtendedListBox<ErrorBase>
	{
		public ErrorListBox()
		{
			LinksEnabled = false;
		}

		internal override ExtendedListBoxItem CreateControl(ErrorBase item)
		{
			return new ErrorListBoxItem(item, ToolTip);
		}
	}
}
