using System;
using System.Runtime.InteropServices;

// Host types of SDFInterfaces that the parts refer to; members are those the code calls.
namespace SDFInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectInterface
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPrimitive
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPrimitiveList
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IChart : IPrimitive, IObjectInterface
    {
        void SetProperty_Title([MarshalAs(UnmanagedType.BStr)] string argTitle);
        SDFInterfaces.IPlot GetPlotByWave(object argWave);
        SDFInterfaces.IPlottedWave GetProperty_ActiveWave();
        rt_basic.TSimViewChartType GetProperty_ChartType();
        int GetProperty_CursorCount();
        SDFInterfaces.IMeasurementCursor GetProperty_CursorInterface(int argIndex);
        SDFInterfaces.IChartDocumentOptions GetProperty_DocumentOptions();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetProperty_FourierFlag();
        int GetProperty_LogScaleBase();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty_Name();
        SDFInterfaces.IChartPainter GetProperty_Painter();
        int GetProperty_PlottedWaveCount();
        SDFInterfaces.ISourceWave GetProperty_SourceWave(int argI);
        SDFInterfaces.ISourceWave GetProperty_SourceWaveByName([MarshalAs(UnmanagedType.BStr)] string argName);
        int GetProperty_SourceWaveCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty_UniqueId();
        BasicTypes.TChartView GetProperty_View();
        double GetProperty_XMax();
        double GetProperty_XMin();
        BasicTypes.TScaleMode GetProperty_XScaleMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty_XUnits();
        void SetState_InitialGridX();
        void ShowWave(SDFInterfaces.IPlottedWave argPlottedWave, [MarshalAs(UnmanagedType.I1)] bool argValue1, [MarshalAs(UnmanagedType.I1)] bool argValue2, [MarshalAs(UnmanagedType.I1)] bool argValue3);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPlot : IPrimitive, IObjectInterface
    {
        SDFInterfaces.IPlotAxis GetAxisForWave(SDFInterfaces.IPlottedWave argWave);
        SDFInterfaces.IMeasurementCursorData GetProperty_MeasurementCursorData();
        void GetState_YMinMax();
        double GetProperty_CellularYMin();
        double GetProperty_CellularYMax();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScrollArrow : IPrimitive, IObjectInterface
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPlottedWaveList
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMeasurementCursor
    {
        SDFInterfaces.IPlottedWave GetProperty_WaveInterface();
        double GetProperty_XVal();
        double GetProperty_YVal();
        void SetProperty_XVal(double argYValue);
        void SetProperty_YVal(double argXValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPlottedWave
    {
        void CreateWaveFromRef();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetLineValues(BasicTypes.TCoord argBoundsCoordSmallest, BasicTypes.TCoord argBoundsCoordLargest, ref double argBaseLineValue, ref double argTopLineValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetMaximum(BasicTypes.TCoord argBoundsCoordSmallest, BasicTypes.TCoord argBoundsCoordLargest, ref BasicTypes.TCoord argMinItem);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetMinimum(BasicTypes.TCoord argBoundsCoordSmallest, BasicTypes.TCoord argBoundsCoordLargest, ref BasicTypes.TCoord argMinItem);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty_Name();
        int GetProperty_PointCount();
        double GetProperty_XReal(int argValue0);
        double GetProperty_XValue(double argYValue);
        double GetProperty_YPlot(int argI);
        double GetProperty_YValue(double argValue0);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetRiseFallTime(BasicTypes.TCoord argBoundsCoordSmallest, BasicTypes.TCoord argBoundsCoordLargest, ref double argRiseTime, ref double argFallTime);
        void GetState_MinMax(ref double argCurLWave, ref double argCurRWave, ref double argCurTWave, ref double argCurBWave);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISDFDocument
    {
        SDFInterfaces.IChartCollection GetProperty_ChartCollection();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISourceWave
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty_Name();
        int GetProperty_PointCount();
        float GetProperty_XReal(int argI);
        float GetProperty_YReal(int argValue0);
        SDFInterfaces.IPlottedWave MakeCopy();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPlotAxis
    {
        SDFInterfaces.IPlot GetProperty_ParentPlot();
        void GetScaleDetails(ref double argY, ref double argY_);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUnitsString(SDFInterfaces.IPlottedWave argWave);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMeasurementCursorData
    {
    }

    /// <summary>The chart tabs of a simulation data document.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IChartCollection
    {
        int GetProperty_ChartCount();
        IChart GetProperty_Chart(int argIndex);
        void SetProperty_ActiveChartIndex(int argIndex);
        int GetProperty_HiddenChartCount();
        IChart GetProperty_HiddenChart(int argIndex);
        void ShowChart(int argHiddenIndex);
        void HideChart(int argIndex);
        void DeleteChart(int argIndex);
        int GetProperty_ChartIndexById([MarshalAs(UnmanagedType.BStr)] string argId);
        IChart GetProperty_ChartById([MarshalAs(UnmanagedType.BStr)] string argId);
        IChartViewManager GetProperty_ViewManager();
        IChart GetProperty_ActiveChart();
        IntPtr GetProperty_IObjectHandle();
        ISimViewCommands GetProperty_Commands();
        void SetProperty_Modified([MarshalAs(UnmanagedType.I1)] bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IChartViewManager
    {
        void FullUpdate();
        void InvalidateWindows();
        void SelectWave(IPlottedWave argWave);
    }

    /// <summary>Commands of a simulation data document's view.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimViewCommands
    {
        void AbortSimulation(System.Text.StringBuilder argParameters);
        void SourceData(System.Text.StringBuilder argParameters);
    }

    /// <summary>Options of the simulation data document a chart belongs to.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IChartDocumentOptions
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetProperty_ShowSimDataPanel();
    }

    /// <summary>Paints chart primitives.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IChartPainter
    {
        void Export_ToScreen_Paint(IPrimitive argPrimitive);
    }

    /// <summary>Marks the simulation data navigator view (the sim data panel).</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISDFNavigatorViewInterface
    {
    }

    /// <summary>
    /// Chart notification codes a simulation data panel receives; the values are the view
    /// notification codes of SDFViewNotifications.Consts that carry the same meaning.
    /// </summary>
    public enum TChartNotification
    {
        chnAllSimulationDataChanged = SDFViewNotifications.Consts.cViewNotification_UpdateCursorValues,
        chnCursorValueChanged = SDFViewNotifications.Consts.cViewNotification_UpdateWaveMeasurementValues,
        chnSourceWaveChanged = SDFViewNotifications.Consts.cViewNotification_UpdateWavesList,
        chnModeChanged = SDFViewNotifications.Consts.cViewNotification_UpdatePanelControls,
        chnClosing = SDFViewNotifications.Consts.cViewNotification_InvalidChart,
    }
}
