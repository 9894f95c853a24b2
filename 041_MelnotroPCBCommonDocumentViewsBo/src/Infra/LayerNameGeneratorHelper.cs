/*
 * Builds default names for mechanical layers and layer pairs by putting "Mechanical " before each
 * short name. The int overloads only convert the number with ToString() and delegate to the string
 * overloads.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public static class LayerNameGeneratorHelper
    {
        public static string GetLayerDefaultName(string layerShortName)
        {
            return "Mechanical " + layerShortName;
        }

        public static string GetLayerDefaultName(int layerNumber)
        {
            return GetLayerDefaultName(layerNumber.ToString());
        }

        /// <summary>
        /// For example, numbers 13 and 14 give "Mechanical 13/Mechanical 14".
        /// </summary>
        public static string GetLayerPairDefaultName(string topLayerShortName, string bottomLayerShortName)
        {
            return "Mechanical " + topLayerShortName + "/" + "Mechanical " + bottomLayerShortName;
        }

        public static string GetLayerPairDefaultName(int topLayerNumber, int bottomLayerNumber)
        {
            return GetLayerPairDefaultName(topLayerNumber.ToString(), bottomLayerNumber.ToString());
        }
    }
}
