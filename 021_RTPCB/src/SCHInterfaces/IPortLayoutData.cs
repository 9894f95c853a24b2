/*
 * Declares a COM interface with a fixed IID and an IUnknown-based vtable. Managed callers use it
 * to read and write an object's state, manage the objects it contains and copies it, handle its
 * parameters, and move, rotate or mirror it. Most members are GetState_/SetState_ pairs whose
 * MarshalAs attributes fix the native width of each value, so a getter and its setter exchange the
 * same representation. Calls are routed by slot position, not by name. The runtime maps each
 * declared method, in order, to one vtable entry, so declaration order is part of the binary
 * contract along with every parameter and return type.
 */
using System;
using System.Runtime.InteropServices;
namespace SCHInterfaces
{
    /// <summary>
    /// The GUID is the interface identifier that a cast or QueryInterface presents to the COM
    /// object, so changing it makes the object refuse the interface. InterfaceIsIUnknown puts only
    /// IUnknown's three slots ahead of the members declared here, with no IDispatch slots. Calls
    /// therefore bind early by position, and late binding by name is not available through this
    /// declaration.
    /// </summary>
    [Guid("67D35429-19E1-4C95-BAB2-229BF8BE5467")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPortLayoutData : IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// U2 marshals the value as an unsigned 16-bit integer, so this setter and
        /// GetState_GeneralField carry the full 0 to 65535 range with no sign conversion.
        /// </summary>
        void SetState_GeneralField([In][MarshalAs(UnmanagedType.U2)] UInt16 argValue);

        void SetState_GeneralField2([In][MarshalAs(UnmanagedType.U2)] UInt16 argValue);

        /// <summary>
        /// I4 is a signed 32-bit integer, so values from -2147483648 to 2147483647 cross unchanged,
        /// and the matching getter uses the same width.
        /// </summary>
        void SetState_LongGeneralField([In][MarshalAs(UnmanagedType.I4)] Int32 argValue);

        void SetState_LongGeneralField2([In][MarshalAs(UnmanagedType.I4)] Int32 argValue);

        /// <summary>
        /// Interface marshaling passes a COM interface pointer to the object rather than a copy of
        /// its data, and a null reference crosses as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// I1 sends the flag as a single byte, where nonzero means true. Without the attribute, a
        /// bool in a COM interface method defaults to a two-byte VARIANT_BOOL, and the native side
        /// would read the wrong width. Every bool parameter and return in this interface uses this
        /// one-byte form.
        /// </summary>
        void SetState_IsAccessible([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// BStr passes the text as a length-prefixed COM BSTR. For returned strings, the marshaler
        /// converts the BSTR into a managed string and frees the native copy.
        /// </summary>
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] String argValue);

        void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] String argValue);

        void SetState_IndexInSheetForSave([In][MarshalAs(UnmanagedType.I4)] Int32 argValue);

        void SetState_OwnerIndexForSave([In][MarshalAs(UnmanagedType.I4)] Int32 argValue);

        void SetState_OwnerIndexForSaveAdditionalList([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion([In][MarshalAs(UnmanagedType.I4)] Int32 argValue);

        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] String argS);

        /// <summary>
        /// This struct return has no MarshalAs, so the runtime marshals Rt_Schematic.TObjectId with
        /// its default layout, and changing that type's fields changes what this slot returns.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// A [return:] attribute applies to the result rather than to a parameter. Here it marks
        /// the returned IBasicContainer as a COM interface pointer, and the same pattern recurs on
        /// each container getter that follows.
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
        /// The name is marshaled as a BSTR and the matching ISchParameter comes back as an
        /// interface pointer, the same conversions AddParameter uses for its strings and its
        /// result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] String argName);

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_ParameterCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_ParameterString();

        [return: MarshalAs(UnmanagedType.U2)]
        UInt16 GetState_GeneralField();

        [return: MarshalAs(UnmanagedType.U2)]
        UInt16 GetState_GeneralField2();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_LongGeneralField();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_LongGeneralField2();

        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAccessible();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_Text();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_TextForFindReplace();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_IndexInSheetForSave();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_OwnerIndexForSave();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_IndexAtDeletion();

        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditable();

        void SetState_IgnoreOnLoad([In][MarshalAs(UnmanagedType.I1)] bool argValue);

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

        void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        /// <summary>
        /// This Int32 result lacks MarshalAs, but an int defaults to a 32-bit signed value in COM
        /// interop, so the slot matches the attributed Int32 members.
        /// </summary>
        Int32 I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// The object pointer comes first, followed by a 32-bit signed index, because argument
        /// order is part of the slot's native signature.
        /// </summary>
        void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In][MarshalAs(UnmanagedType.I4)] Int32 argi);

        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();

        /// <summary>
        /// The TObjectSet is passed by reference, so the native method receives the address of the
        /// caller's struct. The [In] attribute asks the marshaler to copy data inward only, which
        /// matters when the struct is not blittable and has to be converted.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// The enum parameter has no MarshalAs and crosses as its underlying integer value,
        /// followed by two one-byte flags in the order declared.
        /// </summary>
        void SetState_Default([In] Rt_Schematic.TUnitSystem argUnit, [In][MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [In][MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// The two AddParameter overloads occupy two consecutive slots in declaration order. The
        /// runtime uses the slot of the overload chosen at compile time, so swapping them would
        /// send each call to the other native method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        /// <summary>
        /// This overload passes a TParameterType value and two BSTR strings for name and value, and
        /// receives the new ISchParameter as an interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter([In] Rt_Schematic.TParameterType argParamType, [In][MarshalAs(UnmanagedType.BStr)] String argName, [In][MarshalAs(UnmanagedType.BStr)] String argValue);

        void RemoveParameter([In][MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();

        void PreProcess_Import_FromUser();

        void PostProcess_Import_FromUser();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_IdentifierString();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_DescriptionString();

        void IncrementString([In][MarshalAs(UnmanagedType.BStr)] String argIncStringA, [In][MarshalAs(UnmanagedType.BStr)] String argIncStringB, [In][MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

        void ResetUniqueIds();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 ObjectsCount();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 ObjectsCount_AllLevels();

        void MoveObjectToIndex([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In][MarshalAs(UnmanagedType.I4)] Int32 argIndex);

        void MoveObjectToEnd([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectToBeginning([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectBehindReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// Both arguments are inbound: the depth enum as its integer value and the list as an
        /// interface pointer. The method returns void, so anything it gathers can only reach the
        /// caller through that list object.
        /// </summary>
        void GetIteratedObjects([In] Rt_Schematic.TIterationDepth argIterationDepth, [In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        void AddAllToListForSave([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// The description is passed as a reference to a BSTR, which lets the native method replace
        /// the caller's string while the Int32 return gives a separate result. The caller sees the
        /// new text only after the call returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        Int32 ReportAttributesDifferences([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,[In][MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes,[MarshalAs(UnmanagedType.BStr)]ref String argDiffDescription);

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
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        void SetIndexAtDeletion([In][MarshalAs(UnmanagedType.I4)] Int32 argIndex);

        /// <summary>
        /// This is the counterpart of SetIndexAtDeletion, and both use plain Int32. The interface
        /// also declares GetState_IndexAtDeletion and SetState_IndexAtDeletion, and each of these
        /// four methods is its own entry in the table.
        /// </summary>
        Int32 GetIndexAtDeletion();

        /// <summary>
        /// The location struct comes back by value with default struct marshaling, and
        /// SetState_Location sends the same type inbound.
        /// </summary>
        rt_basic.TLocation GetState_Location();

        /// <summary>
        /// Colors cross as unsigned 32-bit values, so the number passes through as is with no sign
        /// extension.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U4)]
        UInt32 GetState_Color();

        [return: MarshalAs(UnmanagedType.U4)]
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

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_OwnerPartId();

        [return: MarshalAs(UnmanagedType.U1)]
        Byte GetState_OwnerPartDisplayMode();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_LiveHighlightValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_PopupString();

        RT_Workspace.TErrorKind GetState_ErrorKind();

        [return: MarshalAs(UnmanagedType.U4)]
        UInt32 GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        /// <summary>
        /// Byte defaults to an unsigned 8-bit value, so this getter matches
        /// SetState_SelectionMemoryFlags, which spells out U1 explicitly.
        /// </summary>
        Byte GetState_SelectionMemoryFlags();

        /// <summary>
        /// The memory entry is chosen by a signed 32-bit index. SetState_InSelectionMemory takes
        /// the same index followed by the one-byte flag to store.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory([In][MarshalAs(UnmanagedType.I4)] Int32 argMemoryIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_ContextHelpTopicName();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_UnionIndex();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();

        void SetState_Location([In] rt_basic.TLocation argLocation);

        void SetState_Color([In][MarshalAs(UnmanagedType.U4)] UInt32 argColor);

        void SetState_AreaColor([In][MarshalAs(UnmanagedType.U4)] UInt32 argColor);

        void SetState_Selection([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_EnableDraw([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Disabled([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Dimmed([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Thickened([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_OwnerPartId([In][MarshalAs(UnmanagedType.I4)] Int32 argValue);

        void SetState_OwnerPartDisplayMode([In][MarshalAs(UnmanagedType.U1)] Byte argValue);

        void SetState_LiveHighlightValue([In][MarshalAs(UnmanagedType.BStr)] String argValue);

        void SetState_ErrorKind([In] RT_Workspace.TErrorKind argValue);

        void SetState_ErrorColor([In][MarshalAs(UnmanagedType.U4)] UInt32 argValue);

        void SetState_DisplayError([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([In][MarshalAs(UnmanagedType.BStr)] String argValue);

        void SetState_CompilationMasked([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SelectionMemoryFlags([In][MarshalAs(UnmanagedType.U1)] Byte argValue);

        void SetState_InSelectionMemory([In][MarshalAs(UnmanagedType.I4)] Int32 argMemoryIndex, [In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_EnableAddToHotSpots([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UnionIndex([In][MarshalAs(UnmanagedType.I4)] Int32 argValue);

        void SetState_GraphicallyLocked([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();

        void SetState_xSizeySize();

        void SetEnableDraw([In][MarshalAs(UnmanagedType.I1)] bool argB);

        Basic.TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_LocationString();

        rt_basic.TLocation GetState_CenterLocation();

        void ResetErrorFields();

        void RotateBy90([In] rt_basic.TLocation argCenter, [In] Rt_Schematic.TRotationBy90 arg);

        /// <summary>
        /// MoveByXY and MoveToXY share one signature, two signed 32-bit integers with X first, so
        /// only their slots tell them apart. Swapping these declarations would make each call run
        /// the other method.
        /// </summary>
        void MoveByXY([In][MarshalAs(UnmanagedType.I4)] Int32 argX, [In][MarshalAs(UnmanagedType.I4)] Int32 argY);

        void MoveToXY([In][MarshalAs(UnmanagedType.I4)] Int32 argX, [In][MarshalAs(UnmanagedType.I4)] Int32 argY);

        void Mirror([In] rt_basic.TLocation argxis);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([In][MarshalAs(UnmanagedType.BStr)] String argParameters);

        void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetSelectionWithHitLocation([In][MarshalAs(UnmanagedType.I1)] bool argValue, [In] rt_basic.TLocation argLocation);

        void ShiftPositionByXY([In][MarshalAs(UnmanagedType.I4)] Int32 argX, [In][MarshalAs(UnmanagedType.I4)] Int32 argY);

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

        void InvalidateBoundsRect([In][MarshalAs(UnmanagedType.I1)] bool argWithChildren);

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetHash();

        void PushOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_X();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_Y();

        [return: MarshalAs(UnmanagedType.I4)]
        Int32 GetState_Index();

        /// <summary>
        /// Single crosses as a 32-bit IEEE float with no MarshalAs needed, and the setter takes the
        /// same type, so a value round-trips without conversion.
        /// </summary>
        Single GetState_Position();

        /// <summary>
        /// The side enum is returned by value as its underlying integer. Its numeric values must
        /// match on both sides of the call, so existing members cannot be renumbered.
        /// </summary>
        Rt_Schematic.TOpenBusPortSide GetState_Side();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_HasText();

        void SetState_X([In][MarshalAs(UnmanagedType.I4)] Int32 argValue);

        void SetState_Y([In][MarshalAs(UnmanagedType.I4)] Int32 argValue);

        void SetState_Index([In][MarshalAs(UnmanagedType.I4)] Int32 argValue);

        void SetState_Position([In] Single argValue);

        void SetState_Side([In] Rt_Schematic.TOpenBusPortSide argValue);

        /// <summary>
        /// This is the last slot in the table. A new method belongs after it, because inserting one
        /// earlier shifts every later slot and misroutes existing calls.
        /// </summary>
        void SetState_HasText([In][MarshalAs(UnmanagedType.I1)] bool argValue);

    }    
}
