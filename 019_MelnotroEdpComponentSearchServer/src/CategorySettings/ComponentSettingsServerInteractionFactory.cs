/*
 * Builds ComponentSettingsServerInteraction objects for an AFS connection, either synchronously or
 * after awaiting the session id. Both paths pass in the same shared AfsComponentService, and the
 * session id is read from the connection once, when the interaction is created.
 */
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings;
using Melnotro.Edp.Search.Common.AFS;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.X2;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.CategorySettings
{
    public class ComponentSettingsServerInteractionFactory : IComponentSettingsServerInteractionFactory
    {
        /// <summary>
        /// Static, so every interaction from every factory instance shares this one service, built
        /// once for the type.
        /// </summary>
        private static readonly IAfsComponentService AfsComponentService = new AfsComponentService(new SpecialFolderProvider());

        public IComponentSettingsServerInteraction GetSettingsServerInteraction(IAfsConnectionInfo connectionInfo)
        {
            var componentSettingsServerInteraction =
                new ComponentSettingsServerInteraction(
                    connectionInfo,
                    AfsComponentService,
                    connectionInfo.GetSessionId());

            return componentSettingsServerInteraction;
        }

        public async Task<IComponentSettingsServerInteraction> GetSettingsServerInteractionAsync(IAfsConnectionInfo connectionInfo)
        {
            // ConfigureAwait(false) lets the rest of the method continue without returning to the
            // caller's synchronization context.
            var sessionId = await connectionInfo.GetSessionIdAsync().ConfigureAwait(false);
            var componentSettingsServerInteraction =
                new ComponentSettingsServerInteraction(
                    connectionInfo,
                    AfsComponentService,
                    sessionId);

            return componentSettingsServerInteraction;
        }
    }

}
