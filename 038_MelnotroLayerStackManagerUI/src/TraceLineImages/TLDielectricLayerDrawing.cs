using System.Windows;
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.TraceLineImages
{
    /// <summary>
    /// Visual representation of a dielectric layer
    /// </summary>
    internal class TLDielectricLayerDrawing : TLLayerDrawing
    {
        /// <summary>
        /// Creates a new instance of the layer drawing and configures default values.
        /// </summary>
        public TLDielectricLayerDrawing()
        {
            // The dielectric fill comes from a hex string, which ColorFromHTML reads as fully
            // opaque because it has six digits.
            this.FillColor = TLHelper.ColorFromHTML("#807c69");
        }
    }
}
