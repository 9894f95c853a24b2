/*
 * Defines the binary COM contract for two schematic object kinds. IRoundRectangle is a rounded
 * rectangle that also carries container, graphical and rectangle operations. ISCHCrossSelectList
 * holds entries keyed by object type and designator, each with a selected flag, plus count
 * queries. Both derive straight from IUnknown, so each call goes through a vtable slot whose
 * position is fixed by the order of the declarations here. Strings cross as BSTRs, booleans as
 * single bytes and object references as interface pointers, as the attributes on each parameter
 * and return value decide.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using Rt_Schematic;
using SCHInterfaces;
using RT_SafeInterfaceList;
using rt_basic;
using RT_SchDataModel;
using RT_Workspace;

namespace SCHInterfaces
{
    /// <summary>
    /// InterfaceIsIUnknown means there are no IDispatch slots: the vtable holds the three IUnknown
    /// methods, then the methods below in exact declaration order. .NET does not put members of the
    /// listed base interfaces into this vtable, so the shared container and graphical methods are
    /// declared again here. Inserting, removing or reordering any line shifts every later slot and
    /// makes calls land on the wrong method. The GUID is the IID that QueryInterface matches, so it
    /// must stay unchanged.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("88C430B4-07E8-46B4-9D4B-BF73AF3A97D7")]
    public interface IRoundRectangle : IRectangle, IGraphicalObject, IBasicContainer
    {
        // Some methods
        void SetState_GeneralField([In] UInt16 argValue);
        /// <summary>
        /// A setter and its getter can sit far apart, as GeneralField does with its getter further
        /// down; the slot positions are what must match, not the pairing, so keep each where it is.
        /// </summary>
        void SetState_GeneralField2([In] UInt16 argValue);
        void SetState_LongGeneralField([In] Int32 argValue);
        void SetState_LongGeneralField2([In] Int32 argValue);
        /// <summary>
        /// Marshalled as a COM interface pointer, so the callee receives a reference to the same
        /// object, with its lifetime governed by AddRef and Release.
        /// </summary>
        void SetState_GraphicalObjectField([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// UnmanagedType.U1 sends the bool as one byte; without it COM interop would use its
        /// default, a two-byte VARIANT_BOOL, and the callee would read the wrong width.
        /// </summary>
        void SetState_IsAccessible([In, MarshalAs(UnmanagedType.U1)] bool argValue);
        /// <summary>
        /// The marshaller allocates a BSTR for the call and frees it afterwards, so a callee that
        /// wants to keep the text has to copy it.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_IndexInSheetForSave([In] Int32 argValue);
        void SetState_OwnerIndexForSave([In] Int32 argValue);
        void SetState_OwnerIndexForSaveAdditionalList([In, MarshalAs(UnmanagedType.U1)] bool argValue);
        void SetState_IndexAtDeletion([In] Int32 argValue);
        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);
        /// <summary>
        /// Returned by value, so the managed layout of TObjectId has to agree with the layout the
        /// other side uses.
        /// </summary>
        TObjectId GetState_ObjectId();
        /// <summary>
        /// An interface return arrives as a pointer the caller now holds a reference to; a null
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
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_IsInContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
        Int32 GetState_ParameterCount();
        /// <summary>
        /// A returned BSTR is copied into a managed string and then freed by the marshaller, so the
        /// callee has to hand over one it allocated for the caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();
        UInt16 GetState_GeneralField();
        UInt16 GetState_GeneralField2();
        Int32 GetState_LongGeneralField();
        Int32 GetState_LongGeneralField2();
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_IsAccessible();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TextForFindReplace();
        Int32 GetState_IndexInSheetForSave();
        Int32 GetState_OwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_OwnerIndexForSaveAdditionalList();
        Int32 GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_IgnoreOnLoad();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_IsEditable();
        void SetState_IgnoreOnLoad([In, MarshalAs(UnmanagedType.U1)] bool argValue);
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
        void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        Int32 I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] Int32 argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.U1)]
        bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);
        /// <summary>
        /// The unit system crosses as its underlying integer, and both flags travel as single-byte
        /// bools.
        /// </summary>
        void SetState_Default([In] TUnitSystem argUnit, [In, MarshalAs(UnmanagedType.U1)] bool argIsNewObject, [In, MarshalAs(UnmanagedType.U1)] bool argByDataObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();
        /// <summary>
        /// Overloads are allowed in a COM interface because each one is its own slot; the
        /// parameterless AddParameter is declared first, so swapping these two would swap their
        /// slots. TParameterType crosses as its underlying integer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter([In] TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
        [return: MarshalAs(UnmanagedType.U1)]
        bool Import_FromUser();
        [return: MarshalAs(UnmanagedType.U1)]
        bool Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        void IncrementString([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [In, MarshalAs(UnmanagedType.U1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        Int32 ObjectsCount();
        Int32 ObjectsCount_AllLevels();
        void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] Int32 argIndex);
        void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// The list is passed as an interface pointer, so any changes the callee makes through it
        /// are seen on the caller's list object after return.
        /// </summary>
        void GetIteratedObjects([In] TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        [return: MarshalAs(UnmanagedType.U1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.U1)] bool argSkipServerParameters);
        /// <summary>
        /// The description is a ref BSTR: the current string goes in, and whatever BSTR the callee
        /// leaves there is read back into the managed string, while the Int32 result comes back
        /// separately. The flag has no [In], but as a by-value bool it still only flows inward.
        /// </summary>
        Int32 ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.U1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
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
        void SetIndexAtDeletion([In] Int32 argIndex);
        Int32 GetIndexAtDeletion();
        /// <summary>
        /// TLocation goes by value; its managed field layout has to agree with the other side, or
        /// every field after a mismatch is misread.
        /// </summary>
        TLocation GetState_Location();
        /// <summary>
        /// Colors cross as raw 32-bit unsigned values with no conversion.
        /// </summary>
        UInt32 GetState_Color();
        UInt32 GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_Dimmed();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_Thickened();
        Int32 GetState_OwnerPartId();
        /// <summary>
        /// A single Byte, matching SetState_OwnerPartDisplayMode further down.
        /// </summary>
        Byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();
        TErrorKind GetState_ErrorKind();
        UInt32 GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_CompilationMasked();
        Byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// Takes an Int32 memory index and answers for that one memory, whereas
        /// GetState_SelectionMemoryFlags returns a whole Byte; SetState_InSelectionMemory below is
        /// its setter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_InSelectionMemory([In] Int32 argMemoryIndex);
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        Int32 GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_GraphicallyLocked();
        void SetState_Location([In] TLocation argLocation);
        void SetState_Color([In] UInt32 argColor);
        void SetState_AreaColor([In] UInt32 argColor);
        void SetState_Selection([In, MarshalAs(UnmanagedType.U1)] bool argB);
        void SetState_EnableDraw([In, MarshalAs(UnmanagedType.U1)] bool argB);
        void SetState_Disabled([In, MarshalAs(UnmanagedType.U1)] bool argB);
        void SetState_Dimmed([In, MarshalAs(UnmanagedType.U1)] bool argB);
        void SetState_Thickened([In, MarshalAs(UnmanagedType.U1)] bool argB);
        void SetState_OwnerPartId([In] Int32 argValue);
        void SetState_OwnerPartDisplayMode([In] Byte argValue);
        void SetState_LiveHighlightValue([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind([In] TErrorKind argValue);
        void SetState_ErrorColor([In] UInt32 argValue);
        void SetState_DisplayError([In, MarshalAs(UnmanagedType.U1)] bool argValue);
        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([In, MarshalAs(UnmanagedType.U1)] bool argValue);
        void SetState_SelectionMemoryFlags([In] Byte argValue);
        void SetState_InSelectionMemory([In] Int32 argMemoryIndex, [In, MarshalAs(UnmanagedType.U1)] bool argValue);
        void SetState_EnableAddToHotSpots([In, MarshalAs(UnmanagedType.U1)] bool argValue);
        void SetState_UnionIndex([In] Int32 argValue);
        void SetState_GraphicallyLocked([In, MarshalAs(UnmanagedType.U1)] bool argValue);
        [return: MarshalAs(UnmanagedType.U1)]
        bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        void SetEnableDraw([In, MarshalAs(UnmanagedType.U1)] bool argB);
        TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.U1)]
        bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();
        TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// The center and the TRotationBy90 value both go by value; MoveByXY and MoveToXY below
        /// have identical signatures of two Int32 values and differ only in slot.
        /// </summary>
        void RotateBy90([In] TLocation argCenter, [In] TRotationBy90 arg);
        void MoveByXY([In] Int32 argX, [In] Int32 argY);
        void MoveToXY([In] Int32 argX, [In] Int32 argY);
        void Mirror([In] TLocation argxis);
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetState_FromParameters([In, MarshalAs(UnmanagedType.BStr)] string argParameters);
        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([In, MarshalAs(UnmanagedType.U1)] bool argB);
        void SetSelectionWithHitLocation([In, MarshalAs(UnmanagedType.U1)] bool argValue, [In] TLocation argLocation);
        void ShiftPositionByXY([In] Int32 argX, [In] Int32 argY);
        void UpdateHighlightedSpots();
        [return: MarshalAs(UnmanagedType.U1)]
        bool CanDragWires();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: MarshalAs(UnmanagedType.U1)]
        bool CanDelete();
        [return: MarshalAs(UnmanagedType.U1)]
        bool Import_FromUserInPhysicalDocument();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsEditableInPhysicalDocument();
        void InvalidateBoundsRect([In, MarshalAs(UnmanagedType.U1)] bool argWithChildren);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// Push and pop are declared as a pair, and only the pop reports a result, as a one-byte
        /// bool.
        /// </summary>
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.U1)]
        bool PopOwnerContainer();
        /// <summary>
        /// From here the slots hold the rectangle-specific members: corner, line style and width,
        /// solid and transparent.
        /// </summary>
        void SetState_Corner([In] TLocation argLocation);
        void SetState_LineStyle([In] TLineStyle argValue);
        void SetState_LineWidth([In] TSize argSize);
        void SetState_IsSolid([In, MarshalAs(UnmanagedType.U1)] bool argB);
        void SetState_Transparent([In, MarshalAs(UnmanagedType.U1)] bool argB);


        // Some properties - not supported in COM, we should enable them via methods         

        TLocation GetState_Corner();
        /// <summary>
        /// Getters follow all their setters as separate slots; TLineStyle and TSize cross by value,
        /// so their managed layouts have to agree with the other side.
        /// </summary>
        TLineStyle GetState_LineStyle();
        TSize GetState_LineWidth();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_IsSolid();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetState_Transparent();

        /// <summary>
        /// The corner radii occupy the last slots, so a new method can go after them without moving
        /// any existing slot, while adding one anywhere above would break callers built against
        /// this layout.
        /// </summary>
        void SetState_CornerXRadius([In] Int32 argDistance);
        void SetState_CornerYRadius([In] Int32 argDistance);
        Int32 GetState_CornerXRadius();
        Int32 GetState_CornerYRadius();        
    }

    /// <summary>
    /// A separate interface with its own IID and no base interface, so its vtable is the three
    /// IUnknown methods followed by these seven.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6BBFB5CC-5A58-4D98-AF20-9770C3D82B7E")]
    public interface ISCHCrossSelectList
    {
        /// <summary>
        /// Each entry is identified by an object type string plus a designator; the selection flag
        /// has no [In], yet as a by-value bool it only travels inward, as one byte.
        /// </summary>
        void AddItem([In, MarshalAs(UnmanagedType.BStr)] string argObjectType, [In, MarshalAs(UnmanagedType.BStr)] string argDesignator, [MarshalAs(UnmanagedType.U1)] bool argSelected);
        // returns whether the specified part is selected
        [return: MarshalAs(UnmanagedType.U1)]
        bool ItemSelected([In, MarshalAs(UnmanagedType.BStr)] string argObjectType, [In, MarshalAs(UnmanagedType.BStr)] string argDesignator);
        // returns whether the specified part exists
        [return: MarshalAs(UnmanagedType.U1)]
        bool DesignatorExists([In, MarshalAs(UnmanagedType.BStr)] string argObjectType, [In, MarshalAs(UnmanagedType.BStr)] string argDesignator);
        /// <summary>
        /// Four counts come back as plain Int32 values; nothing in the signatures ties the total to
        /// the part, pin and net counts.
        /// </summary>
        Int32 GetTotalCount();
        Int32 GetPartCount();
        Int32 GetPinCount();
        Int32 GetNetCount();
    }
}
