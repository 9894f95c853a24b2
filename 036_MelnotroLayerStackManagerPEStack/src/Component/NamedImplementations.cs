/*
 * Holds the registration names that link Config's registrations to the component's named
 * resolutions.
 */
namespace Melnotro.LayerStackManager.PEStackup.Component
{
	internal class NamedImplementations
	{
		public const string PELayerSchemaProvider = nameof(PELayerSchemaProvider);
		public const string PELayerSchemaExtensionProvider = nameof(PELayerSchemaExtensionProvider);
	}
}
