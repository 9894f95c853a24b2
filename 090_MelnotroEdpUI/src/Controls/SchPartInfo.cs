/*
 * Describes one part of a schematic symbol: its index, display name and painter info.
 */
using Melnotro.Edp.UI.Classes;

namespace Melnotro.Edp.UI.Controls
{
    public class SchPartInfo
    {
        public int PartIndex { get; set; }

        public string PartName { get; set; }

        public PainterInfo PainterInfo { get; set; }
    }
}
