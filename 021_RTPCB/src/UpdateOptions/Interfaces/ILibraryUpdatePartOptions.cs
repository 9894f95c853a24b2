/*
 * Declares the COM contract for the options used when updating a part from a library. It covers
 * flags for graphics, models, parameters, full replace, parameter location and visibility, and
 * designator and part ID locks. It also holds the device sheet and library part, the new design
 * item ID, footprint, library identifier, life cycle state, symbol library path and symbol
 * reference, and two flags for created model and parameter changes. Every value has a setter and a
 * getter, and SetState_Default is also offered. Calls bind by vtable slot, so all setters come
 * first and all getters follow, in the order declared.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UpdateOptions.Interfaces
{
    [Guid("5687C5C7-F2B1-4564-8F90-076301E0B9A7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibraryUpdatePartOptions
    {
        /// <summary>
        /// The nineteen setters fill the first slots in alphabetical order; inserting a member
        /// anywhere here would shift every getter and SetState_Default.
        /// </summary>
        void SetCreatedModelChanges([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetCreatedParamChanges([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Sheet and part values cross as interface pointers, so passing null sends a null pointer.
        /// </summary>
        void SetDeviceSheet([In][MarshalAs(UnmanagedType.Interface)] RT_Workspace.ISheetSymbol argValue);
        void SetDoGraphics([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetDoModels([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetDoParameters([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetDoUpdate([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetFullReplace([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetLibraryPart([In][MarshalAs(UnmanagedType.Interface)] RT_Workspace.IPart argValue);
        /// <summary>
        /// String options cross as BSTRs; [In] means the callee's copy is never written back.
        /// </summary>
        void SetNewDesignItemID([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetNewFootprint([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetNewLibFullIdentifier([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetNewLifeCycleState([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetNewSymbolLibraryPath([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetNewSymbolReference([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetPreserveParameterLocations([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetPreserveParameterVisibility([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetUpdateDesignatorLock([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetUpdatePartIDLock([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The getters mirror the setters one for one, also in alphabetical order, and each bool
        /// comes back as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCreatedModelChanges();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCreatedParamChanges();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.ISheetSymbol GetDeviceSheet();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetDoGraphics();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetDoModels();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetDoParameters();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetDoUpdate();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetFullReplace();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IPart GetLibraryPart();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewDesignItemID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewFootprint();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewLibFullIdentifier();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewLifeCycleState();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewSymbolLibraryPath();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewSymbolReference();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetPreserveParameterLocations();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetPreserveParameterVisibility();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetUpdateDesignatorLock();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetUpdatePartIDLock();
        /// <summary>
        /// Last slot; which values it resets, and to what, is up to the implementing object.
        /// </summary>
        void SetState_Default();
    }}
