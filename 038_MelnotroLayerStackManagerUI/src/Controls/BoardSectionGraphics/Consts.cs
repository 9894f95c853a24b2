/*
 * Shared layout values for the board section drawings: border thicknesses, offsets, and the
 * 22-unit heights used for layer rows and info cells.
 */
namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
    public class Consts
    {
        public const double DefaultSectionOffsetX = 1;
        public const double DefaultSectionOffsetY = 1;
        public const double BorderThickness = 1;
        public const double SelectionBorderThickness = 4;
        public const double ValidationBorderThickness = 2;
        public const double DefaultLayerHeight = 22;
        public const double DefaultColumnHeaderOffset = 6;
        public const double DefaultColumnHeight = 22;
    }
}
