/*
 * Declares the COM contract through which code reads and changes a schematic component. It covers
 * owner and container links, save-time indexes and flags, handle lifetime, editing the child list,
 * parameters, parts and display modes, graphical state, and library and vault identifiers. The
 * interface has no state of its own: each Get/Set pair and each command goes to whatever object
 * implements it. Callers bind through the vtable, so the order of declaration sets the slot
 * layout. Strings cross as BSTR, flags as one byte, and object references as interface pointers.
 */
namespace RT_SchDataModel
{
	using System.Runtime.InteropServices;
	using rt_basic;
	using Rt_Schematic;
	using RT_Workspace;
	
	
	/// <summary>
	/// Marks the interface visible to COM even where the assembly default hides types. Without it,
	/// COM clients could not obtain it through the type library or QueryInterface.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(true)]
	[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.GuidAttribute("8E927FCD-57C2-4206-83F8-2E56BD9C5A53")]
	public interface ISchDataComponent : RT_SchDataModel.ISchDataParametrizedGroup, RT_SchDataModel.ISchDataGraphicalObject, RT_SchDataModel.ISchDataContainer, RT_SchDataModel.ISchDataObject
	{
		/// <summary>
		/// Returns the owner as a pointer to ISch_BasicContainer. This link is typed differently
		/// from the owner container below, which is an ISchDataObject, so the two are separate
		/// links and each has its own setter.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOwner();
		
