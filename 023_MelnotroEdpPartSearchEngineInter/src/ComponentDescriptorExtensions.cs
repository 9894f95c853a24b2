using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces
{
    public static class ComponentDescriptorExtensions
    {
        /// <summary>
        /// The supply chain's description of the same component: a revision stays a revision,
        /// anything else names the vault item.
        /// </summary>
        public static ComponentInfo ToComponentInfo(this ComponentDescriptor component)
        {
            var type = component.Type == ComponentDescriptor.ComponentType.Revision
                ? ComponentInfo.ComponentType.Revision
                : ComponentInfo.ComponentType.Item;
            return new ComponentInfo(type, component.Guid, component.VaultGuid);
        }
    }
}
