/*
 * Converts a string to a boolean: any integer parses as true unless it is zero, and otherwise only
 * a case-insensitive "true" counts.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class DelphiUtils
    {
        public static bool StrToBool(string str)
        {
            if (int.TryParse(str, out int nValue)) return nValue != 0;
            return "true".Equals(str, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
