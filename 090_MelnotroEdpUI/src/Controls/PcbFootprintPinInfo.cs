using System.Windows.Media;

namespace Melnotro.Edp.UI.Controls
{
    /// <summary>
    /// The colour a footprint pin is drawn with.
    /// </summary>
    public class PcbFootprintPinInfo
    {
        public PcbFootprintPinInfo(string pinName, Color pinColor)
        {
            PinName = pinName;
            PinColor = pinColor;
        }

        public string PinName { get; }

        public Color PinColor { get; }
    }

    /// <summary>
    /// How selected pins are filled in the footprint preview.
    /// </summary>
    public class PinSelectionStyle
    {
        public PinSelectionFillStyle FillStyle { get; set; }

        public Color Color { get; set; }
    }
}
