/*
 * Declares the COM interface through which managed code reads and writes a PCB printer and plotter
 * options object. Settings come in GetState_/SetState_ pairs, and some are keyed by an object id,
 * a pen index or a layer. Whole option sets move in and out as parameter text through the
 * Import_/Export_ methods, which come in plain, Version3 and Version4 forms plus separate general
 * and layer forms. The interface is IUnknown-based, so each method's position is its vtable slot,
 * and members must not be reordered, inserted or removed unless the native layout changes the same
 * way.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    // Option-Printing Layers Interface
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("64DB591F-B18B-4CB3-B0D3-9C61C7DE5974")]
    public interface IPCB_PrinterOptions : IPCB_AbstractOptions
    {
        // methods.
        TOptionsObjectId GetState_ObjectID();

        void SetState_ObjectID(TOptionsObjectId argOId);

        /// <summary>
        /// Import forms take a TUnit along with the text, while every Export form takes only the
        /// buffer.
        /// </summary>
        void Import_FromParameters(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        /// <summary>
        /// The text buffer is marshaled as a null-terminated UTF-16 string. The marshaler sizes it
        /// from the builder's Capacity and copies the result back, so an export target needs enough
        /// capacity before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void Import_FromParameters_Version4(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void Export_ToParameters_Version4([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void Import_FromParameters_Version3(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void Export_ToParameters_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        /// <summary>
        /// The address comes back as a raw IntPtr, so the runtime neither counts references to it
        /// nor releases what it points to.
        /// </summary>
        IntPtr I_ObjectAddress();
        /// <summary>
        /// String results carry no MarshalAs, so they use the COM interface default of BSTR, unlike
        /// the LPWStr parameter buffers.
        /// </summary>
        string GetState_Device();

        string GetState_Driver();

        string GetState_OutPut();

        TOutputDriverType GetState_OutputDriverType();

        /// <summary>
        /// I1 passes each bool as a single byte instead of the four-byte Win32 BOOL the marshaler
        /// would otherwise use. The setters below use the same width, and both must match the
        /// native signatures.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowHoles();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ScaleToFitPage();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UsePrinterFonts();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseSoftwareArcs();

        TPrinterBatch GetState_BatchType();

        TPrinterComposite GetState_CompositeType();

        int GetState_cBorderSize();

        float GetState_Scale();

        float GetState_XCorrect();

        float GetState_YCorrect();

        /// <summary>
        /// Plot mode is held per object kind, so both this getter and SetState_PlotMode take a
        /// TObjectId to select the entry.
        /// </summary>
        TDrawMode GetState_PlotMode(TObjectId argOId);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PlotPadNets();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PlotPadNumbers();

        float GetState_PlotterScale();

        float GetState_PlotterXCorrect();

        float GetState_PlotterYCorrect();

        int GetState_PlotterXOffset();

        int GetState_PlotterYOffset();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PlotterShowHoles();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PlotterUseSoftwareArcs();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PlotterWaitBetweenSheets();

        TOutputPort GetState_PlotterOutputPort();

        TPlotterLanguage GetState_PlotterLanguage();

        /// <summary>
        /// Pens are selected by an int index, and nothing here checks its range.
        /// </summary>
        TPlotterPen GetState_PlotterPens(int argPen);

        /// <summary>
        /// Composite-plot settings are held per TV6_Layer and read as a uint, bool or int depending
        /// on the setting.
        /// </summary>
        uint GetState_CompositePlotMonoLayers(TV6_Layer argL);

        uint GetState_CompositePlotColorLayers(TV6_Layer argL);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompositePlotLayers(TV6_Layer argL);

        int GetState_CompositePlotPens(TV6_Layer argL);

        /// <summary>
        /// The setters follow the getters above in the same order, and each takes the type its
        /// matching getter returns.
        /// </summary>
        void SetState_Device(string argValue);

        void SetState_Driver(string argValue);

        void SetState_OutPut(string argValue);

        void SetState_OutputDriverType(TOutputDriverType argValue);

        void SetState_ShowHoles([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ScaleToFitPage([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UsePrinterFonts([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UseSoftwareArcs([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_BatchType(TPrinterBatch argValue);

        void SetState_CompositeType(TPrinterComposite argValue);

        void SetState_cBorderSize(int argValue);

        void SetState_Scale(float argValue);

        void SetState_XCorrect(float argValue);

        void SetState_YCorrect(float argValue);

        void SetState_PlotMode(TObjectId argOId, TDrawMode argValue);

        void SetState_PlotPadNets([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_PlotPadNumbers([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_PlotterScale(float argValue);

        void SetState_PlotterXCorrect(float argValue);

        void SetState_PlotterYCorrect(float argValue);

        void SetState_PlotterXOffset(int argValue);

        void SetState_PlotterYOffset(int argValue);

        void SetState_PlotterShowHoles([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_PlotterUseSoftwareArcs([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_PlotterWaitBetweenSheets([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_PlotterOutputPort(TOutputPort argValue);

        void SetState_PlotterLanguage(TPlotterLanguage argValue);

        void SetState_PlotterPens(int argPen, TPlotterPen argValue);

        void SetState_CompositePlotMonoLayers(TV6_Layer argL, uint argValue);

        void SetState_CompositePlotColorLayers(TV6_Layer argL, uint argValue);

        void SetState_CompositePlotLayers(TV6_Layer argL, [MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_CompositePlotPens(TV6_Layer argL, int argValue);

        /// <summary>
        /// These split general settings from layer settings. Only the general import takes a TUnit,
        /// and the layer pair has its own Version3 form.
        /// </summary>
        void Import_FromParameters_GeneralOptions(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void Import_FromParameters_LayerOptions([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void Import_FromParameters_LayerOptions_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void Export_ToParameters_GeneralOptions([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void Export_ToParameters_LayerOptions([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void Export_ToParameters_LayerOptions_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
    }
}
