using MELMELIA.Common;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>
    /// Which kinds of device categorisation to suggest; None (the default) means no restriction was chosen. The output
    /// format of a restriction is what the suggestion dialog's title names it by.
    /// </summary>
    public enum SuggestedDeviceType
    {
        None,
        [OutputFormat("All")] All,
        [OutputFormat("Passive")] OnlyPassive,
        [OutputFormat("Power Net Links")] OnlyPassiveForPowerNetLinks,
        [OutputFormat("Ground Net Links")] OnlyPassiveForGroundNetLinks,
        [OutputFormat("Termination Net Links")] OnlyPassiveForTermRefNetLinks,
        [OutputFormat("Logic")] OnlyLogic,
        [OutputFormat("Test")] OnlyTest,
        [OutputFormat("Unfitted")] OnlyUnfitted,
        [OutputFormat("Ignored")] OnlyIgnored,

        // Name the designer plug-ins (065) use for OnlyPassive
        [OutputFormat("Passive")] Passive = OnlyPassive,
    }
}
