namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    /// <summary>
    /// Values are stored as 0 and 1; do not renumber.
    /// </summary>
    public enum ViewModeEnum
    {
        TwoD = 0,
        ThreeD = 1,
        // Name the callers use for this member.
        ThreeDMode = ThreeD,
    }
}
