/*
 * Declares the COM vtable contract through which managed code drives a native schematic object
 * that is a sheet-symbol-like container holding routines, variables, memories, additional files,
 * parameters and sheet entries. No managed logic runs here: each call crosses into the native
 * implementation by slot position, and the marshalling attributes fix how each argument and return
 * value is converted at that boundary. The members fall into state getter/setter pairs, container
 * and copy operations, graphics and selection state, symbol and library identity, and indexed
 * collections that are read through a count method plus an index method. Declaration order is the
 * binary layout, so the members are a fixed sequence rather than a grouping to tidy.
 */
using System.Runtime.InteropServices;
using Rt_Schematic;
using RT_SafeInterfaceList;
using rt_basic;
using RT_Library;
using RT_Workspace;
using Basic;
using RT_SchDataModel;

namespace SCHInterfaces
{
	/// <summary>
	/// ComVisible plus Guid give the interface a fixed IID for QueryInterface, and
	/// InterfaceIsIUnknown makes it a plain IUnknown-based vtable with no IDispatch. The vtable
	/// consists of exactly the members declared in this body, in this order; the C# base interfaces
	/// contribute no slots, so members that look duplicated must stay. Inserting, deleting or
	/// reordering any member shifts every later slot and makes calls land on the wrong native
	/// method.
	/// </summary>
	[ComVisible(true)]
	[Guid("BAC37EEA-D01E-41A0-8688-BE51661A4776")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISchHighLevelCodeSymbol : ISchSheetSymbol, IRectangularEntryContainer, IRectangularGroup, IParametrizedGroup, IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// Blittable ints and ushorts need no MarshalAs and pass through unchanged; a ushort is
		/// 16-bit unsigned, so values above 65535 cannot be passed.
		/// </summary>
		void SetState_GeneralField([In] ushort argValue);

		void SetState_GeneralField2([In] ushort argValue);

		void SetState_LongGeneralField([In] int argValue);

		void SetState_LongGeneralField2([In] int argValue);

		/// <summary>
		/// UnmanagedType.Interface passes a COM interface pointer for the managed object, not a
		/// copy of its data.
		/// </summary>
		void SetState_GraphicalObjectField([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

		/// <summary>
		/// I1 marshals the bool as a single byte; without it the default would be a 4-byte Win32
		/// BOOL, and the native side would read or write the wrong width.
		/// </summary>
		void SetState_IsAccessible([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// BStr passes the text as a length-prefixed COM string allocated by the marshaller, so the
		/// native side receives its own buffer for the duration of the call.
		/// </summary>
		void SetState_Text([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_TextForFindReplace([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_IndexInSheetForSave([In] int argValue);

		void SetState_OwnerIndexForSave([In] int argValue);

		void SetState_OwnerIndexForSaveAdditionalList([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_IndexAtDeletion([In] int argValue);

		void SetState_UniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argS);

		/// <summary>
		/// TObjectId is returned by value, so its managed layout must match the native struct field
		/// for field.
		/// </summary>
		TObjectId GetState_ObjectId();

		/// <summary>
		/// The container getters all return COM interface pointers wrapped by the runtime. Each one
		/// is its own slot even though they share a return type.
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
		/// Parameters are looked up by a BSTR name; how a missing name is reported depends on the
		/// native side.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter GetState_ParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argName);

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

		/// <summary>
		/// This setter sits among the getters rather than beside its pair; slot position, not
		/// naming, decides what is called, so it must not be moved next to GetState_IgnoreOnLoad.
		/// </summary>
		void SetState_IgnoreOnLoad([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_UniqueId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Handle();

		/// <summary>
		/// The three I_Replicate variants differ only by name and slot, and each hands back a
		/// container interface pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_SetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_ForgetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_TransferOriginal();

		void I_RestoreFromCopy([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

		void I_CopyTo_ForgetOriginal([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

		void I_CopyTo_KeepOriginal([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

		int I_IndexOfObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void AddContainedObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void RemoveContainedObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		/// <summary>
		/// argi has no [In], but value-type parameters are in-only anyway, so the attribute changes
		/// nothing here.
		/// </summary>
		void InsertObjectAt([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);

		void RestoreOriginal();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void DeleteAll();

		void FreeAllContainedObjects();

		/// <summary>
		/// ref passes the address of the caller's TObjectSet, so changes the callee makes to the
		/// struct are visible to the caller after the call.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

		/// <summary>
		/// argUnit is an enum and crosses as its underlying integer; the two flags are I1 bytes
		/// like the other bools.
		/// </summary>
		void SetState_Default(TUnitSystem argUnit, [In] [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [In] [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter();

		/// <summary>
		/// The overloads are distinct slots in declaration order; C# overload resolution picks the
		/// slot, so both must stay in place even if one goes unused.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter([In] TParameterType argParamType, [In] [MarshalAs(UnmanagedType.BStr)] string argName, [In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void RemoveParameter([In] [MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);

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

		/// <summary>
		/// argRemoveLeadingZero lacks [In] but is by value, so it is still in-only; the method
		/// returns nothing, so any effect is on the object's state.
		/// </summary>
		void IncrementString([In] [MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In] [MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

		void ResetUniqueIds();

		int ObjectsCount();

		int ObjectsCount_AllLevels();

		void MoveObjectToIndex([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);

		void MoveObjectToEnd([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void MoveObjectToBeginning([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void MoveObjectBehindReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

		void MoveObjectBeforeReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

		void SetOwnerContainerForFieldObjects();

		/// <summary>
		/// argList is passed by value as an interface pointer, so the callee cannot replace the
		/// caller's reference; any output has to go through calls on the list object itself.
		/// </summary>
		void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In] [MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

		/// <summary>
		/// The BStr passed by ref is in/out: the marshaller sends the current string and, on
		/// return, builds a new managed string from whatever BSTR the callee leaves there. The int
		/// result is returned separately.
		/// </summary>
		int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

		void ExportToDebug();

		void SetOwnerContainerFor([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

		void BeforeRemoveAsContainedObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetDocument();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetOwnerDocumentExt();

		void CopyUniqueIds([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

		void DestroyObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataContainer GetSchDataContainer();

		void SetIndexAtDeletion(int argIndex);

		int GetIndexAtDeletion();

		TLocation GetState_Location();

		/// <summary>
		/// Colours cross as unsigned 32-bit values with no conversion; their byte layout is defined
		/// by the native side.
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
		/// The memory index is a plain int; nothing in this declaration limits its range, so a bad
		/// index is handled, or not, natively.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory([In] int argMemoryIndex);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableAddToHotSpots();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ContextHelpTopicName();

		int GetState_UnionIndex();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_GraphicallyLocked();

		/// <summary>
		/// TLocation is passed by value, so its managed struct layout must match the native one.
		/// </summary>
		void SetState_Location([In] TLocation argLocation);

		void SetState_Color([In] uint argColor);

		void SetState_AreaColor([In] uint argColor);

		void SetState_Selection([In] [MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_EnableDraw([In] [MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_Disabled([In] [MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_Dimmed([In] [MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_Thickened([In] [MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_OwnerPartId([In] int argValue);

		void SetState_OwnerPartDisplayMode([In] byte argValue);

		void SetState_LiveHighlightValue([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_ErrorKind([In] TErrorKind argValue);

		void SetState_ErrorColor([In] uint argValue);

		void SetState_DisplayError([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_ErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_CompilationMasked([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_SelectionMemoryFlags([In] byte argValue);

		void SetState_InSelectionMemory([In] int argMemoryIndex, [In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_EnableAddToHotSpots([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_UnionIndex([In] int argValue);

		void SetState_GraphicallyLocked([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ChangesEffectOwnerContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_OwnDisableStatus();

		/// <summary>
		/// Takes no arguments; the X/Y sizes it updates come from the object's own state.
		/// </summary>
		void SetState_xSizeySize();

		void SetEnableDraw([In] [MarshalAs(UnmanagedType.I1)] bool argB);

		TCoordRect GetState_OwnBoundingRectangle();

		[return: MarshalAs(UnmanagedType.I1)]
		bool HasOwnBoundingRectangle();

		void GraphicallyInvalidate();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LocationString();

		TLocation GetState_CenterLocation();

		void ResetErrorFields();

		/// <summary>
		/// argCenter and the TRotationBy90 enum both cross by value; the enum passes as its integer
		/// value.
		/// </summary>
		void RotateBy90([In] TLocation argCenter, [In] TRotationBy90 arg);

		void MoveByXY([In] int argX, [In] int argY);

		void MoveToXY([In] int argX, [In] int argY);

		/// <summary>
		/// argxis is a TLocation passed by value, matching the other geometry calls.
		/// </summary>
		void Mirror([In] TLocation argxis);

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([In] [MarshalAs(UnmanagedType.BStr)] string argParameters);

		void InitiatePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

		void FinalizePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

		void SetState_SelectionFlag([In] [MarshalAs(UnmanagedType.I1)] bool argB);

		void SetSelectionWithHitLocation([In] [MarshalAs(UnmanagedType.I1)] bool argValue, [In] TLocation argLocation);

		void ShiftPositionByXY([In] int argX, [In] int argY);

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

		/// <summary>
		/// argWithChildren is an I1 byte like every other bool flag in this interface.
		/// </summary>
		void InvalidateBoundsRect([In] [MarshalAs(UnmanagedType.I1)] bool argWithChildren);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHash();

		/// <summary>
		/// PushOwnerContainer and PopOwnerContainer are separate slots; only the pop reports a
		/// result, as a one-byte bool.
		/// </summary>
		void PushOwnerContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();

		void RemoveAllParameters();

		/// <summary>
		/// Uses the caller-supplied ISafeInterfaceList, unlike GetPorts and GetEntries further
		/// down, which return an IInterfaceList.
		/// </summary>
		void GetState_AllParameters([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		void ResetAllSchParametersPosition();

		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser_Parameters();

		void OffsetParameters_Default();

		/// <summary>
		/// Sizes are signed 32-bit ints set one axis at a time; the TSize line width below is a
		/// struct passed by value.
		/// </summary>
		void SetState_XSize(int argValue);

		void SetState_YSize(int argValue);

		int GetState_XSize();

		int GetState_YSize();

		void SetState_LineWidth(TSize argValue);

		TSize GetState_LineWidth();

		int GetState_MinBorderGap();

		void GetState_AllSheetEntrys([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argL);

		/// <summary>
		/// The document is passed as an interface pointer, so the native side works against the
		/// live document object.
		/// </summary>
		void AdjustSizeToEncloseAllSheetEntries([MarshalAs(UnmanagedType.Interface)] ISchDocument argSchDocument);

		void ToggleIOType();

		void SetState_IsSolid([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_ShowHiddenFields([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_SymbolType(TSheetSymbolType argValue);

		void SetState_DesignItemId([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_SourceLibraryName([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_VaultGUID([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_ItemGUID([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_RevisionGUID([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsSolid();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ShowHiddenFields();

		TSheetSymbolType GetState_SymbolType();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DesignItemId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_SourceLibraryName();

		TLibIdentifierKind GetState_LibIdentifierKind();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LibraryIdentifier();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISheetFileName GetState_SheetFileName();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISheetName GetState_SheetName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_VaultGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ItemGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_RevisionGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_SheetFileNamesAsText();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsMultichannel();

		/// <summary>
		/// Returns the width as an int and does not take a size argument; the caller applies it,
		/// for example through SetState_XSize.
		/// </summary>
		int CalculateWidthToFit([In] [MarshalAs(UnmanagedType.Interface)] ISchDocument argSchDoc);

		void ChangeSymbolType(TSheetSymbolType argType);

		/// <summary>
		/// The DoNotUse methods still occupy vtable slots, so deleting one shifts every later
		/// member, including the routine accessors that follow.
		/// </summary>
		void DoNotUse_Add_Routine_0();

		void Clear_Routines();

		/// <summary>
		/// Routines are read as a count plus an index accessor; nothing in this declaration checks
		/// argi against the count.
		/// </summary>
		int GetState_RoutineCount();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchHighLevelCodeRoutine GetState_Routine([In] int argi);

		void SetState_EnableResetLogic([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_ResetUninitializedVariables([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_ReserveAddressZero([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_RegisterOutputs([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_StartOnRisingEdge([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_JtagDebugInterface([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_JtagLossless([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// The JTAG buffer depth and width are plain ints with no range stated in the signature.
		/// </summary>
		void SetState_JtagBufferDepth([In] int argValue);

		void SetState_JtagBufferWidth([In] int argValue);

		void SetState_ToolchainC_Int16([In] [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_ToolchainC_Misc([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_ToolchainHdl_Misc([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_InternalMemoryCount([In] int argValue);

		/// <summary>
		/// The internal memory count is an int, but the size travels as a BSTR, so the native side
		/// parses or stores it as text.
		/// </summary>
		void SetState_InternalMemorySize([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableResetLogic();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ResetUninitializedVariables();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ReserveAddressZero();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_RegisterOutputs();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_StartOnRisingEdge();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_JtagDebugInterface();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_JtagLossless();

		int GetState_JtagBufferDepth();

		int GetState_JtagBufferWidth();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ToolchainC_Int16();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ToolchainC_Misc();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ToolchainHdl_Misc();

		int GetState_InternalMemoryCount();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_InternalMemorySize();

		/// <summary>
		/// The same slot rule applies as for DoNotUse_Add_Routine_0; this slot precedes the
		/// variable accessors.
		/// </summary>
		void DoNotUse_Add_Variable_32();

		void Clear_Variables();

		int GetState_VariableCount();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchHighLevelCodeVariable GetState_Variable([In] int argi);

		/// <summary>
		/// This slot keeps the memory accessors below it at their positions.
		/// </summary>
		void DoNotUse_Add_Memory_36();

		void Clear_Memories();

		int GetState_MemoryCount();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchHighLevelCodeMemory GetState_Memory([In] int argi);

		/// <summary>
		/// Add_MemoryObject takes the memory as an interface pointer; Extract_MemoryObject returns
		/// one by index, paired with GetState_MemoryCount for the valid range.
		/// </summary>
		void Add_MemoryObject([MarshalAs(UnmanagedType.Interface)] ISchHighLevelCodeMemory argMemory);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchHighLevelCodeMemory Extract_MemoryObject([In] int argi);

		int GetState_AdditionalFileCount();

		/// <summary>
		/// Additional files are BSTR entries addressed by int index, with count, remove-by-index
		/// and clear as separate slots.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_AdditionalFile([In] int argi);

		/// <summary>
		/// This slot sits between the read and remove accessors, and removing it would shift both
		/// Remove_AdditionalFile and Clear_AdditionalFiles.
		/// </summary>
		void DoNotUse_Add_AdditionalFile_44();

		void Remove_AdditionalFile([In] int argi);

		void Clear_AdditionalFiles();

		/// <summary>
		/// These return IInterfaceList instances created on the native side, a different type from
		/// the ISafeInterfaceList arguments used elsewhere.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IInterfaceList GetPorts();

		[return: MarshalAs(UnmanagedType.Interface)]
		IInterfaceList GetEntries();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchHighLevelCodeRoutine TopLevelRoutine();

		void UpdateLinks();

		[return: MarshalAs(UnmanagedType.BStr)]
		string TopLevel_Name();

		/// <summary>
		/// The enum result crosses as its integer value. This is the last slot, so new members can
		/// be appended after it without moving any existing slot.
		/// </summary>
		THighLevelCodeInterfaceMode TopLevel_InterfaceMode();
	}
}
