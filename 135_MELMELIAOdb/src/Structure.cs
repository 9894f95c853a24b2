/*
 * Builds backslash-separated relative paths inside the archive from step, layer and symbol names,
 * inserted as given. Layer files all sit under steps\{step}\layers\{layer}.
 */
namespace MELMELIA.Odb
{
    // Contains constants used to build paths to files in the odb++ archive.
    //
    // See ODB++ Design Format Specification, Appendix - Misc/fonts, pg 162 for
    // a diagram and description of the folder structure.
    internal static class Structure
    {
        public static string GetEdaDataFile(string stepName)
        {
            return $@"steps\{stepName}\eda\data";
        }

        public static string GetStepHdrFile(string stepName)
        {
            return $@"steps\{stepName}\stephdr";
        }

        public static string GetStepProfileFile(string stepName)
        {
            return $@"steps\{stepName}\profile";
        }

        public static string GetLayerDirectory(string stepName, string layerName)
        {
            return $@"steps\{stepName}\layers\{layerName}";
        }

        /// <summary>
        /// Index 0 gives the plain components file, and any other index is appended, so index 2
        /// gives components2.
        /// </summary>
        public static string GetLayerComponentsFile(string stepName,
            string layerName, int index = 0)
        {
            return GetLayerDirectory(stepName, layerName) + "\\components" +
                (index == 0 ? "" : index.ToString());
        }

        public static string GetLayerFeaturesFile(string stepName, string layerName)
        {
            return GetLayerDirectory(stepName, layerName) + @"\features";
        }

        public static string GetLayerPictureFile(string stepName, string layerName)
        {
            // ImageLayerWriter places the image file itself in this same directory, next to
            // picture.
            return GetLayerDirectory(stepName, layerName) + @"\picture";
        }

        public static string GetUserDefinedSymbolFeaturesFile(string symbolName)
        {
            return $@"symbols\{symbolName}\features";
        }

        public const string MatrixFile = @"matrix\matrix";
        public const string MiscInfoFile = @"misc\info";
        public const string StandardFontFile = @"fonts\standard";
    }
}
