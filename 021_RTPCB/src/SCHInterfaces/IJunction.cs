/*
 * Declares a COM interface through which managed code drives one schematic object. Paired
 * GetState_ and SetState_ slots read and write its fields. A container block manages contained
 * objects, copies and originals, and a parameter block adds, finds and removes ISchParameter
 * items. A graphical block covers color, selection, error display, bounds and moves. The interface
 * adds no behavior of its own: each call crosses the interop boundary, and its effect is whatever
 * the implementing object does. Strings travel as BSTRs, bools as single bytes and objects as
 * interface pointers, so the marshaling attributes are as much part of the binary contract as the
 * member order.
 */
namespace SCHInterfaces
{
  using System.Runtime.InteropServices;
  using Rt_Schematic;
  using TSize = Rt_Schematic.TSize;
  using rt_basic;

  /// <summary>
  /// ComVisible(true) exposes the interface to COM even where the assembly default hides types. The
  /// Guid is the IID that QueryInterface matches, so changing it makes existing implementers
  /// unreachable through this type. As InterfaceIsIUnknown, the CLR lays out the vtable as the
  /// three IUnknown slots followed by the members below in source order. The inherited
  /// IGraphicalObject and IBasicContainer add no slots here, so anything callable through this IID
  /// must be declared in this body. Inserting, removing or reordering a member shifts every later
  /// slot, and calls then land on the wrong native method.
  /// </summary>
  [System.Runtime.InteropServices.ComVisibleAttribute(true)]
  [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
  [GuidAttribute("4CCC95ED-E22E-4B78-AFDD-D01CA950F1A7")]
  public interface IJunction : IGraphicalObject, IBasicContainer
  {
/// <summary>
/// Without PreserveSig, each slot is called as an HRESULT-returning method. A failing HRESULT
/// surfaces as a COMException or a mapped exception, and any declared return value comes back
/// through a trailing out pointer. The ushort is passed as a 16-bit value, so nothing above 65535
/// can be sent.
/// </summary>
void SetState_GeneralField(
			[System.Runtime.InteropServices.In] ushort argValue );

void SetState_GeneralField2(
			[System.Runtime.InteropServices.In] ushort argValue );

/// <summary>
/// The Long variants carry a signed 32-bit int where the plain ones carry an unsigned 16-bit
/// ushort. The two pairs are separate slots, and nothing in this declaration links a Long field to
/// its short counterpart.
/// </summary>
void SetState_LongGeneralField(
			[System.Runtime.InteropServices.In] int argValue );

void SetState_LongGeneralField2(
			[System.Runtime.InteropServices.In] int argValue );

/// <summary>
/// UnmanagedType.Interface passes the pointer for the IGraphicalObject interface itself rather than
/// IUnknown or IDispatch; a null reference arrives as a null pointer.
/// </summary>
void SetState_GraphicalObjectField(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IGraphicalObject argValue );

/// <summary>
/// I1 marshals the bool as one byte, where nonzero reads as true, instead of the 2-byte
/// VARIANT_BOOL that COM interop uses by default. Dropping the attribute would change the argument
/// layout the implementer expects.
/// </summary>
void SetState_IsAccessible(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argValue );

/// <summary>
/// BStr hands the callee a BSTR built from the managed string. [In] means nothing is copied back,
/// and a null string is passed as a null BSTR rather than an empty one.
/// </summary>
void SetState_Text(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argValue );

void SetState_TextForFindReplace(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argValue );

/// <summary>
/// These save-index setters and their getters further down are separate int slots. The interface
/// sets no range for them, so any check on negative values sits in the implementation.
/// </summary>
void SetState_IndexInSheetForSave(
			[System.Runtime.InteropServices.In] int argValue );

void SetState_OwnerIndexForSave(
			[System.Runtime.InteropServices.In] int argValue );

void SetState_OwnerIndexForSaveAdditionalList(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argValue );

/// <summary>
/// SetState_IndexAtDeletion and the later SetIndexAtDeletion/GetIndexAtDeletion pair occupy
/// different slots, and nothing here makes one an alias of the other. Code that writes through one
/// pair and reads through the other relies on the implementation keeping them in step.
/// </summary>
void SetState_IndexAtDeletion(
			[System.Runtime.InteropServices.In] int argValue );

void SetState_UniqueId(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argS );

/// <summary>
/// The TObjectId result is delivered through the hidden retval pointer of the HRESULT convention,
/// so its layout must match the one the implementer writes.
/// </summary>
TObjectId GetState_ObjectId();

/// <summary>
/// Returned interface pointers are wrapped in a runtime callable wrapper, and a null pointer comes
/// back as a null reference.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
IBasicContainer GetState_Original(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
IBasicContainer GetState_Container(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
IBasicContainer GetState_OriginalContainer(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
IBasicContainer GetState_TopMostContainer(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
IBasicContainer GetState_OriginalTopMostContainer(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_IsInContainer(
			);

/// <summary>
/// The name goes in as a BSTR, and the matching rule lives in the implementation. A null pointer
/// result reaches the caller as null rather than as an exception, while a failing HRESULT throws.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
ISchParameter GetState_ParameterByName(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argName );

int GetState_ParameterCount(
			);

/// <summary>
/// Returned BSTRs are copied into a managed string and then freed by the marshaler, so the caller
/// is left holding no unmanaged memory.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_ParameterString(
			);

ushort GetState_GeneralField();

ushort GetState_GeneralField2();

int GetState_LongGeneralField();

int GetState_LongGeneralField2();

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
IGraphicalObject GetState_GraphicalObjectField(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_IsAccessible(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_Text(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_TextForFindReplace(
			);

/// <summary>
/// These int getters mirror the save-index setters above through their own slots and return through
/// retval.
/// </summary>
int GetState_IndexInSheetForSave();

int GetState_OwnerIndexForSave();

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_OwnerIndexForSaveAdditionalList(
			);

int GetState_IndexAtDeletion();

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
IGraphicalObject GetState_GraphicalContainer(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_IgnoreOnLoad(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_IsEditable(
			);

void SetState_IgnoreOnLoad(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argValue );

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_UniqueId(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_Handle(
			);

/// <summary>
/// Each of the three I_Replicate calls returns an IBasicContainer through retval as a fresh managed
/// reference. The Set, Forget and Transfer variants are distinct slots with identical signatures,
/// so a slot mix-up among them compiles without error.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
IBasicContainer I_Replicate_SetOriginal(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
IBasicContainer I_Replicate_ForgetOriginal(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
IBasicContainer I_Replicate_TransferOriginal(
			);

/// <summary>
/// The container argument is an in-only interface pointer: the callee can act on the object it
/// points to, but the marshaler passes no replacement reference back.
/// </summary>
void I_RestoreFromCopy(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argCopyContainer );

void I_CopyTo_ForgetOriginal(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argContainer );

void I_CopyTo_KeepOriginal(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argContainer );

int I_IndexOfObject(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObject );

void AddContainedObject(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObject );

void RemoveContainedObject(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObject );

/// <summary>
/// The native side reads arguments by position, so the order here, object pointer first and then
/// the int index, must match the implementer's order.
/// </summary>
void InsertObjectAt(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObject,			
			[System.Runtime.InteropServices.In] int argi );

void RestoreOriginal(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool IsContainedIn(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObject );

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool ContainsAsFieldObject(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObject );

void DeleteAll(
			);

void FreeAllContainedObjects(
			);

/// <summary>
/// ref with [In] passes TObjectSet by address, but [In] limits marshaling to the caller-to-callee
/// direction. If the struct needs a marshaling copy, the callee's changes are not copied back; a
/// blittable struct is pinned instead, and changes show through.
/// </summary>
void RemoveAndFreeChildObjects(
			[System.Runtime.InteropServices.In] 
			ref TObjectSet argObjectSet );

/// <summary>
/// The TUnitSystem value is followed by two one-byte bools. They lack [In], but by-value parameters
/// marshal in-only anyway.
/// </summary>
void SetState_Default(TUnitSystem argUnit,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argIsNewObject,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argByDataObject );

/// <summary>
/// COM has no overloading, so the two AddParameter declarations become two consecutive slots with
/// the parameterless one first. The CLR picks the slot from the overload the caller binds to, and
/// reordering them swaps which native method each overload reaches.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
ISchParameter AddParameter(
			);

/// <summary>
/// The TParameterType is passed by value, followed by name and value BSTRs in that order. Swapping
/// the two strings would compile and silently exchange them on the native side.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
ISchParameter AddParameter(
			TParameterType argParamType,
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argName,
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argValue );

void RemoveParameter(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			ISchParameter argParameter );

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool Import_FromUser(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool Import_FromUser_ReadOnly(
			);

void PreProcess_Import_FromUser(
			);

void PostProcess_Import_FromUser(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_IdentifierString(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_DescriptionString(
			);

/// <summary>
/// IncrementString takes two input BSTRs and a one-byte bool and returns nothing, so any result it
/// produces lands in the object's own state.
/// </summary>
void IncrementString(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argIncStringA,
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argIncStringB,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argRemoveLeadingZero );

void ResetUniqueIds(
			);

/// <summary>
/// ObjectsCount and ObjectsCount_AllLevels are separate slots with the same signature, so swapping
/// them would compile and quietly return the other count.
/// </summary>
int ObjectsCount(
			);

int ObjectsCount_AllLevels(
			);

/// <summary>
/// MoveObjectToIndex takes a signed int position, and the interface itself does not constrain its
/// range.
/// </summary>
void MoveObjectToIndex(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObject,
			[System.Runtime.InteropServices.In] int argIndex );

void MoveObjectToEnd(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObject );

void MoveObjectToBeginning(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObject );

/// <summary>
/// MoveObjectBehindReference and MoveObjectBeforeReference share one signature. A slot mix-up
/// between them compiles and shows only as objects landing on the wrong side of the reference.
/// </summary>
void MoveObjectBehindReference(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObjectToMove,
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argReferenceObject );

void MoveObjectBeforeReference(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argObjectToMove,
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argReferenceObject );

void SetOwnerContainerForFieldObjects(
			);

/// <summary>
/// GetIteratedObjects fills a caller-supplied ISafeInterfaceList rather than returning one, so the
/// caller creates and keeps the list. The interface pointer is passed by value, yet the callee can
/// still change the list object it points to.
/// </summary>
void GetIteratedObjects(
			TIterationDepth argIterationDepth,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			RT_SafeInterfaceList.ISafeInterfaceList argList );

/// <summary>
/// The old-objects list comes first and the new-objects list second. Both are caller-owned lists
/// that the callee writes through.
/// </summary>
void AddAllToListForSave(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList );

void AddAllToListForSave_Additional(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			RT_SafeInterfaceList.ISafeInterfaceList argList );

/// <summary>
/// argG carries no [In], which changes nothing for an interface pointer passed by value.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool ObjectAttributesSame(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argG,
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argSkipServerParameters );

/// <summary>
/// argDiffDescription is an in/out BSTR. The current string goes in, and whatever BSTR the callee
/// leaves there replaces the caller's variable. The int result comes back through retval,
/// separately from that text.
/// </summary>
int ReportAttributesDifferences(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argG,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argIgnoreSpatialAttributes,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			ref string argDiffDescription );

void ExportToDebug(
			);

void SetOwnerContainerFor(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argContainer );

void BeforeRemoveAsContainedObject(
			);

/// <summary>
/// GetDocument and GetOwnerDocumentExt have identical signatures but are separate slots; each
/// returns an ISchDocument reference or null.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
ISchDocument GetDocument(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
ISchDocument GetOwnerDocumentExt(
			);

void CopyUniqueIds(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IBasicContainer argSourceContainer );

void DestroyObject(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
RT_SchDataModel.ISchDataContainer GetSchDataContainer(
			);

void SetIndexAtDeletion(
			[System.Runtime.InteropServices.In] int argIndex );

int GetIndexAtDeletion(
			);

/// <summary>
/// TLocation comes back by value through retval, so the struct layout must match the implementer's.
/// </summary>
TLocation GetState_Location(
			);

/// <summary>
/// Colors cross as raw 32-bit unsigned values; nothing here checks their bit layout.
/// </summary>
uint GetState_Color();

uint GetState_AreaColor();

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_Selection(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_EnableDraw(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_Disabled(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_Dimmed(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_Thickened(
			);

/// <summary>
/// OwnerPartId is an int but OwnerPartDisplayMode is a single byte, so no display mode above 255
/// fits through that slot.
/// </summary>
int GetState_OwnerPartId();

byte GetState_OwnerPartDisplayMode();

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_LiveHighlightValue(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_PopupString(
			);

/// <summary>
/// TErrorKind is returned by value, and its underlying size must match what the implementer writes
/// for the retval to read correctly.
/// </summary>
RT_Workspace.TErrorKind GetState_ErrorKind(
			);

uint GetState_ErrorColor();

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_DisplayError(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_ErrorString(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_CompilationMasked(
			);

/// <summary>
/// SelectionMemoryFlags is a byte, while InSelectionMemory takes an int memory index. The interface
/// does not relate that index to bits in the flags, and any range check on the index is the
/// implementer's.
/// </summary>
byte GetState_SelectionMemoryFlags();

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_InSelectionMemory(
			[System.Runtime.InteropServices.In] int argMemoryIndex );

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_EnableAddToHotSpots(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_ContextHelpTopicName(
			);

int GetState_UnionIndex();

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_GraphicallyLocked(
			);

/// <summary>
/// The struct and int setters from here on take [In] by-value arguments, so the callee gets a copy
/// and nothing flows back.
/// </summary>
void SetState_Location(
			[System.Runtime.InteropServices.In] TLocation argLocation );

void SetState_Color(
			[System.Runtime.InteropServices.In] uint argColor );

void SetState_AreaColor(
			[System.Runtime.InteropServices.In] uint argColor );

void SetState_Selection(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argB );

/// <summary>
/// SetState_EnableDraw and the later SetEnableDraw share a signature but are different slots, so
/// each reaches a different native method.
/// </summary>
void SetState_EnableDraw(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argB );

void SetState_Disabled(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argB );

void SetState_Dimmed(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argB );

void SetState_Thickened(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argB );

void SetState_OwnerPartId(
			[System.Runtime.InteropServices.In] int argValue );

void SetState_OwnerPartDisplayMode(
			[System.Runtime.InteropServices.In] byte argValue );

void SetState_LiveHighlightValue(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argValue );

void SetState_ErrorKind(
			[System.Runtime.InteropServices.In] RT_Workspace.TErrorKind argValue );

void SetState_ErrorColor(
			[System.Runtime.InteropServices.In] uint argValue );

void SetState_DisplayError(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argValue );

void SetState_ErrorString(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argValue );

void SetState_CompilationMasked(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argValue );

void SetState_SelectionMemoryFlags(
			[System.Runtime.InteropServices.In] byte argValue );

/// <summary>
/// The int memory index comes first and the one-byte bool second.
/// </summary>
void SetState_InSelectionMemory(
			[System.Runtime.InteropServices.In] int argMemoryIndex,
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argValue );

void SetState_EnableAddToHotSpots(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argValue );

void SetState_UnionIndex(
			[System.Runtime.InteropServices.In] int argValue );

void SetState_GraphicallyLocked(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argValue );

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool ChangesEffectOwnerContainer(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_OwnDisableStatus(
			);

/// <summary>
/// SetState_xSizeySize takes no arguments, so any sizes it sets come from state the object already
/// holds.
/// </summary>
void SetState_xSizeySize(
			);

void SetEnableDraw(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argB );

/// <summary>
/// Basic.TCoordRect comes back by value. HasOwnBoundingRectangle is a separate bool slot, and the
/// declaration does not say what this getter returns when that slot reports false.
/// </summary>
Basic.TCoordRect GetState_OwnBoundingRectangle(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool HasOwnBoundingRectangle(
			);

void GraphicallyInvalidate(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetState_LocationString(
			);

TLocation GetState_CenterLocation(
			);

void ResetErrorFields(
			);

/// <summary>
/// The center and the TRotationBy90 value are both passed by value.
/// </summary>
void RotateBy90(
			[System.Runtime.InteropServices.In] TLocation argCenter,
			[System.Runtime.InteropServices.In] TRotationBy90 arg );

/// <summary>
/// MoveByXY, MoveToXY and ShiftPositionByXY each take two signed 32-bit ints in X, Y order.
/// MoveByXY and ShiftPositionByXY have identical signatures, so mixing up their slots compiles.
/// </summary>
void MoveByXY(
			[System.Runtime.InteropServices.In] int argX,
			[System.Runtime.InteropServices.In] int argY );

void MoveToXY(
			[System.Runtime.InteropServices.In] int argX,
			[System.Runtime.InteropServices.In] int argY );

void Mirror(
			[System.Runtime.InteropServices.In] TLocation argxis );

/// <summary>
/// The bool comes back as one byte through retval, separate from the HRESULT. A false result is a
/// normal return, while a failing HRESULT throws.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool SetState_FromParameters(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
			string argParameters );

void InitiatePlacementProcess(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IGraphicalObject argGraphicalObject );

void FinalizePlacementProcess(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
			IGraphicalObject argGraphicalObject );

/// <summary>
/// SetState_Selection, SetState_SelectionFlag and SetSelectionWithHitLocation are three slots that
/// each take a selection bool; only the last also carries a TLocation.
/// </summary>
void SetState_SelectionFlag(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argB );

void SetSelectionWithHitLocation(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argValue,
			[System.Runtime.InteropServices.In] TLocation argLocation );

void ShiftPositionByXY(
			[System.Runtime.InteropServices.In] int argX,
			[System.Runtime.InteropServices.In] int argY );

void UpdateHighlightedSpots(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool CanDragWires(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool IsBusObject(
			);

void MarkFontEntryInFontTable(
			);

void MarkStyleEntryInStyleTable(
			);

/// <summary>
/// The three AfterUndoRedo calls take no arguments and return nothing, so they act only on the
/// object's own state.
/// </summary>
void AfterUndoRedoPlace(
			);

void AfterUndoRedoModify(
			);

void AfterUndoRedoDelete(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool CanDelete(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool Import_FromUserInPhysicalDocument(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool IsEditableInPhysicalDocument(
			);

void InvalidateBoundsRect(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argWithChildren );

/// <summary>
/// GetHash returns a BSTR whose content and format are set by the implementer.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
string GetHash(
			);

/// <summary>
/// PushOwnerContainer takes and returns nothing, while PopOwnerContainer reports a one-byte bool,
/// so only the pop side gives the caller a result to check.
/// </summary>
void PushOwnerContainer(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool PopOwnerContainer(
			);

/// <summary>
/// TSize is the Rt_Schematic type pinned by the alias at the top of the file. It is passed by value
/// here and returned through retval by GetState_Size.
/// </summary>
void SetState_Size(
			[System.Runtime.InteropServices.In] TSize argSize );

/// <summary>
/// The Locked pair occupies different slots from the GraphicallyLocked pair, and the interface does
/// not tie the two flags together.
/// </summary>
void SetState_Locked(
			[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
			bool argLocked );

TSize GetState_Size(
			);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
bool GetState_Locked(
			);
  }
}
