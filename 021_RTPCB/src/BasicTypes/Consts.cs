/*
 * Holds the shared constants of the waveform display. They cover numeric limits and defaults for
 * scaling, precision and grid divisions, and layout sizes in mils for the drawing code. Read-only
 * lookup tables turn TDeltaType and TPrimitiveId values into display text. Arrays list which
 * TViewablePrimitiveId kinds take right, left or double clicks, graphical editing, mouse events or
 * zoom at the cursor. Every member is const or static, so it is read without an instance. Several
 * sizes are derived from others at compile time, so changing a base value moves the derived ones
 * with it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

// Core consts shared by the waveform display. ALL consts used by multiple parts of the
// application should be defined here and used consistently in the code.

namespace BasicTypes
{
    public class Consts
    {
        public const int cDefaultFilteredWavesBlend = 80;
        /// <summary>
        /// Two cursors, matching the A and B cursors that every delta text in cDeltaTypeStrings
        /// refers to.
        /// </summary>
        public const int cCursorCount = 2;

        /// <summary>
        /// Limits for division size and offset. The offset range is symmetric about zero at ±1e+15.
        /// The division size range runs from 1e-24 to 1e+51 and stays positive.
        /// </summary>
        public const double cMaxDivSize = 1e+51;
        public const double cMinDivSize = 1e-24;
        public const double cMaxOffset = 1e+15;
        public const double cMinOffset = -1e+15;
        /// <summary>
        /// The default precision sits at the minimum, so the allowed range is 3 to 9 and the
        /// default is its low end.
        /// </summary>
        public const int cDefaultPrecision = 3;
        public const int cMinPrecision = 3;
        public const int cMaxPrecision = 9;
        public const double cRescaleMargin = 0.001;
        /// <summary>
        /// Both axes default to 8 divisions, inside the 4 to 12 range set by cMinimumDivisions and
        /// cMaximumDivisions.
        /// </summary>
        public const int cDefaultXDivisions = 8;
        public const int cDefaultYDivisions = 8;
        public const int cMinimumDivisions = 4;
        public const int cMaximumDivisions = 12;

        #region Drawing related constants

        // Constants used in calculating drawing primitive sizes and positions
        public const int cOnePixel_Mils = 10;
        public const int cSymbolRadius_Mils = 42;
        public const int cSymbolFieldWidth_Mils = 114;

        public const int cScrollArrowMargin_Mils = 30;
        public const int cScrollArrowWidth_Mils = 110;
        public const int cScrollArrowHeight_Mils = 180;

        public const int cWaveLegendMargin_Mils = 32;

        /// <summary>
        /// With cOnePixel_Mils at 10, the 15-pixel marker width converts to 15 × 10 = 150 mils,
        /// which is cSelectionMarkerWidth_Mils. The two values agree only while both are updated
        /// together.
        /// </summary>
        public const int cSelectionMarkerWidth_Pixels = 15;
        public const int cSelectionMarkerWidth_Mils = 150;
        public const int cSmallMargin_Mils = 60;
        public const int cFieldMargin_Mils = 100;
        public const int cRightMargin_Mils = 310;
        public const int cTopMargin_Mils = 100;
        public const int cBottomMargin_Mils = 100;
        /// <summary>
        /// Defined from cTopMargin_Mils, so it follows any change to that value, which is 100 mils
        /// now.
        /// </summary>
        public const int cStandardPlotTopMargin_Mils = cTopMargin_Mils;
        /// <summary>
        /// Cellular layout has its own, larger margins. Its left margin has a default of 830 mils
        /// and a separate minimum of 500 mils.
        /// </summary>
        public const int cCellularTopMargin_Mils = 365;
        public const int cCellularXLegendHeight_Mils = 155;
        public const int cCellularLeftMargin_Mils = 830;
        public const int cMinCellularLeftMargin_Mils = 500;
        public const int cCellularRightMargin_Mils = 625;
        public const int cCellMargin_Mils = 21;
        public const int cTableTopMargin_Mils = 105;
        public const int cTableLeftMargin_Mils = 105;

        public const int cTableRowHeight_Mils = 210;
        /// <summary>
        /// Half a table row: 210 / 2 = 105 mils. This is integer division, so an odd row height
        /// would round down.
        /// </summary>
        public const int cCursorTabWidth_Mils = cTableRowHeight_Mils / 2;
        public const int cCursorTabHeight_Mils = 155;

        public const int cWaveLabelHeight_Mils = 160;
        /// <summary>
        /// Text height is the label height less 25 mils: 160 - 25 = 135.
        /// </summary>
        public const int cWaveLabelTextHeight_Mils = cWaveLabelHeight_Mils - 25;
        public const int cWaveLabelMaxWidth_Mils = 1250;

        /// <summary>
        /// Default cell height is 520 mils, with a minimum of 310.
        /// </summary>
        public const int cDefaultCellHeight_Mils = 520;
        public const int cMinimumCellHeight_Mils = 310;

        public const int cSmallGrid_Mils = 625;
        public const int cMinorDivisions = 5;

        public const int cMinorDivisionLength_Mils = 80;
        public const int cMajorDivisionLength_Mils = 120;

        /// <summary>
        /// The standard pen is 10 mils, the same as one pixel, and the bold pen doubles it to 20.
        /// </summary>
        public const int cStandardPenWidth_Mils = 10;
        public const int cBoldPenWidth_Mils = 20;

        // Value display area margins
        public const int cMaxCursorDisplayColumns = 3;
        public const int cCursorDisplayMargin = 75;

        #endregion Drawing related constants

        /// <summary>
        /// Read-only wrapper over a dictionary with one entry for each of the seven distinct
        /// TDeltaType values. The dt names share those values, so looking up TDeltaType.dtDeltaXY
        /// returns the same text as eBminusA. A duplicate key in the initializer would make the
        /// static initialization throw, so each new delta type needs exactly one new key.
        /// </summary>
        public static readonly IReadOnlyDictionary<TDeltaType, string> cDeltaTypeStrings =
            new ReadOnlyDictionary<TDeltaType, string>(new Dictionary<TDeltaType, string>
            {
                { TDeltaType.eBminusA, "B - A" },
                { TDeltaType.eMinBtoA, "Minimum  A . . B" },
                { TDeltaType.eMaxBtoA, "Maximum  A . . B" },
                { TDeltaType.eAverageBtoA, "Average  A . . B" },
                { TDeltaType.eAcRmsBtoA, "AC RMS  A . . B" },
                { TDeltaType.eRmsBtoA, "RMS  A . . B" },
                { TDeltaType.eFrequency, "Frequency  A . . B" }
            });

        public const int cOrderCount = 26;

        /// <summary>
        /// Has one entry for each of the sixteen TPrimitiveId members, 0 through 15, so the indexer
        /// finds any defined value. A byte cast to TPrimitiveId outside that range throws
        /// KeyNotFoundException.
        /// </summary>
        public static readonly IReadOnlyDictionary<TPrimitiveId, string> cStringsForPrimitives =
            new ReadOnlyDictionary<TPrimitiveId, string>(new Dictionary<TPrimitiveId, string>
            {
                { TPrimitiveId.ePrimitive_None, "None" },
                { TPrimitiveId.ePrimitive_Wave, "Wave" },
                { TPrimitiveId.ePrimitive_XAxis, "X-Axis" },
                { TPrimitiveId.ePrimitive_YAxis, "Y-Axis" },
                { TPrimitiveId.ePrimitive_Plot, "Plot" },
                { TPrimitiveId.ePrimitive_Chart, "Chart" },
                { TPrimitiveId.ePrimitive_WaveLegend, "Wave Legend" },
                { TPrimitiveId.ePrimitive_WaveLabel, "Wave Label" },
                { TPrimitiveId.ePrimitive_ScrollArrow, "Scroll Arrow" },
                { TPrimitiveId.ePrimitive_SelectionButton, "Selection Button" },
                { TPrimitiveId.ePrimitive_ChartTitle, "ChartTitle" },
                { TPrimitiveId.ePrimitive_PlotTitle, "Plot Title" },
                { TPrimitiveId.ePrimitive_GridArea, "Grid Area" },
                { TPrimitiveId.ePrimitive_GridLines, "Grid Lines" },
                { TPrimitiveId.ePrimitive_MeasurementCursor, "Measurement Cursor" },
                { TPrimitiveId.ePrimitive_MeasurementCursorData, "Measurement Cursor Data" }
            });

        public const int cStepCount = 9;

        /// <summary>
        /// readonly fixes only the array reference; its elements can still be reassigned.
        /// Membership in one array says nothing about the others. For example, ScrollArrow is in
        /// the left-click and double-click arrays but not here, and ChartTitle appears only in the
        /// double-click array.
        /// </summary>
        public static readonly TViewablePrimitiveId[] cRightClickablePrimitives =
        {
            TViewablePrimitiveId.eViewablePrimitive_WaveLabel,
            TViewablePrimitiveId.eViewablePrimitive_StandardChart,
            TViewablePrimitiveId.eViewablePrimitive_StandardPlot,
            TViewablePrimitiveId.eViewablePrimitive_SelectionButton,
            TViewablePrimitiveId.eViewablePrimitive_StandardMeasurementCursor,
            TViewablePrimitiveId.eViewablePrimitive_StandardYAxis,
            TViewablePrimitiveId.eViewablePrimitive_CellularChart,
            TViewablePrimitiveId.eViewablePrimitive_CellularPlot,
            TViewablePrimitiveId.eViewablePrimitive_CellularMeasurementCursor,
            TViewablePrimitiveId.eViewablePrimitive_TableChart,
            TViewablePrimitiveId.eViewablePrimitive_TableWave
        };

        public static readonly TViewablePrimitiveId[] cLeftClickablePrimitives =
        {
            TViewablePrimitiveId.eViewablePrimitive_WaveLabel,
            TViewablePrimitiveId.eViewablePrimitive_ScrollArrow,
            TViewablePrimitiveId.eViewablePrimitive_SelectionButton,
            TViewablePrimitiveId.eViewablePrimitive_StandardPlot,
            TViewablePrimitiveId.eViewablePrimitive_StandardMeasurementCursor,
            TViewablePrimitiveId.eViewablePrimitive_StandardYAxis,
            TViewablePrimitiveId.eViewablePrimitive_CellularPlot,
            TViewablePrimitiveId.eViewablePrimitive_CellularMeasurementCursor,
            TViewablePrimitiveId.eViewablePrimitive_TableChart,
            TViewablePrimitiveId.eViewablePrimitive_TableWave
        };

        public static readonly TViewablePrimitiveId[] cDblClickablePrimitives =
        {
            TViewablePrimitiveId.eViewablePrimitive_ChartTitle,
            TViewablePrimitiveId.eViewablePrimitive_PlotTitle,
            TViewablePrimitiveId.eViewablePrimitive_WaveLabel,
            TViewablePrimitiveId.eViewablePrimitive_ScrollArrow,
            TViewablePrimitiveId.eViewablePrimitive_StandardPlot,
            TViewablePrimitiveId.eViewablePrimitive_StandardXAxis,
            TViewablePrimitiveId.eViewablePrimitive_StandardYAxis,
            TViewablePrimitiveId.eViewablePrimitive_CellularPlot,
            TViewablePrimitiveId.eViewablePrimitive_TableChart,
            TViewablePrimitiveId.eViewablePrimitive_TableWave
        };

        /// <summary>
        /// Both grid areas are listed here and in the mouse-event array, yet they appear in none of
        /// the three click arrays.
        /// </summary>
        public static readonly TViewablePrimitiveId[] cGraphicallyEditablePrimitives =
        {
            TViewablePrimitiveId.eViewablePrimitive_WaveLabel,
            TViewablePrimitiveId.eViewablePrimitive_SelectionButton,
            TViewablePrimitiveId.eViewablePrimitive_StandardPlot,
            TViewablePrimitiveId.eViewablePrimitive_StandardMeasurementCursor,
            TViewablePrimitiveId.eViewablePrimitive_StandardGridArea,
            TViewablePrimitiveId.eViewablePrimitive_CellularPlot,
            TViewablePrimitiveId.eViewablePrimitive_CellularMeasurementCursor,
            TViewablePrimitiveId.eViewablePrimitive_CellularGridArea,
            TViewablePrimitiveId.eViewablePrimitive_TableWave
        };

        public static readonly TViewablePrimitiveId[] cMouseEventPrimitives =
        {
            TViewablePrimitiveId.eViewablePrimitive_WaveLabel,
            TViewablePrimitiveId.eViewablePrimitive_ScrollArrow,
            TViewablePrimitiveId.eViewablePrimitive_StandardGridArea,
            TViewablePrimitiveId.eViewablePrimitive_CellularPlot,
            TViewablePrimitiveId.eViewablePrimitive_CellularGridArea,
            TViewablePrimitiveId.eViewablePrimitive_TableWave
        };

        /// <summary>
        /// Only the standard and cellular plots are listed for zoom at the cursor.
        /// </summary>
        public static readonly TViewablePrimitiveId[] cZoomAtCursorPrimitives =
        {
            TViewablePrimitiveId.eViewablePrimitive_StandardPlot,
            TViewablePrimitiveId.eViewablePrimitive_CellularPlot
        };

        public const int c_DesignationCount = 8;
        public const int c_HistSize = 150;
        public const int c_DefaultFFTSize = 128;

        public const int c_ColorCount = 15;

        /// <summary>
        /// The min start is a large positive value and the max start a large negative one. Any
        /// value within ±1e+20 is therefore below the first and above the second.
        /// </summary>
        public const double cMinValInit = 1e+20;
        public const double cMaxValInit = -1e+20;

        /// <summary>
        /// Check: 0.1 s / 86400 s per day ≈ 1.1574e-06.
        /// </summary>
        public const double cOneTenthSecond = 1.1574e-06;     // One tenth of a second in days . . .

        public const double cSmallestDataValue = 1.5e-45;
        public const double cLargestDataValue = 3.4e+38;
        public const double cYoffsetZeroRatio = 0.00001;

        /// <summary>
        /// ChartTitle is value 1, the member right after eViewablePrimitive_None, so a range
        /// beginning at this value leaves out None.
        /// </summary>
        public const TViewablePrimitiveId cFirstViewableprimitive = TViewablePrimitiveId.eViewablePrimitive_ChartTitle;
    }
}
