/*
 * Declares a COM interface through which managed code calls a native schematic designator object.
 * Because it is IUnknown-only, each call binds by slot position. The declaration order of the
 * members below is therefore the binary contract with the native implementation. The five base
 * interfaces let a reference be cast to them in managed code. Their members are redeclared here
 * because the runtime does not lay a base interface's methods into a derived COM interface's
 * slots. The MarshalAs attributes fix how strings, booleans and interface pointers cross the
 * boundary, so they must match the native signatures exactly.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
/// <summary>
/// The Guid is the interface identifier the runtime passes to QueryInterface when a COM object is
/// cast to this type; changing it makes such casts throw InvalidCastException. InterfaceIsIUnknown
/// places the first member right after the three IUnknown slots, with no IDispatch slots, so
/// late-bound callers cannot reach these members by name.
/// </summary>
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("C474792B-4DAD-4553-AD0D-E9034E67EBDC")]
public interface IDesignator : ISchParameter, IComplexText, ILabel, IGraphicalObject, IBasicContainer
{
    /// <summary>
    /// The setters and the matching getters are declared in separate groups; keep each pair's types
    /// identical, since nothing checks them against the native side and a mismatch only shows up as
    /// wrong values at run time.
    /// </summary>
    void SetState_GeneralField([In] ushort argValue);
    void SetState_GeneralField2([In] ushort argValue);
    void SetState_LongGeneralField([In] int argValue);
    void SetState_LongGeneralField2([In] int argValue);
    /// <summary>
    /// Interface arguments pass a COM pointer to the caller's object rather than a copy. If a plain
    /// managed object is passed, the runtime hands the callee a COM callable wrapper for it.
    /// </summary>
    void SetState_GraphicalObjectField([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
    /// <summary>
    /// UnmanagedType.I1 sends the bool as a single byte. Without it the default is the four-byte
    /// Win32 BOOL, which would not match a one-byte native parameter or return value.
    /// </summary>
    void SetState_IsAccessible([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    /// <summary>
    /// Strings are passed as BSTRs that the marshaller allocates for the call and frees afterwards;
    /// a null string arrives on the native side as a null BSTR.
    /// </summary>
    void SetState_Text([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
    void SetState_TextForFindReplace([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
    void SetState_IndexInSheetForSave([In] int argValue);
    void SetState_OwnerIndexForSave([In] int argValue);
    void SetState_OwnerIndexForSaveAdditionalList([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_IndexAtDeletion([In] int argValue);
    void SetState_UniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argS);
    /// <summary>
    /// Returned without a marshalling attribute, so the managed TObjectId struct must have the same
    /// size and field layout as the native type.
    /// </summary>
    Rt_Schematic.TObjectId GetState_ObjectId();
    /// <summary>
    /// Each returned interface pointer is wrapped in a runtime callable wrapper that keeps a COM
    /// reference until it is released or collected; a null pointer comes back as null.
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
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchParameter GetState_ParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argName);
    /// <summary>
    /// Integer counts and fields such as these are blittable and cross the boundary unchanged.
    /// </summary>
    int GetState_ParameterCount();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ParameterString();

    /// <summary>
    /// The ushort getters return the same 16-bit width their setters take; widening either side to
    /// int would shift the native stack layout for that slot.
    /// </summary>
    ushort GetState_GeneralField();
    ushort GetState_GeneralField2();
    int GetState_LongGeneralField();
    int GetState_LongGeneralField2();
    [return: MarshalAs(UnmanagedType.Interface)]
    IGraphicalObject GetState_GraphicalObjectField();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAccessible();
    /// <summary>
    /// A returned BSTR is copied into a new managed string and the native BSTR is freed by the
    /// marshaller, so the caller holds no native memory afterwards.
    /// </summary>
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
    void SetState_IgnoreOnLoad([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_UniqueId();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Handle();

    /// <summary>
    /// These three take no arguments and return the interface type used throughout for contained
    /// objects, so their result can be passed straight back into the container methods below.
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
    /// The object goes first and the integer index second, matching the native parameter order;
    /// swapping them would not compile against the native vtable expectations and would corrupt the
    /// call.
    /// </summary>
    void InsertObjectAt([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] int argi);
    void RestoreOriginal();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsContainedIn([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
    [return: MarshalAs(UnmanagedType.I1)]
    bool ContainsAsFieldObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
    void DeleteAll();
    void FreeAllContainedObjects();
    /// <summary>
    /// The struct is passed by reference with [In], which tells the marshaller not to copy it back
    /// after the call. Changes made by the callee reach the caller only when the type is blittable
    /// and is pinned rather than copied.
    /// </summary>
    void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
    /// <summary>
    /// Enum arguments such as the unit system travel as their underlying integer. The managed
    /// enum's underlying type and member values must equal the native ones, or the callee receives
    /// a different case.
    /// </summary>
    void SetState_Default([In] Rt_Schematic.TUnitSystem argUnit, [In] [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [In] [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
    /// <summary>
    /// The two AddParameter overloads occupy two consecutive slots in this order. Managed overload
    /// resolution only chooses which slot is called, so swapping the declarations would route each
    /// call to the other native method.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchParameter AddParameter();
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchParameter AddParameter([In] Rt_Schematic.TParameterType argParamType, [In] [MarshalAs(UnmanagedType.BStr)] string argName, [In] [MarshalAs(UnmanagedType.BStr)] string argValue);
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
    void IncrementString([In] [MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In] [MarshalAs(UnmanagedType.BStr)] string argIncStringB, [In] [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
    void ResetUniqueIds();
    int ObjectsCount();
    int ObjectsCount_AllLevels();
    void MoveObjectToIndex([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] int argIndex);
    void MoveObjectToEnd([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
    void MoveObjectToBeginning([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
    void MoveObjectBehindReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
    void MoveObjectBeforeReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
    void SetOwnerContainerForFieldObjects();
    /// <summary>
    /// The list is passed as an interface pointer, so the callee works on the caller's own list
    /// object and no copy is made.
    /// </summary>
    void GetIteratedObjects([In] Rt_Schematic.TIterationDepth argIterationDepth, [In] [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
    void AddAllToListForSave([In] [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [In] [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
    void AddAllToListForSave_Additional([In] [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
    [return: MarshalAs(UnmanagedType.I1)]
    bool ObjectAttributesSame([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In] [MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
    /// <summary>
    /// The description string is marshalled in both directions. The caller's current text goes in
    /// as a BSTR, and after the call whatever BSTR the callee left in that parameter is converted
    /// back into the managed variable. The integer result is returned separately from that text.
    /// </summary>
    int ReportAttributesDifferences([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In] [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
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
    RT_SchDataModel.ISchDataContainer GetSchDataContainer();
    void SetIndexAtDeletion([In] int argIndex);
    int GetIndexAtDeletion();
    /// <summary>
    /// TLocation is returned and, in the setter further down, passed by value, so its managed
    /// layout must match the native struct exactly.
    /// </summary>
    rt_basic.TLocation GetState_Location();
    /// <summary>
    /// Colours travel as raw 32-bit unsigned values with no conversion applied on either side.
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
    /// <summary>
    /// A single unsigned byte, passed unchanged; the matching setter must keep the byte type so
    /// both sides agree on width.
    /// </summary>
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
    /// <summary>
    /// The flags byte and the per-index getter below are separate native calls; the interface
    /// itself does not tie a given index to a given bit.
    /// </summary>
    byte GetState_SelectionMemoryFlags();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InSelectionMemory([In] int argMemoryIndex);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EnableAddToHotSpots();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ContextHelpTopicName();
    /// <summary>
    /// Another blittable int; the setter for it appears further down in the setter group.
    /// </summary>
    int GetState_UnionIndex();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_GraphicallyLocked();
    void SetState_Location([In] rt_basic.TLocation argLocation);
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
    void SetState_ErrorKind([In] RT_Workspace.TErrorKind argValue);
    void SetState_ErrorColor([In] uint argValue);
    void SetState_DisplayError([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_ErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
    void SetState_CompilationMasked([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_SelectionMemoryFlags([In] byte argValue);
    void SetState_InSelectionMemory([In] int argMemoryIndex, [In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_EnableAddToHotSpots([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_UnionIndex([In] int argValue);
    void SetState_GraphicallyLocked([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    /// <summary>
    /// Like every bool result here, this is read as one byte because of the I1 return attribute.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool ChangesEffectOwnerContainer();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_OwnDisableStatus();
    void SetState_xSizeySize();

    void SetEnableDraw([In] [MarshalAs(UnmanagedType.I1)] bool argB);
    /// <summary>
    /// TCoordRect comes from the Basic namespace, unlike the location types from rt_basic. It is
    /// returned by value and needs a matching native layout.
    /// </summary>
    Basic.TCoordRect GetState_OwnBoundingRectangle();
    [return: MarshalAs(UnmanagedType.I1)]
    bool HasOwnBoundingRectangle();
    void GraphicallyInvalidate();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_LocationString();
    rt_basic.TLocation GetState_CenterLocation();
    void ResetErrorFields();
    /// <summary>
    /// The rotation amount is an enum passed as its underlying integer, alongside a by-value centre
    /// location.
    /// </summary>
    void RotateBy90([In] rt_basic.TLocation argCenter, [In] Rt_Schematic.TRotationBy90 arg);
    void MoveByXY([In] int argX, [In] int argY);
    void MoveToXY([In] int argX, [In] int argY);
    void Mirror([In] rt_basic.TLocation argxis);
    /// <summary>
    /// The parameters text is sent as a BSTR, and the one-byte boolean result is the only outcome
    /// the caller sees.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_FromParameters([In] [MarshalAs(UnmanagedType.BStr)] string argParameters);
    void InitiatePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
    void FinalizePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
    void SetState_SelectionFlag([In] [MarshalAs(UnmanagedType.I1)] bool argB);
    void SetSelectionWithHitLocation([In] [MarshalAs(UnmanagedType.I1)] bool argValue, [In] rt_basic.TLocation argLocation);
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
    void InvalidateBoundsRect([In] [MarshalAs(UnmanagedType.I1)] bool argWithChildren);
    /// <summary>
    /// The hash is returned as a BSTR and copied into a managed string, so comparing two results
    /// compares their text.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetHash();
    void PushOwnerContainer();
    /// <summary>
    /// Pop returns a one-byte boolean while Push returns nothing, so only the pop side reports an
    /// outcome to the caller.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool PopOwnerContainer();
    void SetState_FontId([In] int argFontId);
    /// <summary>
    /// Orientation uses the same TRotationBy90 enum as RotateBy90, so both depend on the same
    /// underlying integer values.
    /// </summary>
    void SetState_Orientation([In] Rt_Schematic.TRotationBy90 argRotation);
    void SetState_XSize([In] int argSize);
    void SetState_YSize([In] int argSize);
    void SetState_OverrideDisplayString([In] [MarshalAs(UnmanagedType.BStr)] string argS);
    void SetState_Justification([In] Rt_Schematic.TTextJustification argValue);
    void SetState_IsMirrored([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_IsMouseOver([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_IsDisplayStringOverridden([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_FormulaIsBeingCalculated([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
    int GetState_FontId();
    int GetState_SuperscriptFontId();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_SuperscriptString();
    /// <summary>
    /// The getter returns the enum by value as its underlying integer, paired with the setter in
    /// the group above.
    /// </summary>
    Rt_Schematic.TRotationBy90 GetState_Orientation();
    int GetState_XSize();
    int GetState_YSize();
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
    Rt_Schematic.TTextJustification GetState_Justification();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsMirrored();
    Rt_Schematic.TRotationBy90 GetState_DrawOrientation();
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
    /// <summary>
    /// These members take or return an ILabel, which is one of this interface's own bases, so a
    /// reference of this type can be passed to them.
    /// </summary>
    void UpDateFontFromOrientation();
    void CopyTo_DisplayAttributes([In] [MarshalAs(UnmanagedType.Interface)] ILabel argL);
    void SetState_SuperscriptString([In] [MarshalAs(UnmanagedType.BStr)] string argS);
    [return: MarshalAs(UnmanagedType.I1)]
    bool CanDisplaySuperScript();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_SimpleCalculatedString();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_FormulaFromText([In] [MarshalAs(UnmanagedType.BStr)] string argText);
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetOwnerComponentCurrentFootprint();
    /// <summary>
    /// The owner component comes back as a separate interface type wrapped in its own runtime
    /// callable wrapper; compare identity with the usual COM reference rules, not by string
    /// contents.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchComponent GetOwnerComponent();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetOwnerDescription();
    void SetState_Autoposition([In] [MarshalAs(UnmanagedType.I1)] bool argB);
    void SetState_IsHidden([In] [MarshalAs(UnmanagedType.I1)] bool argB);
    void SetState_TextHorzAnchor([In] Rt_Schematic.TTextHorzAnchor arg);
    void SetState_TextVertAnchor([In] Rt_Schematic.TTextVertAnchor arg);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Autoposition();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsHidden();
    Rt_Schematic.TTextHorzAnchor GetState_TextHorzAnchor();
    Rt_Schematic.TTextVertAnchor GetState_TextVertAnchor();
    /// <summary>
    /// TParameter_ReadOnlyState and TParameterType are enums passed as integers and must match the
    /// native definitions value for value.
    /// </summary>
    void SetState_ReadOnlyState([In] Rt_Schematic.TParameter_ReadOnlyState argR);
    void SetState_Description([In] [MarshalAs(UnmanagedType.BStr)] string argS);
    void SetState_AllowLibrarySynchronize([In] [MarshalAs(UnmanagedType.I1)] bool argB);
    void SetState_AllowDatabaseSynchronize([In] [MarshalAs(UnmanagedType.I1)] bool argB);
    void SetState_Name([In] [MarshalAs(UnmanagedType.BStr)] string argS);
    void SetState_ShowName([In] [MarshalAs(UnmanagedType.I1)] bool argN);
    void SetState_ParamType([In] Rt_Schematic.TParameterType argN);
    /// <summary>
    /// The variant option is an interface from the RT_Workspace namespace and is passed as a COM
    /// pointer like the other interface arguments.
    /// </summary>
    void SetState_VariantOption([In] [MarshalAs(UnmanagedType.Interface)] RT_Workspace.IVariantOption argV);
    Rt_Schematic.TParameter_ReadOnlyState GetState_ReadOnlyState();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Description();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_AllowLibrarySynchronize();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_AllowDatabaseSynchronize();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Name();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ShowName();
    Rt_Schematic.TParameterType GetState_ParamType();
    [return: MarshalAs(UnmanagedType.Interface)]
    RT_Workspace.IVariantOption GetState_VariantOption();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_NameIsReadOnly();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ValueIsReadOnly();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsSystemParameter();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsRule();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsConfigurable();
    void CopyTo_PreferenceAttributes([In] [MarshalAs(UnmanagedType.Interface)] ILabel argL);
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_PhysicalDesignator();
    /// <summary>
    /// This is the last slot. New members can only be appended after it, because inserting or
    /// reordering anywhere above shifts every later slot and breaks calls into the native object.
    /// </summary>
    void SetState_PhysicalDesignator([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
}
}
