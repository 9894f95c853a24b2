/*
 * Declares the COM contract through which an arc object in the schematic data model is read and
 * changed across the managed and native boundary. Most members come in GetState_ and SetState_
 * pairs over one value each. The rest cover containment (parents, children, ordering, copying with
 * or without an original), parameters, save bookkeeping, drawing, selection and error state,
 * geometric edits and undo/redo hooks. The arc's own radius, angles and line width come last.
 * Because the interface is IUnknown-based, callers bind by vtable slot, so the declaration order
 * here is itself the binary contract.
 */
using System;
using System.Runtime.InteropServices;
using Rt_Schematic;
using Basic;
using RT_SchDataModel;
using rt_basic;
using RT_SafeInterfaceList;
using RT_Workspace;

namespace SCHInterfaces
{
	/// <summary>
	/// InterfaceIsIUnknown gives an early-bound vtable with no IDispatch, and the Guid is the
	/// identity that QueryInterface matches. Changing either, or inserting, removing or reordering
	/// any member below, shifts slots and breaks every existing binary caller. COM interop does not
	/// carry the members of IGraphicalObject and IBasicContainer into this vtable, which is why
	/// they are declared again here ahead of the arc-specific ones.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("A3747AB5-16A2-4C78-803A-A3D687EBB632")]
	public interface IArc : IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// Each of these four setters has a getter further down with the same type. The two short
		/// fields are 16-bit unsigned and the two long fields 32-bit signed, so wider values must
		/// be narrowed by the caller before the call.
		/// </summary>
		void SetState_GeneralField(ushort argValue);

		void SetState_GeneralField2(ushort argValue);

		void SetState_LongGeneralField(int argValue);

		void SetState_LongGeneralField2(int argValue);

		/// <summary>
		/// The object crosses as a raw COM interface pointer, so a null reference is passed as a
		/// null pointer.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

		/// <summary>
		/// UnmanagedType.I1 marshals the bool as a single byte rather than the four-byte Win32 BOOL
		/// default, as do all bool parameters and returns in this interface.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Strings cross as BSTRs, and [In] means the callee's copy is not marshalled back, so the
		/// setter cannot change the caller's string.
		/// </summary>
		void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		/// <summary>
		/// The save and deletion indices are plain 32-bit integers with no range stated by the
		/// contract, and each has a matching getter below.
		/// </summary>
		void SetState_IndexInSheetForSave(int argValue);

		void SetState_OwnerIndexForSave(int argValue);

		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// A separate pair, SetIndexAtDeletion and GetIndexAtDeletion, appears further down and
		/// occupies its own vtable slots.
		/// </summary>
		void SetState_IndexAtDeletion(int argValue);

