/*
 * Holds the registration names that Config and the component's named resolves share, so both sides
 * must agree.
 */
namespace Melnotro.LayerStackManager.StandardStackup.Component
{
    internal class NamedImplementations
    {
        public const string StandardLayerSchemaProvider = "StandardLayerSchemaProvider";
        public const string StandardLayerSchemaExtensionProvider = "StandardLayerSchemaExtensionProvider";
    }
}
