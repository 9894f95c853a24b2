/*
 * Declares one method that builds a plugin object from an IClient.
 */
using RT_ClientServerInterface;

namespace Melnotro.Edp.PartSearch.Plugin
{
    public interface IPluginFactory
    {
        object InvokePluginFactory(IClient client);
    }
}
