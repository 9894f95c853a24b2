/*
 * A delegate that builds an extended list box item for a value, given a tooltip.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public delegate ExtendedListBoxItem ListBoxControlProvider<T>(T item, ToolTip tt);
}
