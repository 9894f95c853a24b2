using MELMELIA.XJEase.Runtime;

namespace MELMELIA.XJEase.Symbols
{
    /// <summary>
    /// Names of built-in symbols
    /// </summary>
    public static class BuiltinSymbol
    {

        /// <summary>
        /// Built-in integer variable initalised at program start to enable/disable connection test feature (see <see cref="IBuiltinVariables"/>)
        /// </summary>
        public const string ConntestParm = "*CONNTEST_PARM*";

        /// <summary>
        /// Built-in string variable representing the serial number of the board being tested,
        /// if available (see <see cref="IBuiltinVariables"/>)
        /// </summary>
        public const string SerialNumber = "SERIAL_NUMBER";

    }
}
