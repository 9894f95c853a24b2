/*
 * Chooses between realistic colors and per-layer colors in the 3D view.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public enum ThreeDColorModeEnum
    {
        RealisticColors = 0,
        ColorByLayer = 1
    }
}
