/*
 * Document-wide settings as saved in V1 JSON. They cover the measurement system, grid look,
 * snapping switches and distance, drawing scale, and zone labelling. They also hold sheet and
 * border colors, a default font style id, four numeric precisions, line style presets, a hatching
 * style id and the decimal separator.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    internal class DrawingDocumentOptionsData
    {
        public MeasurementSystem MeasurementSystem { get; set; }

        public bool GridVisible { get; set; }
        public double GridSize { get; set; }
        public int GridMultiplier { get; set; }
        public ColorData GridColor { get; set; }

        /// <summary>
        /// SnapEnabled sits beside five per-target snap flags, and each of them is stored
        /// independently.
        /// </summary>
        public bool SnapEnabled { get; set; }
        public bool SnapToVertices { get; set; }
        public bool SnapToLineCenters { get; set; }
        public bool SnapToCircleCenters { get; set; }
        public bool SnapToGrid { get; set; }
        public bool SnapToPrimitiveBoundaries { get; set; }
        public double SnappingDistance { get; set; }
        /// <summary>
        /// The scale is kept as two doubles in ScaleData, not as a single factor.
        /// </summary>
        public ScaleData Scale { get; set; }

        public ZoneLetterPosition ZoneLetterPosition { get; set; }

        public ZoneOrigin ZoneOrigin { get; set; }

        public bool IterateZonesAcrossSheets { get; set; }
        public ColorData SheetColor { get; set; }
        public ColorData BorderColor { get; set; }
        public int FontStyleId { get; set; }
        public int PrimaryNominalPrecision { get; set; }
        public int PrimaryTolerancePrecision { get; set; }
        public int DualNominalPrecision { get; set; }
        public int DualTolerancePrecision { get; set; }

        public LineStyleSettingsData LineStyleSettings { get; set; }
         
        public int NonFittedHatchingPatternStyleId { get; set; }
        public string DecimalSeparator { get; set; }
    }
}
