/*
 * Declares COM-visible, IUnknown-based interfaces that pass portal records between native and .NET
 * code: assembly batches, boards, board kinds, configuration instructions and nanoboard sessions.
 * It also declares two result containers, IEPM_BoardDetails and IEPM_ClassInfo, which carry a
 * success flag, a message and indexed lists of those records. Each interface repeats its
 * base-interface members first, then adds Set/Get pairs for its own fields. Strings cross as BSTRs
 * and nested records as COM interface pointers. Because these are IUnknown vtables, the order of
 * declaration is the binary contract with callers.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
	#region Interface_IEPM_AssemblyBatch

	/// <summary>
	/// The GUID is the interface ID that callers query for, so changing it stops existing callers
	/// from finding the interface. InterfaceIsIUnknown gives no IDispatch, so members are reached
	/// only by vtable slot, in declaration order. COM interop does not fold inherited members into
	/// a derived IUnknown interface's vtable, so the IPRT_Object/IPortalObject members are declared
	/// again here, ahead of the interface's own. Dropping or reordering them shifts every later
	/// slot.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("5D5E0EBD-F95D-4432-B66A-05E06AA77817")]
	public interface IEPM_AssemblyBatch : IPRT_Object, IPortalObject
	{
		/// <summary>
		/// Comes back as a COM interface pointer typed only as IPortalObject; a caller needing
		/// IEPM_AssemblyBatch must cast or query for it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		/// <summary>
		/// The argument is any IPortalObject interface pointer; the declaration does not limit it
		/// to an assembly batch.
		/// </summary>
		void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);

		/// <summary>
		/// IntPtr crosses with no marshalling and no reference counting; the receiver gets only a
		/// pointer-sized number.
		/// </summary>
		IntPtr ObjectAddress();

		/// <summary>
		/// The returned BSTR is copied into a managed string, and the interop marshaller frees the
		/// native buffer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		/// <summary>
		/// The dates are plain 64-bit doubles with no MarshalAs attribute, so both sides must agree
		/// on how a date is encoded; this declaration does not fix it.
		/// </summary>
		void SetLastModifiedDate(Double argValue);

		void SetLastRefreshed(Double argValue);

		void SetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		Double GetLastModifiedDate();

		Double GetLastRefreshed();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerGUID();

		void SetInstanceName([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetSiteGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetBoardKindGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		/// <summary>
		/// The enum crosses as its underlying integer, so native code must use the same numbering
		/// as TAssemblyBatchStatus.
		/// </summary>
		void SetBatchStatus(TAssemblyBatchStatus argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetInstanceName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSiteGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBoardKindGUID();

		TAssemblyBatchStatus GetBatchStatus();
	}

	#endregion


	#region Interface_IEPM_Board

	/// <summary>
	/// Same leading layout as IEPM_AssemblyBatch, then setters for the board's own fields followed
	/// by getters in the same order.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("870691F3-904B-406F-9325-BD4E28E740F1")]
	public interface IEPM_Board : IPRT_Object, IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);

		IntPtr ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		void SetLastModifiedDate(Double argValue);

		void SetLastRefreshed(Double argValue);

		void SetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		Double GetLastModifiedDate();

		Double GetLastRefreshed();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerGUID();

		/// <summary>
		/// All setters come before all getters, so inserting a new setter here moves every getter
		/// to a different vtable slot. New fields are only slot-safe when appended after the last
		/// getter.
		/// </summary>
		void SetBoardInstanceName([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetBoardKindGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetBoardKindName([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetBoardBatchGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetBoardBatchName([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetUniqueID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetStationGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetStationName([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetSessionGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetSessionName([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetOperatorGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetOperatorName([MarshalAs(UnmanagedType.BStr)]string argValue);

		/// <summary>
		/// The address and computer fields are plain BSTR strings; no format is enforced at this
		/// boundary.
		/// </summary>
		void SetAddress_HDD([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetAddress_MAC([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetAddress_IP([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetComputerName([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetComputerUserName([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetComputerDomainName([MarshalAs(UnmanagedType.BStr)]string argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBoardInstanceName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBoardKindGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBoardKindName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBoardBatchGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBoardBatchName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUniqueID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetStationGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetStationName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSessionGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSessionName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOperatorGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOperatorName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAddress_HDD();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAddress_MAC();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAddress_IP();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetComputerName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetComputerUserName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetComputerDomainName();
	}

	#endregion


	#region Interface_IEPM_BoardDetails

	/// <summary>
	/// Derives from IPRT_Result rather than IPRT_Object, so after the IPortalObject members its
	/// head is the message and success pair instead of the GUID and date accessors.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("DADE5FE1-988A-4855-8838-9744415784A4")]
	public interface IEPM_BoardDetails : IPRT_Result, IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);

		IntPtr ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		void SetMessage([MarshalAs(UnmanagedType.BStr)]string argValue);

		/// <summary>
		/// I1 marshals the bool as a single byte instead of the two-byte VARIANT_BOOL that COM
		/// interface methods use by default. The native side must therefore declare a one-byte
		/// boolean.
		/// </summary>
		void SetSuccess([MarshalAs(UnmanagedType.I1)]bool argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMessage();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetSuccess();

		/// <summary>
		/// Each count pairs with the index-taking getter and deleter of the same list; the
		/// declaration sets no index range.
		/// </summary>
		int GetBoardsCount();

		int GetTestResultsCount();

		/// <summary>
		/// The getters return typed interfaces, but AddBoards and AddTestResults accept any
		/// IPortalObject. The declaration therefore does not restrict what goes into a list.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_Board GetBoards(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_TestResult GetTestResults(int argIndex);

		/// <summary>
		/// Clear empties a whole list, while Delete removes one entry by index.
		/// </summary>
		void ClearBoards();

		void ClearTestResults();

		void AddBoards([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddTestResults([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void DeleteBoards(int argIndex);

		void DeleteTestResults(int argIndex);
	}

	#endregion


	#region Interface_IEPM_BoardKind

	/// <summary>
	/// Board kind record: the same leading layout as the other IPRT_Object records, then its own
	/// setters and getters.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("C8960E14-D2C4-42A9-849F-04C33BE8FD64")]
	public interface IEPM_BoardKind : IPRT_Object, IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);

		IntPtr ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		void SetLastModifiedDate(Double argValue);

		void SetLastRefreshed(Double argValue);

		void SetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		Double GetLastModifiedDate();

		Double GetLastRefreshed();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerGUID();

		void SetBoardKindName([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetDesignItemID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetDescription([MarshalAs(UnmanagedType.BStr)]string argValue);

		/// <summary>
		/// The vendor ID is a 32-bit int on both sides, not a string like the other identifiers
		/// here.
		/// </summary>
		void SetVendorID(int argValue);

		void SetPictureGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		/// <summary>
		/// Crosses as the underlying integer of TBoardIdentificationMethod, so native code must use
		/// the same numbering.
		/// </summary>
		void SetIdMethod(TBoardIdentificationMethod argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBoardKindName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDesignItemID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDescription();

		int GetVendorID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPictureGUID();
		
		TBoardIdentificationMethod GetIdMethod();
	}

	#endregion


	#region Interface_IEPM_ClassInfo

	/// <summary>
	/// Result container holding one list for each of 17 record kinds. Its members are grouped by
	/// operation (all counts, then getters, clears, adds, deletes), and each group follows the same
	/// list order. A new list therefore needs a member in every group. Any member inserted inside a
	/// group shifts the slots of everything after it.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6B74B1B4-F907-47D3-80B9-A4524344FB46")]
	public interface IEPM_ClassInfo : IPRT_Result, IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);

		IntPtr ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		void SetMessage([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetSuccess([MarshalAs(UnmanagedType.I1)]bool argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMessage();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetSuccess();

		/// <summary>
		/// The order here, Boards through Attachments, must match the order in the Get, Clear, Add
		/// and Delete groups that follow.
		/// </summary>
		int GetBoardsCount();

		int GetBoardKindsCount();

		int GetProductionSitesCount();

		int GetProductionStationsCount();

		int GetTestEquipmentClassesCount();

		int GetTestEquipmentUsagesCount();

		int GetStationConfigurationsCount();

		int GetConfigurationInstructionsCount();

		int GetAssemblyBatchesCount();

		int GetTestStagesCount();

		int GetTestElementsCount();

		int GetTestsCount();

		int GetTestResultsCount();

		int GetTestInstructionsCount();

		int GetNanoboardSessionsCount();

		int GetOwnershipCertificatesCount();

		int GetAttachmentsCount();
		
		/// <summary>
		/// Each getter returns the typed interface for its list, marshalled as a COM interface
		/// pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_Board GetBoards(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_BoardKind GetBoardKinds(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_ProductionSite GetProductionSites(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_ProductionStation GetProductionStations(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_TestEquipmentClass GetTestEquipmentClasses(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_TestEquipmentUsage GetTestEquipmentUsages(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_StationConfiguration GetStationConfigurations(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_ConfigurationInstruction GetConfigurationInstructions(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_AssemblyBatch GetAssemblyBatches(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_TestStage GetTestStages(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_TestElement GetTestElements(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_Test GetTests(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_TestResult GetTestResults(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_TestInstruction GetTestInstructions(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_NanoboardSession GetNanoboardSessions(int argIndex);

		[return: MarshalAs(UnmanagedType.Interface)]
		IEPM_OwnershipCertificate GetOwnershipCertificates(int argIndex);
		
		/// <summary>
		/// Attachments are typed as IPRT_Attachment, unlike the other lists, which use IEPM_
		/// interfaces.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPRT_Attachment GetAttachments(int argIndex);

		/// <summary>
		/// Clears take no arguments and empty one list each.
		/// </summary>
		void ClearBoards();

		void ClearBoardKinds();

		void ClearProductionSites();

		void ClearProductionStations();

		void ClearTestEquipmentClasses();

		void ClearTestEquipmentUsages();

		void ClearStationConfigurations();

		void ClearConfigurationInstructions();

		void ClearAssemblyBatches();

		void ClearTestStages();

		void ClearTestElements();

		void ClearTests();

		void ClearTestResults();

		void ClearTestInstructions();

		void ClearNanoboardSessions();

		void ClearOwnershipCertificates();

		void ClearAttachments();
		
		/// <summary>
		/// Adds take the generic IPortalObject for every list, so nothing in the declaration ties
		/// the argument to the list's record type.
		/// </summary>
		void AddBoards([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddBoardKinds([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddProductionSites([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddProductionStations([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddTestEquipmentClasses([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddTestEquipmentUsages([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddStationConfigurations([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddConfigurationInstructions([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddAssemblyBatches([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddTestStages([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddTestElements([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddTests([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddTestResults([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddTestInstructions([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddNanoboardSessions([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		void AddOwnershipCertificates([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
		
		void AddAttachments([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);

		/// <summary>
		/// Deletes remove one entry by index; each pairs with the matching count and getter above.
		/// </summary>
		void DeleteBoards(int argIndex);

		void DeleteBoardKinds(int argIndex);

		void DeleteProductionSites(int argIndex);

		void DeleteProductionStations(int argIndex);

		void DeleteTestEquipmentClasses(int argIndex);

		void DeleteTestEquipmentUsages(int argIndex);

		void DeleteStationConfigurations(int argIndex);

		void DeleteConfigurationInstructions(int argIndex);

		void DeleteAssemblyBatches(int argIndex);

		void DeleteTestStages(int argIndex);

		void DeleteTestElements(int argIndex);

		void DeleteTests(int argIndex);

		void DeleteTestResults(int argIndex);

		void DeleteTestInstructions(int argIndex);

		void DeleteNanoboardSessions(int argIndex);

		void DeleteOwnershipCertificates(int argIndex);

		void DeleteAttachments(int argIndex);
	}
	#endregion


	#region Interface_IEPM_ConfigurationInstruction

	/// <summary>
	/// Configuration instruction record: the common leading layout, then four string fields.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("A237A47A-00B9-4B98-B95C-3990DCE42975")]
	public interface IEPM_ConfigurationInstruction : IPRT_Object, IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);

		IntPtr ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		void SetLastModifiedDate(Double argValue);

		void SetLastRefreshed(Double argValue);

		void SetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		Double GetLastModifiedDate();

		Double GetLastRefreshed();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerGUID();

		/// <summary>
		/// InstructionNo and Index are carried as BSTR strings, not numbers.
		/// </summary>
		void SetInstructionNo([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetConfigurationGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetDetail([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetIndex([MarshalAs(UnmanagedType.BStr)]string argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetInstructionNo();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetConfigurationGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDetail();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetIndex();
	}

	#endregion


	#region Interface_IEPM_NanoboardSession

	/// <summary>
	/// Nanoboard session record: the common leading layout, then setters and getters for its
	/// session, license, board and firmware fields.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("A905E4C7-13B4-4130-AD7F-920CC201A267")]
	public interface IEPM_NanoboardSession : IPRT_Object, IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);

		IntPtr ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		void SetLastModifiedDate(Double argValue);

		void SetLastRefreshed(Double argValue);

		void SetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		Double GetLastModifiedDate();

		Double GetLastRefreshed();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerGUID();

		/// <summary>
		/// Sets a string field that has the same name as the record kind itself.
		/// </summary>
		void SetNanoboardSession([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetSessionGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetContactName([MarshalAs(UnmanagedType.BStr)]string argValue);

		/// <summary>
		/// The license fields are plain BSTR strings at this boundary.
		/// </summary>
		void SetLicenseLeaseCertificateGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetLicenseActivationCode([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetBoardGUID([MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetFirmwareVersion([MarshalAs(UnmanagedType.BStr)]string argValue);

		/// <summary>
		/// The created date is a double, like the other date members, and it is the last setter
		/// before the getters begin.
		/// </summary>
		void SetCreatedDate(Double argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetNanoboardSession();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSessionGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetContactName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseLeaseCertificateGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseActivationCode();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBoardGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFirmwareVersion();

		/// <summary>
		/// This is the last vtable slot of the interface; new members are only slot-safe when added
		/// after it.
		/// </summary>
		Double GetCreatedDate();
	}

	#endregion
}
