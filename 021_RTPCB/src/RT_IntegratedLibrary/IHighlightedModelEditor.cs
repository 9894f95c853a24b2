/*
 * Declares a COM-visible, IUnknown-based interface for driving a model editor: editing a model
 * from a schematic implementation, a library item revision or a vault item-revision map, drawing
 * it into an external form from several sources, and highlighting, filtering or selecting pins on
 * that drawing. Every parameter and result has an explicit marshaling attribute, so the native
 * side sees fixed types: one-byte booleans, BSTR strings, wide-char buffers and raw interface
 * pointers. The interface holds no state, so any link between calls lives in implementations.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Rt_EDMS;
using Rt_MelnotroLibrary;

namespace RT_IntegratedLibrary
{
    /// <summary>
    /// The GUID identifies this interface to QueryInterface, and InterfaceIsIUnknown gives it an
    /// early-bound vtable with no IDispatch, so slots follow the declaration order here; inserting,
    /// removing or reordering a member shifts every later slot the native side calls.
    /// </summary>
    [Guid("4A8AB6D5-72AA-46F6-962A-248F549D0AB6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IHighlightedModelEditor : RT_IntegratedLibrary.IModelEditor
    {
        /// <summary>
        /// I1 marshals the result as a single byte rather than the default four-byte Win32 BOOL, so
        /// a native implementation must return one byte, where nonzero means true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool EditModel([MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation argSchModel, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Component argSchComp, TModelEditContext argContext);
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.IModelDatafile CreateDatafile([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argDatafilePath);
        void StartingLibraryCompile();
        void FinishedLibraryCompile();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PrepareModel([MarshalAs(UnmanagedType.Interface)] RT_Workspace.IComponentImplementation argModel);
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.IServerModel CreateServerModel([MarshalAs(UnmanagedType.Interface)] RT_Workspace.IComponentImplementation argModel);
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_ClientServerInterface.IExternalForm GetExternalForm();
        /// <summary>
        /// Both names travel as writable UTF-16 buffers, unlike the BSTR strings of later members,
        /// so their capacity limits any text written back.
        /// </summary>
        void DrawModel([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argModelName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argDatafilePath);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEntityParameters([MarshalAs(UnmanagedType.BStr)] string argEntityName, [MarshalAs(UnmanagedType.BStr)] string argDatafilePath);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetDefaultModelState([MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation argSchModel, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Component argSchComp, [MarshalAs(UnmanagedType.I1)] bool argIsLibrary);
        void CrossProbeEntity([MarshalAs(UnmanagedType.BStr)] string argEntityName, [MarshalAs(UnmanagedType.BStr)] string argDatafilePath);
        /// <summary>
        /// [In] marshals the three strings inbound only, and the two enum values pass as their
        /// underlying integers.
        /// </summary>
        void DrawModelToMetaFile([In] [MarshalAs(UnmanagedType.BStr)] string argFileName, [In] [MarshalAs(UnmanagedType.BStr)] string argModelName, [In] [MarshalAs(UnmanagedType.BStr)] string argDatafilePath, Rt_Util.TPaintColorMode argPaintColorMode, rt_basic.TPaintScaleMode argPaintScaleMode);

        /// <summary>
        /// This overload gets its own vtable slot, and COM dispatches by slot rather than by name,
        /// so the two EditModel members never clash natively.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool EditModel([MarshalAs(UnmanagedType.Interface)] RT_IntegratedLibrary.IModel argModel, [MarshalAs(UnmanagedType.Interface)] Rt_MelnotroLibrary.IDItemRevision argDItemRevision, [MarshalAs(UnmanagedType.Interface)] Rt_MelnotroLibrary.IMelnotroLibrary argltiumLibrary);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DrawModel_FromModel([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.Interface)] RT_IntegratedLibrary.IModel argModel);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DrawModel_FromSchImpl([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Component argSchComp, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation argSchImpl);

        /// <summary>
        /// The two ref BSTR parameters are in/out: the caller's strings go in, and whatever strings
        /// the callee leaves there replace them on return, apart from the one-byte result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool EditModelMap([In] [MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IULB_ItemRevision argModelRevision, [In] [MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDMS_Vault argVault, [In] [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Component argSchComp, [MarshalAs(UnmanagedType.BStr)] ref string argMapAsString, [MarshalAs(UnmanagedType.BStr)] ref string argExcludedParts);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DrawModel_FromStepFile([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.BStr)] string argStepFilePath);

        /// <summary>
        /// The two colors cross as raw 32-bit unsigned values with no conversion, so both sides
        /// must agree on their packing.
        /// </summary>
        void HighlightComponentPins([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.BStr)] string argPinNameList, uint argHighlightColor, uint argNonHighlightColor);
        void ShowSpecifiedPinsOnly([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.BStr)] string argPinNameList);
        void ShowPinsAsSelected([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.BStr)] string argPinNameList);

        void DrawModel_PinsSelected([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.BStr)] string argModelName, [MarshalAs(UnmanagedType.BStr)] string argDatafilePath, [MarshalAs(UnmanagedType.BStr)] string argPinNameList);

        void RegisterListener([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.Interface)] RT_IntegratedLibrary.IModelEditorSelectionListener argListener);
    }
}
