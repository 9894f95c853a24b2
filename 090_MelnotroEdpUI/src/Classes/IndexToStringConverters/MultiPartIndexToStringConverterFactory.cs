using Rt_Schematic;

namespace Melnotro.Edp.UI.Classes.IndexToStringConverters
{
    /// <summary>
    /// Names the parts of a multi-part symbol the way the schematic preferences say: by letter
    /// (A, B, ...) or by number (1, 2, ...). Letters when the schematic server is not running.
    /// </summary>
    public static class MultiPartIndexToStringConverterFactory
    {
        public static IIndexToStringConverter Create()
        {
            var method = SCH.GlobalVars.SchServer?.GetState_SchPreferences()?.Get_MultiPartNamingMethod() ?? Consts.cMultiPartNameByAlpha;
            return method == Consts.cMultiPartNameByNumber
                ? new NumericIndexToStringConverter()
                : new AlphaIndexToStringConverter();
        }
    }
}
