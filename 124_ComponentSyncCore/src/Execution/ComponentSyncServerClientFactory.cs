/*
 * Logs a user in to a server for component synchronization and hands back a client only after the
 * server has passed every check. LoginToServer discovers the server's services and requires three
 * of them. It then signs in through the identity service, checks a vault parameter and the login's
 * allowed-feature list, and builds the client from the session id and the discovery result. Each
 * failed check logs a fatal message and throws SynchronizationException, so callers get either a
 * ready client or that exception.
 */
using System.Globalization;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Contracts.ElectronicsInformationSystemService;
using Melnotro.Sdk.DxpAppServer.Contracts.LibrariesService;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Resources;
using NLog;

namespace ComponentSync.Core.Execution
{
    public class ComponentSyncServerClientFactory: IComponentSyncServerClientFactory
    {
        /// <summary>
        /// Logs under the name ComponentSyncExecutor rather than under this class's own name.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger("ComponentSyncExecutor");

        public IComponentSyncServerClient LoginToServer(ServerInfo serverInfo)
        {
            // ReSharper disable PossibleNullReferenceException
            var discovery = new ServiceDiscovery(serverInfo.Address);
            discovery.Discover();

            // All three required services are checked before any credentials are sent, so a server
            // that lacks one fails without a login attempt.
            if (discovery.Eis == null)
            {
                string message = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.Synchronization_Error_EisNotAvailable, serverInfo.Address);
                log.Fatal(message);
                throw new SynchronizationException(message);
            }
            if (discovery.Eds == null)
            {
                string message = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.Synchronization_Error_EdsNotAvailable, serverInfo.Address);
                log.Fatal(message);
                throw new SynchronizationException(message);
            }
            if (discovery.Ids == null)
            {
                string message = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.Synchronization_Error_IdsNotAvailable, serverInfo.Address);
                log.Fatal(message);
                throw new SynchronizationException(message);
            }

            var idsClient = new IDSClient(discovery.Ids.ServiceUrl);

            log.Info("Login to the server: " + serverInfo.Address);
            // Stored passwords may be encrypted, and the value is decrypted only when the flag is
            // set, before it goes to the identity service.
            string password = serverInfo.IsPasswordEncrypted ? PasswordUtility.Decrypt(serverInfo.Password) : serverInfo.Password;
            var idsLoginResult = idsClient.Login(serverInfo.UserName, password);
            string sessionId = idsLoginResult.SessionId;

            log.Debug("Checking DBLibSyncSupport feature availability...");
            // The vault client reads the session id through a delegate, so its requests use the id
            // from the login just made.
            var vaultClient = new VaultClient(discovery.Vault.ServiceUrl, () => sessionId);
            var vaultInfo = vaultClient.GetVaultInfo();
            // There are two separate gates. The server must list the flag with the value True in
            // its vault parameters, and the user's login must then list the feature as allowed.
            if (!vaultInfo.Parameters.Contains("DBLibSyncSupport=True"))
            {
                var error = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.Synchronization_Error_ComponentSyncFeatureIsNotSupported, serverInfo.Address);
                log.Fatal(error);
                throw new SynchronizationException(error);
            }
            if (!idsLoginResult.AllowedFeatures.Contains("Melnotro_AFS_PLM_Integration_Library"))
            {
                string message = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.Synchronization_Error_ComponentSyncFeatureIsNotAllowed, serverInfo.Address);
                log.Fatal(message);
                throw new SynchronizationException(message);
            }
            return new ComponentSyncServerClient(sessionId, discovery, serverInfo.IsCloud);
        }
    }
}
