/*
 * Declares the one entry point a plugin host calls, passing its client, to get a provider factory
 * object.
 */
using DXP;

namespace CSharpProviderFactory_Plugin
{
    public interface IProviderFactory_Plugin
    {
        object InvokeProviderFactory(IClient client);
    }
}
