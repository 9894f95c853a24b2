/*
 * Declares the COM contract for an open bus port object: one IUnknown-based interface whose calls
 * go by vtable slot to whatever class implements it, native or managed. Strings cross as BSTRs,
 * bools as one-byte values and object references as COM interface pointers. The body covers
 * generic container and graphical-object operations first: state accessors, copy and replicate
 * calls, containment, parameters, placement and undo hooks. The port's own fields follow, such as
 * coordinates, side, link, owner, and address and data settings. No state or logic lives here, so
 * the declaration order and the marshaling attributes are the contract this file must keep stable.
 */
using System;
namespace SCHInterfaces
{
/// <summary>
/// The Guid is the interface identifier that QueryInterface is asked for, so changing it breaks
/// every client that looks the interface up by that value. InterfaceIsIUnknown gives a plain vtable
/// with no IDispatch, so callers bind by slot position, not by name. Inserting, removing or
/// reordering any member below shifts every later slot and breaks compiled clients without any
/// error at the call site.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.Guid("C40BAA7E-729F-424A-9591-9E3AD7465025")]
public interface IOpenBusPort : IPortLayoutData, IGraphicalObject, IBasicContainer
{
	/// <summary>
	/// UInt16 is blittable and crosses unchanged as a two-byte unsigned value, so only 0 to 65535
	/// fit. A caller narrowing an int in an unchecked context gets wraparound: 70000 becomes 70000
	/// - 65536 = 4464 with no error.
	/// </summary>
	void SetState_GeneralField(UInt16 argValue);
	void SetState_GeneralField2(UInt16 argValue);
	/// <summary>
	/// These two setters take signed 32-bit ints, unlike the UInt16 pair above, so their range
	/// differs from the general fields even though the names pair up.
	/// </summary>
	void SetState_LongGeneralField(int argValue);
	void SetState_LongGeneralField2(int argValue);
	/// <summary>
	/// UnmanagedType.Interface passes a COM interface pointer for the object, not a copy, so the
	/// callee sees the same live object. A null reference crosses as a null pointer.
	/// </summary>
	void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IGraphicalObject argValue);
	/// <summary>
	/// UnmanagedType.I1 makes the bool a single byte, zero for false and nonzero for true. Without
	/// it, COM interop marshals bool as a two-byte VARIANT_BOOL, which would not match a one-byte
	/// bool on the native side. The same attribute recurs on every bool parameter and return value
	/// below.
	/// </summary>
	void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	/// <summary>
	/// BStr passes a length-prefixed COM string. [In] tells the marshaler to copy it only toward
	/// the callee, so changes made by the callee never come back to the caller's string.
	/// </summary>
	void SetState_Text([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argValue);
	void SetState_TextForFindReplace([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argValue);
	/// <summary>
	/// The save and deletion indices are plain 32-bit ints passed by value; no range is enforced at
	/// this boundary, so negative values reach the implementation unchanged.
	/// </summary>
	void SetState_IndexInSheetForSave(int argValue);
	void SetState_OwnerIndexForSave(int argValue);
	void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	void SetState_IndexAtDeletion(int argValue);
	/// <summary>
	/// The unique id crosses as a BSTR like the other text setters; its parameter is named argS
	/// rather than argValue, which matters only to callers binding by name.
	/// </summary>
	void SetState_UniqueId([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argS);
	/// <summary>
	/// TObjectId comes back as a struct by value, so its managed layout must match the native
	/// layout field for field, or the returned bytes will be misread.
	/// </summary>
	Rt_Schematic.TObjectId GetState_ObjectId();
	/// <summary>
	/// A returned interface pointer is wrapped for managed use, or unwrapped when the object is
	/// managed. A null pointer comes back as a null reference, so callers must check these
	/// container getters before use.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer GetState_Original();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer GetState_Container();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer GetState_OriginalContainer();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer GetState_TopMostContainer();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer GetState_OriginalTopMostContainer();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_IsInContainer();
	/// <summary>
	/// The name goes in as a BSTR and the parameter comes back as an interface pointer. The caller
	/// must handle a null result the same way as for the container getters above.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argName);
	/// <summary>
	/// The parameter count and the combined parameter string are separate calls, so a caller that
	/// reads both sees two independent snapshots.
	/// </summary>
	int GetState_ParameterCount();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_ParameterString();
	/// <summary>
	/// These getters mirror the setters at the top, with the same types: UInt16 for the two general
	/// fields and int for the two long ones.
	/// </summary>
	UInt16 GetState_GeneralField();
	UInt16 GetState_GeneralField2();
	int GetState_LongGeneralField();
	int GetState_LongGeneralField2();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IGraphicalObject GetState_GraphicalObjectField();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_IsAccessible();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_Text();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_TextForFindReplace();
	/// <summary>
	/// These getters return the save indices and flag set earlier through the matching SetState_
	/// methods, with the same int and one-byte bool encodings.
	/// </summary>
	int GetState_IndexInSheetForSave();
	int GetState_OwnerIndexForSave();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_OwnerIndexForSaveAdditionalList();
	int GetState_IndexAtDeletion();
	/// <summary>
	/// Returns IGraphicalObject rather than IBasicContainer, unlike the container getters above, so
	/// callers receive a different interface type here.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IGraphicalObject GetState_GraphicalContainer();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_IgnoreOnLoad();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_IsEditable();
	/// <summary>
	/// This setter sits among the getters rather than beside the other setters; its slot position
	/// is part of the vtable contract and must stay where it is.
	/// </summary>
	void SetState_IgnoreOnLoad([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_UniqueId();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_Handle();
	/// <summary>
	/// The three replicate calls take no arguments and each returns an IBasicContainer pointer,
	/// which may be null. The result's relation to the current object is decided by the
	/// implementation, not by this declaration.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer I_Replicate_SetOriginal();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer I_Replicate_ForgetOriginal();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer I_Replicate_TransferOriginal();
	/// <summary>
	/// The copy and restore calls pass the other container in only, as an interface pointer, and
	/// return nothing, so any effect lands on the objects themselves.
	/// </summary>
	void I_RestoreFromCopy([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argCopyContainer);
	void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argContainer);
	void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argContainer);
	/// <summary>
	/// The index comes back as a plain int; this declaration defines no sentinel value for an
	/// object that is not found.
	/// </summary>
	int I_IndexOfObject([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObject);
	void AddContainedObject([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObject);
	void RemoveContainedObject([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObject);
	/// <summary>
	/// InsertObjectAt takes the object first and the index second, the same order as
	/// MoveObjectToIndex below.
	/// </summary>
	void InsertObjectAt([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObject, int argi);
	void RestoreOriginal();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool IsContainedIn([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObject);
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool ContainsAsFieldObject([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObject);
	void DeleteAll();
	void FreeAllContainedObjects();
	/// <summary>
	/// The set is passed by address through ref rather than copied by value. With [In], the
	/// marshaler only has to copy it toward the callee, so the caller cannot rely on seeing changes
	/// unless the struct is blittable and pinned in place.
	/// </summary>
	void RemoveAndFreeChildObjects([System.Runtime.InteropServices.In()]
	ref Rt_Schematic.TObjectSet argObjectSet);
	/// <summary>
	/// The unit-system enum crosses as its underlying integer, followed by two one-byte bools. The
	/// three arguments are positional, so their order must match the native signature exactly.
	/// </summary>
	void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argIsNewObject, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argByDataObject);
	/// <summary>
	/// COM has no overloading; both AddParameter methods still occupy their own vtable slots in
	/// this order. An exported type library gives the second one a decorated name, so name-based
	/// callers see two distinct methods.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	ISchParameter AddParameter();
	/// <summary>
	/// The parameter type enum and the name and value BSTRs are all inputs. The new parameter comes
	/// back as an interface pointer, which may be null.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argValue);
	void RemoveParameter([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	ISchParameter argParameter);
	/// <summary>
	/// Both import calls report their outcome only through a one-byte bool return.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool Import_FromUser();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool Import_FromUser_ReadOnly();
	void PreProcess_Import_FromUser();
	void PostProcess_Import_FromUser();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_IdentifierString();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_DescriptionString();
	/// <summary>
	/// Two input strings and a one-byte flag go in, and nothing comes back, so any result stays in
	/// the object's own state.
	/// </summary>
	void IncrementString([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argIncStringA, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argIncStringB, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argRemoveLeadingZero);
	/// <summary>
	/// These calls take no arguments. The two counts return plain ints, one for the objects held
	/// directly and one covering all levels.
	/// </summary>
	void ResetUniqueIds();
	int ObjectsCount();
	int ObjectsCount_AllLevels();
	/// <summary>
	/// The move operations take interface pointers for the object and, where given, the reference
	/// object. They return nothing, so callers confirm a move by querying the index again.
	/// </summary>
	void MoveObjectToIndex([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObject, int argIndex);
	void MoveObjectToEnd([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObject);
	void MoveObjectToBeginning([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObject);
	void MoveObjectBehindReference([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObjectToMove, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argReferenceObject);
	void MoveObjectBeforeReference([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argObjectToMove, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argReferenceObject);
	void SetOwnerContainerForFieldObjects();
	/// <summary>
	/// The caller supplies the list as an interface pointer and gets nothing back, so the collected
	/// objects travel through that list. The depth enum crosses as its underlying integer.
	/// </summary>
	void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	RT_SafeInterfaceList.ISafeInterfaceList argList);
	/// <summary>
	/// Two caller-supplied lists go in together, and results come back only through those list
	/// objects.
	/// </summary>
	void AddAllToListForSave([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
	void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	RT_SafeInterfaceList.ISafeInterfaceList argList);
	/// <summary>
	/// The comparison target has no [In], but as an interface pointer it is still passed by
	/// reference to the same object. The skip flag and the result are both one-byte bools.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argG, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argSkipServerParameters);
	/// <summary>
	/// The int result and the by-ref BSTR are both outputs. ref lets the callee replace the string,
	/// and the marshaler releases the old BSTR and converts the new one, so the caller's variable
	/// may hold a different string afterwards.
	/// </summary>
	int ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argG, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	ref string argDiffDescription);
	void ExportToDebug();
	void SetOwnerContainerFor([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argContainer);
	void BeforeRemoveAsContainedObject();
	/// <summary>
	/// Both document getters return interface pointers that may be null when the object has no
	/// owning document.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	ISchDocument GetDocument();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	ISchDocument GetOwnerDocumentExt();
	void CopyUniqueIds([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IBasicContainer argSourceContainer);
	void DestroyObject();
	/// <summary>
	/// The data container type comes from a different namespace than the other interfaces here, so
	/// that assembly must be referenced to call this method.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	RT_SchDataModel.ISchDataContainer GetSchDataContainer();
	/// <summary>
	/// These two use a different naming pattern from SetState_IndexAtDeletion and
	/// GetState_IndexAtDeletion but take and return the same int type; each holds its own vtable
	/// slot.
	/// </summary>
	void SetIndexAtDeletion(int argIndex);
	int GetIndexAtDeletion();
	/// <summary>
	/// TLocation is returned by value as a struct, so its managed layout must match the native one.
	/// </summary>
	rt_basic.TLocation GetState_Location();
	/// <summary>
	/// Colors are 32-bit unsigned values passed unchanged; this declaration fixes no channel order
	/// inside them.
	/// </summary>
	uint GetState_Color();
	uint GetState_AreaColor();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_Selection();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_EnableDraw();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_Disabled();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_Dimmed();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_Thickened();
	int GetState_OwnerPartId();
	/// <summary>
	/// The display mode crosses as a single unsigned byte, so only 0 to 255 fit.
	/// </summary>
	byte GetState_OwnerPartDisplayMode();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_LiveHighlightValue();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_PopupString();
	/// <summary>
	/// The error kind enum crosses as its underlying integer, so both sides must agree on the
	/// numeric value of each member.
	/// </summary>
	RT_Workspace.TErrorKind GetState_ErrorKind();
	uint GetState_ErrorColor();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_DisplayError();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_ErrorString();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_CompilationMasked();
	/// <summary>
	/// The selection memory flags cross as one byte, while the per-memory query takes an int index.
	/// The interface itself puts no bound on that index.
	/// </summary>
	byte GetState_SelectionMemoryFlags();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_InSelectionMemory(int argMemoryIndex);
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_EnableAddToHotSpots();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_ContextHelpTopicName();
	int GetState_UnionIndex();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_GraphicallyLocked();
	/// <summary>
	/// The setters below mirror the getters above with identical types, so a value read and written
	/// back crosses unchanged.
	/// </summary>
	void SetState_Location(rt_basic.TLocation argLocation);
	void SetState_Color(uint argColor);
	void SetState_AreaColor(uint argColor);
	void SetState_Selection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argB);
	void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argB);
	void SetState_Disabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argB);
	void SetState_Dimmed([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argB);
	void SetState_Thickened([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argB);
	void SetState_OwnerPartId(int argValue);
	void SetState_OwnerPartDisplayMode(byte argValue);
	void SetState_LiveHighlightValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argValue);
	void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
	void SetState_ErrorColor(uint argValue);
	void SetState_DisplayError([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	void SetState_ErrorString([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argValue);
	void SetState_CompilationMasked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	void SetState_SelectionMemoryFlags(byte argValue);
	/// <summary>
	/// The memory index comes first and the one-byte flag second, matching
	/// GetState_InSelectionMemory's index argument.
	/// </summary>
	void SetState_InSelectionMemory(int argMemoryIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	void SetState_UnionIndex(int argValue);
	void SetState_GraphicallyLocked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool ChangesEffectOwnerContainer();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_OwnDisableStatus();
	void SetState_xSizeySize();
	void SetEnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argB);
	/// <summary>
	/// TCoordRect is a struct returned by value and comes from yet another namespace, so its layout
	/// must match the native definition.
	/// </summary>
	Basic.TCoordRect GetState_OwnBoundingRectangle();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool HasOwnBoundingRectangle();
	void GraphicallyInvalidate();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_LocationString();
	rt_basic.TLocation GetState_CenterLocation();
	void ResetErrorFields();
	/// <summary>
	/// The center goes in as a TLocation struct by value, and the rotation step as an enum integer.
	/// </summary>
	void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
	/// <summary>
	/// MoveByXY and MoveToXY share the same two-int signature, so the compiler cannot catch a call
	/// to the wrong one.
	/// </summary>
	void MoveByXY(int argX, int argY);
	void MoveToXY(int argX, int argY);
	void Mirror(rt_basic.TLocation argxis);
	/// <summary>
	/// The parameter string has no [In] attribute, but a by-value BSTR is marshaled in only by
	/// default. Success or failure comes back as a one-byte bool.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argParameters);
	/// <summary>
	/// Both placement calls take the same graphical object interface as input and return nothing.
	/// </summary>
	void InitiatePlacementProcess([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IGraphicalObject argGraphicalObject);
	void FinalizePlacementProcess([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IGraphicalObject argGraphicalObject);
	void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argB);
	/// <summary>
	/// The flag and the hit location travel together in one call, with the location as a struct by
	/// value.
	/// </summary>
	void SetSelectionWithHitLocation([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue, rt_basic.TLocation argLocation);
	/// <summary>
	/// ShiftPositionByXY has the same two-int signature as MoveByXY, so the argument types alone do
	/// not tell the two apart.
	/// </summary>
	void ShiftPositionByXY(int argX, int argY);
	void UpdateHighlightedSpots();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool CanDragWires();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool IsBusObject();
	void MarkFontEntryInFontTable();
	void MarkStyleEntryInStyleTable();
	void AfterUndoRedoPlace();
	void AfterUndoRedoModify();
	void AfterUndoRedoDelete();
	/// <summary>
	/// CanDelete and the physical-document checks answer only through one-byte bool returns.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool CanDelete();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool Import_FromUserInPhysicalDocument();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool IsEditableInPhysicalDocument();
	void InvalidateBoundsRect([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argWithChildren);
	/// <summary>
	/// The hash comes back as a BSTR, so callers receive a managed string copy.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetHash();
	/// <summary>
	/// PushOwnerContainer returns nothing, while PopOwnerContainer reports an outcome through a
	/// one-byte bool.
	/// </summary>
	void PushOwnerContainer();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool PopOwnerContainer();
	/// <summary>
	/// The port-specific accessors start here; X and Y are signed 32-bit ints, separate from the
	/// TLocation accessors above.
	/// </summary>
	int GetState_X();
	int GetState_Y();
	int GetState_Index();
	/// <summary>
	/// Position is a four-byte float passed unchanged, so fractions such as 0.1 are stored only
	/// approximately and exact equality checks can fail.
	/// </summary>
	float GetState_Position();
	/// <summary>
	/// The side enum crosses as its underlying integer, so its member values must match on both
	/// sides.
	/// </summary>
	Rt_Schematic.TOpenBusPortSide GetState_Side();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_HasText();
	/// <summary>
	/// [In] on a by-value int changes nothing at runtime, because such values are only ever copied
	/// toward the callee.
	/// </summary>
	void SetState_X([System.Runtime.InteropServices.In()]
	int argValue);
	void SetState_Y([System.Runtime.InteropServices.In()]
	int argValue);
	void SetState_Index(int argValue);
	void SetState_Position(float argValue);
	void SetState_Side(Rt_Schematic.TOpenBusPortSide argValue);
	void SetState_HasText([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_Caption();
	/// <summary>
	/// The link is exposed both as a string id and as an IOpenBusLink interface pointer through
	/// separate accessors, and the pointer getter may return null.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_LinkId();
	Rt_Schematic.TOpenBusPortType GetState_PortType();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IOpenBusLink GetState_Link();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string GetState_Prefix();
	/// <summary>
	/// The owner comes back as IGraphicalObject, while the container getters above return
	/// IBasicContainer.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IGraphicalObject GetState_Owner();
	/// <summary>
	/// The address and data settings are signed 32-bit ints. An address base of 0x80000000, read
	/// through int, comes back as -2147483648.
	/// </summary>
	int GetState_AddrWidth();
	int GetState_DataWidth();
	int GetState_AddrBase();
	int GetState_AddrMode();
	int GetState_AddrDecodeWidth();
	/// <summary>
	/// These four capability flags each cross as a single byte.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_ZeroDelay();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_HasSelectLines();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_HasOutputData();
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool GetState_HasInputData();
	/// <summary>
	/// Number is a plain signed int with no range enforced at this boundary.
	/// </summary>
	int GetState_Number();
	void SetState_Caption([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argValue);
	void SetState_LinkId([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argValue);
	/// <summary>
	/// The port type enum crosses as its underlying integer, so its member values must match the
	/// native definition.
	/// </summary>
	void SetState_PortType([System.Runtime.InteropServices.In()]
	Rt_Schematic.TOpenBusPortType argValue);
	/// <summary>
	/// The link and the owner are set by interface pointer, so the port is given the same live
	/// object the caller holds. Passing null sends a null pointer.
	/// </summary>
	void SetState_Link([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IOpenBusLink argValue);
	void SetState_Owner([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	IGraphicalObject argNewOwner);
	/// <summary>
	/// Each address and data setter takes one signed int. The interface enforces no relation
	/// between width, base and mode, so any such rule lives in the implementation.
	/// </summary>
	void SetState_AddrWidth([System.Runtime.InteropServices.In()]
	int argValue);
	void SetState_DataWidth([System.Runtime.InteropServices.In()]
	int argValue);
	void SetState_AddrBase([System.Runtime.InteropServices.In()]
	int argValue);
	void SetState_AddrMode([System.Runtime.InteropServices.In()]
	int argValue);
	void SetState_AddrDecodeWidth([System.Runtime.InteropServices.In()]
	int argValue);
	void SetState_Prefix([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
	string argValue);
	/// <summary>
	/// These setters combine [In] with I1, passing each flag toward the callee as one byte.
	/// </summary>
	void SetState_HasInputData([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	void SetState_HasOutputData([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	void SetState_HasSelectLines([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	void SetState_ZeroDelay([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
	bool argValue);
	void SetState_Number([System.Runtime.InteropServices.In()]
	int argValue);
}
}
