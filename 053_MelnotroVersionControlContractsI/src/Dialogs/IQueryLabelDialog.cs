/*
 * Declares a server dialog that asks for a new label text.
 */
using Melnotro.Dxp.Interfaces;

namespace Melnotro.VersionControl.Contracts.Interfaces.Dialogs
{
    public interface IQueryLabelDialog : IWpfServerDialog
    {
        string NewLabel { get; set; }
    }
}
