/*
 * Plugin contract that creates an aspect object from a client and an aspect GUID.
 */
namespace VaultExplorer.Plugins
{
    using DXP = RT_ClientServerInterface;

    internal interface IAspectEntry
    {
        object CreateAspect(DXP.IClient client, string aspectGUID);
    }
}
