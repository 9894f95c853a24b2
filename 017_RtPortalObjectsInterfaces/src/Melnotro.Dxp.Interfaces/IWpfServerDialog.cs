// Maker's dialog contract of Melnotro.Dxp.Interfaces that the parts refer to; members are those the code calls.
namespace Melnotro.Dxp.Interfaces
{
    /// <summary>
    /// A WPF dialog shown by a server module; null when the dialog closed without a result.
    /// </summary>
    public interface IWpfServerDialog
    {
        bool? ShowUserDialog();
    }
}
