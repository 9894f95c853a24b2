/*
 * Declares a COM-visible result interface that carries a success flag and a message, plus one
 * string of GUIDs for each kind of portal object, such as workspaces, documents or suppliers.
 * Callers fill it through the Set methods and read it back through the Get methods, and each
 * setter and getter pair shares one kind's name. Strings cross the interop boundary as BSTRs and
 * the flag as a one-byte value, so managed and unmanaged callers must agree on these layouts.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
	/// <summary>
	/// The fixed Guid is the interface ID that unmanaged clients ask for, so changing it breaks
	/// every compiled caller. InterfaceIsIUnknown gives a plain vtable with no IDispatch part, so
	/// late-bound callers cannot reach these members by name.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("2A203199-B15E-4DEC-A6E7-67991FE9AF31")]
	public interface IULB_ClassGUIDs : IPRT_Result, IPortalObject
	{
		/// <summary>
		/// COM interop builds a managed interface's vtable only from the members that interface
		/// declares itself, not from its base interfaces. That is why the IPortalObject and
		/// IPRT_Result members are repeated here, first. Reordering, inserting or removing any
		/// member moves every later slot and breaks clients built against the old layout.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();
		void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);
		/// <summary>
		/// Returns a pointer-sized value whose meaning is defined by the implementing class.
		/// </summary>
		IntPtr ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();
		void SetMessage([MarshalAs(UnmanagedType.BStr)]string argValue);
		/// <summary>
		/// I1 marshals the bool as a single byte instead of the default four-byte BOOL, so the
		/// unmanaged side must declare a one-byte type here.
		/// </summary>
		void SetSuccess([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMessage();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetSuccess();
		/// <summary>
		/// Each kind takes all its GUIDs as a single BSTR. How several GUIDs are joined inside it
		/// is left to the implementation, and the writing and reading sides must use the same form.
		/// </summary>
		void SetWorkspaceGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetCategoryGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetCategoryParameterGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetParameterKindGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetBomItemGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetSourceItemGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetLocationGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetInventoryItemGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetQuoteGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetQuoteItemGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetPurchaseOrderGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetPurchaseOrderItemGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetDItemGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetDItemRevisionGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetDItemDocumentGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetDocumentGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetLifeCycleStageGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetLifeCyclePhaseGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetLifeCycleActionGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetPhaseChangeGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetActionCheckItemGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetPhaseChangeCheckItemGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetSupplierGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetSupplierItemGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetDocumentRevisionGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetSupplierItemDocumentGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetSourceRelationshipGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetAttachmentGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetDocumentFolderGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetDocumentEditRecordGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetPermissionDataGUIDs([MarshalAs(UnmanagedType.BStr)]string argValue);
		/// <summary>
		/// The getters list the kinds in the same order as the setters, and their vtable slots
		/// start right after the last setter.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetWorkspaceGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCategoryGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCategoryParameterGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetParameterKindGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBomItemGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSourceItemGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLocationGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetInventoryItemGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetQuoteGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetQuoteItemGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPurchaseOrderGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPurchaseOrderItemGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDItemGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDItemRevisionGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDItemDocumentGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDocumentGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLifeCycleStageGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLifeCyclePhaseGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLifeCycleActionGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPhaseChangeGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetActionCheckItemGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPhaseChangeCheckItemGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSupplierGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSupplierItemGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDocumentRevisionGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSupplierItemDocumentGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSourceRelationshipGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAttachmentGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDocumentFolderGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDocumentEditRecordGUIDs();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPermissionDataGUIDs();
	}
}
