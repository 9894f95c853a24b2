using System.Windows.Forms;

namespace MELMELIA.Controls
{
	public partial class OptionsDialog
	{
		/// <summary>
		/// A page of the options dialog: its title, which page it is, and the settings it writes back when
		/// the user accepts the dialog.
		/// </summary>
		public abstract class OptionsPage : UserControl
		{
			public abstract string Title { get; }

			public abstract OptionsDialogPages Page { get; }

			/// <summary>Writes the page's edited values to its settings; the page edits copies until then.</summary>
			public virtual void CommitSettings()
			{
			}
		}
	}
}
