/*
 * Contract for creating a folder aspect object by name for a given client.
 */
namespace VaultExplorer.Plugins
{
    public interface IFolderAspectFactory
    {
        object CreateAspect(string name, IClient client);
    }
}
