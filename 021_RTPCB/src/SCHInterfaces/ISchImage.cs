/*
 * Declares the IUnknown-based COM contract through which an image object is driven across the
 * managed and native boundary. It covers container membership, copying and replication,
 * parameters, and save and deletion indices. It also covers graphical state such as location,
 * colors, selection and error display, plus placement, transforms, rectangle corner and line
 * settings, and image file, embedding, aspect, orientation, bitmap and drawing calls. Callers
 * reach members through vtable slots numbered in declaration order, so members must not be
 * reordered, inserted or removed without rebuilding both sides. Many properties come as a
 * GetState_/SetState_ pair carrying the same type.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using Rt_Schematic;
using Rt_Util;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using RT_Workspace;
using rt_basic;

namespace SCHInterfaces
{
    /// <summary>
    /// ComVisible exposes the interface to COM, the Guid is the interface identifier that native
    /// QueryInterface calls request, and InterfaceIsIUnknown gives an early-bound vtable with no
    /// IDispatch. Members inherited from IRectangle are not placed in this vtable, so only members
    /// declared in this interface are reachable through this identifier.
    /// </summary>
    [ComVisible(true)]
    [Guid("CFB46D52-DA3D-4577-A34A-E5AEC6341C38")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchImage : IRectangle
    {
        #region Set states

        /// <summary>
        /// GeneralField values are unsigned 16-bit, 0 to 65535, while the LongGeneralField pair
        /// carries signed 32-bit ints. An int above 65535 must be narrowed by the caller; for
        /// example, an unchecked cast of 70000 yields 4464.
        /// </summary>
        void SetState_GeneralField(UInt16 argValue);

        void SetState_GeneralField2(UInt16 argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// The managed object is handed over as a COM interface pointer for IGraphicalObject;
        /// passing null sends a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// MarshalAs(I1) sends the bool as a single byte, 0 or 1. Without it the marshaler would
        /// default to a four-byte Win32 BOOL, and the argument size would no longer match this
        /// declared signature.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// As an In BStr, the string is copied into a temporary BSTR for the call and freed after
        /// it returns, so the callee must copy the text to keep it. A null string arrives as a null
        /// BSTR.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The save and deletion indices are signed 32-bit values; the interface imposes no range,
        /// so negative numbers pass through unchanged.
        /// </summary>
        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);

        #endregion

        TObjectId GetState_ObjectId();

        /// <summary>
        /// The runtime wraps each returned interface pointer in a managed wrapper, and a null
        /// pointer comes back to the caller as null.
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
        /// The name goes out as a temporary BSTR, and the result comes back as an interface
        /// pointer, which is null if the callee returns none.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        int GetState_ParameterCount();

        /// <summary>
        /// For a BStr return, the callee allocates the BSTR, and the marshaler copies it into a
        /// managed string and frees it; a null BSTR becomes a null string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();

        UInt16 GetState_GeneralField();

        UInt16 GetState_GeneralField2();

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
        /// The set is passed by address, and the In attribute limits marshaling to the
        /// caller-to-callee direction, so the caller should not rely on seeing changes made by the
        /// callee.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

        void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// COM has no overloading, so both AddParameter declarations get their own consecutive
        /// slots in this order. An exported type library gives the second a decorated name, and
        /// native callers select between them by slot, not by argument list.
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

        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// The list crosses as an interface pointer to the caller's own list object, not a copy, so
        /// any changes the callee makes through it land in that same object.
        /// </summary>
        void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// A ref BStr is in/out: the current string is sent as a BSTR, the callee may replace it,
        /// and on return the marshaler copies the resulting BSTR back into argDiffDescription.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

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
        /// These two use their own slots, separate from SetState_IndexAtDeletion and
        /// GetState_IndexAtDeletion declared earlier, even though both pairs carry one int.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        TLocation GetState_Location();

        /// <summary>
        /// Colors cross as raw 32-bit unsigned values; no conversion happens at the interface.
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
        /// Display mode is one unsigned byte here and in its setter, which limits values to 0
        /// through 255.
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
        /// These setters follow the getters above in the same order, except that PopupString and
        /// ContextHelpTopicName have no setter in this interface and are read-only through it.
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

        /// <summary>
        /// With no explicit In attribute, a by-value string still marshals only from caller to
        /// callee, the same as the In-marked string setters.
        /// </summary>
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

        /// <summary>
        /// SetEnableDraw and SetState_EnableDraw have identical signatures but occupy separate
        /// slots, so callers pick one by name and slot.
        /// </summary>
        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        TLocation GetState_CenterLocation();

        void ResetErrorFields();

        void RotateBy90(TLocation argCenter, TRotationBy90 arg);

        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void Mirror(TLocation argxis);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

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

        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        /// <summary>
        /// The corner, line and fill accessors are declared in this interface itself, so they keep
        /// their own slots here whatever IRectangle declares.
        /// </summary>
        void SetState_Corner(TLocation argLocation);

        void SetState_LineStyle(TLineStyle argValue);

        void SetState_LineWidth(TSize argSize);

        void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argB);

        TLocation GetState_Corner();

        TLineStyle GetState_LineStyle();

        TSize GetState_LineWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();

        void SetState_FileName([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_EmbedImage([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_KeepAspect([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Orientation([In] TRotationBy90 argValue);

        /// <summary>
        /// The picture value crosses as a raw 32-bit unsigned number here, in GetState_Picture and
        /// in CopyPicture, and the marshaler performs no handle translation on it.
        /// </summary>
        void SetState_Picture([In] uint argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_FileName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EmbedImage();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_KeepAspect();

        uint GetState_Picture();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorText();

        TRotationBy90 GetState_Orientation();

        [return: MarshalAs(UnmanagedType.I1)]
        bool InsertPicture();

        void FreeAndNilBitmap();

        void CreateNewBitmap();

        void ForceCornerPosition();

        void CopyPicture(uint argBitmap);

        void LoadFromFile([In, MarshalAs(UnmanagedType.BStr)] string argFileName);

        void SetState_TempFileName([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TempFileName();

        /// <summary>
        /// The handle is passed as a pointer-sized IntPtr with no marshaling, and the position,
        /// size and color mode are plain values; the interface itself checks none of them.
        /// </summary>
        void DrawToHDC(IntPtr argHandle, int argX, int argY, int argWidth, int argHeight, TPaintColorMode argColorMode);

        /// <summary>
        /// Both arguments are in/out ints: the caller's current values go in, and whatever the
        /// callee stores is written back into the caller's variables when the call returns.
        /// </summary>
        void GetImageOriginalSize(ref int argWidth, ref int argHeight);

        /// <summary>
        /// This has the same argument list as DrawToHDC but its own slot, so the two must stay
        /// distinct declarations in this order.
        /// </summary>
        void DrawToMetafileHDC(IntPtr argHandle, int argX, int argY, int argWidth, int argHeight, TPaintColorMode argColorMode);
    }
}
