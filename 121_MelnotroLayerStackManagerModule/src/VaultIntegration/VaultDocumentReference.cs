/*
 * A plain holder for a vault document's identifiers, kept as strings, and its display name.
 */
namespace Melnotro.LayerStackManager.Module.VaultIntegration
{
    internal class VaultDocumentReference
    {
        public string VaultGuid { get; set; }
        public string ItemGuid { get; set; }
        public string RevisionGuid { get; set; }
        public string DisplayName { get; set; }
    }
}
