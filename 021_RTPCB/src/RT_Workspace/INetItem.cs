/*
 * Declares the managed view of a net item object reached through COM, so that managed code can
 * query it through a table of plain methods. Each call passes through the interop marshaller, and
 * the attributes on each member set how values cross. The interface keeps no state and needs no
 * call order; each method is a direct call into whatever object implements it. Because the
 * interface is IUnknown-based, the order of the declarations below is the binary contract with
 * that object.
 */
using System;
using Rt_Util;
using static RT_Workspace.Parameters;



namespace RT_Workspace
{
    /// <summary>
    /// ComVisible exposes the interface to COM. InterfaceIsIUnknown makes it a custom vtable
    /// interface with no IDispatch late binding. The Guid attribute fixes the identifier the
    /// runtime passes to QueryInterface when a COM object is cast to this type, so a cast fails
    /// with InvalidCastException if the object does not answer for that identifier.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceType(
            System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("0C9D10E7-B73D-42C4-9F45-0B1E771CC15B")]

    public interface INetItem : IDMObject
    {
        /// <summary>
        /// First slot after IUnknown's three methods; slots follow declaration order, and members
        /// inherited from IDMObject add no slots here. The result is a raw pointer-sized address
        /// that the marshaller passes through untouched, so the runtime neither tracks nor frees
        /// what it points to.
        /// </summary>
        System.IntPtr DM_ObjectAdress();
        /// <summary>
        /// The IParameter result arrives as a COM interface pointer and is wrapped in a runtime
        /// callable wrapper, and a null pointer arrives as null. The index goes across by value as
        /// a 32-bit int, and nothing on this side checks its range.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IParameter DM_Parameters(int argIndex);
        /// <summary>
        /// Returns a plain 32-bit int, which is blittable, so this and the other int members need
        /// no marshalling attribute.
        /// </summary>
        int DM_ParameterCount();
        /// <summary>
        /// I1 makes the return a one-byte boolean; without it the marshaller would read a four-byte
        /// Win32 BOOL. Every bool in this interface, including the out parameter of
        /// DM_PrintableNetName, carries the same attribute.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_IsInferredObject();
        int DM_LocationX();
        int DM_LocationY();
        int DM_GeneralField();
        /// <summary>
        /// BStr means the implementation returns a BSTR. The marshaller copies it into a managed
        /// string and frees the native copy, so the implementer must allocate the result with the
        /// COM allocator. Every string-returning member below follows this rule.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_LocationString();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_LongDescriptorString();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_ShortDescriptorString();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_ObjectKindString();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_ObjectKindStringForCrossProbe();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PrimaryCrossProbeString();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_SecondaryCrossProbeString();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_FullCrossProbeString();
        int DM_ImageIndex();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IDocument DM_OwnerDocument();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_OwnerDocumentName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_OwnerDocumentFullPath();
        int DM_CurrentSheetInstanceNumber();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_ValidForNavigation();
        int DM_NetIndex_Flat();
        int DM_NetIndex_Sheet();
        int DM_NetIndex_SubNet();
        int DM_SheetIndex_Logical();
        int DM_SheetIndex_Physical();
        /// <summary>
        /// These two members return raw addresses, while DM_PcbHandle and DM_SchHandle below return
        /// BSTR text. They are four separate slots, and nothing on this side converts one form into
        /// the other.
        /// </summary>
        System.IntPtr DM_PCBObjectHandle();
        System.IntPtr DM_SCHObjectHandle();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PcbHandle();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_SchHandle();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IVHDLEntity DM_VHDLEntity();
        /// <summary>
        /// Declared as object but marshalled as a COM interface pointer, so callers must cast the
        /// result to a known interface or use late binding to reach its members.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object DM_GetVCSProject();
        /// <summary>
        /// InAttribute makes the argument travel only from managed to native. A managed object
        /// passed here is handed out through a COM callable wrapper.
        /// </summary>
        void DM_SetVCSProject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] object argValue);
        /// <summary>
        /// The formula string goes out as a temporary BSTR that the marshaller frees after the call
        /// returns.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_IsFormulaString([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argFormula);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_CalculateParameterValue([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameter argParameter);
        /// <summary>
        /// TWorkspaceObjectId, like TPinElectrical, TBusKind and rt_basic.TRect further down,
        /// carries no MarshalAs attribute, so it uses default marshalling for its type; its size
        /// must match what the implementation returns in this slot.
        /// </summary>
        TWorkspaceObjectId DM_ObjectKind();
        /// <summary>
        /// Takes and returns nothing, so any effect it has is on the implementing object itself.
        /// </summary>
        void DM_ParameterChangesClear();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_GetStringParameterValue([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameterName);
        /// <summary>
        /// The name goes in as a one-way BSTR, and the result comes back as a wrapped interface
        /// pointer, or as null for a null pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IParameter DM_GetParameterByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameterName);
        void DM_AddParameterBase([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void DM_DoCrossProbeBase();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_IsDDMObject();
        /// <summary>
        /// Each of the three rectangle members returns its TRect by value in its own slot.
        /// </summary>
        rt_basic.TRect DM_BoundingRectangle();
        rt_basic.TRect DM_BoundingRectangle_Full();
        rt_basic.TRect DM_BoundingRectangle_Designator();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        INet DM_OwnerNetLogical();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        INet DM_OwnerNetPhysical();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_ParentID();
        /// <summary>
        /// DM_Electric and DM_Electrical further down both return TPinElectrical, but they occupy
        /// different slots and are not aliases of each other.
        /// </summary>
        TPinElectrical DM_Electric();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_Id();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_NetName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_FlattenedNetName();
        /// <summary>
        /// Besides the BSTR result, the call writes a one-byte boolean that the marshaller copies
        /// back into the out argument after the call returns.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PrintableNetName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] out bool argShouldBeUsed);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_NetNumber();
        TPinElectrical DM_Electrical();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_ElectricalString();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_SignalType();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_BusRange1();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_BusRange2();
        int DM_BusRangeValue1();
        int DM_BusRangeValue2();
        TBusKind DM_BusKind();
        int DM_BusIndex();
        int DM_BusWidth();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_BusPrefix();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_IsAutoGenerated();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_IsBusMember();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_IsBusElement();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_IsBusSection();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_RangeDefinedByValue();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPart DM_Part();
        int DM_PartID();
        /// <summary>
        /// Returns a single unsigned byte with no conversion.
        /// </summary>
        byte DM_DisplayMode();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PinName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PinNumber();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_FullPinName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_IsHidden();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_LogicalPartDesignator();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_FullLogicalPartDesignator();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PhysicalPartDesignator();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_FullPhysicalPartDesignator();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PartUniqueId();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_ComponentUniqueId();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PartType();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_Footprint();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PinNameNoPartId();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_FullUniqueId();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PartSwapId();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PinSwapId();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISheetSymbol DM_SheetSymbol();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_ParentSheetSymbolSheetName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_ParentSheetSymbolName();
        /// <summary>
        /// Returns another object through this same interface, so every member here can be called
        /// on the result.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        INetItem DM_LinkObject();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_IsInferredFromHarness();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PairSwapId();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PartPinSwapId();
        int DM_OwnerPartID();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PortName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_NetLabelText();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_SheetName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_PowerText();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_CrossSheetText();
        int DM_PinPackageLength();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DM_UniqueIdName();
        /// <summary>
        /// Returns an eight-byte double with no conversion.
        /// </summary>
        double DM_PinPropagationDelay();
        /// <summary>
        /// Last slot in the table. Adding a member after it keeps every existing slot position,
        /// while inserting one earlier shifts every later slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool DM_MatchesPadName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argPadName);
    }

}
