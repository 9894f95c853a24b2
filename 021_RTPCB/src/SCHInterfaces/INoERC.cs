/*
 * Declares a COM-visible contract through which unmanaged code drives one kind of schematic
 * object. The contract covers general state accessors, container, copy and ordering operations,
 * and graphical state such as location, colour, selection and error display. It ends with a block
 * of getters and setters for suppression settings, orientation and symbol. Because the interface
 * is IUnknown-based, a native caller reaches each method by its position in the vtable, so the
 * order of the declarations below is the binary contract. Booleans cross as one byte, strings as
 * BSTRs and object references as COM interface pointers.
 */
using System;
using System.Runtime.InteropServices;
using RT_Interface;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;
using Basic;
using rt_basic;


namespace SCHInterfaces
{
	/// <summary>
	/// InterfaceIsIUnknown gives a plain vtable with no IDispatch slots. COM interop does not place
	/// members inherited from base interfaces into that vtable, so every slot a native
	/// implementation expects must be declared here, in order. The Guid is the IID that
	/// QueryInterface matches, so changing it makes existing callers fail to find the interface.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("D04A0A5B-6A75-4E42-B428-CDEECE6BC6DA")]
	public interface INoERC : IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// These raw numeric fields carry no declared range beyond their type's width: ushort holds
		/// 0 to 65535, and int is signed 32-bit.
		/// </summary>
		void SetState_GeneralField(ushort argValue);

		void SetState_GeneralField2(ushort argValue);

		void SetState_LongGeneralField(int argValue);

		void SetState_LongGeneralField2(int argValue);

		/// <summary>
		/// The object crosses as a COM interface pointer, and a null reference becomes a null
		/// pointer.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

		/// <summary>
		/// MarshalAs I1 sends the bool as a single byte. Without it the runtime would use a wider
		/// default, which would not match a one-byte native boolean.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// The string is copied into a BSTR for the call in one direction only, and a null string
		/// arrives as a null BSTR.
		/// </summary>
		void SetState_Text([MarshalAs(UnmanagedType.BStr), In]  string argValue);

