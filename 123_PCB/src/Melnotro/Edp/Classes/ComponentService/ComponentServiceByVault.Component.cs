using System.Threading.Tasks;
using Melnotro.Edp.Interfaces.ComponentService.Data;
using Rt_EDMS;

namespace Melnotro.Edp.Classes.ComponentService
{
	public partial class ComponentServiceByVault
	{
		public ComponentDetails GetComponentDetail(SpecificationComponent specification)
		{
			IEDMS_Vault vault;
			string revisionGuid;
			CheckSpecification(specification, out vault, out revisionGuid);
			var component = vault.Request(vault.GetComponents, revisionGuid)?.GetFirstComponent();
			return this.GetComponentDetails(specification, vault, component);
		}

		/// <summary>
		/// Asks the vault for the component (item revision) of the given GUID.
		/// </summary>
		private async Task<IULB_Component> GetFirstComponent(IEDMS_Vault vault, string revisionGuid)
		{
			var componentsResult = await vault.RequestAsync(vault.GetComponents, revisionGuid);
			return componentsResult?.GetFirstComponent();
		}
	}
}
