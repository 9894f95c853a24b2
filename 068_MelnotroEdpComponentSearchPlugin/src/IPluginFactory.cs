/*
 * Defines one hook that builds a plugin object from a client.
 */
using System.Windows.Forms;

namespace Melnotro.Edp.ComponentSearch.Plugin
{
    public interface IPluginFactory
    {
        object InvokePluginFactory(RT_ClientServerInterface.IClient client);
    }
}
