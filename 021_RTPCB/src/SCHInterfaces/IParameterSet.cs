/*
 * Declares a COM-visible contract, with its own IID, for a schematic object that groups named
 * parameters and also acts as a graphical object and as a container of other objects. Callers
 * obtain it through QueryInterface and reach every method through a vtable whose slots follow the
 * declaration order below. Many members come in GetState_/SetState_ pairs over the same property,
 * and the rest add, copy, move, iterate and remove contained objects and parameters. Every string
 * crosses the boundary as a BSTR, every bool as a single byte, and every interface-typed argument
 * or result as an interface pointer.
 */
using Rt_Schematic;
using RT_SchDataModel;
using RT_SafeInterfaceList;
using System;
using System.Runtime.InteropServices;
namespace SCHInterfaces
{
    /// <summary>
    /// The Guid is the IID that QueryInterface matches, so changing it means callers holding the
    /// old IID can no longer obtain this interface. InterfaceIsIUnknown lays out the vtable as
    /// IUnknown's three slots followed by this body's members in declaration order, with no
    /// IDispatch late binding. Inserting, removing or reordering a member therefore shifts every
    /// later slot and breaks callers built against the current layout. Members of the listed base
    /// interfaces take no slots here, so a base member needed through this IID must be declared in
    /// this body.
    /// </summary>
    [Guid("24746D7D-BA0C-40DE-8D54-2BA7A4C26EAB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IParameterSet : IParametrizedGroup, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// With no PreserveSig, each method's COM signature returns an HRESULT and any declared
        /// result travels as a trailing out parameter. A failing HRESULT surfaces in managed code
        /// as an exception, and an exception thrown by a managed implementation goes back to the
        /// caller as a failing HRESULT.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// Passed as a pointer to IGraphicalObject itself rather than to IUnknown or IDispatch; a
        /// null reference crosses as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// I1 replaces the COM default of a two-byte VARIANT_BOOL, so the native side must read and
        /// write exactly one byte here and at every other bool in this interface.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// BStr sends a length-prefixed BSTR. With In, the marshaler allocates it for the call and
        /// frees it afterwards, and any change the callee makes is not copied back.
        /// </summary>
        void SetState_Text([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argS);
        TObjectId GetState_ObjectId();
        /// <summary>
        /// A null interface pointer from the callee arrives as a null reference, so results of
        /// these container lookups need a null check before use.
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
        ISchParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr), In] string argName);
        int GetState_ParameterCount();
        /// <summary>
        /// The marshaler copies a returned BSTR into a managed string and then frees the native
        /// buffer, so the callee hands ownership of that allocation to the marshaler.
        /// </summary>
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
        void I_RestoreFromCopy([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);
        int I_IndexOfObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void AddContainedObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void RemoveContainedObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void InsertObjectAt([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The TObjectSet is passed by reference, as a pointer to the caller's value. In limits
        /// marshaling to the caller-to-callee direction, so if the marshaler has to copy this type,
        /// changes the callee makes are not copied back.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);
        /// <summary>
        /// Both bool flags cross as single bytes, in the order shown, after the unit value.
        /// </summary>
        void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// The two AddParameter overloads take two separate consecutive vtable slots, with the
        /// parameterless one first. COM has no overloading, so native callers tell them apart only
        /// by slot position.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(TParameterType argParamType, [MarshalAs(UnmanagedType.BStr), In] string argName, [MarshalAs(UnmanagedType.BStr), In] string argValue);
        void RemoveParameter([MarshalAs(UnmanagedType.Interface), In] ISchParameter argParameter);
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
        void IncrementString([MarshalAs(UnmanagedType.BStr), In] string argIncStringA, [MarshalAs(UnmanagedType.BStr), In] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        void MoveObjectToIndex([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject, int argIndex);
        void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void MoveObjectToBeginning([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void MoveObjectBehindReference([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// An interface pointer passes by value whether or not In is present. Calls the callee
        /// makes on argList act on the caller's own list object, so the caller creates the list and
        /// receives whatever the callee adds.
        /// </summary>
        void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        /// <summary>
        /// The two lists travel as separate interface pointers. Swapping the arguments swaps which
        /// caller-owned list the callee works on.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1), In] bool argSkipServerParameters);
        /// <summary>
        /// ref with BStr marshals the string in both directions. The caller's text goes in, and on
        /// return the BSTR then held in that slot is copied back into argDiffDescription and freed.
        /// A null string crosses as a null BSTR.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataContainer GetSchDataContainer();
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        /// <summary>
        /// Returned by value as a struct, so its field layout is part of this contract alongside
        /// the slot order.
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
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();
        /// <summary>
        /// RT_Workspace, rt_basic and Basic are not imported by the using directives above, so
        /// types from them are written with their namespace-qualified names.
        /// </summary>
        RT_Workspace.TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        /// <summary>
        /// Unlike the bool members, these flag and mode values are plain unsigned bytes, so any
        /// value from 0 to 255 crosses unchanged.
        /// </summary>
        byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// Indexed getter that takes an int alongside the result. It pairs with the two-argument
        /// SetState_InSelectionMemory further down, which takes the same index first and the
        /// one-byte bool second.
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
        /// TCoordRect is returned by value like TLocation, so its layout must also agree on both
        /// sides of the call.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();
        rt_basic.TLocation GetState_CenterLocation();
        void ResetErrorFields();
        void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void Mirror(rt_basic.TLocation argxis);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
        void InitiatePlacementProcess([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
        /// <summary>
        /// The bool precedes the location in the native argument list. Keeping this order matters
        /// because the slot signature, not the parameter names, is what callers bind to.
        /// </summary>
        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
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
        void RemoveAllParameters();
        /// <summary>
        /// Results, if any, go into the caller-supplied list rather than into a return value, so
        /// list creation and lifetime stay with the caller.
        /// </summary>
        void GetState_AllParameters([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        void ResetAllSchParametersPosition();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Parameters();
        void OffsetParameters_Default();
        void SetState_Orientation(TRotationBy90 argValue);
        void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Style(TParameterSetStyle argStyle);
        TRotationBy90 GetState_Orientation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        TParameterSetStyle GetState_Style();
        /// <summary>
        /// Last vtable slot. Members appended after this one leave every existing slot offset
        /// unchanged, which keeps the layout that current callers depend on.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDifferentialPair();
    }
}
