using System.Windows.Forms;
using Melnotro.Edp.ComponentSearch.Interfaces.Services;
using Melnotro.Edp.ComponentSearch.Plugin.Services.Classes;

namespace Melnotro.Edp.ComponentSearch.Plugin
{
    /// <summary>
    /// Creates the add-in for a host client connection; the result is typed as object.
    /// </summary>
    public interface IPluginFactory
    {
        object InvokePluginFactory(RT_ClientServerInterface.IClient client);
    }
}
