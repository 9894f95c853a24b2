/*
 * Declares a modal dialog, filled from a TDI pin, a TDO pin, a chain name and an index, that
 * suggests a JTAG chain.
 */
using MELMELIA.Common;
using System.Windows.Forms;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Dialogs.Interfaces
{
    public interface ISuggestJtagChainDialog
    {
        void Populate(PinDescriptor tdiPin, PinDescriptor tdoPin, string nameForChainFromTdi, int chainIndex);

        DialogResult ShowDialog(IWin32Window owner);
    }
}
