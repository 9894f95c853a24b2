/*
 * Declares a COM interface, callable through IUnknown, for a schematic object. It starts with a
 * long block of general container, parameter, save-index and graphical-state accessors, then ends
 * with members for name, kind, ports, designator, configurator, orientation, size and library
 * exchange. Because the interface is IUnknown-based, the order of declaration alone fixes each
 * method's vtable slot, so inserting, removing or reordering any member shifts every later slot
 * and breaks callers across the boundary. No member carries PreserveSig, so each call runs through
 * an HRESULT signature. In that signature the declared return value becomes a trailing retval
 * out-parameter, and a failing HRESULT arrives in C# as an exception.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;

namespace SCHInterfaces
{
    /// <summary>
    /// This GUID is the interface ID that native code passes to QueryInterface. It belongs to this
    /// exact member layout, so a layout change under the same GUID leaves older callers using the
    /// wrong slots.
    /// </summary>
    [Guid("B70E349F-0259-4DDF-89C1-91E83A2CF290")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOpenBusComponent : IOpenBusGroup, IParametrizedGroup, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// The plain ushort and int setters carry 16-bit unsigned and 32-bit signed values. Range
        /// is checked only by the C# compiler. For example, 70000 does not fit GeneralField, whose
        /// maximum is 65535, but it does fit LongGeneralField.
        /// </summary>
        void SetState_GeneralField([In] ushort argValue);
        void SetState_GeneralField2([In] ushort argValue);
        void SetState_LongGeneralField([In] int argValue);
        void SetState_LongGeneralField2([In] int argValue);
        /// <summary>
        /// An interface argument is passed as a pointer to a COM interface. A null argument goes
        /// across as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// I1 makes this bool a single byte, 0 or 1, instead of the default COM VARIANT_BOOL, which
        /// is two bytes with -1 for true. Removing the attribute changes the size the native side
        /// reads.
        /// </summary>
        void SetState_IsAccessible([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Strings cross as BSTRs allocated by the marshaler for the duration of the call. A null
        /// C# string goes across as a null BSTR.
        /// </summary>
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Value-type parameters without [In] are still in-only by default, so these int setters
        /// marshal the same way as the ones marked [In].
        /// </summary>
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);
        /// <summary>
        /// TObjectId is returned by value. Under the HRESULT transformation it actually travels
        /// through a hidden out pointer.
        /// </summary>
        TObjectId GetState_ObjectId();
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
        ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);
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
        void SetState_IgnoreOnLoad([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        /// <summary>
        /// The three I_Replicate methods each return a container interface rather than void. Any
        /// object they hand back reaches the caller only through that return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        int I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// TObjectSet is passed by reference, so the callee receives a pointer. [In] tells the
        /// marshaler not to copy a marshaled copy back. Callee changes reach the caller only if the
        /// struct is blittable and pinned rather than copied.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);
        /// <summary>
        /// TUnitSystem is an enum passed by value, as its underlying integer.
        /// </summary>
        void SetState_Default(TUnitSystem argUnit, [In][MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [In][MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// The two AddParameter overloads occupy separate, consecutive vtable slots in this order.
        /// When exported to a type library, the second one gets a decorated name, because COM has
        /// no overloading.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(TParameterType argParamType, [In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void RemoveParameter([In][MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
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
        void IncrementString([In][MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In][MarshalAs(UnmanagedType.BStr)] string argIncStringB, [In][MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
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
        /// Interface parameters without [In] are still in-only. Only the list pointer is passed, so
        /// the caller sees any change the callee makes to the list object itself.
        /// </summary>
        void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// ref string with BStr marshals as a BSTR pointer. The caller's string goes in, and
        /// argDiffDescription is replaced by whatever BSTR the callee leaves there. The int result
        /// is separate from this text.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataContainer GetSchDataContainer();
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        TLocation GetState_Location();
        /// <summary>
        /// Colors are raw 32-bit unsigned values passed unchanged. Their packing is defined by the
        /// native side, not here.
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
        /// Part display mode is a single byte, so only values 0 to 255 can be passed.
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
        /// <summary>
        /// The selection-memory flags are a byte, while single memories are addressed by an int
        /// index. The interface does not check the index range.
        /// </summary>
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
        void SetState_Location([In] TLocation argLocation);
        void SetState_Color([In] uint argColor);
        void SetState_AreaColor([In] uint argColor);
        void SetState_Selection([In][MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([In][MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([In][MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([In][MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Thickened([In][MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId([In] int argValue);
        void SetState_OwnerPartDisplayMode([In] byte argValue);
        void SetState_LiveHighlightValue([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind([In] TErrorKind argValue);
        void SetState_ErrorColor([In] uint argValue);
        void SetState_DisplayError([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags([In] byte argValue);
        /// <summary>
        /// This setter takes the memory index first and then the one-byte bool, mirroring
        /// GetState_InSelectionMemory.
        /// </summary>
        void SetState_InSelectionMemory([In] int argMemoryIndex, [In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex([In] int argValue);
        void SetState_GraphicallyLocked([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        void SetEnableDraw([In][MarshalAs(UnmanagedType.I1)] bool argB);
        /// <summary>
        /// Basic.TCoordRect comes back by value through the hidden retval pointer. It is a struct,
        /// so C# callers get a copy.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();
        TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// Rotation, move and mirror take a TLocation or int coordinates by value. Results are
        /// visible only by reading state back, for example with GetState_Location.
        /// </summary>
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void Mirror(TLocation argxis);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([In][MarshalAs(UnmanagedType.BStr)] string argParameters);
        void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([In][MarshalAs(UnmanagedType.I1)] bool argB);
        void SetSelectionWithHitLocation([In][MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);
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
        /// <summary>
        /// The bool here has I1 but no [In]. That is still an in-only one-byte value, the same as
        /// the [In] bools.
        /// </summary>
        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// The owner-container push and pop are declared as a pair. Only the pop reports a result,
        /// as a one-byte bool.
        /// </summary>
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();
        void RemoveAllParameters();
        /// <summary>
        /// The caller supplies the list object, and the parameters can reach the caller only
        /// through that object, since the method returns nothing.
        /// </summary>
        void GetState_AllParameters([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        void ResetAllSchParametersPosition();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Parameters();
        void OffsetParameters_Default();
        void SetState_Circular([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_XSize([In] int argValue);
        void SetState_YSize([In] int argValue);
        /// <summary>
        /// TRotationBy90 is an enum, so orientation is passed and returned as its underlying
        /// integer.
        /// </summary>
        void SetState_Orientation([In] TRotationBy90 argValue);
        void SetState_IsMirrored([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsMirrored();
        TRotationBy90 GetState_Orientation();
        int GetState_XSize();
        int GetState_YSize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Circular();
        /// <summary>
        /// Ports come back as an IInterfaceList interface, wrapped like the other interface
        /// returns, with C# null for a null pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList GetState_Ports();
        [return: MarshalAs(UnmanagedType.Interface)]
        IOpenBusDesignator GetState_Designator();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        /// <summary>
        /// Kind and interface type are enums returned by value, so an integer the enum does not
        /// define still arrives unchanged.
        /// </summary>
        TOpenBusComponentKind GetState_Kind();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ConfiguratorName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsWrapper();
        /// <summary>
        /// The picture is a raw pointer. The marshaler neither wraps nor releases it, so its
        /// lifetime and ownership are outside this contract.
        /// </summary>
        IntPtr GetState_Picture();
        TOpenBusComponentInterfaceType GetState_InterfaceType();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsUserConfigurable();
        void SetState_Name([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Kind([In] TOpenBusComponentKind argValue);
        void SetState_ConfiguratorName([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_InterfaceType([In] TOpenBusComponentInterfaceType argValue);
        void SetState_IsUserConfigurable([In][MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_RotationForImport([In] TRotationBy90 argValue);
        /// <summary>
        /// The driver port is passed as an IOpenBusPort pointer, and a null port crosses as a null
        /// pointer.
        /// </summary>
        void AutoConfigureConnector([In][MarshalAs(UnmanagedType.Interface)] IOpenBusPort argDriverPort);
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetContainer_InternalPins(TOpenBusInternalPinType argPinType);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDeletePort([In][MarshalAs(UnmanagedType.Interface)] IOpenBusPort argPort);
        void SmartArrangePorts([In][MarshalAs(UnmanagedType.Interface)] IOpenBusPort argAnchorPort);
        /// <summary>
        /// Both library methods pass the component as a pointer-sized value, unchanged. [In] on one
        /// and not the other makes no difference for a by-value IntPtr.
        /// </summary>
        void ImportFromLibraryComponent([In] IntPtr argComp);
        void ExportToLibraryComponent(IntPtr argComp);
    }
}
