/*
 * Signals a vault lookup failure with the fixed message "Server not found", keeping the requested
 * vault GUID.
 */
using System;

namespace Melnotro.Edp.SupplyChain.Contracts.Exceptions
{
    [Serializable]
    public class VaultNotFoundException : SupplyChainException
    {
        public string VaultGuid { get; }

        public VaultNotFoundException(string vaultGuid) : base("Server not found")
        {
            VaultGuid = vaultGuid;
        }
    }
}
