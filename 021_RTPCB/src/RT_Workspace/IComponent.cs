/*
 * Declares the COM interface for a component, which managed code calls through a native IUnknown
 * vtable. It inherits IPart and IDMObject but first repeats the shared DM_ members, because
 * interop builds an IUnknown interface's vtable only from members declared on the interface
 * itself, in declaration order. The component-specific members follow, from DM_Pins to
 * DM_DoCrossProbe. They cover pins, implementations, placement, designators, identifiers, part
 * numbering and footprint data. Every method position is a vtable slot, so adding or reordering
 * entries anywhere shifts all later calls onto different native functions.
 */
namespace RT_Workspace
{   
    using System;
    using System.Runtime.InteropServices;
    using rt_basic;
    
    /// <summary>
    /// The GUID is the IID used by QueryInterface, so casting a native object to IComponent fails
    /// unless it reports this exact identity.
    /// </summary>
    [Guid("251516A0-450D-4058-A9BA-131E744E01B4"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponent : IPart, IDMObject 
    {
        /// <summary>
        /// The address is handed back as a bare IntPtr, so the managed side neither owns nor tracks
        /// the memory behind it.
        /// </summary>
        IntPtr DM_ObjectAdress();
        [return: MarshalAs(UnmanagedType.Interface)] IParameter DM_Parameters(int argIndex);
        int DM_ParameterCount();
        /// <summary>
        /// I1 marshals the boolean as one byte, not as a four-byte Win32 BOOL, and the native
        /// return must match that size.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool DM_IsInferredObject();
        int DM_LocationX();
        int DM_LocationY();
        int DM_GeneralField();
        /// <summary>
        /// BStr strings are COM BSTRs, which the marshaller converts to managed strings and
        /// releases once the call returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string DM_LocationString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_LongDescriptorString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_ShortDescriptorString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_ObjectKindString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_ObjectKindStringForCrossProbe();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_PrimaryCrossProbeString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_SecondaryCrossProbeString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_FullCrossProbeString();
        int DM_ImageIndex();
        [return: MarshalAs(UnmanagedType.Interface)] IDocument DM_OwnerDocument();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_OwnerDocumentName();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_OwnerDocumentFullPath();
        int DM_CurrentSheetInstanceNumber();
        [return: MarshalAs(UnmanagedType.I1)] bool DM_ValidForNavigation();
        int DM_NetIndex_Flat();
        int DM_NetIndex_Sheet();
        int DM_NetIndex_SubNet();
        int DM_SheetIndex_Logical();
        int DM_SheetIndex_Physical();
        IntPtr DM_PCBObjectHandle();
        IntPtr DM_SCHObjectHandle();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_PcbHandle();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_SchHandle();
        [return: MarshalAs(UnmanagedType.Interface)] IVHDLEntity DM_VHDLEntity();
        /// <summary>
        /// The VCS project travels as an untyped COM interface pointer in both the getter and the
        /// setter below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]  object DM_GetVCSProject();
        void DM_SetVCSProject([MarshalAs(UnmanagedType.Interface), In] object argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);
        [return: MarshalAs(UnmanagedType.BStr)] string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);
        TWorkspaceObjectId DM_ObjectKind();
        void DM_ParameterChangesClear();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_GetStringParameterValue([MarshalAs(UnmanagedType.BStr), In] string argParameterName);
        [return: MarshalAs(UnmanagedType.Interface)] IParameter DM_GetParameterByName([MarshalAs(UnmanagedType.BStr), In] string argParameterName);
        void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
        void DM_DoCrossProbeBase();
        [return: MarshalAs(UnmanagedType.I1)] bool DM_IsDDMObject();
        /// <summary>
        /// Each bounding rectangle is returned by value as a TRect struct, so its managed layout
        /// must match the native record field for field.
        /// </summary>
        TRect DM_BoundingRectangle();
        TRect DM_BoundingRectangle_Full();
        TRect DM_BoundingRectangle_Designator();
        /// <summary>
        /// Pins and implementations are fetched one at a time by integer index and come back as COM
        /// interface pointers wrapped in runtime callable wrappers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] INetItem DM_Pins(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)] IComponentImplementation DM_Implementations(int argIndex);
        /// <summary>
        /// Unlike the indexed accessors, this one selects an implementation by a BSTR type string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IComponentImplementation DM_CurrentImplementation([MarshalAs(UnmanagedType.BStr)] string argType);
        int DM_PinCount();
        int DM_ImplementationCount();
        int DM_DesignatorLocationX();
        int DM_DesignatorLocationY();
        int DM_ReferenceLocationX();
        int DM_ReferenceLocationY();
        int DM_CenterLocationX();
        int DM_CenterLocationY();
        int DM_FirstPinLocationX();
        int DM_FirstPinLocationY();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_Layer();
        /// <summary>
        /// Rotation is the only floating-point result here and crosses as an eight-byte double,
        /// while locations are ints.
        /// </summary>
        double DM_Rotation();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_Footprint();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_Comment();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_SubProject();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_ChildVHDLEntity();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_PhysicalDesignator();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_FullPhysicalDesignator();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_FullLogicalDesignator();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_FullPhysicalDesignatorForDisplay();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_FullLogicalDesignatorForDisplay();
        [return: MarshalAs(UnmanagedType.Interface)] IDocument DM_ChildProjectSheet();
        int DM_InstanceCount();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_LogicalDesignator();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_AssignedDesignator();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_CalculatedDesignator();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_UniqueIdName();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_UniqueIdPath();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_PartType();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_LibraryReference();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_ConfiguratorName();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_ConfigurationParameters();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_SourceLibraryName();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_SourceUniqueId();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_SourceHierarchicalPath();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_SourceDesignator();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_Description();
        int DM_PartID();
        /// <summary>
        /// The display mode is marshalled as a single unsigned byte.
        /// </summary>
        byte DM_DisplayMode();
        int DM_MaxPartCount();
        [return: MarshalAs(UnmanagedType.Interface)] IDocument DM_LogicalOwnerDocument();
        int DM_ChannelOffset();
        [return: MarshalAs(UnmanagedType.I1)] bool DM_DesignatorLocked();
        [return: MarshalAs(UnmanagedType.I1)] bool DM_PartIdLocked();
        TComponentKind DM_ComponentKind();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_NewDesignator();
        int DM_OldPartId();
        /// <summary>
        /// The old and new part ids each have a getter and a setter taking a plain int, so these
        /// values can be written back as well as read.
        /// </summary>
        void DM_SetOldPartId(int argValue);
        int DM_NewPartId();
        void DM_SetNewPartId(int argValue);
        int DM_Height();
        void DM_AddConfigurationParameters();
        /// <summary>
        /// The external part handle is set as a BSTR string and read back through
        /// DM_ExternalPartHandle further down.
        /// </summary>
        void DM_SetExternalPartHandle([MarshalAs(UnmanagedType.BStr)] string argPCBComponentHandle);
        int DM_AllPinCount();
        /// <summary>
        /// The replica is returned as an IPart interface rather than an IComponent, and the
        /// argument is typed as the base IDMObject.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IPart DM_Replicate([MarshalAs(UnmanagedType.Interface), In] IDMObject argDocument);
        /// <summary>
        /// Footprint item and revision GUIDs are passed as BSTR strings, not as Guid structs.
        /// </summary>
        void DM_SetFootprintItemGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void DM_SetFootprintRevisionGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)] string DM_ExternalPartHandle();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_DatabaseTableName();
        [return: MarshalAs(UnmanagedType.Interface)] IPart DM_SubParts(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)] IComponent DM_PhysicalComponents(int argIndex);
        int DM_SubPartCount();
        int DM_PhysicalComponentCount();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_PhysicalPath();
        /// <summary>
        /// These _IComponent-suffixed members hold vtable slots of their own, separate from
        /// DM_UniqueId, DM_UniqueIdName and DM_UniqueIdPath declared above.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string DM_UniqueId_IComponent();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_UniqueIdName_IComponent();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_UniqueIdPath_IComponent();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_NexusDeviceId();
        /// <summary>
        /// The two booleans use UnmanagedType.Bool, a four-byte Win32 BOOL, unlike the one-byte I1
        /// results elsewhere. Changing either attribute alters the native stack layout this slot
        /// expects.
        /// </summary>
        void DM_IncrementallyUpdatePhysicalDesignators([MarshalAs(UnmanagedType.Bool)] bool argNewHasDesignatorRecord, [MarshalAs(UnmanagedType.Bool)] bool argNewDesignatorLocked, [MarshalAs(UnmanagedType.BStr)] string argNewPhysicalDesignator);
        /// <summary>
        /// DM_DoCrossProbe has its own slot at the end of the table, apart from DM_DoCrossProbeBase
        /// in the repeated base section.
        /// </summary>
        void DM_DoCrossProbe();
    }
}
