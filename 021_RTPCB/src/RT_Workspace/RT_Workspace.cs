/*
 * Declares COM-visible interfaces that managed code uses to reach workspace objects. These are an
 * annotation manager that hands out designator and sheet-number records by index, a sheet-number
 * lookup keyed by a schematic unique id, and two IDMObject-derived object kinds: a base
 * configuration and a blanket. Each interface is IUnknown-based with a fixed GUID, so its
 * declaration order sets the vtable slots that the unmanaged side calls. Strings cross as BSTR,
 * booleans as single bytes and object results as interface pointers, as the MarshalAs attributes
 * state. The blanket carries the configuration's members up to DM_BoundingRectangle_Designator,
 * has no DM_Name or DM_SetName, and adds counted, indexed access to sheet symbols, lines and net
 * items.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;

namespace RT_Workspace {

	/// <summary>
	/// The GUID is the interface identity used by QueryInterface. InterfaceIsIUnknown maps each
	/// method, in declaration order, to a vtable slot after the three IUnknown slots, so changing
	/// the GUID or reordering, inserting or removing members breaks callers bound to the current
	/// layout.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("343A6692-3FAD-43A4-9A12-D04C6E6CC0CF")]
	public interface IAnnotationManager {

		/// <summary>
		/// Callers enumerate designator records by reading this count and then calling
		/// GetDesignatorRecords once per index. Which index values are valid is decided by the
		/// implementation, not by this declaration.
		/// </summary>
		int GetDesignatorRecordCount();		
		/// <summary>
		/// UnmanagedType.Interface returns each record as a COM interface pointer typed as
		/// IDesignatorRecord.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IDesignatorRecord GetDesignatorRecords(int argIndex);		
		/// <summary>
		/// Pairs with GetSheetNumberRecords the same way that the designator count pairs with its
		/// indexed getter.
		/// </summary>
		int GetSheetNumberRecordCount();		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		ISheetNumberRecord GetSheetNumberRecords(int argIndex);
	}

	/// <summary>
	/// A small lookup with its own GUID and vtable. It answers a per-schematic sheet number and a
	/// workspace-wide total.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("6E41183F-12B8-4917-8595-B9A77CB20107")]
	public interface IAutomaticSheetsNumbers {

		/// <summary>
		/// The schematic is named by its unique id string, sent as a BSTR, so the caller needs no
		/// interface pointer to the schematic itself.
		/// </summary>
		int GetSheetNumber([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argSchematicUniqueId);
		int GetTotalSheetsNumber();
	}
	/// <summary>
	/// Although this inherits IDMObject in C#, an IUnknown COM interface's vtable holds only the
	/// members declared in it. The object-model methods below therefore form this interface's own
	/// slot list, and their order must stay as written.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("62CD68AD-F276-45B8-BCC0-21112FAC7C25")]
	public interface IBaseConfiguration: IDMObject {

		/// <summary>
		/// Returns a raw address as IntPtr. The marshaler applies no reference counting or
		/// conversion to it.
		/// </summary>
		System.IntPtr DM_ObjectAdress();
		/// <summary>
		/// Indexed parameter access paired with DM_ParameterCount. Read the count first, then
		/// request each parameter by index.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IParameter DM_Parameters(int argIndex);
		int DM_ParameterCount();
		/// <summary>
		/// I1 marshals the boolean as one byte instead of the default four-byte Win32 BOOL, so the
		/// unmanaged side must return a single byte. The same holds for every I1 return in this
		/// document.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool DM_IsInferredObject();
		int DM_LocationX();
		int DM_LocationY();
		int DM_GeneralField();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_LocationString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_LongDescriptorString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_ShortDescriptorString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_ObjectKindString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_ObjectKindStringForCrossProbe();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_PrimaryCrossProbeString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_SecondaryCrossProbeString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_FullCrossProbeString();
		int DM_ImageIndex();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IDocument DM_OwnerDocument();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_OwnerDocumentName();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_OwnerDocumentFullPath();
		int DM_CurrentSheetInstanceNumber();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool DM_ValidForNavigation();
		int DM_NetIndex_Flat();
		int DM_NetIndex_Sheet();
		int DM_NetIndex_SubNet();
		int DM_SheetIndex_Logical();
		int DM_SheetIndex_Physical();
		/// <summary>
		/// The PCB and schematic handles are exposed twice: as raw IntPtr values here, and as BSTR
		/// strings through DM_PcbHandle and DM_SchHandle.
		/// </summary>
		System.IntPtr DM_PCBObjectHandle();
		System.IntPtr DM_SCHObjectHandle();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_PcbHandle();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_SchHandle();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IVHDLEntity DM_VHDLEntity();
		/// <summary>
		/// Typed only as object, so the caller must cast the returned interface pointer to whatever
		/// interface it expects. DM_SetVCSProject takes the same untyped interface as an In
		/// argument.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		object DM_GetVCSProject();
		void DM_SetVCSProject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] object argValue);
		/// <summary>
		/// The candidate formula is passed as a BSTR, and the answer comes back as a one-byte
		/// boolean.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool DM_IsFormulaString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argFormula);
		/// <summary>
		/// Takes an IParameter interface pointer and returns the computed value as a BSTR.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_CalculateParameterValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameter argParameter);
		/// <summary>
		/// No MarshalAs is given, so TWorkspaceObjectId uses its default marshaling for a return
		/// value.
		/// </summary>
		TWorkspaceObjectId DM_ObjectKind();
		void DM_ParameterChangesClear();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_GetStringParameterValue([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argParameterName);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IParameter DM_GetParameterByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argParameterName);
		/// <summary>
		/// Both name and value are passed as BSTR.
		/// </summary>
		void DM_AddParameterBase([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argValue);
		void DM_DoCrossProbeBase();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool DM_IsDDMObject();
		/// <summary>
		/// Three TRect results returned by value with default struct marshaling, one per rectangle
		/// variant.
		/// </summary>
		TRect DM_BoundingRectangle();
		TRect DM_BoundingRectangle_Full();
		TRect DM_BoundingRectangle_Designator();
		/// <summary>
		/// DM_Name and DM_SetName occupy the last two slots of this interface. Add new members only
		/// after them so existing slots keep their positions.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_Name();
		void DM_SetName([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argValue);
	}

	/// <summary>
	/// A separate interface with its own GUID and vtable. Its member list matches
	/// IBaseConfiguration up to DM_BoundingRectangle_Designator, but an edit to one list does not
	/// carry over to the other.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("9E0966AA-191D-480A-AE84-7AF713A97938")]
	public interface IBlanket: IDMObject {

		/// <summary>
		/// Start of the object-model slots, repeated here because this IUnknown interface's vtable
		/// includes only the members declared in it.
		/// </summary>
		System.IntPtr DM_ObjectAdress();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IParameter DM_Parameters(int argIndex);
		int DM_ParameterCount();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool DM_IsInferredObject();
		int DM_LocationX();
		int DM_LocationY();
		int DM_GeneralField();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_LocationString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_LongDescriptorString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_ShortDescriptorString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_ObjectKindString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_ObjectKindStringForCrossProbe();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_PrimaryCrossProbeString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_SecondaryCrossProbeString();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_FullCrossProbeString();
		/// <summary>
		/// Returns a plain int with no conversion.
		/// </summary>
		int DM_ImageIndex();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IDocument DM_OwnerDocument();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_OwnerDocumentName();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_OwnerDocumentFullPath();
		int DM_CurrentSheetInstanceNumber();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool DM_ValidForNavigation();
		int DM_NetIndex_Flat();
		int DM_NetIndex_Sheet();
		int DM_NetIndex_SubNet();
		int DM_SheetIndex_Logical();
		int DM_SheetIndex_Physical();
		System.IntPtr DM_PCBObjectHandle();
		System.IntPtr DM_SCHObjectHandle();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_PcbHandle();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_SchHandle();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IVHDLEntity DM_VHDLEntity();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		object DM_GetVCSProject();
		/// <summary>
		/// Same untyped In interface argument as in IBaseConfiguration.
		/// </summary>
		void DM_SetVCSProject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] object argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool DM_IsFormulaString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argFormula);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_CalculateParameterValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameter argParameter);
		TWorkspaceObjectId DM_ObjectKind();
		void DM_ParameterChangesClear();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		String DM_GetStringParameterValue([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argParameterName);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IParameter DM_GetParameterByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argParameterName);
		void DM_AddParameterBase([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String argValue);
		void DM_DoCrossProbeBase();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool DM_IsDDMObject();
		/// <summary>
		/// These three TRect slots are where this list stops following IBaseConfiguration. The
		/// blanket-specific members come next, in their place.
		/// </summary>
		TRect DM_BoundingRectangle();
		TRect DM_BoundingRectangle_Full();
		TRect DM_BoundingRectangle_Designator();
		/// <summary>
		/// Three counts, one per collection, each paired with the indexed getter of the same
		/// collection that follows.
		/// </summary>
		int DM_SheetSymbolCount();
		int DM_LineCount();
		int DM_NetItemCount();
		/// <summary>
		/// Returns one sheet symbol as an interface pointer. Call this once per index, using the
		/// count from DM_SheetSymbolCount.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		ISheetSymbol DM_SheetSymbols(int argIndex);
		/// <summary>
		/// Indexed line access bounded by DM_LineCount.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		ILine DM_Lines(int argIndex);
		/// <summary>
		/// Indexed net item access bounded by DM_NetItemCount. It is the last slot of this
		/// interface, so new members belong after it.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		INetItem DM_NetItems(int argIndex);
	}

}
