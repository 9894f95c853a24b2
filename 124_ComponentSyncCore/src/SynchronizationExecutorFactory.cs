/*
 * Picks the executor for a configuration by its runtime type: component configurations get a
 * ComponentSyncExecutor with the temporary directory and a new server client factory, part
 * configurations get a PartSyncExecutor, and any other type throws NotSupportedException.
 */
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Execution;
using ComponentSync.Core.PartSyncExecution;

namespace ComponentSync.Core
{
    public static class SynchronizationExecutorFactory
    {
        public static ISynchronizationExecutor CreateExecutor(SynchronizationConfiguration configuration, string tempDirectory)
        {
            if (configuration is ComponentSyncConfiguration cmpSyncConfiguration)
            {
                return new ComponentSyncExecutor(cmpSyncConfiguration, tempDirectory, new ComponentSyncServerClientFactory());
            }
            if (configuration is PartSyncConfiguration partSyncConfiguration)
            {
                // The temporary directory is used only on the component path.
                return new PartSyncExecutor(partSyncConfiguration);
            }
            else
            {
                throw new System.NotSupportedException(
                    $"Not supported type of configuration: {configuration.GetType()}");
            }
        }
    }
}
