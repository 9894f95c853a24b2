namespace Melnotro.Edp.PartSource.Melnotro.PartSource
{
    /// <summary>
    /// Kind of part source as the part catalog stores it; SdkPowered sources are served through
    /// the part data service, the value of PartSourceType.Alnevio.
    /// </summary>
    public enum PartSourceTypes : byte
    {
        SdkPowered = 1
    }
}
