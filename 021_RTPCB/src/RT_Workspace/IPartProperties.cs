/*
 * Declares a COM contract, with a fixed GUID and IUnknown-only binding, for reading a part's
 * workspace properties and setting a few of them. The readable data covers location, descriptor
 * and cross-probe strings, the owner document, net and sheet indices, parameters, library identity
 * and vault GUIDs. Callers reach an implementation only through vtable slots, so the order of the
 * declarations is the binary layout. Strings cross as BSTRs, flags as one-byte booleans, object
 * references as interface pointers and native handles as raw IntPtr values.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using Rt_Util;
using RT_Library;


namespace RT_Workspace
{
    /// <summary>
    /// The GUID is the interface's COM identity. Changing it, or the order or signature of any
    /// member, breaks callers built against the current layout. InterfaceIsIUnknown gives no
    /// IDispatch, so callers cannot bind to members by name at run time.
    /// </summary>
    [Guid("C5660097-4D8D-414A-8BD1-A1052E55A8DC")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartProperties : IDMObject
    {
        /// <summary>
        /// The members from here through DM_BoundingRectangle_Designator match the opening block of
        /// IPin, in the same order. .NET COM interop gives a derived interface no vtable slots for
        /// its base's members, so these slots are declared again here.
        /// </summary>
        IntPtr DM_ObjectAdress();
        /// <summary>
        /// Pairs with DM_ParameterCount to walk parameters by index. The returned interface pointer
        /// is wrapped in a runtime callable wrapper, and a null pointer arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_Parameters(int argIndex);
        int DM_ParameterCount();
        /// <summary>
        /// I1 marshals the flag as a single byte instead of the four-byte Win32 BOOL that bool uses
        /// by default, so the native side must read and write exactly one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsInferredObject();
        int DM_LocationX();
        int DM_LocationY();
        int DM_GeneralField();
        /// <summary>
        /// The callee allocates the BSTR, and the interop marshaler copies it into a managed string
        /// and then frees it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_LocationString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_LongDescriptorString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ShortDescriptorString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ObjectKindString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ObjectKindStringForCrossProbe();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PrimaryCrossProbeString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SecondaryCrossProbeString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FullCrossProbeString();
        int DM_ImageIndex();
        [return: MarshalAs(UnmanagedType.Interface)]
        IDocument DM_OwnerDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OwnerDocumentName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OwnerDocumentFullPath();
        int DM_CurrentSheetInstanceNumber();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_ValidForNavigation();
        int DM_NetIndex_Flat();
        int DM_NetIndex_Sheet();
        int DM_NetIndex_SubNet();
        int DM_SheetIndex_Logical();
        int DM_SheetIndex_Physical();
        /// <summary>
        /// These are raw native pointer values that the marshaler neither converts nor frees, and
        /// the garbage collector does not track them.
        /// </summary>
        IntPtr DM_PCBObjectHandle();
        IntPtr DM_SCHObjectHandle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PcbHandle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SchHandle();
        [return: MarshalAs(UnmanagedType.Interface)]
        IVHDLEntity DM_VHDLEntity();
        /// <summary>
        /// Typed as object with Interface marshaling, so the result is an untyped COM reference the
        /// caller must cast. DM_SetVCSProject takes the same kind of reference, and [In] means
        /// nothing is marshaled back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object DM_GetVCSProject();
        void DM_SetVCSProject([In] [MarshalAs(UnmanagedType.Interface)] object argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);
        /// <summary>
        /// TWorkspaceObjectId, TRect and TLibIdentifierKind cross by value, so their managed
        /// layouts must match the native ones exactly.
        /// </summary>
        TWorkspaceObjectId DM_ObjectKind();
        void DM_ParameterChangesClear();
        /// <summary>
        /// [In] marks the name as input only: the marshaler builds a BSTR for the call and does not
        /// copy it back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetStringParameterValue([In] [MarshalAs(UnmanagedType.BStr)] string argParameterName);
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_GetParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argParameterName);
        void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
        void DM_DoCrossProbeBase();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsDDMObject();
        TRect DM_BoundingRectangle();
        TRect DM_BoundingRectangle_Full();
        TRect DM_BoundingRectangle_Designator();
        TLibIdentifierKind DM_LibIdentifierKind();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_LibraryIdentifier();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DesignItemID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SymbolReference();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_UseLibraryName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_UseDBTableName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_NewPhysicalDesignator();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_NewHasDesignatorRecord();
        void DM_SetNewPhysicalDesignator([MarshalAs(UnmanagedType.BStr)] string argValue);
        void DM_SetNewHasDesignatorRecord([MarshalAs(UnmanagedType.I1)] bool argValue);
        void DM_SetNewDesignatorLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void DM_SetGenericComponentTemplateGuid([MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// The GUIDs come back as BSTR text, not System.Guid values, so callers compare or parse
        /// them as strings.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_VaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_RevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FootprintItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FootprintRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_VariationUniqueID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsGenericComponent();
    }
}
