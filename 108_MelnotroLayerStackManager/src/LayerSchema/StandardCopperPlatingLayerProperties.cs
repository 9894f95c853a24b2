/*
 * Declares two string constants whose values equal their own names.
 */
namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class StandardCopperPlatingLayerProperties
    {
        public const string Material = "Material";
        public const string Process = "Process";
    }
}
