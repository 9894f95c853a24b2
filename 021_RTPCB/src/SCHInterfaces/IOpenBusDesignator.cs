/*
 * Declares a COM-visible interface through which .NET code and unmanaged code read and write the
 * state of one schematic object. Paired GetState_ and SetState_ calls cover its fields, and
 * further calls manage contained objects, parameters, placement and text display. Because the
 * interface is IUnknown-based, callers find it by its GUID and reach each method by its slot
 * position, so the declaration order below is the binary contract. Strings cross as BSTRs,
 * Booleans as single bytes and object references as interface pointers, as the MarshalAs
 * attributes set them.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// ComVisible exposes the interface to COM, and the Guid is the IID that QueryInterface asks
    /// for. InterfaceIsIUnknown gives a plain vtable with no IDispatch slots, so methods are
    /// reached only by position. Interop builds that vtable from the members declared in this
    /// interface alone, in source order, after the three IUnknown slots. Inherited interface
    /// members get no slots here, so any member needed through this IID must be declared again.
    /// Reordering, inserting or removing a member shifts every later slot and breaks callers built
    /// against the old layout, and changing the GUID breaks lookup.
    /// </summary>
    [ComVisible(true)]
    [Guid("E706F6A4-42CC-444A-A2E1-88C58763549F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOpenBusDesignator : IComplexText, ILabel, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// UInt16 and Int32 cross as plain 2- and 4-byte integers and need no MarshalAs. Changing
        /// either width changes the native signature of this slot.
        /// </summary>
        void SetState_GeneralField(UInt16 argValue);
        void SetState_GeneralField2(UInt16 argValue);
        void SetState_LongGeneralField(Int32 argValue);
        void SetState_LongGeneralField2(Int32 argValue);
        /// <summary>
        /// Interface marshaling passes a COM interface pointer. A managed object passed here has to
        /// implement IGraphicalObject so its COM callable wrapper can give the native side that
        /// interface.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// UnmanagedType.I1 sends the Boolean as one byte, zero for false and nonzero for true.
        /// Without it, COM methods default to a two-byte VARIANT_BOOL. The native side has to read
        /// a single byte, like the other Boolean members here.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        /// <summary>
        /// With [In] and BStr, the marshaler makes a BSTR copy of the string for the call and frees
        /// it afterwards. The callee must not keep that pointer, and nothing it changes is copied
        /// back.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_IndexInSheetForSave(Int32 argValue);
        void SetState_OwnerIndexForSave(Int32 argValue);
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetState_IndexAtDeletion(Int32 argValue);
        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] String argS);
        /// <summary>
        /// Returned by value with no MarshalAs, so the managed TObjectId must match the native
        /// type's size and layout exactly.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        /// <summary>
        /// Interface return values arrive as COM interface pointers wrapped in a runtime callable
        /// wrapper. A null pointer from the native side arrives as a null reference.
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
        Boolean GetState_IsInContainer();
        /// <summary>
        /// Takes the name as an input-only BSTR and returns an interface pointer, which is null if
        /// the native side returns no object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] String argName);
        Int32 GetState_ParameterCount();
        /// <summary>
        /// A returned BSTR is turned into a managed string, and the marshaler then frees the native
        /// BSTR. The callee therefore hands ownership of the string to the caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_ParameterString();
        UInt16 GetState_GeneralField();
        UInt16 GetState_GeneralField2();
        Int32 GetState_LongGeneralField();
        Int32 GetState_LongGeneralField2();
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsAccessible();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_TextForFindReplace();
        Int32 GetState_IndexInSheetForSave();
        Int32 GetState_OwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_OwnerIndexForSaveAdditionalList();
        Int32 GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IgnoreOnLoad();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsEditable();
        /// <summary>
        /// This setter sits apart from the other SetState_ calls. Its slot is fixed by this
        /// position, so moving it next to them would shift every slot after it.
        /// </summary>
        void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_Handle();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        Int32 I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        /// <summary>
        /// Parameters are also positional: the interface pointer comes first and the Int32 index
        /// second. Swapping them changes the native signature just as reordering methods changes
        /// the vtable.
        /// </summary>
        void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, Int32 argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// [In] ref passes TObjectSet by address instead of copying its value into the argument
        /// list. [In] limits marshaling to the inbound direction, so if the type needs conversion,
        /// the callee's changes are not copied back. A blittable type is pinned, so the callee
        /// works on the caller's memory.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
        /// <summary>
        /// The enum crosses as its underlying integer, and the two Booleans as single bytes. All
        /// three are positional, so the argument order must match the native signature.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] Boolean argIsNewObject, [MarshalAs(UnmanagedType.I1)] Boolean argByDataObject);
        /// <summary>
        /// AddParameter is overloaded, but COM has no overloading. Each overload simply takes its
        /// own slot in declaration order, with this parameterless one first. Swapping the two would
        /// send each managed call to the other native entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();
        /// <summary>
        /// The enum goes as its integer value, and both strings go as input-only BSTRs that are
        /// freed after the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] String argName, [In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Import_FromUser();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_DescriptionString();
        /// <summary>
        /// Both strings are input-only BSTRs, and the flag is a one-byte Boolean. No result comes
        /// back through the signature.
        /// </summary>
        void IncrementString([In, MarshalAs(UnmanagedType.BStr)] String argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] String argIncStringB, [MarshalAs(UnmanagedType.I1)] Boolean argRemoveLeadingZero);
        void ResetUniqueIds();
        Int32 ObjectsCount();
        Int32 ObjectsCount_AllLevels();
        void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, Int32 argIndex);
        void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// Interface parameters hand the callee a pointer to the caller's own list object. Calls
        /// the callee makes on it act on that object whether or not [In] is written.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// Only the second argument carries an explicit [In]. Both arguments are passed by value,
        /// so both are input-only either way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] Boolean argSkipServerParameters);
        /// <summary>
        /// argDiffDescription is a ref BStr. The current string goes in as a BSTR, the callee may
        /// free and replace it, and the final BSTR is converted back into the caller's variable. A
        /// null string goes in as a null BSTR.
        /// </summary>
        Int32 ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] Boolean argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref String argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();
        /// <summary>
        /// Returns an interface from another namespace, marshaled like the other interface returns.
        /// A null native pointer arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        void SetIndexAtDeletion(Int32 argIndex);
        Int32 GetIndexAtDeletion();
        /// <summary>
        /// TLocation crosses by value with no marshaling hint, so its managed definition must match
        /// the native layout. The same holds for TCoordRect and the other by-value types in this
        /// interface.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        /// <summary>
        /// Colors cross as raw 32-bit unsigned values, and the interface gives them no format.
        /// </summary>
        UInt32 GetState_Color();
        UInt32 GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Dimmed();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Thickened();
        Int32 GetState_OwnerPartId();
        Byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_PopupString();
        RT_Workspace.TErrorKind GetState_ErrorKind();
        UInt32 GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_CompilationMasked();
        Byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// The memory index is a plain 32-bit integer, and this declaration puts no range on it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_InSelectionMemory(Int32 argMemoryIndex);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_ContextHelpTopicName();
        Int32 GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_GraphicallyLocked();
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(UInt32 argColor);
        void SetState_AreaColor(UInt32 argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1)] Boolean argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] Boolean argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] Boolean argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] Boolean argB);
        void SetState_Thickened([MarshalAs(UnmanagedType.I1)] Boolean argB);
        void SetState_OwnerPartId(Int32 argValue);
        void SetState_OwnerPartDisplayMode(Byte argValue);
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(UInt32 argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetState_SelectionMemoryFlags(Byte argValue);
        /// <summary>
        /// The same Int32 index comes first here, followed by the one-byte flag value.
        /// </summary>
        void SetState_InSelectionMemory(Int32 argMemoryIndex, [MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetState_UnionIndex(Int32 argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_OwnDisableStatus();
        /// <summary>
        /// Takes and returns nothing, so its only effect is on the native object's state.
        /// </summary>
        void SetState_xSizeySize();
        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] Boolean argB);
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_LocationString();
        rt_basic.TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// The enum crosses as its underlying integer, so its managed member values must equal the
        /// native ones, or a rotation would be read as a different value.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        /// <summary>
        /// The X and Y values are signed 32-bit integers, so negative values pass through
        /// unchanged.
        /// </summary>
        void MoveByXY(Int32 argX, Int32 argY);
        void MoveToXY(Int32 argX, Int32 argY);
        void Mirror(rt_basic.TLocation argxis);
        /// <summary>
        /// The string has BStr but no [In]. A string passed by value is still marshaled inbound
        /// only, so the callee's changes are not returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] String argParameters);
        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] Boolean argB);
        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] Boolean argValue, rt_basic.TLocation argLocation);
        void ShiftPositionByXY(Int32 argX, Int32 argY);
        void UpdateHighlightedSpots();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean CanDragWires();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean CanDelete();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Import_FromUserInPhysicalDocument();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsEditableInPhysicalDocument();
        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] Boolean argWithChildren);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetHash();
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean PopOwnerContainer();
        /// <summary>
        /// The members from here take label and text settings. They keep their own slots in this
        /// vtable even if a base interface declares the same names, because interop does not share
        /// slots across inherited interfaces.
        /// </summary>
        void SetState_FontId(Int32 argFontId);
        void SetState_Orientation(Rt_Schematic.TRotationBy90 argRotation);
        void SetState_XSize(Int32 argSize);
        void SetState_YSize(Int32 argSize);
        void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] String argS);
        void SetState_Justification(Rt_Schematic.TTextJustification argValue);
        void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetState_IsMouseOver([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetState_IsDisplayStringOverridden([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetState_FormulaIsBeingCalculated([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        /// <summary>
        /// The getters below return plain Int32, enum and by-value results, and strings as
        /// caller-owned BSTRs, following the same rules as the members above.
        /// </summary>
        Int32 GetState_FontId();
        Int32 GetState_SuperscriptFontId();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_SuperscriptString();
        Rt_Schematic.TRotationBy90 GetState_Orientation();
        Int32 GetState_XSize();
        Int32 GetState_YSize();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_DisplayString();
        Int32 GetState_DisplayFontId();
        UInt32 GetState_DisplayColor();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_Formula();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_CalculatedValueString();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_OverrideDisplayString();
        Rt_Schematic.TTextJustification GetState_Justification();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsMirrored();
        Rt_Schematic.TRotationBy90 GetState_DrawOrientation();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_SuperScriptDisplayString();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_Url();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsMouseOver();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsDisplayStringOverridden();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_FormulaIsBeingCalculated();
        /// <summary>
        /// The capitalization belongs only to the managed name. COM calls by slot, so renaming this
        /// would not affect native callers, but it would break managed code that calls it by name.
        /// </summary>
        void UpDateFontFromOrientation();
        /// <summary>
        /// Takes an ILabel pointer. Any object passed here has to expose ILabel through COM.
        /// </summary>
        void CopyTo_DisplayAttributes([In, MarshalAs(UnmanagedType.Interface)] ILabel argL);
        void SetState_SuperscriptString([MarshalAs(UnmanagedType.BStr)] String argS);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean CanDisplaySuperScript();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_SimpleCalculatedString();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_FormulaFromText([In, MarshalAs(UnmanagedType.BStr)] String argText);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetOwnerComponentCurrentFootprint();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchComponent GetOwnerComponent();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetOwnerDescription();
        /// <summary>
        /// The final members set and read autoposition, visibility and text anchors. New members
        /// belong after GetState_TextVertAnchor so that existing slots keep their positions.
        /// </summary>
        void SetState_Autoposition([MarshalAs(UnmanagedType.I1)] Boolean argB);
        void SetState_IsHidden([MarshalAs(UnmanagedType.I1)] Boolean argB);
        void SetState_TextHorzAnchor(Rt_Schematic.TTextHorzAnchor arg);
        void SetState_TextVertAnchor(Rt_Schematic.TTextVertAnchor arg);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Autoposition();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsHidden();
        /// <summary>
        /// Anchor enums are returned by value as their underlying integer type, so the managed enum
        /// values must match the native ones.
        /// </summary>
        Rt_Schematic.TTextHorzAnchor GetState_TextHorzAnchor();
        Rt_Schematic.TTextVertAnchor GetState_TextVertAnchor();
    }
}
