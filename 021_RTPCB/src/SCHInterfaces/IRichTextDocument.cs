/*
 * Declares the COM contract through which managed code drives a rich-text rectangle object on a
 * schematic sheet. It is a flat list of state getters and setters, container and child-object
 * management, copy and replication calls, graphical edits such as moving, rotating and mirroring,
 * and rectangle and border styling. The interface is IUnknown-based, so callers reach each member
 * through a fixed vtable slot, and the declaration order below is part of the binary contract with
 * the unmanaged implementation. Booleans cross as one-byte values, strings as BSTRs and object
 * references as interface pointers. Containment methods take and return other IBasicContainer
 * objects, so a text document can both sit in a container and hold children of its own.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{

    /// <summary>
    /// The GUID is the interface ID used when the runtime queries the unmanaged object for this
    /// interface, so changing it stops the cast from succeeding. With InterfaceIsIUnknown there is
    /// no IDispatch support, so late-bound callers cannot use this interface and every call is a
    /// direct vtable call.
    /// </summary>
    [Guid("CBF62644-B291-452F-B97A-B145695D0343")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IRichTextDocument : IRectangle, IGraphicalObject, IBasicContainer
    {

        /// <summary>
        /// Base-interface members have to be repeated in this list because a COM-imported
        /// interface's vtable is built only from the members it declares itself; inherited managed
        /// interfaces add no slots. Inserting, removing or reordering any member here shifts every
        /// later slot, and calls would then reach the wrong unmanaged method.
        /// </summary>
        void SetState_GeneralField(UInt16 argValue);
        void SetState_GeneralField2(UInt16 argValue);
        /// <summary>
        /// The Long variants carry 32-bit signed values, while GeneralField and GeneralField2 above
        /// take 16-bit unsigned values, so a number above 65535 cannot be stored through those two
        /// setters.
        /// </summary>
        void SetState_LongGeneralField(Int32 argValue);
        void SetState_LongGeneralField2(Int32 argValue);
        /// <summary>
        /// Object references are marshaled as COM interface pointers, and on the managed side they
        /// arrive as runtime-callable wrappers rather than managed objects.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);
        /// <summary>
        /// UnmanagedType.I1 sends the bool as a single byte instead of the default four-byte Win32
        /// BOOL; the unmanaged side reads one byte, so dropping the attribute would make the
        /// argument sizes disagree.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// A string parameter with no MarshalAs on a COM interface method is marshaled as a BSTR by
        /// default, matching the explicit BStr returns below; [In] marks it as input only.
        /// </summary>
        void SetState_Text([In]string argValue);
        void SetState_TextForFindReplace([In]string argValue);
        void SetState_IndexInSheetForSave(Int32 argValue);
        void SetState_OwnerIndexForSave(Int32 argValue);
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(Int32 argValue);
        void SetState_UniqueId([In]string argS);

        /// <summary>
        /// Non-interface types such as TObjectId cross by value with no conversion, so their
        /// managed layout must match the unmanaged definition exactly.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_Original();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_Container();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_OriginalContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_TopMostContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsInContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter GetState_ParameterByName([In]string argName);
        Int32 GetState_ParameterCount();
        /// <summary>
        /// A BStr return is allocated by the callee; the marshaler copies it into a managed string
        /// and frees the BSTR, so callers never release it themselves.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();
        UInt16 GetState_GeneralField();
        UInt16 GetState_GeneralField2();
        Int32 GetState_LongGeneralField();
        Int32 GetState_LongGeneralField2();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAccessible();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TextForFindReplace();
        Int32 GetState_IndexInSheetForSave();
        Int32 GetState_OwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();
        Int32 GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();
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
        SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();
        void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);

        Int32 I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, Int32 argi);
        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        void DeleteAll();
        void FreeAllContainedObjects();


        /// <summary>
        /// TObjectSet is passed by reference with [In], which tells the marshaler to copy data
        /// inward only; for a type that needs conversion, changes made by the callee are not copied
        /// back to the caller.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);



        /// <summary>
        /// The two AddParameter overloads occupy two separate vtable slots in this order; COM has
        /// no overloading, so the unmanaged side sees two distinct methods.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In]string argName, [In]string argValue);
        void RemoveParameter([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchParameter argParameter);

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

        void IncrementString([In]string argIncStringA, [In]string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        Int32 ObjectsCount();
        Int32 ObjectsCount_AllLevels();
        void MoveObjectToIndex([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, Int32 argIndex);
        void MoveObjectToEnd([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        void MoveObjectToBeginning([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        void MoveObjectBehindReference([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// The list arrives as a COM interface pointer rather than a managed collection, so the
        /// callee works on the same list object the caller holds.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// argDiffDescription is an in/out BSTR: the caller's string is sent in, the callee may
        /// replace it, and the new value is copied back into the caller's variable on return.
        /// </summary>
        Int32 ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        void SetIndexAtDeletion(Int32 argIndex);
        Int32 GetIndexAtDeletion();


        /// <summary>
        /// Locations, like other structs here, are returned by value, so changing the returned copy
        /// does not move the object; SetState_Location must be called to apply a change.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        UInt32 GetState_Color();
        UInt32 GetState_AreaColor();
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
        Int32 GetState_OwnerPartId();
        /// <summary>
        /// Display mode and selection memory flags are single unsigned bytes, so their values range
        /// from 0 to 255.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();
        RT_Workspace.TErrorKind GetState_ErrorKind();
        UInt32 GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// Selection memory is addressed by argMemoryIndex here and in SetState_InSelectionMemory;
        /// this declaration places no limit on the index range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(Int32 argMemoryIndex);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        Int32 GetState_UnionIndex();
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
        void SetState_OwnerPartId(Int32 argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        void SetState_LiveHighlightValue(
        [MarshalAs(UnmanagedType.BStr)]
    string argValue);
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(UInt32 argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags(byte argValue);
        void SetState_InSelectionMemory(Int32 argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex(Int32 argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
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
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        void MoveByXY(Int32 argX, Int32 argY);
        void MoveToXY(Int32 argX, Int32 argY);
        void Mirror(rt_basic.TLocation argxis);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

        void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
        void ShiftPositionByXY(Int32 argX, Int32 argY);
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
        /// PushOwnerContainer takes no argument and PopOwnerContainer reports its outcome as a
        /// bool, so whatever state they save is kept inside the unmanaged object, not by the
        /// caller.
        /// </summary>
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();
        /// <summary>
        /// Rectangle styling members follow; SetState_Corner and GetState_Corner work alongside the
        /// location accessors above.
        /// </summary>
        void SetState_Corner(rt_basic.TLocation argLocation);
        void SetState_LineStyle(Rt_Schematic.TLineStyle argValue);
        void SetState_LineWidth(Rt_Schematic.TSize argSize);
        void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argB);
        rt_basic.TLocation GetState_Corner();
        Rt_Schematic.TLineStyle GetState_LineStyle();
        Rt_Schematic.TSize GetState_LineWidth();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();
        void SetState_ShowBorder([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowBorder();

        /// <summary>
        /// The RTF information is returned as an untyped pointer, so the CLR neither marshals nor
        /// frees what it points to.
        /// </summary>
        IntPtr GetState_RTFInfo();
        void SetState_PageSizeForSheet([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchDocument argSchDocument);
        void RecalculateCornerLocation();
    }
}
