/*
 * Declares the COM contract for an object that combines text state (font, orientation,
 * justification, display and formula strings), graphical state (location, colours, selection,
 * error display) and container state (child objects, parameters, save indexes). Callers bind to it
 * through an IUnknown vtable under a fixed GUID, so each call is found by its slot position, not
 * by its name. The attribute on each parameter and return value sets how data crosses the
 * boundary: strings as BSTRs, booleans as single bytes, object references as interface pointers.
 * Both sides of the boundary must agree on these choices and on the member order.
 */
using System;
using System.Runtime.InteropServices;
using SCHInterfaces;

namespace SCHInterfaces
{
    /// <summary>
    /// Because the interface derives from IUnknown and not IDispatch, it can only be reached
    /// through its vtable, not through late-bound name lookup. The GUID is the IID that
    /// QueryInterface matches, so changing it leaves existing callers unable to obtain the
    /// interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("48C1C7D3-1FD6-463E-A032-53263F80A6C6")]
    public interface ISheetName : IComplexText, ILabel, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// Declaration order is vtable order. IUnknown fills slots 0 to 2, so this method is slot 3
        /// and the next one is slot 4. Inserting, removing or reordering any member shifts every
        /// later slot and breaks callers built against the old layout. COM interop does not bring
        /// base-interface members into this vtable, so any of them reachable through this IID must
        /// be declared here in place.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// An interface-typed argument crosses as a COM interface pointer, and a null reference
        /// crosses as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// UnmanagedType.I1 sends the bool as one byte. Without it, the default is a four-byte
        /// Win32 BOOL, which would not match a callee that reads one byte.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// For an [In] BSTR, the marshaler allocates the native string for the duration of the call
        /// and frees it afterwards. The callee must copy the text if it needs to keep it.
        /// </summary>
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);
        /// <summary>
        /// The struct is returned by value, so its field layout must match the implementing side
        /// exactly, or the fields will be read at the wrong offsets.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_Original();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_Container();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_OriginalContainer();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_TopMostContainer();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_OriginalTopMostContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsInContainer();
        /// <summary>
        /// A return attribute placed on its own line still applies to the method declared on the
        /// following line.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);
        int GetState_ParameterCount();
        /// <summary>
        /// For a returned BSTR, the marshaler copies the text into a managed string and then frees
        /// the native one. The implementer must therefore hand out a freshly allocated BSTR on each
        /// call, not a pointer to storage it keeps.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_ParameterString();
        ushort GetState_GeneralField();
        ushort GetState_GeneralField2();
        int GetState_LongGeneralField();
        int GetState_LongGeneralField2();
        [return: MarshalAs(UnmanagedType.Interface)] IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsAccessible();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_TextForFindReplace();
        int GetState_IndexInSheetForSave();
        int GetState_OwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_OwnerIndexForSaveAdditionalList();
        int GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)] IGraphicalObject GetState_GraphicalContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IgnoreOnLoad();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsEditable();
        void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_Handle();

        /// <summary>
        /// Each returned interface pointer is wrapped in a runtime callable wrapper. The native
        /// reference it holds is released only when that wrapper is released or collected.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_TransferOriginal();
        void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        int I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        /// <summary>
        /// The contract sets no valid range for the index; any bounds checking is left to the
        /// implementation.
        /// </summary>
        void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)] bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)] bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The struct is passed by reference, which gives the callee a pointer to it. [In] tells
        /// the marshaler to copy it inward only: changes made by the callee reach the caller when
        /// the struct is blittable and pinned, but not when a copy had to be made.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
        /// <summary>
        /// The two flags each cross as one byte. The unit system is an enum and crosses as its
        /// underlying integer type, which must match the native declaration.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// COM has no overloading. The two AddParameter declarations occupy two consecutive slots,
        /// and because binding is by slot, the shared name causes no clash at call time.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter AddParameter();
        /// <summary>
        /// Both strings are sent inward only. The returned interface pointer is the new parameter
        /// as wrapped for the caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void RemoveParameter([In][MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
        [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser();
        [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_DescriptionString();
        /// <summary>
        /// Three arguments in order: two inward BSTRs, then a one-byte flag. Swapping the two
        /// strings would compile but pass them the wrong way round.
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
        /// The method returns void, so any results must come back through the list object passed
        /// in, which the caller supplies and keeps.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// Two separate lists are passed as interface pointers. The caller must keep them in the
        /// order declared here, since both have the same type and the compiler cannot catch a swap.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        [return: MarshalAs(UnmanagedType.I1)] bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// The description string is passed both ways. The caller's text goes in as a BSTR, and
        /// whatever BSTR the callee leaves in the slot is converted back into the caller's
        /// variable. The marshaler frees the native strings involved.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)] ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)] ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)] RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        /// <summary>
        /// This is a plain method pair, distinct in slot from SetState_IndexAtDeletion and
        /// GetState_IndexAtDeletion above. Calls through each name reach their own vtable entries.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        /// <summary>
        /// TLocation is returned by value, so its layout must agree with the native definition just
        /// as for the other structs in this contract.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Dimmed();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Thickened();
        int GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_PopupString();
        RT_Workspace.TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_CompilationMasked();
        byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// The memory index is a plain int. This contract defines neither its range nor how it
        /// relates to the byte returned by GetState_SelectionMemoryFlags.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InSelectionMemory(int argMemoryIndex);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_ContextHelpTopicName();
        int GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_GraphicallyLocked();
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
        /// <summary>
        /// Takes the same index as GetState_InSelectionMemory plus a one-byte flag. Callers that
        /// read and then write a slot should pass the same index to both.
        /// </summary>
        void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex(int argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        /// <summary>
        /// The rectangle struct is returned by value and must match the native layout.
        /// HasOwnBoundingRectangle, declared next, is a separate call that the caller can make
        /// before this one.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)] bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_LocationString();
        rt_basic.TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// Takes the centre as a location struct by value and the rotation as an enum crossing as
        /// its underlying integer.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void Mirror(rt_basic.TLocation argxis);
        /// <summary>
        /// A string parameter with no explicit [In] is still marshaled inward only by default, so
        /// this behaves like the other string setters. The result comes back as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
        void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
        /// <summary>
        /// Mixes a one-byte flag with a location struct passed by value. Both must stay in this
        /// order for the stack or register layout to match.
        /// </summary>
        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
        void ShiftPositionByXY(int argX, int argY);
        void UpdateHighlightedSpots();
        /// <summary>
        /// As on the parameter getter earlier, the return attribute on its own line applies to the
        /// method below it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDragWires();
        [return: MarshalAs(UnmanagedType.I1)] bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: MarshalAs(UnmanagedType.I1)] bool CanDelete();
        [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUserInPhysicalDocument();
        [return: MarshalAs(UnmanagedType.I1)] bool IsEditableInPhysicalDocument();
        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);
        [return: MarshalAs(UnmanagedType.BStr)] string GetHash();
        void PushOwnerContainer();
        /// <summary>
        /// Returns a one-byte bool. The contract only states the call pair here; it does not state
        /// whether an unbalanced pop is refused.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool PopOwnerContainer();

        /// <summary>
        /// From here the members handle text presentation: font ids, orientation, sizes,
        /// justification, mirroring, and the display, superscript and formula strings. Their slots
        /// follow on directly from the graphical members above.
        /// </summary>
        void SetState_FontId(int argFontId);
        void SetState_Orientation(Rt_Schematic.TRotationBy90 argRotation);
        void SetState_XSize(int argSize);
        void SetState_YSize(int argSize);
        /// <summary>
        /// This setter has no [In] on its BSTR parameter, but the default for a string is
        /// inward-only marshaling, so it behaves the same as the setters that do.
        /// </summary>
        void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argS);
        void SetState_Justification(Rt_Schematic.TTextJustification argValue);
        void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IsMouseOver([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IsDisplayStringOverridden([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_FormulaIsBeingCalculated([MarshalAs(UnmanagedType.I1)] bool argValue);
        int GetState_FontId();
        int GetState_SuperscriptFontId();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_SuperscriptString();
        /// <summary>
        /// The orientation getter and the draw-orientation getter below are separate slots
        /// returning the same enum type. Callers must not assume they return the same value.
        /// </summary>
        Rt_Schematic.TRotationBy90 GetState_Orientation();
        int GetState_XSize();
        int GetState_YSize();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_DisplayString();
        int GetState_DisplayFontId();
        uint GetState_DisplayColor();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_Formula();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_CalculatedValueString();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_OverrideDisplayString();
        Rt_Schematic.TTextJustification GetState_Justification();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsMirrored();
        Rt_Schematic.TRotationBy90 GetState_DrawOrientation();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_SuperScriptDisplayString();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_Url();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsMouseOver();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsDisplayStringOverridden();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_FormulaIsBeingCalculated();
        void UpDateFontFromOrientation();
        /// <summary>
        /// The target label is passed as an interface pointer, so the callee works on the caller's
        /// object directly rather than on a copy.
        /// </summary>
        void CopyTo_DisplayAttributes([In][MarshalAs(UnmanagedType.Interface)] ILabel argL);
        void SetState_SuperscriptString([MarshalAs(UnmanagedType.BStr)] string argS);
        [return: MarshalAs(UnmanagedType.I1)] bool CanDisplaySuperScript();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_SimpleCalculatedString();
        /// <summary>
        /// Takes text in and returns a new BSTR. As with every returned string here, ownership
        /// passes to the marshaler, which frees it after copying.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_FormulaFromText([In][MarshalAs(UnmanagedType.BStr)] string argText);

        /// <summary>
        /// These members concern the owning component. Each returned string or interface pointer
        /// follows the same ownership rules as the getters above.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetOwnerComponentCurrentFootprint();
        [return: MarshalAs(UnmanagedType.Interface)] ISchComponent GetOwnerComponent();
        [return: MarshalAs(UnmanagedType.BStr)] string GetOwnerDescription();
        void SetState_Autoposition([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_IsHidden([MarshalAs(UnmanagedType.I1)] bool argB);
        /// <summary>
        /// The anchor enums cross as their underlying integer type. Adding or renumbering enum
        /// members on one side alone would change the meaning of the values passed.
        /// </summary>
        void SetState_TextHorzAnchor(Rt_Schematic.TTextHorzAnchor arg);
        void SetState_TextVertAnchor(Rt_Schematic.TTextVertAnchor arg);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Autoposition();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsHidden();
        Rt_Schematic.TTextHorzAnchor GetState_TextHorzAnchor();
        Rt_Schematic.TTextVertAnchor GetState_TextVertAnchor();
    }
}
