namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto
{
    /// <summary>
    /// A vault component by GUID; Type tells what the GUID names.
    /// </summary>
    public class ComponentInfo
    {
        public enum ComponentType
        {
            Unknown,
            Item,
            Revision,
            LibraryComponent,
            ManufacturerPart
        }

        public ComponentType Type { get; }

        public string Guid { get; }

        public string VaultGuid { get; }

        public ComponentInfo(ComponentType type, string guid, string vaultGuid)
        {
            Type = type;
            Guid = guid;
            VaultGuid = vaultGuid;
        }
    }
}
