/*
 * Describes one library component for COM callers. It exposes identity, indexed parameters, models
 * and parts, a Load/IsLoaded pair, and edit entry points for the schematic symbol and PCB models.
 * Each can-edit query returns a one-byte boolean beside its action.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_IntegratedLibrary
{
    [Guid("D450A51A-7BDA-47EA-BFC3-9F238550380A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibraryComponentData
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        String GUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Name();
        /// <summary>
        /// Each count here is paired by name with an indexed getter: ParamCount with GetParameter,
        /// ModelCount with GetModel, and PartCount with GetPart.
        /// </summary>
        Int32 ParamCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.ILibraryParameterData GetParameter([In] Int32 argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetParametersAsString();
        Int32 ModelCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.ILibraryModelData GetModel([In] Int32 argIndex);
        /// <summary>
        /// IsLoaded and Load are separate slots, so a caller can check the state before asking for
        /// a load.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsLoaded();
        void Load();
        Int32 PartCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.ILibraryPartData GetPart([In] Int32 argIndex);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean CanEditSCHSymbol();
        void EditSCHSymbol();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean CanEditPCBModels();
        /// <summary>
        /// The model is chosen by a BSTR identifier string, not by the integer index that GetModel
        /// takes.
        /// </summary>
        void EditPCBModel([In] [MarshalAs(UnmanagedType.BStr)] String argModelGuid);
        [return: MarshalAs(UnmanagedType.BStr)]
        String SymbolName();
        [return: MarshalAs(UnmanagedType.BStr)]
        String SymbolPath();
    }
}
