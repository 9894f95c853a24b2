/*
 * Options for a DXF import: line width and scale in points, plus font family.
 */
namespace Melnotro.Designer.PcbDrawing.Contracts
{
    public class DxfImportSettings
    {
        public double DefaultLineWidth { get; set; }
        public double PointsPerUnit { get; set; }
        public string FontFamily { get; set; }
    }
}
