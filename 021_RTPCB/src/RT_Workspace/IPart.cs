/*
 * Declares the COM contract for a part. It first carries the shared DM_ query members for
 * parameters, location, descriptors, cross-probing, owner documents, net and sheet indices and
 * bounding rectangles. Part-specific members then cover pins, implementations, designators,
 * placement, identifiers, library sources and part IDs. Indexed collections are exposed as a count
 * method plus an accessor that takes an int index, not as enumerators. Strings travel as BSTRs and
 * booleans as single bytes, and because the interface is IUnknown-based, the declaration order is
 * the binary layout shared with the native implementation.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;

namespace RT_Workspace
{
	[ComVisible(true)]
	[GuidAttribute("55054E39-DB04-4E9C-9635-3A947FA0AD23")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface	IPart : IDMObject
	{
		/// <summary>
		/// Redeclared with new so the inherited DM_ObjectAdress gets its own slot at the head of
		/// this interface's vtable. Removing it would shift every later method.
		/// </summary>
		new IntPtr DM_ObjectAdress();
		//parameters begin >>
		[return: MarshalAs(UnmanagedType.Interface)]
		IParameter DM_Parameters(int argIndex);
		int DM_ParameterCount();
		//parameters end <<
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
		IntPtr DM_PCBObjectHandle();
		IntPtr DM_SCHObjectHandle();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PcbHandle();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SchHandle();
		[return: MarshalAs(UnmanagedType.Interface)]
		IVHDLEntity DM_VHDLEntity();
		/// <summary>
		/// DM_GetVCSProject and DM_SetVCSProject exchange an untyped COM interface, so whatever
		/// object reaches them is marshalled as a bare interface pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		Object DM_GetVCSProject();
		void DM_SetVCSProject([In, MarshalAs(UnmanagedType.Interface)] Object argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);
		TWorkspaceObjectId DM_ObjectKind();
		void DM_ParameterChangesClear();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetStringParameterValue([In, MarshalAs(UnmanagedType.BStr)] string argParameterName);
		[return: MarshalAs(UnmanagedType.Interface)]
		IParameter DM_GetParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argParameterName);
		void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
		void DM_DoCrossProbeBase();
		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsDDMObject();
		TRect DM_BoundingRectangle();
		TRect DM_BoundingRectangle_Full();
		TRect DM_BoundingRectangle_Designator();
		//pins begin >>
		[return: MarshalAs(UnmanagedType.Interface)]
		INetItem DM_Pins(int argIndex);
		//pins end <<
		//implementations begin >>
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentImplementation DM_Implementations(int argIndex);
		//implementations end <<
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentImplementation DM_CurrentImplementation([MarshalAs(UnmanagedType.BStr)]string argType);
		/// <summary>
		/// DM_PinCount and DM_ImplementationCount size the collections read by DM_Pins and
		/// DM_Implementations above. DM_CurrentImplementation takes a type string rather than an
		/// index.
		/// </summary>
		int DM_PinCount();
		int DM_ImplementationCount();
		/// <summary>
		/// Designator, reference, center and first-pin coordinates are each split into separate X
		/// and Y int calls, so a caller that needs a point makes two calls.
		/// </summary>
		int DM_DesignatorLocationX();
		int DM_DesignatorLocationY();
		int DM_ReferenceLocationX();
		int DM_ReferenceLocationY();
		int DM_CenterLocationX();
		int DM_CenterLocationY();
		int DM_FirstPinLocationX();
		int DM_FirstPinLocationY();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Layer();
		/// <summary>
		/// Rotation is the only floating-point result here, returned as an eight-byte double with
		/// no marshalling attribute.
		/// </summary>
		double DM_Rotation();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Footprint();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Comment();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SubProject();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ChildVHDLEntity();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PhysicalDesignator();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_FullPhysicalDesignator();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_FullLogicalDesignator();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_FullPhysicalDesignatorForDisplay();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_FullLogicalDesignatorForDisplay();
		[return: MarshalAs(UnmanagedType.Interface)]
		IDocument DM_ChildProjectSheet();
		int DM_InstanceCount();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_LogicalDesignator();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_AssignedDesignator();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_CalculatedDesignator();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_UniqueId();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_UniqueIdName();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_UniqueIdPath();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PartType();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_LibraryReference();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ConfiguratorName();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ConfigurationParameters();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SourceLibraryName();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SourceUniqueId();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SourceHierarchicalPath();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SourceDesignator();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Description();
		int DM_PartID();
		/// <summary>
		/// DM_DisplayMode returns an unsigned byte, unlike the int results around it, so native
		/// code must return a single byte.
		/// </summary>
		byte DM_DisplayMode();
		int DM_MaxPartCount();
		[return: MarshalAs(UnmanagedType.Interface)]
		IDocument DM_LogicalOwnerDocument();
		int DM_ChannelOffset();
		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_DesignatorLocked();
		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_PartIdLocked();
		TComponentKind DM_ComponentKind();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_NewDesignator();
		/// <summary>
		/// Old and new part IDs each have a getter and a setter, while DM_PartID above is a
		/// separate read-only query.
		/// </summary>
		int DM_OldPartId();
		void DM_SetOldPartId(int argValue);
		int DM_NewPartId();
		void DM_SetNewPartId(int argValue);
		int DM_Height();
		void DM_AddConfigurationParameters();
		/// <summary>
		/// The external part handle is set here and read back by DM_ExternalPartHandle below, both
		/// as strings. DM_PCBObjectHandle, by contrast, returns a native pointer.
		/// </summary>
		void DM_SetExternalPartHandle([MarshalAs(UnmanagedType.BStr)] string argPCBComponentHandle);
		int DM_AllPinCount();
		/// <summary>
		/// DM_Replicate accepts any IDMObject by interface pointer and returns an IPart. The
		/// parameter name argDocument does not restrict the type at the boundary.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPart DM_Replicate([In, MarshalAs(UnmanagedType.Interface)] IDMObject argDocument);
		/// <summary>
		/// Footprint item and revision GUIDs are passed as BSTR strings, not as System.Guid values.
		/// </summary>
		void DM_SetFootprintItemGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void DM_SetFootprintRevisionGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ExternalPartHandle();
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_DatabaseTableName();
	}
}
