using MELMELIA.Test.Ui;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Exposed to UI scripts under this name, so renaming or reordering members can affect scripts
    /// that use them.
    /// </summary>
    [UiScriptType("DeviceSettingsType")]
    public enum DeviceSettingsType
    {
        Test,
        Connect,
        JTAG,
        JTAGTest,
        Unfitted,
        Unknown,
        Ignored,
        Logic,
        /// <summary>
        /// Means the net/device can be excluded by user when generating a project's
        /// tests. I.E If user wants to write their own manually check for a certain
        /// device or power rail.
        /// </summary>
        Excluded
    }

    public interface IApp
    {
        /// <summary>
        /// Returns the process exit code.
        /// </summary>
        int Run();
    }
}
