/*
 * Declares a COM-visible, IUnknown-based interface for a text frame: a rectangle that is also a
 * graphical object and a container, with its own font, text color, alignment, wrapping, border,
 * clipping, margin and encoded-text state. IUnknown interfaces are called through vtable slots,
 * and the runtime does not reuse the slots of IRectangle, IGraphicalObject or IBasicContainer, so
 * inherited members are declared again here, many marked new. The order of declaration fixes each
 * member's slot. Most parameters and returns carry explicit MarshalAs rules so the managed
 * signature matches the callee's layout exactly.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using rt_basic;
using Rt_Schematic;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using RT_Workspace;

namespace SCHInterfaces {
    /// <summary>TextFrame</summary>
    [Guid("0F40E86D-7C73-4919-9A20-2DDF8985871A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ITextFrame : IRectangle, IGraphicalObject, IBasicContainer {
        /// <summary>
        /// new hides the member with the same signature from an inherited interface, so this
        /// interface gets its own slot for it, and a caller holding ITextFrame binds to this
        /// declaration; U2 sends the value as an unsigned 16-bit integer.
        /// </summary>
        new void SetState_GeneralField([In, MarshalAs(UnmanagedType.U2)] ushort argValue);

        new void SetState_GeneralField2([In, MarshalAs(UnmanagedType.U2)] ushort argValue);

        new void SetState_LongGeneralField([In, MarshalAs(UnmanagedType.I4)] int argValue);

        new void SetState_LongGeneralField2([In, MarshalAs(UnmanagedType.I4)] int argValue);

        /// <summary>
        /// The IGraphicalObject argument crosses as a COM interface pointer, so the callee receives
        /// a reference to the caller's object, not a copy of it.
        /// </summary>
        new void SetState_GraphicalObjectField([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// I1 marshals bool as a single byte instead of the 2-byte VARIANT_BOOL that COM interop
        /// uses by default; changing it would alter the argument layout the callee reads.
        /// </summary>
        new void SetState_IsAccessible([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// BStr sends a length-prefixed COM string that the marshaller allocates for the call and
        /// frees afterwards, so a callee that keeps the text has to copy it.
        /// </summary>
        new void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_IndexInSheetForSave([In, MarshalAs(UnmanagedType.I4)] int argValue);

        new void SetState_OwnerIndexForSave([In, MarshalAs(UnmanagedType.I4)] int argValue);

        new void SetState_OwnerIndexForSaveAdditionalList([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_IndexAtDeletion([In, MarshalAs(UnmanagedType.I4)] int argValue);

        /// <summary>
        /// The parameter is named argS here but argValue on the other setters; COM marshalling
        /// ignores parameter names and depends only on position and type.
        /// </summary>
        new void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// TObjectId comes back by value with no MarshalAs, so its managed struct layout has to
        /// match what the callee returns.
        /// </summary>
        TObjectId GetState_ObjectId();

        /// <summary>
        /// Interface-typed returns arrive as COM pointers wrapped for managed use, and a null
        /// pointer arrives as null.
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
        /// The name goes out as a BSTR, and the result comes back as an ISchParameter interface
        /// pointer; a null pointer arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        /// <summary>
        /// This member has no MarshalAs; an int then marshals as a 4-byte signed integer, the same
        /// as the explicit I4 used elsewhere in this interface.
        /// </summary>
        new int GetState_ParameterCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ParameterString();

        [return: MarshalAs(UnmanagedType.U2)]
        new ushort GetState_GeneralField();

        [return: MarshalAs(UnmanagedType.U2)]
        new ushort GetState_GeneralField2();

        [return: MarshalAs(UnmanagedType.I4)]
        new int GetState_LongGeneralField();

        [return: MarshalAs(UnmanagedType.I4)]
        new int GetState_LongGeneralField2();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IGraphicalObject GetState_GraphicalObjectField();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsAccessible();

        /// <summary>
        /// GetState_Text and GetState_TextForFindReplace take their own slots at this point in the
        /// sequence; moving either one would shift every later slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TextForFindReplace();

        [return: MarshalAs(UnmanagedType.I4)]
        new int GetState_IndexInSheetForSave();

        [return: MarshalAs(UnmanagedType.I4)]
        new int GetState_OwnerIndexForSave();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_OwnerIndexForSaveAdditionalList();

        [return: MarshalAs(UnmanagedType.I4)]
        new int GetState_IndexAtDeletion();

        /// <summary>
        /// Unlike the container getters above, this returns an IGraphicalObject pointer rather than
        /// an IBasicContainer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IgnoreOnLoad();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsEditable();

        /// <summary>
        /// This setter sits among the getters rather than with the other setters; its slot comes
        /// from this position, so it has to stay here.
        /// </summary>
        new void SetState_IgnoreOnLoad([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_UniqueId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_Handle();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        [return: MarshalAs(UnmanagedType.I4)]
        int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In, MarshalAs(UnmanagedType.I4)] int argi);

        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();

        /// <summary>
        /// ref passes TObjectSet by address, and [In] tells the marshaller it does not need to copy
        /// the value back after the call.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

        /// <summary>
        /// TUnitSystem goes by value without MarshalAs and is followed by two 1-byte bools; the
        /// callee expects the three arguments in exactly this order.
        /// </summary>
        void SetState_Default([In] TUnitSystem argUnit, [In, MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [In, MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// AddParameter is overloaded, and each overload occupies a separate slot in declaration
        /// order, with the parameterless one first; swapping the two would send calls to the wrong
        /// method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        /// <summary>
        /// The parameter type goes by value, then two BSTRs for the name and value; the new
        /// ISchParameter comes back as an interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter([In] TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);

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

        void IncrementString([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [In, MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

        void ResetUniqueIds();

        [return: MarshalAs(UnmanagedType.I4)]
        int ObjectsCount();

        [return: MarshalAs(UnmanagedType.I4)]
        int ObjectsCount_AllLevels();

        void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In, MarshalAs(UnmanagedType.I4)] int argIndex);

        void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// The method returns nothing, so the caller-supplied ISafeInterfaceList is the only
        /// argument through which results can come back.
        /// </summary>
        void GetIteratedObjects([In] TIterationDepth argIterationDepth, [In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        void AddAllToListForSave([In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// argDiffDescription is a ref BSTR: the caller's string is sent in, and whatever string
        /// the callee leaves there replaces the caller's variable after the call; the int comes
        /// back separately as a 4-byte result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int ReportAttributesDifferences([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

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
        ISchDataContainer GetSchDataContainer();

        /// <summary>
        /// SetIndexAtDeletion and GetIndexAtDeletion use default int marshalling, which matches the
        /// I4 of SetState_IndexAtDeletion and GetState_IndexAtDeletion; the two pairs still occupy
        /// separate slots.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// TLocation and the other struct types in this interface pass by value with their managed
        /// layout, so their fields must match the callee's struct.
        /// </summary>
        TLocation GetState_Location();

        /// <summary>
        /// Colors travel as unsigned 32-bit integers; the area, error and text color members and
        /// their setters use the same U4 width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U4)]
        uint GetState_Color();

        [return: MarshalAs(UnmanagedType.U4)]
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

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_OwnerPartId();

        /// <summary>
        /// The display mode is a single unsigned byte, so this signature can carry only values from
        /// 0 to 255.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        byte GetState_OwnerPartDisplayMode();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();

        TErrorKind GetState_ErrorKind();

        [return: MarshalAs(UnmanagedType.U4)]
        uint GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        [return: MarshalAs(UnmanagedType.U1)]
        byte GetState_SelectionMemoryFlags();

        /// <summary>
        /// The getter reads by a 4-byte index; SetState_InSelectionMemory writes with the same
        /// index plus a 1-byte bool, while the SelectionMemoryFlags pair moves one unsigned byte at
        /// a time.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory([In, MarshalAs(UnmanagedType.I4)] int argMemoryIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_UnionIndex();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();

        void SetState_Location([In] TLocation argLocation);

        void SetState_Color([In, MarshalAs(UnmanagedType.U4)] uint argColor);

        void SetState_AreaColor([In, MarshalAs(UnmanagedType.U4)] uint argColor);

        void SetState_Selection([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_EnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Disabled([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Dimmed([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Thickened([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_OwnerPartId([In, MarshalAs(UnmanagedType.I4)] int argValue);

        void SetState_OwnerPartDisplayMode([In, MarshalAs(UnmanagedType.U1)] byte argValue);

        void SetState_LiveHighlightValue([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ErrorKind([In] TErrorKind argValue);

        void SetState_ErrorColor([In, MarshalAs(UnmanagedType.U4)] uint argValue);

        void SetState_DisplayError([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_CompilationMasked([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SelectionMemoryFlags([In, MarshalAs(UnmanagedType.U1)] byte argValue);

        void SetState_InSelectionMemory([In, MarshalAs(UnmanagedType.I4)] int argMemoryIndex, [In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_EnableAddToHotSpots([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UnionIndex([In, MarshalAs(UnmanagedType.I4)] int argValue);

        void SetState_GraphicallyLocked([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();

        /// <summary>
        /// SetState_xSizeySize takes no arguments, so any value it sets cannot come from the caller
        /// through this call.
        /// </summary>
        void SetState_xSizeySize();

        void SetEnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// TCoordRect returns by value; HasOwnBoundingRectangle is a separate 1-byte bool query
        /// declared next to it.
        /// </summary>
        TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        TLocation GetState_CenterLocation();

        void ResetErrorFields();

        void RotateBy90([In] TLocation argCenter, [In] TRotationBy90 arg);

        /// <summary>
        /// MoveByXY, MoveToXY and ShiftPositionByXY each take two signed 32-bit integers, so
        /// negative offsets and coordinates pass through unchanged.
        /// </summary>
        void MoveByXY([In, MarshalAs(UnmanagedType.I4)] int argX, [In, MarshalAs(UnmanagedType.I4)] int argY);

        void MoveToXY([In, MarshalAs(UnmanagedType.I4)] int argX, [In, MarshalAs(UnmanagedType.I4)] int argY);

        void Mirror([In] TLocation argxis);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([In, MarshalAs(UnmanagedType.BStr)] string argParameters);

        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([In, MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// argLocation has no [In], but by-value parameters are marshalled inward only by default,
        /// so it crosses the same way as the bool before it.
        /// </summary>
        void SetSelectionWithHitLocation([In, MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);

        void ShiftPositionByXY([In, MarshalAs(UnmanagedType.I4)] int argX, [In, MarshalAs(UnmanagedType.I4)] int argY);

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

        void InvalidateBoundsRect([In, MarshalAs(UnmanagedType.I1)] bool argWithChildren);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// PushOwnerContainer and PopOwnerContainer are declared as a pair; the push returns
        /// nothing, and the pop returns a 1-byte bool.
        /// </summary>
        void PushOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        /// <summary>
        /// The rectangle setters that follow have getters with the same types in the same sequence:
        /// TLocation, TLineStyle, TSize and two 1-byte bools.
        /// </summary>
        void SetState_Corner([In] TLocation argLocation);

        void SetState_LineStyle([In] TLineStyle argValue);

        void SetState_LineWidth([In] TSize argSize);

        void SetState_IsSolid([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Transparent([In, MarshalAs(UnmanagedType.I1)] bool argB);

        TLocation GetState_Corner();

        TLineStyle GetState_LineStyle();

        TSize GetState_LineWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();

        /// <summary>
        /// The font, text color, alignment, word wrap, border, clipping, encoded text and margin
        /// setters that follow are matched by getters of the same types in the same order.
        /// </summary>
        void SetState_FontId([In, MarshalAs(UnmanagedType.I4)] int argValue);

        void SetState_TextColor([In, MarshalAs(UnmanagedType.U4)] uint argValue);

        void SetState_Alignment([In] THorizontalAlign argValue);

        void SetState_WordWrap([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ShowBorder([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ClipToRect([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// SetState_EncodedText and GetState_EncodedText carry their own BSTR through slots
        /// separate from SetState_Text and GetState_Text.
        /// </summary>
        void SetState_EncodedText([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextMargin([In, MarshalAs(UnmanagedType.I4)] int argValue);

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_FontId();

        [return: MarshalAs(UnmanagedType.U4)]
        uint GetState_TextColor();

        THorizontalAlign GetState_Alignment();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_WordWrap();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowBorder();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ClipToRect();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_EncodedText();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_TextMargin();

        /// <summary>
        /// The view interface goes in as a pointer, and the method returns nothing, so its effect
        /// can only be read back through other members.
        /// </summary>
        void CalculateFrameSize([In, MarshalAs(UnmanagedType.Interface)] ISCH_GraphicalViewInterface argGraphicalInterface);
    }
}
