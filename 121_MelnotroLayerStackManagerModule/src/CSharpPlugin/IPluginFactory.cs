using RT_ClientServerInterface;

namespace CSharpPlugin
{
    /// <summary>
    /// Defines a Factory for our plugin
    /// </summary>
    public interface IPluginFactory
    {
        /// <summary>
        /// Invokes the plugin
        /// </summary>
        object InvokePluginFactory(IClient client);
    }
}
