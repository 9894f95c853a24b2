/*
 * Plain holder for a check state and an optional pressed button, starting false and null.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls.MsgBox
{
	class NullMessageBoxCheckStateProvider : IMessageBoxCheckStateProvider
	{
		public bool Checked { get; set; }

		public DialogResult? SelectedButton { get; set; }
	}
}
