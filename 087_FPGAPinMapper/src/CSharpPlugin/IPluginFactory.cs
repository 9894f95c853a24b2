/*
 * Contract for building a plugin object from an IClient; the result is returned as an untyped
 * object.
 */
using RT_ClientServerInterface;

namespace CSharpPlugin
{
    public interface IPluginFactory
    {
        object InvokePluginFactory(IClient client);
    }
}
