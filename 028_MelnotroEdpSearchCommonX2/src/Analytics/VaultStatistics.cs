/*
 * Forwards analytics calls unchanged to VaultStatisticManager through the IVaultStatictics
 * interface, passing the vault, type and either one item revision or a sequence of them.
 */
using System.Collections.Generic;
using Melnotro.Edp.Classes.DataHelpers;
using Melnotro.Edp.Search.Common.Interfaces.Analytics;

namespace Melnotro.Edp.Search.Common.X2.Analytics
{
    public sealed class VaultStatistics : IVaultStatictics
    {
        public void SendStatistic(string vaultGuid, string itemRevisionGuid, string type)
        {
            VaultStatisticManager.SendStatistic(vaultGuid, itemRevisionGuid, type);
        }

        /// <summary>
        /// The sequence is handed over as given and is never enumerated here.
        /// </summary>
        public void SendStatistic(string vaultGuid, IEnumerable<string> itemRevisionGuids, string type)
        {
            VaultStatisticManager.SendStatistic(vaultGuid, itemRevisionGuids, type);
        }
    }
}
