/*
 * Declares a COM-visible interface for an object that holds other containers and carries
 * parameters, text, geometry, selection and error state. Most members are GetState_/SetState_
 * accessor pairs for a single attribute. The rest manage contained objects and their order,
 * copying against an original, parameters, save lists, and placement and transform operations.
 * Each call crosses the interop boundary with explicit marshaling: strings as BSTRs, bools as
 * one-byte values and object references as interface pointers. Because the interface derives from
 * IUnknown rather than IDispatch, callers reach members through vtable slots in declaration order,
 * so that order is part of the binary contract.
 */
using System.Runtime.InteropServices;
using RT_Workspace;
using rt_basic;
using Basic;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using Rt_Schematic;

namespace SCHInterfaces
{
    /// <summary>
    /// The Guid is the interface identity that COM callers use in QueryInterface. Changing it, or
    /// inserting, removing or reordering members below, shifts the vtable that an existing native
    /// implementation expects, and calls then land on the wrong methods. Listing base interfaces
    /// does not add their members to this interface's vtable under .NET interop. Only the members
    /// declared here occupy slots, starting after the three IUnknown methods.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("442C0D81-4EFC-40F0-8157-9CE6B8D79ADC")]
    public interface IRectangularEntryContainer : IRectangularGroup, IParametrizedGroup, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// The width of each value is fixed by its type. The GeneralField pair takes ushort, so
        /// only 0 to 65535 can pass, while the LongGeneralField pair takes 32-bit int. The matching
        /// getters further down return the same widths, so a value round-trips unchanged only
        /// within that range.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// Object arguments marshaled as UnmanagedType.Interface pass a COM interface pointer to
        /// the same object, not a copy of it.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// The I1 marshaling sends the bool as a single byte. Without it the default is a 4-byte
        /// Win32 BOOL, and a native side expecting one byte would read the wrong size and misplace
        /// the following arguments.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The In and BStr marshaling copies the string into a BSTR for the call only. Changes the
        /// callee makes to it are not copied back.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);
        TObjectId GetState_ObjectId();

        /// <summary>
        /// Each interface-typed return is wrapped as a runtime-callable wrapper. A null interface
        /// pointer from the native side arrives here as a null reference, so callers walking
        /// originals or containers must check for null.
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
        /// The parameter is looked up by the name string passed in. The result comes back as an
        /// ISchParameter interface pointer that may be null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);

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

        /// <summary>
        /// Each of these methods takes another container as an interface pointer, so the callee
        /// works directly on the caller's object rather than on a marshaled snapshot of it.
        /// </summary>
        void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);

        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The set is passed by reference, but the In attribute tells the marshaler to copy it
        /// toward the callee only. If TObjectSet is not blittable, changes the callee makes are not
        /// copied back to the caller's variable.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);
        void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// COM has no overloading. Each AddParameter overload gets its own vtable slot in
        /// declaration order: the parameterless one first, then the one taking type, name and
        /// value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);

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
        void IncrementString([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);

        void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove,
            [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove,
            [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// The list is passed as an interface pointer, so any entries the callee places in it
        /// appear in the caller's own list object. The caller creates the list and keeps ownership
        /// of it.
        /// </summary>
        void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList,
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        /// <summary>
        /// Returns a one-byte bool for whether the two objects' attributes match. The second flag
        /// is marshaled explicitly as In, so it travels only toward the callee.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// The description is a ref BSTR, so it travels both ways. The caller's string goes in, and
        /// whatever string the callee leaves there replaces the caller's variable when the call
        /// returns. The int return is separate from that text.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        // Debugging
        void ExportToDebug();
        void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();

        // Document
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataContainer GetSchDataContainer();

        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// TLocation, TCoordRect and TSize values are passed by value as structs, so a changed copy
        /// on either side does not alter the other until it is set again.
        /// </summary>
        TLocation GetState_Location();

        /// <summary>
        /// Colors are exchanged as unsigned 32-bit integers, and the full range passes without sign
        /// conversion.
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
        /// The part display mode and the selection memory flags are single bytes, limiting them to
        /// 0 to 255.
        /// </summary>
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
        /// The selection-memory getter and setter take the memory slot as an int index next to the
        /// value. No range for that index is enforced here, so it is up to the implementation.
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
        /// Each visual attribute has a getter above and a setter here with the same marshaled type.
        /// Swapping the I1 attribute on just one of a pair would make the two sides disagree on the
        /// bool's size.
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
        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);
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

        void SetState_xSizeySize();

        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// The bounding rectangle comes back as a TCoordRect struct. HasOwnBoundingRectangle
        /// returns a separate one-byte flag, so callers can test it before relying on the
        /// rectangle.
        /// </summary>
        TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// Rotation takes the center as a TLocation and a TRotationBy90 value. Mirror, just below,
        /// likewise takes a single TLocation.
        /// </summary>
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);

        /// <summary>
        /// Both moves take plain int X and Y values in the same coordinate units as the rest of the
        /// interface's int geometry.
        /// </summary>
        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);
        void Mirror(TLocation argxis);

        /// <summary>
        /// The parameters arrive as one BSTR, and the one-byte return reports the outcome of
        /// applying them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
        /// <summary>
        /// The placement start and finish calls each take the same kind of graphical object
        /// pointer. The object is not owned by this interface and is only referenced for the call.
        /// </summary>
        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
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
        void PushOwnerContainer();
        /// <summary>
        /// The pop call returns a one-byte bool, while the matching push returns nothing, so only
        /// the pop reports an outcome.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();
        void RemoveAllParameters();
        /// <summary>
        /// Fills a caller-supplied list through its interface pointer, as with the other
        /// ISafeInterfaceList arguments, rather than returning a new collection.
        /// </summary>
        void GetState_AllParameters([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        void ResetAllSchParametersPosition();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Parameters();
        void OffsetParameters_Default();
        /// <summary>
        /// X and Y sizes are separate int setters with matching getters. SetState_xSizeySize,
        /// earlier, takes no arguments at all.
        /// </summary>
        void SetState_XSize(int argValue);
        void SetState_YSize(int argValue);
        int GetState_XSize();

        int GetState_YSize();

        /// <summary>
        /// Line width crosses the boundary as a TSize struct by value, unlike the int sizes above
        /// it.
        /// </summary>
        void SetState_LineWidth(TSize argValue);

        TSize GetState_LineWidth();

        int GetState_MinBorderGap();

        /// <summary>
        /// The sheet entries are gathered into the caller's list. The sizing call after it takes a
        /// document pointer as its only input.
        /// </summary>
        void GetState_AllSheetEntrys([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argL);
        void AdjustSizeToEncloseAllSheetEntries([MarshalAs(UnmanagedType.Interface)] ISchDocument argSchDocument);
        /// <summary>
        /// Takes no arguments and returns nothing, so any result must be read back through the
        /// state getters.
        /// </summary>
        void ToggleIOType();
    }
}
