/*
 * Declares the server operations: reading destination information, choosing a component type,
 * template or folder from the server, and running a named synchronization configuration.
 */
using ComponentSync.Core.Configuration;
using LibraryMigrator.Engine;

namespace ComponentSync.Server
{
    public interface IX2Interactor
    {
        DestinationServerInfo GetServerInfo();
        string ChooseComponentTypeFromServer();
        ComponentTemplateInfo ChooseComponentTemplateFromServer(out bool isAddedToCache);
        string ChooseFolderPathFromServer();
        void ExecuteSynchronization(SynchronizationConfiguration configuration, string configurationName);
    }
}
