/*
 * Gives read-write access to the runtime's built-in values: the connection-test parameter, the log
 * paths, the serial number, the project version and variant, and the runner's mode and user. Only
 * SerialNumber is a StringValueBuilder rather than a StringValue.
 */
using MELMELIA.Common.XJInteger;


namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// Interface for built-in variables
    /// </summary>
    public interface IBuiltinVariables
    {
        IntValue          ConntestParm  { get; set; }
        StringValue       FormattedLogFilePath  { get; set; }
        StringValue       LogFilePath   { get; set; }
        StringValueBuilder       SerialNumber  { get; set; }

        StringValue XJPackProjectVersion { get; set; }
        StringValue VariantName { get; set; }

        IntValue    XJRunnerTestMode  { get; set; }
        StringValue XJRunnerUsername  { get; set; }
    }
}
