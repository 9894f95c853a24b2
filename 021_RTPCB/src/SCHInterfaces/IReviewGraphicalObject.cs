/*
 * Declares a COM-visible contract for an object that joins comment-thread, graphical and container
 * behaviour into one IUnknown-based interface, with explicit marshalling for string, bool and
 * interface arguments. The interface holds no state itself. Its members are mostly
 * GetState_/SetState_ accessor pairs, plus operations for copying, replicating, containing and
 * reordering child objects, managing parameters, and moving, rotating or selecting the object.
 * Native clients reach each member by its slot position, so the declaration order below is part of
 * the binary contract. Any required call order comes from the implementing class, not from this
 * declaration.
 */
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
	/// <summary>
	/// ComVisible exposes the interface to COM, and InterfaceIsIUnknown gives it an early-bound
	/// vtable without IDispatch. Native callers therefore bind by slot index in declaration order,
	/// after the three IUnknown slots. Inserting, removing or reordering a member shifts every
	/// later slot and breaks compiled clients, so the IID in the Guid attribute has to change
	/// whenever that layout changes.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("B4CE56C7-CD3F-42EB-8EC2-6CF6E7AD88FC")]
	public interface IReviewGraphicalObject : ICommentThreadChild, IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// Without PreserveSig, each member is exposed as returning an HRESULT, and any declared
		/// return value becomes a trailing out parameter. An exception thrown by the managed
		/// implementation reaches the native caller as a failure HRESULT rather than as a value.
		/// </summary>
		void SetState_GeneralField(ushort argValue);
		void SetState_GeneralField2(ushort argValue);
		void SetState_LongGeneralField(int argValue);
		void SetState_LongGeneralField2(int argValue);
		/// <summary>
		/// Interface marshalling passes the object as a COM pointer of the parameter's declared
		/// interface type, and a null reference crosses as a null pointer.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
		/// <summary>
		/// I1 marshals the bool as a single byte, where zero is false and nonzero is true, instead
		/// of the wider default COM boolean. The native declaration must use a one-byte type, or
		/// arguments and results are misread.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// BStr arguments cross as length-prefixed UTF-16 strings. For [In] strings the marshaller
		/// allocates the BSTR for the duration of the call and frees it afterwards, and a null
		/// string becomes a null BSTR.
		/// </summary>
		void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_IndexInSheetForSave(int argValue);
		void SetState_OwnerIndexForSave(int argValue);
		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_IndexAtDeletion(int argValue);
		void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);
		/// <summary>
		/// Struct results such as this one cross by value, so their field layout must match the
		/// native definition exactly or every field after the first mismatch is shifted.
		/// </summary>
		Rt_Schematic.TObjectId GetState_ObjectId();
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
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
		int GetState_ParameterCount();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ParameterString();
		/// <summary>
		/// Each getter mirrors the setter with the same suffix above: the two GeneralField values
		/// are 16-bit unsigned, and the two LongGeneralField values are 32-bit signed.
		/// </summary>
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
		/// The copy and restore calls take the other container as an in-only interface pointer. The
		/// callee receives a borrowed reference and must AddRef it to keep it past the call.
		/// </summary>
		void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
		void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);
		void RestoreOriginal();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void DeleteAll();
		void FreeAllContainedObjects();
		/// <summary>
		/// ref with [In] passes the set by pointer but requires marshalling only inward. For a
		/// non-blittable layout, changes the callee makes are not copied back into the caller's
		/// variable.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
		/// <summary>
		/// TUnitSystem crosses as its underlying integer, followed by two one-byte flags. Swapping
		/// the two bools on either side compiles cleanly but inverts their meaning.
		/// </summary>
		void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter();
		/// <summary>
		/// The two AddParameter overloads occupy consecutive slots in this order. Type-library
		/// export gives the second overload a decorated name, so name-based callers see two
		/// distinct methods.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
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
		void IncrementString([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
		void ResetUniqueIds();
		int ObjectsCount();
		int ObjectsCount_AllLevels();
		void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);
		void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
		void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
		void SetOwnerContainerForFieldObjects();
		/// <summary>
		/// The list arrives as an input interface pointer and the method returns nothing, so any
		/// result has to come back through the caller's own list object, which the caller creates
		/// and keeps owning.
		/// </summary>
		void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		/// <summary>
		/// Two separate lists are supplied here, and the caller must pass both, while the
		/// _Additional variant below takes only one.
		/// </summary>
		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
		/// <summary>
		/// argDiffDescription crosses as a BSTR pointer in both directions. The callee may free the
		/// incoming string and store a new one, which the caller then owns; the int result is
		/// returned independently of that text.
		/// </summary>
		int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
		void ExportToDebug();
		void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		void BeforeRemoveAsContainedObject();
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetDocument();
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetOwnerDocumentExt();
		void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
		void DestroyObject();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataContainer GetSchDataContainer();
		void SetIndexAtDeletion(int argIndex);
		int GetIndexAtDeletion();
		rt_basic.TLocation GetState_Location();
		/// <summary>
		/// Colours are raw 32-bit unsigned values passed through unchanged, and this declaration
		/// imposes no channel packing on them.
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
		RT_Workspace.TErrorKind GetState_ErrorKind();
		uint GetState_ErrorColor();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DisplayError();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ErrorString();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CompilationMasked();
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
		void SetState_Location(rt_basic.TLocation argLocation);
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
		void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
		void SetState_ErrorColor(uint argValue);
		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);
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
		void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
		/// <summary>
		/// TCoordRect is returned by value through the HRESULT-transformed signature, so the native
		/// side receives it through a pointer to a caller-allocated rectangle of matching layout.
		/// </summary>
		Basic.TCoordRect GetState_OwnBoundingRectangle();
		[return: MarshalAs(UnmanagedType.I1)]
		bool HasOwnBoundingRectangle();
		void GraphicallyInvalidate();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LocationString();
		rt_basic.TLocation GetState_CenterLocation();
		void ResetErrorFields();
		void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
		/// <summary>
		/// Offsets and positions are 32-bit signed integers, so negative values are representable,
		/// for example MoveByXY(-10, 5).
		/// </summary>
		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
		void Mirror(rt_basic.TLocation argxis);
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
		void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
		void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
		void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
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
		/// PushOwnerContainer returns nothing, while PopOwnerContainer returns a one-byte bool, so
		/// only the pop side reports a result to its caller.
		/// </summary>
		void PushOwnerContainer();
		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();
		[return: MarshalAs(UnmanagedType.Interface)]
		ICommentThread GetCommentThread();
		/// <summary>
		/// The thread pointer is passed in-only, so an implementation that stores it must take its
		/// own reference.
		/// </summary>
		void SetCommentThread([In, MarshalAs(UnmanagedType.Interface)] ICommentThread argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsVisible();
		void UpdateFromObject([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argObject);
		/// <summary>
		/// The returned list pointer carries one reference that the native caller must Release when
		/// done.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_SafeInterfaceList.ISafeInterfaceList GetLines();
	}
}
