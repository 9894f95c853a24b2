/*
 * Two-state single layer mode switch, with off as 0 and on as 1.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public enum SingleLayerModeEnum
    {
        Off = 0,
        On = 1
    }
}
