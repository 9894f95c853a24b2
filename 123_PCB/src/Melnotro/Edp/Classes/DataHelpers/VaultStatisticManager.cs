/*
 * Sends typed usage statistics for item revisions to a vault. It gets the vault through a new
 * VaultHelperService and uses the vault's IEDMS_VaultStatistic interface. If the vault is not
 * found or does not implement that interface, nothing is sent.
 */
using Melnotro.Edp.Classes.Utils;
using Rt_EDMS;
using System.Collections.Generic;

namespace Melnotro.Edp.Classes.DataHelpers
{
    public class VaultStatisticManager
    {
        public static void SendStatistic(string vaultGuid, string itemRevisionGuid, string type)
        {
            var vaultStatisticManager = GetVaultStatistic(vaultGuid);
            vaultStatisticManager?.SendTypedStatisticUseItemRevision(itemRevisionGuid, type);
        }

        /// <summary>
        /// Resolves the vault once and sends one statistic per revision GUID; an empty sequence
        /// sends nothing.
        /// </summary>
        public static void SendStatistic(string vaultGuid, IEnumerable<string> itemRevisionGuids,
            string type)
        {
            var vaultStatisticManager = GetVaultStatistic(vaultGuid);
            if (vaultStatisticManager == null)
            {
                return;
            }

            foreach (var itemRevisionGuid in itemRevisionGuids)
            {
                vaultStatisticManager.SendTypedStatisticUseItemRevision(itemRevisionGuid, type);
            }
        }

        /// <summary>
        /// A new helper is created on each call, so the vault manager DLL handle is not shared
        /// between calls.
        /// </summary>
        private static IEDMS_VaultStatistic GetVaultStatistic(string vaultGuid)
        {
            return new VaultHelperService().GetVaultByGUID(vaultGuid) as IEDMS_VaultStatistic;
        }
    }
}
