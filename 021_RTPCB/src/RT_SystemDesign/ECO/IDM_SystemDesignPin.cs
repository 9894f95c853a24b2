/*
 * Declares a COM-visible interface for a pin. It exposes the pin's owner nets, bus membership and
 * range data, part and designator strings, swap identifiers and sheet-symbol links. Its members up
 * to DM_BoundingRectangle_Designator repeat the connection interface's leading block name for name
 * and in the same order. A caller can therefore reach those shared calls at the same slot
 * positions in both interfaces. The pin-specific members follow that block and are returned by
 * IDM_SystemDesignPhysicalConnection.DM_Pins.
 */
using System;
using System.Runtime.InteropServices;


namespace RT_SystemDesign.ECO
{
	/// <summary>
	/// Declares IPin, INetItem and IDMObject as bases, but interop lays out only the members
	/// written here. Each base member a client calls by slot must therefore stay redeclared in this
	/// exact order.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("2B44F502-5062-47B9-91F0-1822CF48F670")]
	public interface IDM_SystemDesignPin : RT_Workspace.IPin, RT_Workspace.INetItem, RT_Workspace.IDMObject
	{
		/// <summary>
		/// IntPtr passes a pointer-sized value through without marshalling, so what it points at is
		/// agreed only between the two sides.
		/// </summary>
		IntPtr DM_ObjectAdress();

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_Workspace.IParameter DM_Parameters(int argIndex);

		int DM_ParameterCount();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsInferredObject();

		int DM_LocationX();

		int DM_LocationY();

		int DM_GeneralField();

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
		RT_Workspace.IDocument DM_OwnerDocument();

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

		IntPtr DM_PCBObjectHandle();

		IntPtr DM_SCHObjectHandle();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PcbHandle();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SchHandle();

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_Workspace.IVHDLEntity DM_VHDLEntity();

		[return: MarshalAs(UnmanagedType.Interface)]
		object DM_GetVCSProject();

		void DM_SetVCSProject([In][MarshalAs(UnmanagedType.Interface)] object argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] RT_Workspace.IParameter argParameter);

		RT_Workspace.TWorkspaceObjectId DM_ObjectKind();

		void DM_ParameterChangesClear();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetStringParameterValue([In][MarshalAs(UnmanagedType.BStr)] string argParameterName);

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_Workspace.IParameter DM_GetParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argParameterName);

		void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);

		void DM_DoCrossProbeBase();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsDDMObject();

		rt_basic.TRect DM_BoundingRectangle();

		rt_basic.TRect DM_BoundingRectangle_Full();

		rt_basic.TRect DM_BoundingRectangle_Designator();

		/// <summary>
		/// Logical and physical owner nets are fetched through separate slots. Both are returned as
		/// RT_Workspace.INet interface pointers.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_Workspace.INet DM_OwnerNetLogical();

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_Workspace.INet DM_OwnerNetPhysical();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ParentID();

		/// <summary>
		/// DM_Electric here and DM_Electrical below both return TPinElectrical. Each holds its own
		/// slot, so removing either shifts every later member.
		/// </summary>
		RT_Workspace.TPinElectrical DM_Electric();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Id();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_NetName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_FlattenedNetName();

		/// <summary>
		/// Returns the net name as a BSTR and also writes a one-byte boolean into the out argument.
		/// The caller gets both values from one call.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PrintableNetName([MarshalAs(UnmanagedType.I1)] out bool argShouldBeUsed);

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_NetNumber();

		RT_Workspace.TPinElectrical DM_Electrical();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ElectricalString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SignalType();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_BusRange1();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_BusRange2();

		int DM_BusRangeValue1();

		int DM_BusRangeValue2();

		/// <summary>
		/// An enum return crosses COM as its underlying integer value, so no MarshalAs is needed.
		/// </summary>
		Rt_Util.TBusKind DM_BusKind();

		int DM_BusIndex();

		int DM_BusWidth();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_BusPrefix();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsAutoGenerated();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsBusMember();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsBusElement();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsBusSection();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_RangeDefinedByValue();

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_Workspace.IPart DM_Part();

		int DM_PartID();

		/// <summary>
		/// A plain byte is blittable and needs no marshalling attribute. The value is passed as a
		/// raw number rather than as an enum.
		/// </summary>
		byte DM_DisplayMode();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PinName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PinNumber();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_FullPinName();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsHidden();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_LogicalPartDesignator();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_FullLogicalPartDesignator();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PhysicalPartDesignator();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_FullPhysicalPartDesignator();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PartUniqueId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ComponentUniqueId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PartType();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Footprint();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PinNameNoPartId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_FullUniqueId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PartSwapId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PinSwapId();

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_Workspace.ISheetSymbol DM_SheetSymbol();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ParentSheetSymbolSheetName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ParentSheetSymbolName();

		/// <summary>
		/// The result comes back as INetItem, the same interface this pin lists among its bases.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_Workspace.INetItem DM_LinkObject();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsInferredFromHarness();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PairSwapId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PartPinSwapId();

		int DM_OwnerPartID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PortName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_NetLabelText();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SheetName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PowerText();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_CrossSheetText();

		int DM_PinPackageLength();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_UniqueIdName();

		/// <summary>
		/// A double passes through COM unchanged, so it carries no MarshalAs attribute.
		/// </summary>
		double DM_PinPropagationDelay();

		/// <summary>
		/// The pad name goes in as a BSTR marked [In], so nothing is marshalled back. The match
		/// result returns as a one-byte boolean.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_MatchesPadName([In][MarshalAs(UnmanagedType.BStr)] string argPadName);

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Designator();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ModuleId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_EntryId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ComponentSchematicId();

		/// <summary>
		/// This is the last slot. New members can only be appended after it without moving the
		/// slots of existing members.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ExternalNetName();			
	}
}
