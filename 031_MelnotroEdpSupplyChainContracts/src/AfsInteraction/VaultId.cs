using System;

namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction
{
    /// <summary>
    /// Identifies a connected vault: an enterprise vault by its GUID (ignoring case), or the content
    /// vault.
    /// </summary>
    public sealed class VaultId : IEquatable<VaultId>
    {
        public static VaultId ContentVault { get; } = new VaultId(null, true);

        private VaultId(string vaultGuid, bool isContentVault)
        {
            VaultGuid = vaultGuid;
            IsContentVault = isContentVault;
        }

        public string VaultGuid { get; }

        public bool IsContentVault { get; }

        public static VaultId FromGuid(string vaultGuid)
        {
            if (string.IsNullOrEmpty(vaultGuid))
            {
                throw new ArgumentException("A vault GUID is required.", nameof(vaultGuid));
            }

            return new VaultId(vaultGuid, false);
        }

        public bool Equals(VaultId other)
        {
            return other != null && IsContentVault == other.IsContentVault && string.Equals(VaultGuid, other.VaultGuid, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VaultId);
        }

        public override int GetHashCode()
        {
            return IsContentVault ? 1 : StringComparer.OrdinalIgnoreCase.GetHashCode(VaultGuid);
        }

        public override string ToString()
        {
            return IsContentVault ? "ContentVault" : VaultGuid;
        }
    }
}
