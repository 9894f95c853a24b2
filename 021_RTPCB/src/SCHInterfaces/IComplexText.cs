/*
 * Declares the COM interface for a schematic text object that is a label, a graphical object and a
 * container at once, so one interface pointer reaches all three roles. The members run in three
 * rough groups. The first covers container and save state: owner, original, copies, save indices
 * and parameters. The second covers graphical state such as location, colours, selection, errors
 * and moves. The third covers label text such as font, orientation, display string, formula and
 * anchors. State is read and written through paired GetState_ and SetState_ methods rather than
 * properties, because COM vtables carry methods only.
 */
using RT_SchDataModel;
using RT_SafeInterfaceList;
using Rt_Schematic;
using Basic;
using RT_Workspace;
using rt_basic;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
	/// <summary>
	/// Marked as an IUnknown-derived interface, so callers bind early through the vtable with no
	/// IDispatch. Each method's slot is fixed by its declaration position, and the Guid is the
	/// interface ID native callers ask for. In .NET COM interop a vtable holds only the methods
	/// this interface declares itself, not those of its base interfaces, so reordering, inserting
	/// or removing any member breaks clients built against the current layout.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("49E84283-049D-4854-8F35-2A6B453B98F8")]
	public interface IComplexText : ILabel, IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// ushort crosses as a 16-bit unsigned value and int as a 32-bit signed one. Changing
		/// either type keeps the slot position but breaks the signature native callers were
		/// compiled against.
		/// </summary>
		void SetState_GeneralField(ushort argValue);

		void SetState_GeneralField2(ushort argValue);

		void SetState_LongGeneralField(int argValue);

		void SetState_LongGeneralField2(int argValue);

		/// <summary>
		/// MarshalAs Interface passes a raw COM interface pointer; a null reference arrives as a
		/// null pointer.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

		/// <summary>
		/// UnmanagedType.I1 sends the bool as a single byte (0 false, nonzero true). Without it,
		/// interface methods default to the two-byte VARIANT_BOOL, so every bool here depends on
		/// this attribute matching the native side.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// The string crosses as a length-prefixed BSTR. [In] tells the marshaler to copy it toward
		/// the callee only, and a null string arrives as a null BSTR.
		/// </summary>
		void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_IndexInSheetForSave(int argValue);

		void SetState_OwnerIndexForSave(int argValue);

		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_IndexAtDeletion(int argValue);

		void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);

		/// <summary>
		/// The struct is returned by value with no MarshalAs, so its own declared layout decides
		/// what crosses the boundary.
		/// </summary>
		TObjectId GetState_ObjectId();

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
		/// The name goes in as a BSTR and the match comes back as an interface pointer. Callers
		/// should be ready for a null result.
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
		/// The three Replicate methods share one shape: no arguments and an IBasicContainer back.
		/// They differ only in slot, so swapping their order would silently call the wrong one.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_SetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_ForgetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_TransferOriginal();

		/// <summary>
		/// These three take the other container as an [In] interface pointer. The callee receives
		/// the reference but cannot replace it for the caller.
		/// </summary>
		void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

		void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

		void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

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
		/// ref passes the set by pointer, while [In] tells the marshaler not to copy it back.
		/// Whether callee changes are seen therefore depends on how the struct is marshaled.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

		/// <summary>
		/// The enum crosses as its underlying integer; the two flags are single bytes, like every
		/// I1 bool here.
		/// </summary>
		void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

		/// <summary>
		/// Two methods share this name, but in a vtable interface they are simply two slots in
		/// declaration order. Native code tells them apart by position, not by name.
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
		/// The method returns nothing, so the only way objects it gathers reach the caller is the
		/// list the caller supplies. The caller owns that list.
		/// </summary>
		void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		/// <summary>
		/// As above, results can only come back through the caller's lists. The old and new lists
		/// are separate arguments and must not be swapped.
		/// </summary>
		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

		/// <summary>
		/// ref on a BStr makes the string in/out. The callee may free the incoming BSTR and hand
		/// back a new one, which the marshaler turns into a fresh managed string for the caller.
		/// The int result comes back alongside it.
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

		void SetIndexAtDeletion(int argIndex);

		int GetIndexAtDeletion();

		TLocation GetState_Location();

		/// <summary>
		/// Colours travel as bare 32-bit unsigned values with no MarshalAs, so their packing is
		/// left entirely to the implementation.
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
		/// Selection memory is addressed by an int index here and in the matching setter further
		/// down. No range is expressed in the signature.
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
		/// Location and the other struct setters pass their value by copy, so the callee cannot
		/// alter the caller's struct.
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

		/// <summary>
		/// This takes no arguments, unlike the separate X and Y size setters declared further down.
		/// </summary>
		void SetState_xSizeySize();

		void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

		TCoordRect GetState_OwnBoundingRectangle();

		[return: MarshalAs(UnmanagedType.I1)]
		bool HasOwnBoundingRectangle();

		void GraphicallyInvalidate();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LocationString();

		TLocation GetState_CenterLocation();

		void ResetErrorFields();

		/// <summary>
		/// The centre and the rotation step are both passed by value. The enum fixes the allowed
		/// steps to whatever TRotationBy90 defines.
		/// </summary>
		void RotateBy90(TLocation argCenter, TRotationBy90 arg);

		/// <summary>
		/// Both move methods take plain int coordinates. They share an identical signature, so only
		/// their slot distinguishes them to a native caller.
		/// </summary>
		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		void Mirror(TLocation argxis);

		/// <summary>
		/// The parameters arrive as one BSTR, and the bool result is the only outcome the caller
		/// gets back.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

		/// <summary>
		/// The placement methods form a pair with the same argument type, each taking the graphical
		/// object as an [In] interface pointer.
		/// </summary>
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
		/// Push returns nothing while Pop returns a bool. Pop's result is therefore the caller's
		/// only signal of how the pair was used.
		/// </summary>
		void PushOwnerContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();

		/// <summary>
		/// From here the members describe the label's own text state. Ids and sizes are 32-bit
		/// ints, and orientation is the same TRotationBy90 enum used for rotation.
		/// </summary>
		void SetState_FontId(int argFontId);

		void SetState_Orientation(TRotationBy90 argRotation);

		void SetState_XSize(int argSize);

		void SetState_YSize(int argSize);

		void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argS);

		void SetState_Justification(TTextJustification argValue);

		void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_IsMouseOver([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_IsDisplayStringOverridden([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_FormulaIsBeingCalculated([MarshalAs(UnmanagedType.I1)] bool argValue);

		int GetState_FontId();

		int GetState_SuperscriptFontId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_SuperscriptString();

		/// <summary>
		/// The plain orientation and the draw orientation further down are separate getters of the
		/// same enum type. Callers must pick the one they need explicitly.
		/// </summary>
		TRotationBy90 GetState_Orientation();

		int GetState_XSize();

		int GetState_YSize();

		/// <summary>
		/// The display string, formula, calculated value and override string are all returned as
		/// new BSTRs. The marshaler frees each after copying it into a managed string.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DisplayString();

		int GetState_DisplayFontId();

		uint GetState_DisplayColor();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Formula();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_CalculatedValueString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_OverrideDisplayString();

		TTextJustification GetState_Justification();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsMirrored();

		TRotationBy90 GetState_DrawOrientation();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_SuperScriptDisplayString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Url();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsMouseOver();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsDisplayStringOverridden();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_FormulaIsBeingCalculated();

		void UpDateFontFromOrientation();

		void CopyTo_DisplayAttributes([In][MarshalAs(UnmanagedType.Interface)] ILabel argL);

		void SetState_SuperscriptString([MarshalAs(UnmanagedType.BStr)] string argS);

		[return: MarshalAs(UnmanagedType.I1)]
		bool CanDisplaySuperScript();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_SimpleCalculatedString();

		/// <summary>
		/// The text goes in as [In] and a separate BSTR comes back, so the caller's argument string
		/// is left untouched.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_FormulaFromText([In][MarshalAs(UnmanagedType.BStr)] string argText);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerComponentCurrentFootprint();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchComponent GetOwnerComponent();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerDescription();

		/// <summary>
		/// The closing setters and getters pair up one to one: two bools and two anchor enums. Each
		/// pair must change type together to stay compatible.
		/// </summary>
		void SetState_Autoposition([MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_IsHidden([MarshalAs(UnmanagedType.I1)] bool argB);

		void SetState_TextHorzAnchor(TTextHorzAnchor arg);

		void SetState_TextVertAnchor(TTextVertAnchor arg);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Autoposition();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsHidden();

		TTextHorzAnchor GetState_TextHorzAnchor();

		/// <summary>
		/// This is the last slot in the vtable, so it is the only place a member can be added
		/// without shifting any existing slot.
		/// </summary>
		TTextVertAnchor GetState_TextVertAnchor();
	}
}
