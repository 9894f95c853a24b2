/*
 * Supplies a non-abstract subclass of PinMappingCtrlBase whose overrides do nothing: it draws no
 * connector, adds no context menu entries, reports a selection width of zero and treats no pin as
 * toggleable.
 */
using System.ComponentModel;

namespace MELMELIA.Controls.PinMapping
{
    internal class ConcretePinMappingCtrlBase : PinMappingCtrlBase
    {
        protected override void UpdatePinProperties(int selectedPin)
        {
        }

        protected override int SelectionWidth(System.Drawing.Graphics g)
        {
            return 0;
        }

        protected override void PopulateContextMenu(int pinIndex, CancelEventArgs e)
        {
        }

        public override bool IsPinToggleAble(int index)
        {
            return false;
        }

        protected override void DrawPinMapConnector(System.Drawing.Graphics g)
        {
        }
    }
}
