using System;
using Rt_EDMS;

namespace Melnotro.Edp.Classes.Vault
{
    /// <summary>
    /// Helper class for work CPS Vault.
    /// </summary>
    public static class VaultUtils
    {
        /// <summary>
        /// Gets vault instance.
        /// </summary>
        public static IEDMS_Vault GetVaultByGuid(string vaultGuid)
        {
            // Throws a plain Exception carrying the reason text when no vault matches.
            if (TryGetVaultByGuid(vaultGuid, out var vault, out var reason))
                return vault;

            throw new Exception(reason);
        }

        public static bool TryGetVaultByGuid(string vaultGuid, out IEDMS_Vault vault, out string reason)
        {
            // The content vault GUID is compared case-insensitively; any other GUID must be the
            // enterprise vault.
            if (string.Equals(VaultExtensions.ContentVaultGuid, vaultGuid, StringComparison.OrdinalIgnoreCase))
            {
                // Content vault.
                var connectionResult = VaultExtensions.GetCloudVaultConnectionResult();
                if (!connectionResult.IsConnected)
                {
                    {
                        vault = null;
                        reason = $"No connection to Melnotro Content Vault ({connectionResult.Status})";
                        return false;
                    }
                }

                // On success reason is an empty string, never null.
                reason = string.Empty;
                vault = connectionResult.Vault;
                return true;
            }

            // Only the single enterprise vault is considered, so a GUID for any other server vault
            // fails.
            var enterpriseVault = EDP.Utils.GetDXPServerManager().GetEnterpriseVault();
            if (enterpriseVault == null)
            {
                vault = null;
                reason = $"No connection to server";
                return false;
            }

            // Same message as the null case, so callers can't tell a wrong GUID from no server.
            if (!string.Equals(enterpriseVault.GetVaultGUID(), vaultGuid, StringComparison.OrdinalIgnoreCase))
            {
                vault = null;
                reason = $"No connection to server";
                return false;
            }

            reason = string.Empty;
            vault = enterpriseVault;
            return true;
        }

        /// <summary>
        /// Offline means neither the content vault nor connected to an enterprise vault.
        /// </summary>
        public static bool IsOfflineVaultMode(string vaultGuid)
        {
            return !IsContentVault(vaultGuid) && !IsConnectedToEnterpriseVault();
        }

        /// <summary>
        /// Determine whatever vault is content vault or not.
        /// </summary>
        public static bool IsContentVault(string vaultGuid)
        {
            // The null-conditional treats a missing vault manager the same as an unknown vault.
            var vault = EDP.Utils.GetVaultManager()?.GetInstalledVaultByGUID(vaultGuid);
            // If vault is null
            // Then it's offline mode.
            // So need to compare guid with guid of content vault.
            if (vault == null)
                return vaultGuid == VaultExtensions.ContentVaultGuid;
            return vault.IsContentVault();
        }

        /// <summary>
        /// Determine whether there is a connection to the enterprise vault.
        /// </summary>
        public static bool IsConnectedToEnterpriseVault()
        {
            return EDP.Utils.GetDXPServerManager()?.GetEnterpriseVault() != null;
        }
    }
}
