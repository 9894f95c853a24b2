using System.Windows.Forms;

namespace MELMELIA.Controls;

public static class ContextMenuStripExtensions
{
	/// <summary>
	/// Normalises the separators (<see cref="MenuStrip.Items"/> of type <see cref="ToolStripSeparator"/>) in the menu's items
	/// </summary>
	public static void NormaliseSeparators( this ContextMenuStrip menu ) => menu.Items.NormaliseSeparators();
}
