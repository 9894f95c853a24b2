/*
 * Declares the shared enums and the TCoord point struct used across the waveform display and its
 * commands. Every enum here has byte as its underlying type, so values run from 0 to 255. Members
 * without an explicit value number upward from 0 in declaration order. Some enums add extra names
 * that share a value with an existing member, and a few add new values under caller names. The
 * Consts tables and arrays are keyed or filled by these enums, so the two must stay in step.
 */
using System.Runtime.InteropServices;

namespace BasicTypes
{
    /// <summary>
    /// cvSweeps is a third distinct value, 2, not another name for ePlot.
    /// </summary>
    public enum TChartView : byte
    {
        eAllPlots,
        ePlot,
        // Names the callers use for these members.
        cvSweeps = 2,
    }

    /// <summary>
    /// Forty-six commands numbered 0 to 45 by position. Inserting one in the middle shifts the
    /// value of every command after it.
    /// </summary>
    public enum TCommandType : byte
    {
        eAbortSimulation,
        eAddPlot,
        eAddWaveToPlot,
        eAddYAxis,
        eChartSettings,
        eClear,
        eCreateFFTChart,
        eCopy,
        eCopyToClip,
        eCopyToClipAsText,
        eCrossProbeChoose,
        eCrossProbeNotify,
        eCursorA,
        eCursorB,
        eCut,
        eDelete,
        eDeleteChart,
        eDuplicateChart,
        eEditWaveform,
        eExportChart,
        eExportPlot,
        eExportWaveform,
        eFitWaveforms,
        eFormatWave,
        eImportWaveforms,
        eInsertPlot,
        eModifyWaveColors,
        eMoveWaveCursor,
        eNewChart,
        ePaste,
        ePlotSettings,
        ePrintDocument,
        eRecallWaveform,
        eRemoveWave,
        eRemovePlot,
        eRemoveYAxis,
        eClearFilter,
        eScroll,
        eSetCurrentAnalysis,
        eSetupDocumentOptions,
        eSetupPrinter,
        eSetupScaling,
        eSourceData,
        eStoreWaveform,
        eYAxisSettings,
        eZoom
    }

    /// <summary>
    /// Sequential layout with 8-byte packing places X at offset 0 and Y at offset 8, 16 bytes in
    /// all. Swapping the fields changes the marshaled layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TCoord
    {
        public double X;
        public double Y;
    }

    /// <summary>
    /// The dt names below share values with the e names, so a single value such as 0 is named by
    /// both eBminusA and dtDeltaXY. ToString on such a value may return any of its names, so
    /// compare values rather than strings.
    /// </summary>
    public enum TDeltaType : byte
    {
        eBminusA,
        eMinBtoA,
        eMaxBtoA,
        eAverageBtoA,
        eAcRmsBtoA,
        eRmsBtoA,
        eFrequency,
        // Names the callers use for these members. The sim data panel (048) labels its
        // between-cursor rows through these: delta XY is B - A, mean is the average, the RMS row
        // subtracts the mean (AC RMS), the "integral" row is the plain RMS, rate is the frequency.
        dtBMinusA = eBminusA,
        dtMin = eMinBtoA,
        dtMax = eMaxBtoA,
        dtAvg = eAverageBtoA,
        dtACRMS = eAcRmsBtoA,
        dtRMS = eRmsBtoA,
        dtFreq = eFrequency,
        dtDeltaXY = eBminusA,
        dtDeltaMinY = eMinBtoA,
        dtDeltaMaxY = eMaxBtoA,
        dtDeltaMeanY = eAverageBtoA,
        dtDeltaRMSY = eAcRmsBtoA,
        dtDeltaIntegralY = eRmsBtoA,
        dtDeltaRate = eFrequency,
    }

    public enum TGenerationType : byte
    {
        eSine,
        ePulse
    }

    public enum TGridLineType : byte
    {
        eGridLine_MajorX,
        eGridLine_MajorY,
        eGridLine_MinorX,
        eGridLine_MinorY
    }

