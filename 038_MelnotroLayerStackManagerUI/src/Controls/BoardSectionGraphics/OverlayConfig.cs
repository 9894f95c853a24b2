/*
 * Plain settings objects for board-section overlays. Each holds a path geometry with a Left/Top
 * position, and the validation variant adds criticality and a reason text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Melnotro.LayerStackManager.Configuration;
using Melnotro.LayerStackManager.Element;
using Melnotro.LayerStackManager.Failures;
using Melnotro.LayerStackManager.UI.Interfaces.Geometry.BoardSections;

namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
    public class OverlayConfig
    {
        public PathGeometry Geometry { get; set; }
        /// <summary>
        /// The overlay renderers' settings constructors read only Geometry from these objects.
        /// </summary>
        public double Left { get; set; }
        public double Top { get; set; }
    }

    public class ValidationOverlayConfig : OverlayConfig
    {
        public bool IsCritical { get; set; }
        public string Reason { get; set; }

    }
}