		/// <summary>
		/// The owner is passed as an in-only interface pointer, so the callee gets a reference but
		/// the caller's variable is not written back.
		/// </summary>
		void SetOwner([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_Schematic.ISch_BasicContainer argValue);
		
		/// <summary>
		/// The owner container is a data-model object, unlike the owner returned by GetOwner.
		/// Reassigning one link through its setter does not, by this contract, reassign the other.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataObject GetOwnerContainer();
		
		void SetOwnerContainer([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);
		
		/// <summary>
		/// A second container link, settable on its own. The contract links it to nothing else, so
		/// code that moves the object must decide whether to update it as well as the owner
		/// container.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataObject GetOriginalContainer();
		
		void SetOriginalContainer([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argValue);
		
		/// <summary>
		/// Each bool in this interface is marshalled as I1, a single byte. Without it, COM's
		/// default VARIANT_BOOL, which is two bytes, would be used, and the native side would read
		/// or write the wrong width.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetIsAccessible();
		
		void SetIsAccessible([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// Plain 32-bit index with no stated range. Any negative or sentinel meaning is up to the
		/// implementing object.
		/// </summary>
		int GetIndexInSheetForSave();
		
		void SetIndexInSheetForSave(int argValue);
		
		/// <summary>
		/// One-byte flag read and written through its own pair. Save and load code that consults it
		/// has to use this pair, because no combined call exists.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetIgnoreOnLoad();
		
		void SetIgnoreOnLoad([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// Read-only here: there is no SetObjectID, so the identifier can only be read through this
		/// interface.
		/// </summary>
		Rt_Schematic.TObjectId GetObjectID();
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetInContainer();
		
		void SetInContainer([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// Returns a one-byte flag, not an integer. The integer index is the separate
		/// Get/SetOwnerIndexForSave pair just below.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetOwnerIndexForSaveAdditionalList();
		
		void SetOwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		int GetOwnerIndexForSave();
		
		void SetOwnerIndexForSave(int argValue);
		
		/// <summary>
		/// The marshaller turns the returned BSTR into a managed string and frees the native copy.
		/// A null BSTR arrives as a null string, so callers should handle null as well as empty.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetUniqueId();
		
		void SetUniqueId([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		/// <summary>
		/// Read-only: the topmost container and both topmost-owner getters have no setters in this
		/// interface.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataObject GetTopMostContainer();

		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetTopMostContainerOwner();
		
		/// <summary>
		/// Kept apart from GetTopMostContainerOwner, paralleling the separate GetOriginalContainer
		/// link, so the two can return different objects.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOriginalTopMostContainerOwner();
		
		/// <summary>
		/// The handle is a string, and it can be assigned directly here or managed through
		/// HandleNeeded, CreateHandle and DestroyHandle further down.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetHandle();
		
		void SetHandle([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		/// <summary>
		/// Both document-owner getters return the basic container type and have no setters.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOwnerDocumentOwner();
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetDocumentOwner();
		
		/// <summary>
		/// Takes a whole object list rather than a single owner, unlike SetOwner.
		/// </summary>
		void UpdateOwner([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argList);
		
		/// <summary>
		/// Returns the copy typed as ISchDataObject, not ISchDataComponent. A caller needs a cast,
		/// which performs a QueryInterface, to reach the component members of the copy.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataObject Replicate();
		
		/// <summary>
		/// The target is typed as the general ISchDataObject, so the interface itself does not
		/// require the target to be a component.
		/// </summary>
		void CopyFieldsTo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argDataObject);
		
		/// <summary>
		/// Takes a unit system, so the defaults applied can depend on the units passed in.
		/// </summary>
		void SetDefault(Rt_Schematic.TUnitSystem argUnit);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOwnerContainerOwner();
		
		/// <summary>
		/// No member declares PreserveSig, so each failing HRESULT and each thrown exception is
		/// translated across the COM boundary instead of being returned as a value. CreateHandle
		/// and DestroyHandle return nothing, so failure shows up only that way.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool HandleNeeded();
		
		void CreateHandle();
		
		void DestroyHandle();
		
		/// <summary>
		/// Add and AddEx, and likewise Remove and RemoveEx, occupy distinct slots with identical
		/// signatures. Swapping their order would silently swap which method a compiled caller
		/// invokes.
		/// </summary>
		void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);
		
		void AddEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);
		
		void Remove([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);
		
		void RemoveEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);
		
		/// <summary>
		/// Takes the child and a target index. Bounds handling is defined by the implementing
		/// object, not by this contract.
		/// </summary>
		void Insert([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild, 
						int argIndex);
		
		/// <summary>
		/// Returns an int position, which pairs with GetAt and with Insert's index argument.
		/// </summary>
		int IndexOf([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataObject GetAt(int argIndex);
		
		void Clear();
		
		/// <summary>
		/// Count and CountAllLevels are methods rather than properties, so each read is a COM call.
		/// CountAllLevels is a separate slot that can differ from Count.
		/// </summary>
		int Count();
		
		int CountAllLevels();
		
		/// <summary>
		/// This and the three members after it reorder a child already held: by index, to either
		/// end, or relative to a reference object. The reference is passed as a second in-only
		/// interface pointer.
		/// </summary>
		void MoveObjectToIndex([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj, 
						int argIdx);
		
		void MoveObjectToEnd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);
		
		void MoveObjectToBeginning([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);
		
		void MoveObjectBehindReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj, 
						[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argRef);
		
		void MoveObjectBeforeReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj, 
						[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argRef);
		
		/// <summary>
		/// Receives two caller-supplied lists, a base list and an additional list.
		/// AddToAdditionalListForSave below takes only one list.
		/// </summary>
		void AddToListForSave([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argBaseList, 
						[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argAdditionalList);
		
		void AddToAdditionalListForSave([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argList);
		
		/// <summary>
		/// An int with no further typing in this contract. Its meaning is set by the implementing
		/// object.
		/// </summary>
		int GetGeneralField();
		
		void SetGeneralField(int argValue);
		
		/// <summary>
		/// The Set and Reset ownership calls, and the OwnerContainerOnly pair, take the object to
		/// act on as an argument rather than working only on the receiver.
		/// </summary>
		void SetOwnershipFields([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);
		
		void ResetOwnershipFields([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);
		
		void SetOwnerContainerOnly([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);
		
		void ResetOwnerContainerOnly([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);
		
		/// <summary>
		/// Parameterless counterpart to the per-object owner-container calls above.
		/// </summary>
		void SetOwnerContainerForFieldObjects();
		
		/// <summary>
		/// Looks up by a BSTR name and returns a parameter interface pointer. What it returns when
		/// no name matches is not fixed by this signature.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataParameter GetParameterByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

		/// <summary>
		/// The owner part id is an int while the owner part display mode below is a byte, so
		/// display modes crossing this boundary cannot exceed 255.
		/// </summary>
		int GetOwnerPartId();
		
		void SetOwnerPartId(int argValue);
		
		byte GetOwnerPartDisplayMode();
		
		void SetOwnerPartDisplayMode(byte argValue);
		
		/// <summary>
		/// A single byte, so at most eight independent flag bits fit.
		/// </summary>
		byte GetSelectionMemoryFlags();
		
		void SetSelectionMemoryFlags(byte argValue);
		
		int GetUnionIndex();
		
		void SetUnionIndex(int argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetGraphicallyLocked();
		
		void SetGraphicallyLocked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// TLocation is passed and returned by value, so changing a returned location has no effect
		/// until it is written back through SetLocation.
		/// </summary>
		rt_basic.TLocation GetLocation();
		
		void SetLocation(rt_basic.TLocation argValue);
		
		/// <summary>
		/// Colours cross as unsigned 32-bit values. This contract gives no channel layout, so pass
		/// values through unchanged.
		/// </summary>
		uint GetColor();
		
		void SetColor(uint argValue);
		
		uint GetAreaColor();
		
		void SetAreaColor(uint argValue);
		
		void MarkFontEntryInFontTable();
		
		/// <summary>
		/// MoveByXY and MoveToXY take the same two int coordinates in separate slots, so a call
		/// routed to the wrong one is not caught by type checking.
		/// </summary>
		void MoveByXY(int argX, int argY);
		
		void MoveToXY(int argX, int argY);
		
		int GetAllPinCount();
		
		void SetAllPinCount(int argValue);
		
		/// <summary>
		/// The display mode is a byte while its count is an int. SetDisplayModeWithCheck and
		/// AddDisplayMode further down are further entry points that change display-mode state.
		/// </summary>
		byte GetDisplayMode();
		
		void SetDisplayMode(byte argValue);
		
		int GetDisplayModeCount();
		
		void SetDisplayModeCount(int argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetShowHiddenPins();
		
		void SetShowHiddenPins([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetDisplayFieldNames();
		
		void SetDisplayFieldNames([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// The current part id and the part count are independent int setters. Keeping the id
		/// within the count is not enforced by this signature.
		/// </summary>
		int GetCurrentPartID();
		
		void SetCurrentPartID(int argValue);
		
		int GetPartCount();
		
		void SetPartCount(int argValue);
		
		/// <summary>
		/// Orientation uses the TRotationBy90 type, so only values that type defines can be passed.
		/// </summary>
		Rt_Schematic.TRotationBy90 GetOrientation();
		
		void SetOrientation(Rt_Schematic.TRotationBy90 argValue);
		
		/// <summary>
		/// The designator lock and part-id lock are separate one-byte flags, each with its own
		/// pair.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetDesignatorLocked();
		
		void SetDesignatorLocked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetPartIdLocked();
		
		void SetPartIdLocked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetPinsMoveable();
		
		void SetPinsMoveable([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		uint GetPinColor();
		
		void SetPinColor(uint argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetOverideColors();
		
		void SetOverideColors([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetIsMirrored();
		
		void SetIsMirrored([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetShowHiddenFields();
		
		void SetShowHiddenFields([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// The component kind comes from the RT_Workspace namespace, not from the schematic
		/// namespaces used by the other enum-typed members.
		/// </summary>
		RT_Workspace.TComponentKind GetComponentKind();
		
		void SetComponentKind(RT_Workspace.TComponentKind argValue);
		
		/// <summary>
		/// The library path and the names that follow are plain BSTR strings. Each has its own
		/// Get/Set pair, with no combined update that changes several at once.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetLibraryPath();
		
		void SetLibraryPath([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetSourceLibraryName();
		
		void SetSourceLibraryName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetDatabaseTableName();
		
		void SetDatabaseTableName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
        /// <summary>
        /// A one-byte flag read alongside the library name. It is set independently of
        /// SetSourceLibraryName.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetUseLibraryName();
		
		void SetUseLibraryName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetUseDBTableName();
		
		void SetUseDBTableName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDesignItemId();
		
		void SetDesignItemId([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLibReference();
		
		void SetLibReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSheetPartFileName();
		
		void SetSheetPartFileName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTargetFileName();
		
		void SetTargetFileName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetComponentDescription();
		
		void SetComponentDescription([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		/// <summary>
		/// These GUID values and the symbol GUIDs below cross as BSTR strings, not System.Guid, so
		/// their format is not checked by the marshaller.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetVaultGUID();
		
		void SetVaultGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetItemGUID();
		
		void SetItemGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetRevisionGUID();
		
		void SetRevisionGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSymbolVaultGUID();
		
		void SetSymbolVaultGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSymbolItemGUID();
		
		void SetSymbolItemGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSymbolRevisionGUID();
		
		void SetSymbolRevisionGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		/// <summary>
		/// A one-byte flag with its own pair, independent of the part count and current part id
		/// above.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetHasOnlyCurrentPartInfo();
		
		void SetHasOnlyCurrentPartInfo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// The alias list is read-only here and is returned as a list interface. Changes go through
		/// that list, not through this interface.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataAliasList GetAliasList();
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFootprint();
		
		void SetFootprint([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		/// <summary>
		/// The designator is an object, not a string, and is replaced as a whole through
		/// SetDesignator.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataDesignator GetDesignator();
		
		void SetDesignator([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataDesignator argValue);

		/// <summary>
		/// Returns the comment as a parameter object, the same type as those found through
		/// GetParameterByName.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataParameter GetComment();
		
		void SetComment([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataParameter argValue);
		
		/// <summary>
		/// Read-only: no setter exists, so parameters are changed through the returned list or the
		/// dedicated parameter setters.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObjectList GetParameterList();
		
		/// <summary>
		/// The dummy and sheet-file-name parameters each have their own getter and setter, separate
		/// from the parameter list.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataParameter GetDummyParameter();
		
		void SetDummyParameter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataParameter argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataParameter GetSheetFileNameParameter();
		
		void SetSheetFileNameParameter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataParameter argValue);
		
		/// <summary>
		/// An int position with a setter, so it can be assigned from outside rather than only
		/// reported.
		/// </summary>
		int GetFilePosition();
		
		void SetFilePosition(int argValue);
		
		/// <summary>
		/// Display-mode names are keyed by the same byte type as the display mode, so keys run from
		/// 0 to 255. This setter and GetCustomDisplayModeName must be called with matching byte
		/// keys.
		/// </summary>
		void SetCustomDisplayModeName(byte argDisplayMode, 
						[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetCustomDisplayModeName(byte argDisplayMode);
		
		/// <summary>
		/// A template GUID carried as a BSTR string, like the vault GUIDs above.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetGenericComponentTemplateGuid();
		
		void SetGenericComponentTemplateGuid([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
		
		void ResetReferenceLocation();
		
		void ResetOrientation();
		
		/// <summary>
		/// Returns nothing, so results can only come back through the list the caller passes. The
		/// caller creates that list before the call.
		/// </summary>
		void FillImplementationListByModelType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argModelType, 
						[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argList);
		
		/// <summary>
		/// Takes the same BSTR model type as FillImplementationListByModelType and returns a single
		/// implementation interface pointer.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataImplementation FindCurrentImplementationByModelType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argModelType);

		/// <summary>
		/// This and the following parameterless commands return nothing and take no input. Any
		/// effect is on the implementing object's own state.
		/// </summary>
		void ValidateImplementationsCurrentState();
		
		void SetDisplayModeWithCheck(byte argValue);
		
		void SetHiddenNetForHiddenPins();
		
		void AddDisplayMode();
		
		void RebuildCurrentImplementationList();
		
		void UpdatePrimitivesAccessibility();
	}
}
