/*
 * Supplies colors for the footprint preview from theme colors under the PcbFootprintPreviewColors
 * element. Each theme color is converted from a System.Drawing color to a WPF color, and a fixed
 * color is used when the theme lacks the entry. Bank colors cycle through numbered theme entries,
 * and each instance keeps its own position in that cycle.
 */
using System.Windows.Media;
using D = DXP.DxpThemeManager;

namespace FPGA.PinMapper.ViewModel.FpgaInfo
{
    internal class Colorizer
    {
        private const string PcbFootprintPreviewColorsElementName = "PcbFootprintPreviewColors";
        private int currentBankColorIndex;

        internal Colorizer()
        {
        }

        private static Color ToColor(System.Drawing.Color color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        private static Color FromHtml(string htmlColor)
        {
            return ToColor(System.Drawing.ColorTranslator.FromHtml(htmlColor));
        }

        /// <summary>
        /// On failure the out color is Transparent.
        /// </summary>
        private static bool GetElementColor(string elementName, string colorName, out Color color)
        {
            if (D.GetElementColor(elementName, colorName, out var drawingColor))
            {
                color = ToColor(drawingColor);
                return true;
            }

            color = Colors.Transparent;
            return false;
        }

        internal static Color GetDefaultPinColor()
        {
            return GetElementColor(PcbFootprintPreviewColorsElementName, "PinColor", out var color) ? color : Colors.Gray;
        }

        internal static Color GetIoPinColor()
        {
            return GetElementColor(PcbFootprintPreviewColorsElementName, "IoPinColor", out var color) ? color : FromHtml("#C0A15A");
        }

        internal static Color GetDiffPairColor()
        {
            return GetElementColor(PcbFootprintPreviewColorsElementName, "DiffPairColor", out var color) ? color : FromHtml("#C0A15A");
        }

        private static bool GetBankColor(int colorIndex, out Color color)
        {
            return GetElementColor(PcbFootprintPreviewColorsElementName, $"BankColor_{colorIndex}", out color);
        }

        /// <summary>
        /// The index starts at zero, so the first call reads BankColor_1. Example: with BankColor_1
        /// to BankColor_3 defined, calls return entries 1, 2 and 3, then the lookup of 4 fails and
        /// wraps to 1. If BankColor_1 is also missing, the result is Transparent.
        /// </summary>
        internal Color GetNextBankColor()
        {
            currentBankColorIndex++;

            if (!GetBankColor(currentBankColorIndex, out var bankColor))
            {
                currentBankColorIndex = 1;
                GetBankColor(currentBankColorIndex, out bankColor);
            }

            return bankColor;
        }
    }
}
