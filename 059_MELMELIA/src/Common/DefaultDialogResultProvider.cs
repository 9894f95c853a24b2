/*
 * Implements the dialog result provider so that each call reports no result and leaves the passed
 * result untouched.
 */
using System.Windows.Forms;

namespace MELMELIA.Common
{
	class DefaultDialogResultProvider : IDialogResultProvider
	{
		public bool GetDialogResult(ref DialogResult result)
		{
			return false;
		}

		public bool GetFileDialogResult(IFileDialog dialog, ref DialogResult result)
		{
			return false;
		}
	}
}
