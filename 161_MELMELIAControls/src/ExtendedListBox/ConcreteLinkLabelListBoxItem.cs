using System.Windows.Forms;

namespace MELMELIA.Controls.ExtendedListBox
{
    /// <summary>
    /// Provides a concrete version of the LinkLabelListBoxItem class for use by the designer.
    /// </summary>
    internal class ConcreteLinkLabelListBoxItem : LinkLabelListBoxItem
    {
        /// <summary>
        /// The cast picks the constructor overload that takes a tooltip.
        /// </summary>
        public ConcreteLinkLabelListBoxItem() : base("Message appears here...", (ToolTip?)null)
        {
        }
        public override object? BaseItem { get; }
    }
}
