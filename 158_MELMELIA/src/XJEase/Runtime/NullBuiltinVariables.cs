/*
 * Supplies a placeholder set of built-in variables and copies built-in variable values from one
 * IBuiltinVariables to another. NullBuiltinVariables is reached only through its shared Instance.
 * CopyTo moves across only those source properties that differ from a default or null value,
 * leaving the rest of the target as it was.
 */
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Runtime
{
    public class NullBuiltinVariables : IBuiltinVariables
    {
        /// <summary>
        /// Private, so the static Instance is the only object of this type.
        /// </summary>
        private NullBuiltinVariables() { }

        public IntValue ConntestParm { get; set; }
        public StringValue FormattedLogFilePath { get; set; }
        public StringValue LogFilePath { get; set; }
        public StringValueBuilder SerialNumber { get; set; }
        public StringValue XJPackProjectVersion { get; set; }
        public IntValue XJRunnerTestMode { get; set; }
        public StringValue XJRunnerUsername { get; set; }
        public StringValue VariantName { get; set; }

        /// <summary>
        /// Shared by every caller, and every property has a public setter, so a value assigned
        /// through Instance is seen by all its holders.
        /// </summary>
        public static readonly IBuiltinVariables Instance = new NullBuiltinVariables();
    }

    internal static class IBuiltinVariablesExtensions
    {
        /// <summary>
        /// Each check compares against a default IntValue or a value built from a null string, so
        /// an unset source property never overwrites the target; for example, a source with only
        /// LogFilePath set changes just that one property of the target.
        /// </summary>
        public static void CopyTo(this IBuiltinVariables from, IBuiltinVariables to)
        {
	    if (from.ConntestParm != new IntValue()) {
                to.ConntestParm = from.ConntestParm;
	    }
            if (from.FormattedLogFilePath != (StringValue)(string)null) {
                to.FormattedLogFilePath = from.FormattedLogFilePath;
            }
            if (from.LogFilePath != (StringValue)(string)null) {
                to.LogFilePath = from.LogFilePath;
            }
            if (from.SerialNumber != (string)null) {
                to.SerialNumber = from.SerialNumber;
            }
            if (from.XJPackProjectVersion != (StringValue)(string)null) {
                to.XJPackProjectVersion = from.XJPackProjectVersion;
            }
            if (from.XJRunnerTestMode != new IntValue()) {
                to.XJRunnerTestMode = from.XJRunnerTestMode;
            }
            if (from.XJRunnerUsername != (StringValue)(string)null) {
                to.XJRunnerUsername = from.XJRunnerUsername;
            }
            if (from.VariantName != (StringValue)(string)null) {
                to.VariantName = from.VariantName;
            }
        }
    }
}
