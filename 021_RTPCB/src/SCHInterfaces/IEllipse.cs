/*
 * Declares a COM-visible interface that extends ICircle and exposes, as one flat list of method
 * slots, state getters and setters, container and parameter operations, list filling, and geometry
 * calls for an ellipse-shaped schematic object. Every boolean crosses as a one-byte I1 value,
 * every string as a BSTR, and object references as typed COM interface pointers, so managed and
 * native sides agree on each argument's layout. Most state appears as GetState_/SetState_ pairs of
 * matching type, and the list ends with the radius pairs and the secondary radius pair. The
 * interface holds no behavior; implementers supply it and callers reach it through the GUID below.
 */
using System;

namespace SCHInterfaces
{

    /// <summary>
    /// ComVisible(true) exposes this interface to COM even when an assembly-level ComVisible(false)
    /// hides types by default; together with the next two attributes it fixes how native clients
    /// see the interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("A885328C-23BB-4DBC-A318-7805C793956C")]
    public interface IEllipse : ICircle
    {
        /// <summary>
        /// COM interop does not carry a base interface's members into a derived interface's vtable,
        /// so every member that native code must reach through this GUID is declared in this
        /// interface itself. UInt16 and Int32 values cross unchanged as 2- and 4-byte integers, and
        /// these setters match the getters of the same names further down.
        /// </summary>
        void SetState_GeneralField(UInt16 argValue);
        void SetState_GeneralField2(UInt16 argValue);
        void SetState_LongGeneralField(Int32 argValue);
        void SetState_LongGeneralField2(Int32 argValue);    
        /// <summary>
        /// MarshalAs Interface passes the argument as a pointer to the IGraphicalObject interface
        /// rather than as IUnknown or IDispatch; a null reference crosses as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// Without MarshalAs I1 a boolean on a COM interface defaults to a 2-byte VARIANT_BOOL
        /// where true is -1; I1 sends a single byte instead, so true arrives as 1 and false as 0.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
        /// <summary>
        /// In marks the string as input only; the marshaler allocates a BSTR copy for the call and
        /// frees it afterwards, so the callee must copy the text if it keeps it past the call.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// These Int32 save and deletion indexes pass as plain 4-byte values; their getters appear
        /// later in the same order.
        /// </summary>
        void SetState_IndexInSheetForSave(Int32 argValue);
        void SetState_OwnerIndexForSave(Int32 argValue);
        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
        void SetState_IndexAtDeletion(Int32 argValue);
        /// <summary>
        /// The string goes in as an input BSTR; GetState_UniqueId further down hands a new BSTR
        /// back, which the marshaler frees after converting it.
        /// </summary>
        void SetState_UniqueId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);
        /// <summary>
        /// TObjectId is returned by value, so its layout is part of this slot's binary contract;
        /// changing that struct changes what native callers must read.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        /// <summary>
        /// The return attribute applies to the result: the callee hands back an IBasicContainer
        /// pointer, and a null pointer comes back as null. The five container getters that follow
        /// share this form.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_Original();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_Container();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalContainer();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_TopMostContainer();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalTopMostContainer();
        /// <summary>
        /// The result comes back as one byte, nonzero meaning true, matching the I1 convention of
        /// the setters.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_IsInContainer();
        /// <summary>
        /// The name goes in as an input BSTR and the match comes back as an ISchParameter pointer;
        /// the result for an unknown name is left to the implementer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);
        Int32 GetState_ParameterCount();
        /// <summary>
        /// For a returned BSTR the callee allocates and the caller side frees; the marshaler copies
        /// it into a managed string and releases the native buffer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ParameterString();
        /// <summary>
        /// These four getters return the same widths their setters take, 2 bytes for the UInt16
        /// pair and 4 bytes for the Int32 pair.
        /// </summary>
        UInt16 GetState_GeneralField();
        UInt16 GetState_GeneralField2();
        Int32 GetState_LongGeneralField();
        Int32 GetState_LongGeneralField2();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_IsAccessible();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Text();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_TextForFindReplace();
        Int32 GetState_IndexInSheetForSave();
        Int32 GetState_OwnerIndexForSave();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_OwnerIndexForSaveAdditionalList();
        Int32 GetState_IndexAtDeletion();
        /// <summary>
        /// Unlike the container getters above, this one returns an IGraphicalObject pointer rather
        /// than an IBasicContainer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();
        /// <summary>
        /// The IgnoreOnLoad getter sits before GetState_IsEditable and its setter after it;
        /// grouping the pair would shift the IsEditable slot and every slot after the setter.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_IgnoreOnLoad();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_IsEditable();
        void SetState_IgnoreOnLoad([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();
        /// <summary>
        /// These three calls take no arguments and each returns an IBasicContainer pointer, so any
        /// effect on an original is visible only through the returned object and the implementer's
        /// state.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        /// <summary>
        /// Each container argument here is an input interface pointer; the callee receives a
        /// reference to the caller's object, not a copy, so changes made through it are visible to
        /// the caller.
        /// </summary>
        void I_RestoreFromCopy([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);
        Int32 I_IndexOfObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        /// <summary>
        /// The object comes first and the Int32 position second; native callers pass them in this
        /// order with nothing to check it.
        /// </summary>
        void InsertObjectAt([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject, Int32 argi);
        void RestoreOriginal();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean IsContainedIn([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean ContainsAsFieldObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// ref passes the TObjectSet by address, while In limits marshaling to the inbound
        /// direction, so if the struct needs conversion the callee's changes are not copied back to
        /// the caller.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.In] ref Rt_Schematic.TObjectSet argObjectSet);
        /// <summary>
        /// Takes an enum by value followed by two one-byte booleans; swapping the two flags would
        /// still compile on both sides but change meaning.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argIsNewObject, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argByDataObject);
        /// <summary>
        /// AddParameter is overloaded: each overload gets its own vtable slot in declaration order,
        /// and type-library export gives the second a decorated name, so native code addresses them
        /// as separate methods.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void RemoveParameter([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchParameter argParameter);
        /// <summary>
        /// Both import calls return a one-byte boolean; the pre- and post-processing calls that
        /// follow take nothing and return nothing.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean Import_FromUser();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DescriptionString();
        /// <summary>
        /// Two input BSTRs followed by a one-byte flag; all three are passed by value.
        /// </summary>
        void IncrementString([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringA, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringB, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argRemoveLeadingZero);
        void ResetUniqueIds();
        /// <summary>
        /// Both counts return Int32, so a count above Int32.MaxValue cannot be reported.
        /// </summary>
        Int32 ObjectsCount();
        Int32 ObjectsCount_AllLevels();
        /// <summary>
        /// The move calls take the object to move, and where present a reference object, as input
        /// interface pointers in that order.
        /// </summary>
        void MoveObjectToIndex([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject, Int32 argIndex);
        void MoveObjectToEnd([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectToBeginning([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectBehindReference([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObjectToMove, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObjectToMove, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// The list is passed as an interface pointer, so whatever the callee adds through it lands
        /// in the caller's own list object rather than in a return value.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        void AddAllToListForSave([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// The I1 flag also carries In, which matches the default for a by-value argument.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean ObjectAttributesSame([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argG, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argSkipServerParameters);
        /// <summary>
        /// The description is a BSTR passed by reference both ways: the callee may free and replace
        /// it, and the marshaler copies the replacement back into the caller's string, alongside
        /// the Int32 result.
        /// </summary>
        Int32 ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argG, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        /// <summary>
        /// These are separate slots from SetState_IndexAtDeletion and GetState_IndexAtDeletion
        /// declared earlier with the same types; an implementation must supply both pairs.
        /// </summary>
        void SetIndexAtDeletion(Int32 argIndex);
        Int32 GetIndexAtDeletion();
        /// <summary>
        /// TLocation is returned by value, so its field layout must match on both sides.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        /// <summary>
        /// Colors cross as raw 4-byte unsigned integers with no conversion.
        /// </summary>
        UInt32 GetState_Color();
        UInt32 GetState_AreaColor();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_Selection();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_EnableDraw();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_Disabled();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_Dimmed();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_Thickened();
        Int32 GetState_OwnerPartId();
        /// <summary>
        /// A single unsigned byte, so values above 255 cannot be represented.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();
        /// <summary>
        /// The enum crosses as its underlying integer type.
        /// </summary>
        RT_Workspace.TErrorKind GetState_ErrorKind();
        UInt32 GetState_ErrorColor();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_DisplayError();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_CompilationMasked();
        byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// Takes an Int32 memory index; valid index ranges are not enforced by this declaration.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_InSelectionMemory(Int32 argMemoryIndex);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_EnableAddToHotSpots();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        Int32 GetState_UnionIndex();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_GraphicallyLocked();
        /// <summary>
        /// These setters follow the getters above in the same order, except that PopupString and
        /// ContextHelpTopicName have getters only.
        /// </summary>
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(UInt32 argColor);
        void SetState_AreaColor(UInt32 argColor);
        void SetState_Selection([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argB);
        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argB);
        void SetState_Disabled([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argB);
        void SetState_Dimmed([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argB);
        void SetState_Thickened([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argB);
        void SetState_OwnerPartId(Int32 argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        /// <summary>
        /// This string lacks In, but a by-value string is marshaled inbound by default, so it
        /// behaves like the other string setters.
        /// </summary>
        void SetState_LiveHighlightValue([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(UInt32 argValue);
        void SetState_DisplayError([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
        void SetState_ErrorString([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
        void SetState_SelectionMemoryFlags(byte argValue);
        /// <summary>
        /// Index first, then the one-byte value, matching GetState_InSelectionMemory's index
        /// argument.
        /// </summary>
        void SetState_InSelectionMemory(Int32 argMemoryIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
        void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
        void SetState_UnionIndex(Int32 argValue);
        void SetState_GraphicallyLocked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean ChangesEffectOwnerContainer();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_OwnDisableStatus();
        /// <summary>
        /// Takes no arguments, so whatever it sets comes from state the implementer already holds.
        /// </summary>
        void SetState_xSizeySize();
        /// <summary>
        /// This is a separate slot from SetState_EnableDraw, with the same one-byte argument.
        /// </summary>
        void SetEnableDraw([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argB);
        /// <summary>
        /// TCoordRect is returned by value; HasOwnBoundingRectangle reports a one-byte result
        /// separately.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LocationString();
        rt_basic.TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// The center goes in by value followed by the rotation enum as its underlying integer.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter,Rt_Schematic. TRotationBy90 arg);
        /// <summary>
        /// MoveByXY and MoveToXY both take two Int32 values in X then Y order; native code swapping
        /// them would not be caught.
        /// </summary>
        void MoveByXY(Int32 argX, Int32 argY);
        void MoveToXY(Int32 argX, Int32 argY);
        /// <summary>
        /// Mirror takes one TLocation by value under the name argxis.
        /// </summary>
        void Mirror(rt_basic.TLocation argxis);
        /// <summary>
        /// The parameter string goes in as a BSTR and a one-byte boolean result comes back.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean SetState_FromParameters([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);
        /// <summary>
        /// Both placement calls take an input IGraphicalObject pointer.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argB);
        /// <summary>
        /// The one-byte flag comes before the location, which is passed by value.
        /// </summary>
        void SetSelectionWithHitLocation([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue, rt_basic.TLocation argLocation);
        void ShiftPositionByXY(Int32 argX, Int32 argY);
        void UpdateHighlightedSpots();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean CanDragWires();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean IsBusObject();
        /// <summary>
        /// These eight calls take no arguments and return nothing, so their effects appear only in
        /// the implementer's state.
        /// </summary>
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean CanDelete();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean Import_FromUserInPhysicalDocument();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean IsEditableInPhysicalDocument();
        /// <summary>
        /// The one-byte flag is the only argument.
        /// </summary>
        void InvalidateBoundsRect([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argWithChildren);
        /// <summary>
        /// The hash returns as a BSTR that the marshaler frees after copying.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// PushOwnerContainer returns nothing while PopOwnerContainer returns a one-byte boolean.
        /// </summary>
        void PushOwnerContainer();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean PopOwnerContainer();
        /// <summary>
        /// TSize is passed by value, and GetState_LineWidth returns the same struct.
        /// </summary>
        void SetState_LineWidth(Rt_Schematic.TSize argWidth);
        void SetState_IsSolid([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argSolid);
        /// <summary>
        /// The four setters here and the four getters after them run in the same order: line width,
        /// solid, radius, transparent.
        /// </summary>
        void SetState_Radius(Int32 argRadius);
        void SetState_Transparent([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
        Rt_Schematic.TSize GetState_LineWidth();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_IsSolid();
        Int32 GetState_Radius();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        System.Boolean GetState_Transparent();
        /// <summary>
        /// As the last two slots, new members appended after this pair leave every existing slot in
        /// place, while anything inserted earlier shifts them.
        /// </summary>
        void SetState_SecondaryRadius(Int32 argRadius);
        Int32 GetState_SecondaryRadius();
    }

}
