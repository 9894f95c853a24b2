using System.Linq;
using DXP;

namespace CSharpPlugin
{
    /// <summary>
    /// The interface that any plugin in this DLL should implement.
    /// It frees the client from knowing some class name or function name.
    /// </summary>
    public interface IPluginFactory
    {
        /// <summary>
        /// Called by the host with its client, and returns the plugin object.
        /// </summary>
        object InvokePluginFactory(IClient client);
    }
}
