/*
 * Registers the PE-specific services in the component container. The layer schema provider and the
 * schema extension provider are registered under the names from NamedImplementations, which the
 * component later resolves by those names. The document services provider is registered without a
 * name.
 */
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Composition;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.PEStackup.Services;
using Melnotro.LayerStackManager.Services;


namespace Melnotro.LayerStackManager.PEStackup.Component.Configuration
{
	internal static class Config
	{
		public static void SetupComponentContainer(PEStackupTechnologyComponent component, IDIContainer container)
		{

			container.Configure(config =>
			{
				config.RegisterType<ILayerSchemaProvider, PELayerSchemaProvider>(named: NamedImplementations.PELayerSchemaProvider);
				config.RegisterType<ILayerSchemaExtensionProvider, PELayerSchemaExtensionProvider>(named: NamedImplementations.PELayerSchemaExtensionProvider);

				config.RegisterType<IStackupDocumentServicesProvider, PEDocumentServicesProvider>();
			});


		}
	}
}
