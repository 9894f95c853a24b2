using RT_ClientServerInterface;

namespace Melnotro.Edp.SupplyChain.Common
{
    /// <summary>
    /// A part provider with its own page in the host's options dialog.
    /// </summary>
    public interface IPartProviderOptions
    {
        IOptionsPage GetOptionsPage();
    }
}
