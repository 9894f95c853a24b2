/*
 * Logs in for part synchronization and returns a client for the part sync service. It discovers
 * the server's services but requires only the identity service, then signs in. It then requires
 * both a vault parameter and an allowed feature in the login result before building the client
 * from the discovered part sync URL. Each failed requirement is logged as fatal and thrown as
 * SynchronizationException.
 */
using System;
using System.Globalization;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Contracts.PlmPartSyncService;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Execution;
using ComponentSync.Core.Resources;
using NLog;

namespace ComponentSync.Core.PartSyncExecution
{
    public static class PlmPartSyncClientFactory
    {
        static readonly Logger Log = LogManager.GetLogger("PlmPartSyncClientFactory");

        public static PlmPartSyncClient LoginToServer(ServerInfo serverInfo)
        {
            var discovery = new ServiceDiscovery(serverInfo.Address);
            discovery.Discover();

            if (discovery.Ids == null)
            {
                string message = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.Synchronization_Error_IdsNotAvailable, serverInfo.Address);
                Log.Fatal(message);
                throw new SynchronizationException(message);
            }
            var idsClient = new IDSClient(discovery.Ids.ServiceUrl);

            Log.Info("Login to the server: " + serverInfo.Address);

            // The password is decrypted only when the server info marks it as encrypted.
            string password = serverInfo.IsPasswordEncrypted ? PasswordUtility.Decrypt(serverInfo.Password) : serverInfo.Password;

            var idsLoginResult = idsClient.Login(serverInfo.UserName, password);
            string sessionId = idsLoginResult.SessionId;

            Log.Debug("Checking SupplyChainCustomSources feature availability...");
            // The vault client reads the session id through a delegate each time it makes a
            // request.
            var vaultClient = new VaultClient(discovery.Vault.ServiceUrl, () => sessionId);
            var vaultInfo = vaultClient.GetVaultInfo();
            // The server must list the flag with the value True, and the user's login must allow
            // the feature. If either is missing, the login stops.
            if (!vaultInfo.Parameters.Contains("SupplyChainCustomSources=True"))
            {
                var error = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.Synchronization_Error_PartSyncFeatureIsNotSupported, serverInfo.Address);
                Log.Fatal(error);
                throw new SynchronizationException(error);
            }

            if (!idsLoginResult.AllowedFeatures.Contains("Melnotro_AFS_Custom_Part_Providers"))
            {
                string message = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.Synchronization_Error_PartSyncFeatureIsNotAllowed, serverInfo.Address);
                Log.Fatal(message);
                throw new SynchronizationException(message);
            }

            string url = discovery.PlmSync.ServiceUrl;

            // The client is built from the identity client's session id, the discovered part sync
            // URL and the fixed argument "1.0".
            var plmPartSyncClient = new PlmPartSyncClient(idsClient.SessionID, url, "1.0");
            return plmPartSyncClient;
        }
    }
}
