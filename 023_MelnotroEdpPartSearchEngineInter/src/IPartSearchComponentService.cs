/*
 * Component lookups: details for a descriptor and revision info for a component GUID in a vault
 * come back as Tasks, while vault availability is checked synchronously.
 */
using System.Threading.Tasks;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces
{
    public interface IPartSearchComponentService
    {
        Task<ComponentDetails> GetDetailsAsync(ComponentDescriptor component);
        Task<IRevisionInfo> GetItemRevisionInfo(string componentGuid, string vaultGuid);
        bool IsVaultAvailable(string vaultGuid);
    }
}
