using Melnotro.Edp.SupplyChain.Afs;
using Melnotro.Edp.SupplyChain.Contracts;

namespace Melnotro.Edp.SupplyChain.MelreRen
{
    /// <summary>
    /// Keeps the cloud provider on the live session of the vaults after they were refreshed.
    /// </summary>
    public static class EvsLifetimeHandler
    {
        public static void OnVaultsUpdated(ISupplyChain supplyChain, IVaultsStorage vaultsStorage)
        {
            if (supplyChain.PartManager.GetMelreRen() is AlnevioPartProvider provider && vaultsStorage is VaultsManager vaultsManager)
            {
                provider.SetLiveSession(vaultsManager.LiveSessionId);
            }
        }
    }
}