		void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr), In]  string argValue);

		void SetState_IndexInSheetForSave(int argValue);

		void SetState_OwnerIndexForSave(int argValue);

		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_IndexAtDeletion(int argValue);

		/// <summary>
		/// The unique id is written here as a BSTR; GetState_UniqueId further down reads it back in
		/// the same form.
		/// </summary>
		void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In]  string argS);

		/// <summary>
		/// TObjectId is returned by value across the interface rather than as an interface pointer.
		/// </summary>
		TObjectId GetState_ObjectId();

		/// <summary>
		/// Each container-returning getter from here on hands back a COM interface pointer; the
		/// declarations alone do not say whether it can be null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer GetState_Original();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer GetState_Container();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer GetState_OriginalContainer();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer GetState_TopMostContainer();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer GetState_OriginalTopMostContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsInContainer();

		/// <summary>
		/// The name is sent as a BSTR; the result is an interface pointer to the matching parameter
		/// object.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr), In]  string argName);

		int GetState_ParameterCount();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ParameterString();

		ushort GetState_GeneralField();

		ushort GetState_GeneralField2();

		int GetState_LongGeneralField();

		int GetState_LongGeneralField2();

		[return: MarshalAs(UnmanagedType.Interface)]
		IGraphicalObject GetState_GraphicalObjectField();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAccessible();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Text();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_TextForFindReplace();

		int GetState_IndexInSheetForSave();

		int GetState_OwnerIndexForSave();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_OwnerIndexForSaveAdditionalList();

		int GetState_IndexAtDeletion();

		[return: MarshalAs(UnmanagedType.Interface)]
		IGraphicalObject GetState_GraphicalContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IgnoreOnLoad();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsEditable();

		void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_UniqueId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Handle();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_SetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_ForgetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_TransferOriginal();

		/// <summary>
		/// The argument is marshaled in only; the callee receives the container pointer but cannot
		/// replace the caller's reference.
		/// </summary>
		void I_RestoreFromCopy([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argCopyContainer);

		void I_CopyTo_ForgetOriginal([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argContainer);

		void I_CopyTo_KeepOriginal([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argContainer);

		int I_IndexOfObject([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObject);

		void AddContainedObject([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObject);

		void RemoveContainedObject([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObject);

		/// <summary>
		/// argi is a plain signed int, so nothing in the signature stops a negative or out-of-range
		/// index.
		/// </summary>
		void InsertObjectAt([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObject, int argi);

		void RestoreOriginal();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObject);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObject);

		void DeleteAll();

		void FreeAllContainedObjects();

		/// <summary>
		/// TObjectSet is passed by reference, so the caller provides the storage; [In] fixes the
		/// marshaling direction as into the callee.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

		/// <summary>
		/// Two bools follow the unit argument, each marshaled as one byte. Their order matters
		/// because both have the same type and a swap would not be caught at compile time.
		/// </summary>
		void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter();

		/// <summary>
		/// Name and value are passed in as BSTRs alongside a TParameterType.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter(TParameterType argParamType, [MarshalAs(UnmanagedType.BStr), In]  string argName, [MarshalAs(UnmanagedType.BStr), In]  string argValue);

		void RemoveParameter([In] [MarshalAs(UnmanagedType.Interface)]  ISchParameter argParameter);

		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser();

		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser_ReadOnly();

		void PreProcess_Import_FromUser();

		void PostProcess_Import_FromUser();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_IdentifierString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DescriptionString();

		void IncrementString([MarshalAs(UnmanagedType.BStr), In] string argIncStringA, [MarshalAs(UnmanagedType.BStr), In] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

		void ResetUniqueIds();

		int ObjectsCount();

		int ObjectsCount_AllLevels();

		void MoveObjectToIndex([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObject, int argIndex);

		void MoveObjectToEnd([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObject);

		void MoveObjectToBeginning([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObject);

		void MoveObjectBehindReference([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argReferenceObject);

		void MoveObjectBeforeReference([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argReferenceObject);

		void SetOwnerContainerForFieldObjects();

		void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)]IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

		/// <summary>
		/// argDiffDescription is marshaled in both directions as a BSTR, so the callee can replace
		/// the caller's string. The int result is returned separately from that text.
		/// </summary>
		int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)]IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

		void ExportToDebug();

		void SetOwnerContainerFor([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argContainer);

		void BeforeRemoveAsContainedObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetDocument();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetOwnerDocumentExt();

		void CopyUniqueIds([In] [MarshalAs(UnmanagedType.Interface)]  IBasicContainer argSourceContainer);

		void DestroyObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataContainer GetSchDataContainer();

		void SetIndexAtDeletion(int argIndex);

		int GetIndexAtDeletion();

		/// <summary>
		/// From here the graphical getters are declared as one run, and their setters follow as a
		/// second run starting at SetState_Location. The slots are grouped by kind rather than
		/// paired.
		/// </summary>
		TLocation GetState_Location();

		/// <summary>
		/// Colours travel as unsigned 32-bit values; the packing of channels is not defined by this
		/// declaration.
		/// </summary>
		uint GetState_Color();

		uint GetState_AreaColor();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selection();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableDraw();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Disabled();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Dimmed();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Thickened();

		int GetState_OwnerPartId();

		byte GetState_OwnerPartDisplayMode();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LiveHighlightValue();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_PopupString();

		TErrorKind GetState_ErrorKind();

		uint GetState_ErrorColor();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DisplayError();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ErrorString();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CompilationMasked();

		byte GetState_SelectionMemoryFlags();

		/// <summary>
		/// The memory index is a raw int, and the valid range is not expressed in the signature.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory(int argMemoryIndex);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableAddToHotSpots();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ContextHelpTopicName();

		int GetState_UnionIndex();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_GraphicallyLocked();

		/// <summary>
		/// TLocation is passed by value, so the callee gets its own copy of the coordinates.
		/// </summary>
		void SetState_Location(TLocation argLocation);

		void SetState_Color(uint argColor);

		void SetState_AreaColor(uint argColor);

		void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_Thickened([MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_OwnerPartId(int argValue);

		void SetState_OwnerPartDisplayMode(byte argValue);

		void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)]  string argValue);

		void SetState_ErrorKind(TErrorKind argValue);

		void SetState_ErrorColor(uint argValue);

		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In]  string argValue);

		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_SelectionMemoryFlags(byte argValue);

		/// <summary>
		/// This takes the same index as GetState_InSelectionMemory plus the one-byte flag to store
		/// for it.
		/// </summary>
		void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_UnionIndex(int argValue);

		void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ChangesEffectOwnerContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_OwnDisableStatus();

		void SetState_xSizeySize();

		void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

		/// <summary>
		/// The rectangle comes back by value as a TCoordRect; HasOwnBoundingRectangle is declared
		/// separately as a bool query.
		/// </summary>
		TCoordRect GetState_OwnBoundingRectangle();

		[return: MarshalAs(UnmanagedType.I1)]
		bool HasOwnBoundingRectangle();

		void GraphicallyInvalidate();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LocationString();

		TLocation GetState_CenterLocation();

		void ResetErrorFields();

		/// <summary>
		/// The rotation takes an explicit centre point together with a TRotationBy90 value, rather
		/// than an arbitrary angle.
		/// </summary>
		void RotateBy90(TLocation argCenter, TRotationBy90 arg);

		/// <summary>
		/// MoveByXY, MoveToXY and ShiftPositionByXY all take two plain ints and have identical
		/// signatures. A caller bound to the wrong slot would compile and run without error.
		/// </summary>
		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		void Mirror(TLocation argxis);

		/// <summary>
		/// The parameters arrive as a single BSTR, and the one-byte bool result reports the outcome
		/// to the caller.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

		/// <summary>
		/// InitiatePlacementProcess and FinalizePlacementProcess take the same graphical-object
		/// argument, declared as a bracketing pair.
		/// </summary>
		void InitiatePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

		void FinalizePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

		void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);

		void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);

		void ShiftPositionByXY(int argX, int argY);

		void UpdateHighlightedSpots();

		[return: MarshalAs(UnmanagedType.I1)]
		bool CanDragWires();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsBusObject();

		void MarkFontEntryInFontTable();

		void MarkStyleEntryInStyleTable();

		void AfterUndoRedoPlace();

		void AfterUndoRedoModify();

		void AfterUndoRedoDelete();

		[return: MarshalAs(UnmanagedType.I1)]
		bool CanDelete();

		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUserInPhysicalDocument();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsEditableInPhysicalDocument();

		void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)]  bool argWithChildren);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHash();

		/// <summary>
		/// PushOwnerContainer takes nothing and returns nothing, while PopOwnerContainer returns a
		/// one-byte bool. That bool gives the caller a result only on the pop side.
		/// </summary>
		void PushOwnerContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();

		/// <summary>
		/// This block holds the suppression settings. Each setter takes the whole value for one
		/// setting, and a getter for the same setting appears after all the setters, from
		/// GetConnectionPairsToSuppress on.
		/// </summary>
		void SetConnectionPairsToSuppress([In] [MarshalAs(UnmanagedType.Interface)] ISchDataConnectionPairArray argValue);

		/// <summary>
		/// The error kind set is passed by reference with direction In, so the caller keeps
		/// ownership of its storage.
		/// </summary>
		void SetErrorKindSetToSuppress([In] ref TErrorKindSet argErrorKindSet);

		void SetIsActive([MarshalAs(UnmanagedType.I1)] bool argIsActive);

		void SetOrientation(TRotationBy90 argRotationBy90);

		void SetSuppressAll([MarshalAs(UnmanagedType.I1)] bool argSuppressAll);

		/// <summary>
		/// The symbol and orientation are enum-typed values; both are passed and returned by value.
		/// </summary>
		void SetSymbol(TNoERCSymbol argSymbol);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataConnectionPairArray GetConnectionPairsToSuppress();

		/// <summary>
		/// The set is returned by value across the interface, unlike the setter, which takes it by
		/// reference.
		/// </summary>
		TErrorKindSet GetErrorKindSetToSuppress();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsActive();

		TRotationBy90 GetOrientation();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetSuppressAll();

		/// <summary>
		/// No setter for this set is declared in this interface; it is read-only through this
		/// contract.
		/// </summary>
		TErrorKindSet GetSuppressableErrors();

		TNoERCSymbol GetSymbol();

		/// <summary>
		/// Removal takes a single BSTR rather than a TErrorKindSet, so the callee must interpret
		/// the text itself.
		/// </summary>
		void RemoveErrorKindSetToSuppress([MarshalAs(UnmanagedType.BStr), In] string argErrorKind);

		/// <summary>
		/// Like the previous method, this takes one BSTR in place of the
		/// ISchDataConnectionPairArray that the setter uses. It is the last slot in the vtable.
		/// </summary>
		void RemoveConnectionPairSetToSuppress([MarshalAs(UnmanagedType.BStr), In] string argConnPair);
	}
}
