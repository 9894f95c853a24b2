/*
 * Declares a callback that receives the vault set from before and after a change.
 */
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain
{
    internal interface IAfsCollectionHander
    {
        void OnServerSetUpdated(ISet<VaultId> oldServersSet, ISet<VaultId> newServersSet);
    }
}
