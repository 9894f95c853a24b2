/*
 * Exposes one shared IVaultHelperService instance, created when the type is first used.
 */
using Melnotro.Edp.Classes.DataHelpers;
using Melnotro.Edp.Interfaces.DataHelpers;

namespace Melnotro.ActiveBOM.Server.Common
{
    public static class VaultHelper
    {
        public static IVaultHelperService Instance { get; } = new VaultHelperService();
    }
}
