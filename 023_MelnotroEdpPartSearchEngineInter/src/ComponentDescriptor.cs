namespace Melnotro.Edp.PartSearch.Engine.Interfaces
{
    /// <summary>
    /// Names a component to look up: by component or revision GUID in a vault, or in the content
    /// vault.
    /// </summary>
    public class ComponentDescriptor
    {
        public enum ComponentType
        {
            Component,
            Revision,
            Vault,
            ContentVault
        }

        public ComponentType Type { get; set; }

        public string Guid { get; set; }

        public string VaultGuid { get; set; }
    }
}