		void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);

		TObjectId GetState_ObjectId();

		/// <summary>
		/// Each related container comes back as an IBasicContainer interface pointer;
		/// GetState_IsInContainer below offers a bool test without fetching one.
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
		/// The parameter is looked up by a BSTR name. The count and the combined parameter string
		/// are read through the two getters that follow.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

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

		/// <summary>
		/// The replicate members return an IBasicContainer and take nothing. The I_CopyTo_ pair
		/// writes into a container the caller supplies, and the ForgetOriginal, KeepOriginal and
		/// TransferOriginal suffixes tell the variants apart.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_SetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_ForgetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_TransferOriginal();

		void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

		void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

		void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

		/// <summary>
		/// The returned position is a 32-bit integer, the same type that InsertObjectAt and
		/// MoveObjectToIndex take. The contract does not state what comes back for an object that
		/// is not contained.
		/// </summary>
		int I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);

		void RestoreOriginal();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void DeleteAll();

		void FreeAllContainedObjects();

		/// <summary>
		/// The set is passed by reference and marked [In], so only inbound marshalling is requested
		/// for it.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

		void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

		/// <summary>
		/// AddParameter is overloaded, but COM has no overloading, so the two forms are simply
		/// consecutive vtable slots. The first takes no arguments; the second takes a parameter
		/// type, a name and a value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter(TParameterType argParamType, [In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);

		void RemoveParameter([In][MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);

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

		void IncrementString([In][MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In][MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

		void ResetUniqueIds();

		int ObjectsCount();

		int ObjectsCount_AllLevels();

		void MoveObjectToIndex([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);

		void MoveObjectToEnd([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void MoveObjectToBeginning([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void MoveObjectBehindReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

		void MoveObjectBeforeReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

		void SetOwnerContainerForFieldObjects();

		/// <summary>
		/// Results are appended to a list the caller creates and passes in, rather than returned.
		/// AddAllToListForSave takes two such lists and the _Additional form takes one.
		/// </summary>
		void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

		/// <summary>
		/// ref string marshals the BSTR both ways, so the callee can replace argDiffDescription and
		/// the caller sees the new text alongside the int return.
		/// </summary>
		int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

		void ExportToDebug();

		void SetOwnerContainerFor([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

		void BeforeRemoveAsContainedObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetDocument();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetOwnerDocumentExt();

		void CopyUniqueIds([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

		void DestroyObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataContainer GetSchDataContainer();

		/// <summary>
		/// These two are distinct slots from SetState_IndexAtDeletion and GetState_IndexAtDeletion
		/// above, even though they carry the same int type.
		/// </summary>
		void SetIndexAtDeletion(int argIndex);

		int GetIndexAtDeletion();

		/// <summary>
		/// From here to GetState_GraphicallyLocked come the getters, and the setters follow in
		/// nearly the same order. PopupString and ContextHelpTopicName have getters only.
		/// </summary>
		TLocation GetState_Location();

		/// <summary>
		/// Colours travel as raw 32-bit unsigned values, and the channel layout is not fixed by
		/// this contract.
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

		/// <summary>
		/// The selection memory flags travel as a single byte. GetState_InSelectionMemory and its
		/// setter address one memory by an int index instead.
		/// </summary>
		byte GetState_SelectionMemoryFlags();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory(int argMemoryIndex);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableAddToHotSpots();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ContextHelpTopicName();

		int GetState_UnionIndex();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_GraphicallyLocked();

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

		void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_ErrorKind(TErrorKind argValue);

		void SetState_ErrorColor(uint argValue);

		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_ErrorString([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_SelectionMemoryFlags(byte argValue);

		void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_UnionIndex(int argValue);

		void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ChangesEffectOwnerContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_OwnDisableStatus();

		void SetState_xSizeySize();

		/// <summary>
		/// SetEnableDraw is a separate slot from SetState_EnableDraw, though both take the same
		/// one-byte bool.
		/// </summary>
		void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

		/// <summary>
		/// The bounding rectangle returns as a TCoordRect struct by value, and
		/// HasOwnBoundingRectangle is the bool test declared beside it.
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
		/// RotateBy90 takes a centre location and a TRotationBy90 value. MoveByXY, MoveToXY and
		/// ShiftPositionByXY each take a pair of 32-bit integers, and Mirror takes a single
		/// TLocation.
		/// </summary>
		void RotateBy90(TLocation argCenter, TRotationBy90 arg);

		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		void Mirror(TLocation argxis);

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

		void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

		void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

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

		void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHash();

		/// <summary>
		/// PushOwnerContainer returns nothing, while PopOwnerContainer returns a one-byte bool the
		/// caller can test.
		/// </summary>
		void PushOwnerContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();

		/// <summary>
		/// The arc-specific members close the vtable. The radius is a 32-bit integer, the two
		/// angles are doubles and the line width is a TSize, and the four setters follow the four
		/// getters in the same order.
		/// </summary>
		int GetState_Radius();

		double GetState_StartAngle();

		double GetState_EndAngle();

		TSize GetState_LineWidth();

		/// <summary>
		/// The signatures put no range on these values, so negative radii or any double angle can
		/// be passed to the implementation.
		/// </summary>
		void SetState_Radius(int argRadius);

		void SetState_StartAngle(double argAngle);

		void SetState_EndAngle(double argAngle);

		void SetState_LineWidth(TSize argSize);
	}
}
