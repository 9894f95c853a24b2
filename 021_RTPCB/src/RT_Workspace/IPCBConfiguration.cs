/*
 * Declares the COM interface to a PCB configuration object, called through IUnknown vtable slots
 * in declaration order. The interface names both IBaseConfiguration and IDMObject as bases.
 * Interop lays out only the members declared here, so the body repeats the IDMObject members first
 * and then adds the configuration members. These cover the name, release item and current
 * revision, configuration type, supported content types, default content type GUID and local
 * release target. Name, type and release target are each read and written through separate getter
 * and setter methods rather than properties.
 */
using System;
using System.Runtime.InteropServices;
using Rt_EDMS;


namespace RT_Workspace
{
	/// <summary>
	/// The interface identifier that QueryInterface matches when a native object is cast to this
	/// type.
	/// </summary>
	[Guid("F3A2A2F2-2070-4F35-A15E-D873C132D90F"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCBConfiguration : IBaseConfiguration, IDMObject
	{
		/// <summary>
		/// Repeated IDMObject members, kept in the same order so the configuration slots that
		/// follow land at the right vtable offsets.
		/// </summary>
		IntPtr DM_ObjectAdress();

		[return: MarshalAs(UnmanagedType.Interface)]
		IParameter DM_Parameters(int argIndex);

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

		[return: MarshalAs(UnmanagedType.Interface)]
		object DM_GetVCSProject();

		void DM_SetVCSProject([MarshalAs(UnmanagedType.Interface), In] object argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);

		TWorkspaceObjectId DM_ObjectKind();

		void DM_ParameterChangesClear();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetStringParameterValue([MarshalAs(UnmanagedType.BStr), In] string argParameterName);

		[return: MarshalAs(UnmanagedType.Interface)]
		IParameter DM_GetParameterByName([MarshalAs(UnmanagedType.BStr), In] string argParameterName);

		void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);

		void DM_DoCrossProbeBase();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsDDMObject();

		/// <summary>
		/// TRect is qualified with rt_basic because this file does not import that namespace. The
		/// struct is returned by value, so its layout must match the native one.
		/// </summary>
		rt_basic.TRect DM_BoundingRectangle();

		rt_basic.TRect DM_BoundingRectangle_Full();

		rt_basic.TRect DM_BoundingRectangle_Designator();

		/// <summary>
		/// Configuration-specific slots begin here. Inserting a member anywhere above
		/// DM_DefaultContentTypeGUID shifts every following slot.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Name();

		/// <summary>
		/// A by-value string parameter is marshaled in only, even without an explicit In attribute,
		/// so changes the callee makes are not seen by the caller.
		/// </summary>
		void DM_SetName([MarshalAs(UnmanagedType.BStr)] string argValue);

		/// <summary>
		/// Both release members return interface pointers whose types come from Rt_EDMS. A null
		/// native pointer arrives as null, so check the result before use.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_ItemRevision DM_CurrentRevision();

		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_Item DM_ReleaseItem();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetConfigurationType();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SupportedContentTypes();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetLocalReleaseTarget();

		void DM_SetLocalReleaseTarget([MarshalAs(UnmanagedType.BStr)] string argValue);

		void DM_SetConfigurationType([MarshalAs(UnmanagedType.BStr)] string argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_DefaultContentTypeGUID();
	}
}
