/*
 * Hands the combo box's BeginUpdate and EndUpdate to ActionDisposable as its pair of actions.
 */
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls;

public sealed class ComboBoxUpdater : ActionDisposable
{
	public ComboBoxUpdater( ComboBox listbox ) : base(listbox.BeginUpdate, listbox.EndUpdate)
	{
	}
}
