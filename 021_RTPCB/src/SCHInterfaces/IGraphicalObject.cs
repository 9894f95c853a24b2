/*
 * Declares the COM contract, reached through IUnknown, for an object held in a containment tree.
 * It extends IBasicContainer with state getters and setters, editing of contained objects, copy
 * and replicate calls, named parameters, and geometric edits such as move, rotate and mirror. Most
 * state comes in GetState_/SetState_ pairs carried as ints, one-byte bools, BSTR strings,
 * interface pointers or value structs. Implementers and callers must keep the member order below,
 * because COM binds each member by its slot and not by its name.
 */
namespace SCHInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// InterfaceIsIUnknown gives no IDispatch late binding, so COM clients reach these members only
    /// by vtable position, in the order written.
    /// </summary>
    [ComVisible(true), Guid("E3A2D0B2-B339-4BAA-B746-25B31022D6E2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGraphicalObject : IBasicContainer
    {
        /// <summary>
        /// The two ushort and two int general fields have matching getters further down; nothing
        /// here says what they hold.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// Object references cross as COM interface pointers, here and wherever
        /// MarshalAs(Interface) appears.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)]IGraphicalObject argValue);
        /// <summary>
        /// Every bool marked I1 travels as a single byte, so native code must use a one-byte
        /// boolean and not a four-byte BOOL.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)]bool argValue);
        /// <summary>
        /// Strings cross as BSTR; [In] means the marshaller copies the value to the callee only.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)]bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argS);
        /// <summary>
        /// Returns the object id as a value struct with default marshalling, not as an interface
        /// pointer.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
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
        /// Parameters are looked up here by a BSTR name, counted by GetState_ParameterCount, and
        /// also available as one combined string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)]string argName);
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
        void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)]bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        /// <summary>
        /// The three I_Replicate_ calls take no arguments, and each one hands back an
        /// IBasicContainer pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        /// <summary>
        /// The restore and copy calls take the other container as an [In] interface pointer, so the
        /// callee receives a reference, not a copy.
        /// </summary>
        void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argContainer);
        int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
        void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
        void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
        /// <summary>
        /// InsertObjectAt takes the object first and the index second, the same order
        /// MoveObjectToIndex uses.
        /// </summary>
        void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The object set goes by reference but is tagged [In], which declares it input-only for
        /// marshalling.
        /// </summary>
        void RemoveAndFreeChildObjects([In]ref Rt_Schematic.TObjectSet argObjectSet);
        /// <summary>
        /// SetState_Default takes a unit system and then two one-byte bools, new-object and
        /// by-data-object, in that order.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)]bool argIsNewObject, [MarshalAs(UnmanagedType.I1)]bool argByDataObject);
        /// <summary>
        /// The two AddParameter overloads are separate COM members; a type library export gives the
        /// second one a decorated name such as AddParameter_2.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)]string argName, [In, MarshalAs(UnmanagedType.BStr)]string argValue);
        void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)]ISchParameter argParameter);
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
        /// <summary>
        /// IncrementString takes two BSTR inputs and a one-byte bool flag for leading zeros, and
        /// returns nothing.
        /// </summary>
        void IncrementString([In, MarshalAs(UnmanagedType.BStr)]string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)]string argIncStringB, [MarshalAs(UnmanagedType.I1)]bool argRemoveLeadingZero);
        void ResetUniqueIds();
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        /// <summary>
        /// Each move call takes the object to move first; the two reference variants take the
        /// reference object second.
        /// </summary>
        void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject, int argIndex);
        void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
        void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// GetIteratedObjects returns void, so any objects it gathers reach the caller through the
        /// supplied list.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)]RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// The save-list call takes the old-objects list first and the new-objects list second.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)]RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)]RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)]RT_SafeInterfaceList.ISafeInterfaceList argList);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)]IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)]bool argSkipServerParameters);
        /// <summary>
        /// The description is a ref BSTR, so the callee may hand back a new string in place of the
        /// caller's one while also returning an int.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)]IBasicContainer argG, [MarshalAs(UnmanagedType.I1)]bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)]ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        /// <summary>
        /// SetIndexAtDeletion and GetIndexAtDeletion are separate from the
        /// SetState_/GetState_IndexAtDeletion pair above, and each has its own slot.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        /// <summary>
        /// Locations and bounding rectangles come back as value structs with default marshalling;
        /// colors come back as 32-bit unsigned ints.
        /// </summary>
        rt_basic.TLocation GetState_Location();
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
        /// The display mode and the selection memory flags are single unsigned bytes.
        /// </summary>
        Byte GetState_OwnerPartDisplayMode();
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
        Byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// Selection memory can also be addressed per index, with a getter and a setter that each
        /// take the int index first.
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
        /// These setters follow the getter order above, but PopupString and ContextHelpTopicName
        /// have getters only.
        /// </summary>
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1)]bool argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]bool argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1)]bool argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)]bool argB);
        void SetState_Thickened([MarshalAs(UnmanagedType.I1)]bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(Byte argValue);
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)]bool argValue);
        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)]bool argValue);
        void SetState_SelectionMemoryFlags(Byte argValue);
        void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)]bool argValue);
        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)]bool argValue);
        void SetState_UnionIndex(int argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)]bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        /// <summary>
        /// SetEnableDraw is a separate member from SetState_EnableDraw, just as
        /// SetState_SelectionFlag and SetSelectionWithHitLocation are separate from
        /// SetState_Selection.
        /// </summary>
        void SetEnableDraw([MarshalAs(UnmanagedType.I1)]bool argB);
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();
        rt_basic.TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// RotateBy90 takes its center as a location struct and the step as an enum; Mirror also
        /// takes a location.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        /// <summary>
        /// MoveByXY, MoveToXY and ShiftPositionByXY all take integer X and Y, so coordinates passed
        /// here carry no fractions.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void Mirror(rt_basic.TLocation argxis);
        /// <summary>
        /// SetState_FromParameters takes a single BSTR and reports back a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)]string argParameters);
        /// <summary>
        /// The placement start and finish calls each receive an IGraphicalObject pointer as [In].
        /// </summary>
        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)]IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)]IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)]bool argB);
        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)]bool argValue, rt_basic.TLocation argLocation);
        void ShiftPositionByXY(int argX, int argY);
        void UpdateHighlightedSpots();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDragWires();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        /// <summary>
        /// The three after-undo-redo hooks take no arguments and return nothing.
        /// </summary>
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDelete();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();
        /// <summary>
        /// InvalidateBoundsRect takes a one-byte bool that says whether children are included.
        /// </summary>
        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)]bool argWithChildren);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// PushOwnerContainer returns nothing, while PopOwnerContainer reports its outcome as a
        /// one-byte bool.
        /// </summary>
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();
    }
}