    /// <summary>
    /// eHitTest_Fail is 0, so an unset THitTestResult reads as a failed hit test.
    /// </summary>
    public enum THitTestResult : byte
    {
        eHitTest_Fail,
        eHitTest_NoAction,
        eHitTest_Drag,
        eHitTest_Move_Horizontal,
        eHitTest_Zoom_Window,
        eHitTest_Resize_Vertical
    }

    /// <summary>
    /// pmNone is 0, the default for an unset field.
    /// </summary>
    public enum TPopupMenuType : byte
    {
        pmNone,
        pmTableWave,
        pmTableChart,
        pmChartTab,
        pmWaveLabel,
        pmMeasurementCursor,
        pmYAxis,
        pmChart
    }

    /// <summary>
    /// Sixteen members, 0 to 15; Consts.cStringsForPrimitives holds text for each of them.
    /// </summary>
    public enum TPrimitiveId : byte
    {
        ePrimitive_None,
        ePrimitive_Wave,
        ePrimitive_XAxis,
        ePrimitive_YAxis,
        ePrimitive_Plot,
        ePrimitive_Chart,
        ePrimitive_WaveLegend,
        ePrimitive_WaveLabel,
        ePrimitive_ScrollArrow,
        ePrimitive_SelectionButton,
        ePrimitive_ChartTitle,
        ePrimitive_PlotTitle,
        ePrimitive_GridArea,
        ePrimitive_GridLines,
        ePrimitive_MeasurementCursor,
        ePrimitive_MeasurementCursorData
    }

    /// <summary>
    /// smLog and smLogarithmic are both 1, the same value as eLog.
    /// </summary>
    public enum TScaleMode : byte
    {
        eLinear,
        eLog,
        // Names the callers use for these members.
        smLinear = eLinear,
        smLog = eLog,
        smLogarithmic = eLog,
    }

    public enum TScrollArrowDirection : byte
    {
        eScrollUp,
        eScrollDown
    }

    public enum TScrollDirection : byte
    {
        eChartLeft,
        eChartRight,
        eCursorLeft,
        eCursorRight,
        eWaveUp,
        eWaveDown,
        eVertTop,
        eVertBottom,
        eHorzTop,
        eHorzBottom,
        eHorzLineUp,
        eHorzLineDown,
        eVertLineUp,
        eVertLineDown,
        eHorzPageUp,
        eHorzPageDown,
        eVertPageUp,
        eVertPageDown
    }

    /// <summary>
    /// Twenty-eight members, 0 to 27. The Consts arrays name them, so reordering keeps those arrays
    /// correct but changes the number behind each member.
    /// </summary>
    public enum TViewablePrimitiveId : byte
    {
        eViewablePrimitive_None,
        eViewablePrimitive_ChartTitle,
        eViewablePrimitive_WaveLegend,
        eViewablePrimitive_PlotTitle,
        eViewablePrimitive_WaveLabel,
        eViewablePrimitive_ScrollArrow,
        eViewablePrimitive_SelectionButton,
        eViewablePrimitive_MeasurementCursorData,
        eViewablePrimitive_StandardChart,
        eViewablePrimitive_StandardPlot,
        eViewablePrimitive_StandardWave,
        eViewablePrimitive_StandardMeasurementCursor,
        eViewablePrimitive_StandardGridArea,
        eViewablePrimitive_StandardGridlines,
        eViewablePrimitive_StandardXAxis,
        eViewablePrimitive_StandardYAxis,
        eViewablePrimitive_CellularChart,
        eViewablePrimitive_CellularPlot,
        eViewablePrimitive_CellularWave,
        eViewablePrimitive_CellularMeasurementCursor,
        eViewablePrimitive_CellularGridArea,
        eViewablePrimitive_CellularGridlines,
        eViewablePrimitive_CellularXAxis,
        eViewablePrimitive_CellularYAxis,
        eViewablePrimitive_TableChart,
        eViewablePrimitive_TableWave,
        eViewablePrimitive_PoleZeroStandardWave,
        eViewablePrimitive_PoleZeroCellularWave
    }

    public enum TWaveType : byte
    {
        eSim,
        eGenerated,
        eDatapoints,
        eImported
    }
}
