/*
 * Holds the process-wide vault manager that other classes read through Vaults, so Init has to run
 * before any vault lookup.
 */
using Melnotro.Edp.SupplyChain.Afs.Wrappers;

namespace Melnotro.Edp.SupplyChain.Afs
{
    public static class Config
    {
        public static IVaultsManager Vaults { get; private set; }

        public static void Init(IVaultsManager vaultsManager)
        {
            Vaults = vaultsManager;
        }
    }
}
