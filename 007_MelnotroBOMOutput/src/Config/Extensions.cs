/*
 * Turns a general configuration into one string and back through a temporary ParameterList, so it
 * can be stored under a single key.
 */
using System;
using Melnotro.ActiveBOM.Options;

namespace Melnotro.BOM.Output.Config
{
    internal static class Extensions
    {
        public static String AsString(this IGeneralConfiguration generalConfiguration)
        {
            IParameterList parameters = new ParameterList();
            generalConfiguration.AsExportable<IParameterList>().ExportTo(parameters);
            return parameters.AsString(false, false, '"', false);
        }

        public static void FromString(this IGeneralConfiguration generalConfiguration, String str)
        {
            // Parses with false and '"', matching the arguments AsString writes with.
            var parameters = ParameterList.FromString(str, false, '"');
            generalConfiguration.AsImportable<IParameterList>().ImportFrom(parameters);
        }
    }
}
