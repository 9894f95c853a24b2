/*
 * Declares a COM-visible interface for a physical connection object: its parameters, location,
 * cross-probe strings, owner document, net and sheet indexes, bounding rectangles, identity
 * strings and pins. Pins come back as IDM_SystemDesignPin through the indexed DM_Pins call, so a
 * caller reaches a connection first and then each of its pins. The members of the base interfaces
 * are declared again because an interop interface's vtable holds only the members it declares
 * itself, in declaration order.
 */
using System;
using System.Runtime.InteropServices;


namespace RT_SystemDesign.ECO
{
	/// <summary>
	/// The GUID is the identity COM clients query for. Because the interface is IUnknown-only,
	/// callers bind by slot position and not by name, so changing the GUID, or inserting or
	/// reordering members, breaks clients built against this layout.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("E8190F9E-C067-4F1B-95D5-8646321955D9")]
	public interface IDM_SystemDesignPhysicalConnection : IDM_SystemDesignObject, RT_Workspace.IDMObject
	{
		IntPtr DM_ObjectAdress();

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_Workspace.IParameter DM_Parameters(int argIndex);

		/// <summary>
		/// Paired with DM_Parameters, which looks a parameter up by position. DM_GetParameterByName
		/// looks one up by name instead.
		/// </summary>
		int DM_ParameterCount();

		/// <summary>
		/// I1 marshals the result as a single byte rather than the default four-byte Win32 BOOL, so
		/// the implementation must return a one-byte boolean.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsInferredObject();

		int DM_LocationX();

		int DM_LocationY();

		int DM_GeneralField();

		/// <summary>
		/// BStr carries each string across as a COM BSTR, the length-prefixed string type COM uses.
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

		/// <summary>
		/// The project is passed as an untyped interface pointer. [In] means nothing is marshalled
		/// back to the caller.
		/// </summary>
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

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_UniqueId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Designator();

		int DM_Index();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_NetName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ParentConnectionId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ParentConnectionDesignator();

		/// <summary>
		/// Paired with DM_Pins, which returns a pin by position as the interface declared in
		/// IDM_SystemDesignPin.
		/// </summary>
		int DM_PinCount();

		[return: MarshalAs(UnmanagedType.Interface)]
		IDM_SystemDesignPin DM_Pins(int argIndex);	
	}
}
