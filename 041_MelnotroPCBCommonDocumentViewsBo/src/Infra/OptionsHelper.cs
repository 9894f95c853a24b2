/*
 * Serializes a dictionary of named boolean options to and from one string such as "A=1|B=0". It
 * also exposes whether the rigid-flex additional layers product feature is on, which BoardModel
 * reads when adding mechanical pairs.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    internal static class OptionsHelper
    {
        public static string ToOptionsString(this Dictionary<string, bool> parameters)
        {
            return string.Join("|", parameters.Select(parameter => $"{parameter.Key}={(parameter.Value ? "1" : "0")}"));
        }

        /// <summary>
        /// Only updates keys already in the dictionary. Unknown keys, entries without exactly one
        /// '=', and a null or empty string are ignored. Any value other than "1" reads as false.
        /// </summary>
        public static void FromOptionsString(this Dictionary<string, bool> parameters, string parametersString)
        {
            if (string.IsNullOrEmpty(parametersString))
            {
                return;
            }

            foreach (var parameterStr in parametersString.Split('|'))
            {
                var keyValue = parameterStr.Split('=');
                if (keyValue.Length == 2 && parameters.ContainsKey(keyValue[0]))
                {
                    parameters[keyValue[0]] = keyValue[1] == "1";
                }
            }
        }

        /// <summary>
        /// Evaluated once, when the class is first used, so later changes to product features are
        /// not seen.
        /// </summary>
        private static readonly bool useAdditionalLayers = EDP.GlobalVars.ProductFeatures != null && EDP.GlobalVars.ProductFeatures.GetPCBFeatures() != null && EDP.GlobalVars.ProductFeatures.GetPCBFeatures().RigidFlexAdditionalLayers();

        public static bool UseAdditionalLayers => useAdditionalLayers;
    }
}
