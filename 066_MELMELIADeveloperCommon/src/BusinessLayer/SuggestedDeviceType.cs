namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>Which kinds of device categorisation to suggest; None (the default) means no restriction was chosen.</summary>
    public enum SuggestedDeviceType
    {
        None,
        All,
        OnlyPassive,
        OnlyPassiveForPowerNetLinks,
        OnlyPassiveForGroundNetLinks,
        OnlyPassiveForTermRefNetLinks,
        OnlyLogic,
        OnlyTest,
        OnlyUnfitted,
        OnlyIgnored,

        // Name the designer plug-ins (065) use for OnlyPassive
        Passive = OnlyPassive,
    }
}
