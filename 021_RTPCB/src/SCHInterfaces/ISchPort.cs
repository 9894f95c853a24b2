/*
 * Declares a COM contract for driving a schematic port object. Most members are property-style
 * GetState_/SetState_ pairs covering general, container, graphical, error, selection and
 * port-specific state; the rest are container, parameter, copy, placement and geometry operations.
 * The interface is IUnknown-based, so the vtable follows declaration order, and any base member
 * that callers reach through this interface has to be declared here too. Strings cross as BSTR,
 * booleans as one byte and objects as interface pointers. Several calls take a list, set or ref
 * string from the caller instead of returning a result.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces;

/// <summary>
/// The GUID is the interface identifier used in QueryInterface. Changing it, or the IUnknown-only
/// layout, makes casts of existing COM objects to this interface fail with an invalid cast.
/// </summary>
[Guid("3C30254F-D913-446E-A7C6-B903B228B4D5")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ISchPort : IParametrizedGroup, IGraphicalObject, IBasicContainer
{
	/// <summary>
	/// Member order below defines each method's vtable slot. Inserting, removing or reordering any
	/// declaration shifts every later slot, so calls would land on the wrong native method.
	/// </summary>
	void SetState_GeneralField(ushort argValue);

	void SetState_GeneralField2(ushort argValue);

	void SetState_LongGeneralField(int argValue);

	void SetState_LongGeneralField2(int argValue);

	/// <summary>
	/// Object references cross as COM interface pointers, and a null argument is passed as a null
	/// pointer.
	/// </summary>
	void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

	/// <summary>
	/// UnmanagedType.I1 sends the flag as a single byte, overriding the default COM boolean
	/// marshaling. The bool parameters and returns in this contract use it, so the other side has
	/// to read and write one-byte booleans.
	/// </summary>
	void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

	/// <summary>
	/// Strings travel as BSTR. The marshaler allocates the BSTR for the call and frees it
	/// afterward, so the callee must not keep the pointer beyond the call.
	/// </summary>
	void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

	void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);

	void SetState_IndexInSheetForSave(int argValue);

	void SetState_OwnerIndexForSave(int argValue);

	void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

	void SetState_IndexAtDeletion(int argValue);

	void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);

	/// <summary>
	/// The object identifier struct is returned by value, so the caller holds a copy and changes to
	/// it do not reach the object.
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

	/// <summary>
	/// Returned interface pointers become runtime callable wrappers, and a null native pointer
	/// arrives as null, so callers must check the result before use.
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
	/// The result is a plain int with no separate found flag, so any not-found case has to be
	/// encoded in the returned value itself.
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
	/// [In] on a ref parameter marks it as input-only, so the marshaler is not asked to copy
	/// changes back into the caller's set.
	/// </summary>
	void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

	/// <summary>
	/// Both flags have the same type, so swapping them still compiles. The argument order has to
	/// follow the declaration: the is-new flag first, then the by-data-object flag.
	/// </summary>
	void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

	/// <summary>
	/// The two AddParameter overloads occupy separate vtable slots in declaration order. COM has no
	/// overloading, so each overload binds to its own native entry.
	/// </summary>
	[return: MarshalAs(UnmanagedType.Interface)]
	ISchParameter AddParameter();

	[return: MarshalAs(UnmanagedType.Interface)]
	ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);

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

	/// <summary>
	/// All three arguments are inputs and nothing is returned, so any effect is visible only
	/// through the object's later state.
	/// </summary>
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
	/// The method returns nothing and takes a caller-supplied list, so any iterated objects can
	/// come back only through that list, which the caller creates and owns.
	/// </summary>
	void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

	/// <summary>
	/// The two lists share a type and differ only by position. Swapping them compiles but exchanges
	/// the roles of the old and new object lists.
	/// </summary>
	void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

	void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

	[return: MarshalAs(UnmanagedType.I1)]
	bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

	/// <summary>
	/// argDiffDescription is a BSTR passed by ref, so the callee can replace it and the caller sees
	/// the new string after the call. The int result comes back separately from that text.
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
	RT_SchDataModel.ISchDataContainer GetSchDataContainer();

	void SetIndexAtDeletion(int argIndex);

	int GetIndexAtDeletion();

	/// <summary>
	/// Locations are structs passed and returned by value. Editing a returned TLocation has no
	/// effect until it is sent back through SetState_Location.
	/// </summary>
	rt_basic.TLocation GetState_Location();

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

	/// <summary>
	/// The slot index is a caller-chosen int. The per-slot getter and setter here sit alongside the
	/// whole-byte SelectionMemoryFlags accessors.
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
	/// Despite the SetState_ prefix, this member takes no argument, so whatever it sets comes from
	/// the object's own current state.
	/// </summary>
	void SetState_xSizeySize();

	void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

	Basic.TCoordRect GetState_OwnBoundingRectangle();

	[return: MarshalAs(UnmanagedType.I1)]
	bool HasOwnBoundingRectangle();

	void GraphicallyInvalidate();

	[return: MarshalAs(UnmanagedType.BStr)]
	string GetState_LocationString();

	rt_basic.TLocation GetState_CenterLocation();

	void ResetErrorFields();

	/// <summary>
	/// The caller chooses the pivot through argCenter rather than having it fixed to the object's
	/// own location.
	/// </summary>
	void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

	/// <summary>
	/// MoveByXY and MoveToXY have identical int-pair signatures. Calling the wrong one compiles and
	/// treats an offset as an absolute position, or the reverse; for example, MoveToXY(10, 0) where
	/// MoveByXY(10, 0) was meant.
	/// </summary>
	void MoveByXY(int argX, int argY);

	void MoveToXY(int argX, int argY);

	void Mirror(rt_basic.TLocation argxis);

	/// <summary>
	/// The whole parameter text goes in as one BSTR, and the outcome comes back as a one-byte bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)]
	bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

	/// <summary>
	/// InitiatePlacementProcess and FinalizePlacementProcess take the same graphical object
	/// argument and return nothing, so neither reports success to the caller.
	/// </summary>
	void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

	void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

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
	/// PushOwnerContainer returns nothing, while PopOwnerContainer returns a bool, so only the pop
	/// side reports an outcome the caller can check.
	/// </summary>
	void PushOwnerContainer();

	[return: MarshalAs(UnmanagedType.I1)]
	bool PopOwnerContainer();

	void RemoveAllParameters();

	/// <summary>
	/// Despite the GetState_ prefix, the parameters come back through the caller-supplied list, not
	/// through a return value.
	/// </summary>
	void GetState_AllParameters([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

	void ResetAllSchParametersPosition();

	[return: MarshalAs(UnmanagedType.I1)]
	bool Import_FromUser_Parameters();

	void OffsetParameters_Default();

	/// <summary>
	/// From here on, the members cover port-specific state: first a block of setters, then the
	/// matching getters, then a few port operations.
	/// </summary>
	void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);

	void SetState_HarnessType([MarshalAs(UnmanagedType.BStr)] string argValue);

	void SetState_Style(Rt_Schematic.TPortArrowStyle argValue);

	void SetState_IOType(Rt_Schematic.TPortIO argValue);

	void SetState_Alignment(Rt_Schematic.THorizontalAlign argValue);

	void SetState_TextColor(uint argValue);

	void SetState_Width(int argValue);

	void SetState_Height(int argValue);

	void SetState_ConnectedEnd(Rt_Schematic.TPortConnectedEnd argValue);

	void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argValue);

	void SetState_HarnessTypeInferred([MarshalAs(UnmanagedType.I1)] bool argValue);

	void SetState_IsHarnessObject([MarshalAs(UnmanagedType.I1)] bool argValue);

	void SetState_HarnessColor(uint argValue);

	void SetState_FontId(int argFontId);

	/// <summary>
	/// Border width crosses as a TSize enum value rather than a raw int, so only values defined by
	/// that type are meaningful here.
	/// </summary>
	void SetState_BorderWidth(Rt_Schematic.TSize argValue);

	void SetState_AutoSize([MarshalAs(UnmanagedType.I1)] bool argValue);

	[return: MarshalAs(UnmanagedType.BStr)]
	string GetState_Name();

	[return: MarshalAs(UnmanagedType.BStr)]
	string GetState_HarnessType();

	Rt_Schematic.TPortArrowStyle GetState_Style();

	Rt_Schematic.TPortIO GetState_IOType();

	Rt_Schematic.THorizontalAlign GetState_Alignment();

	uint GetState_TextColor();

	int GetState_Width();

	int GetState_Height();

	Rt_Schematic.TPortConnectedEnd GetState_ConnectedEnd();

	[return: MarshalAs(UnmanagedType.BStr)]
	string GetState_OverrideDisplayString();

	/// <summary>
	/// DisplayString has a getter but no setter. The settable counterpart is OverrideDisplayString,
	/// declared just above.
	/// </summary>
	[return: MarshalAs(UnmanagedType.BStr)]
	string GetState_DisplayString();

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_HarnessTypeInferred();

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsHarnessObject();

	uint GetState_HarnessColor();

	int GetState_FontId();

	Rt_Schematic.TSize GetState_BorderWidth();

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_AutoSize();

	[return: MarshalAs(UnmanagedType.BStr)]
	string GetState_NetNamesForPort();

	[return: MarshalAs(UnmanagedType.I1)]
	bool IsVertical();

	void AdjustWidth();

	void RegridWidth();

	/// <summary>
	/// The flag is the only input and nothing is returned, so the resulting IO type has to be read
	/// back with GetState_IOType.
	/// </summary>
	void ToggleIOType([MarshalAs(UnmanagedType.I1)] bool argWholeCycle);
}
