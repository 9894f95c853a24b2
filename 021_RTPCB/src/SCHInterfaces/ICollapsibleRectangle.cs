/*
 * Declares a COM-visible interface that gathers, in one IUnknown-based vtable, its own state
 * accessors plus the members it inherits from IRectangle, IGraphicalObject and IBasicContainer.
 * .NET COM interop builds an interface's vtable only from the members that interface itself
 * declares, so inherited members reach native callers only by being declared again here, which is
 * what the many `new` members do. The order of the declarations is the slot order that native
 * callers rely on. The MarshalAs attributes fix each parameter's and return value's native form:
 * one-byte booleans, BSTR strings and interface pointers.
 */
using System;
using System.Runtime.InteropServices;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;
using Basic;
using rt_basic;

namespace SCHInterfaces
{
    /// <summary>
    /// The GUID is the interface ID that COM callers pass to QueryInterface to obtain this vtable.
    /// InterfaceIsIUnknown makes the table start with the three IUnknown slots (QueryInterface,
    /// AddRef, Release), followed by the members below in source order, with no IDispatch entries.
    /// Late-bound callers therefore cannot reach these members by name. Changing the GUID, or
    /// inserting, removing or reordering a member, shifts slots that already-built callers index by
    /// position.
    /// </summary>
    [Guid("9C9115FE-4C86-4EA9-8AA9-ED383BEEA694")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICollapsibleRectangle : IRectangle, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// This first declared member takes the slot directly after the IUnknown entries. Because
        /// no member here uses PreserveSig, each native slot returns an HRESULT, and any declared
        /// return value travels as a trailing out parameter. Failures are translated between
        /// HRESULTs and exceptions at the boundary. The ushort crosses as a 16-bit unsigned value,
        /// and the int-valued members that follow cross as 32-bit signed values.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        void SetState_GeneralField2(ushort argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// UnmanagedType.Interface passes the object as a COM interface pointer of the declared
        /// interface type. A null reference crosses as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// UnmanagedType.I1 marshals the bool as a single byte (zero false, nonzero true). Without
        /// it, COM interop would use a two-byte VARIANT_BOOL, so both sides must agree on this
        /// one-byte form.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The string crosses as a BSTR built for the duration of the call. [In] keeps the
        /// marshaler from copying anything back, and a null string crosses as a null BSTR.
        /// </summary>
        void SetState_Text([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        /// <summary>
        /// The parameter name differs from the argValue used elsewhere, but COM binds by slot
        /// position, so only exported type information sees the name.
        /// </summary>
        void SetState_UniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argS);

        TObjectId GetState_ObjectId();

        /// <summary>
        /// `new` marks a member that some base interface also declares with this signature.
        /// Declaring it again here gives it its own slot in this interface's vtable. The result
        /// comes back as an interface pointer, or null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IBasicContainer GetState_Original();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IBasicContainer GetState_Container();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IBasicContainer GetState_OriginalContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IBasicContainer GetState_TopMostContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IBasicContainer GetState_OriginalTopMostContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsInContainer();

        /// <summary>
        /// The name goes in as an [In] BSTR, and the result comes back as an interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new ISchParameter GetState_ParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argName);

        /// <summary>
        /// Members without MarshalAs, such as this int, use the default blittable mapping, so the
        /// value is passed through unchanged.
        /// </summary>
        new int GetState_ParameterCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ParameterString();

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
        new IGraphicalObject GetState_GraphicalContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IgnoreOnLoad();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditable();

        /// <summary>
        /// This setter sits among getters. Grouping members by kind would change slot numbers, so
        /// moves are limited to places where no caller depends on the layout.
        /// </summary>
        new void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_UniqueId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_Handle();

        /// <summary>
        /// Each of the three members from here returns an interface pointer and takes no arguments.
        /// The `new` keyword tells us only that a base interface declares the same signature.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IBasicContainer I_Replicate_ForgetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IBasicContainer I_Replicate_TransferOriginal();

        /// <summary>
        /// Each container-typed argument from here on is marked [In], so the marshaler passes the
        /// interface pointer in and never writes a different pointer back.
        /// </summary>
        new void I_RestoreFromCopy([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        new void I_CopyTo_ForgetOriginal([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        new void I_CopyTo_KeepOriginal([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        new int I_IndexOfObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        new void AddContainedObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        new void RemoveContainedObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// The object is passed together with a plain 32-bit position, argi. No range is enforced
        /// at this declaration level; any limits belong to the implementing class.
        /// </summary>
        new void InsertObjectAt([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer
            argObject, int argi);

        new void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsContainedIn([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool ContainsAsFieldObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        new void DeleteAll();

        new void FreeAllContainedObjects();

        /// <summary>
        /// The struct is passed by reference, so native code receives a pointer. [In] tells the
        /// marshaler to copy data only inward; if TObjectSet needs copying, changes the callee
        /// makes do not return to the caller's variable.
        /// </summary>
        new void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

        /// <summary>
        /// The two flags each cross as one byte. The TUnitSystem value uses its default mapping.
        /// </summary>
        new void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISchParameter AddParameter();

        /// <summary>
        /// COM has no overloading by name, so type library export gives this second AddParameter a
        /// suffixed name. Calls still resolve by slot, and this overload occupies the slot after
        /// the parameterless one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new ISchParameter AddParameter(TParameterType argParamType, [In] [MarshalAs(UnmanagedType.BStr)] string argName, [In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        new void RemoveParameter([In] [MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool Import_FromUser();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool Import_FromUser_ReadOnly();

        new void PreProcess_Import_FromUser();

        new void PostProcess_Import_FromUser();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_IdentifierString();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_DescriptionString();

        /// <summary>
        /// Both strings go in as read-only BSTRs, and the flag crosses as a single byte.
        /// </summary>
        new void IncrementString([In] [MarshalAs(UnmanagedType.BStr)] string argIncStringA,
            [In] [MarshalAs(UnmanagedType.BStr)] string argIncStringB,
            [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

        new void ResetUniqueIds();

        new int ObjectsCount();

        new int ObjectsCount_AllLevels();

        new void MoveObjectToIndex([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer
            argObject, int argIndex);

        new void MoveObjectToEnd([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer
            argObject);

        new void MoveObjectToBeginning([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer
            argObject);

        new void MoveObjectBehindReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer
            argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        new void MoveObjectBeforeReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer
            argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        new void SetOwnerContainerForFieldObjects();

        new void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        new void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

        new void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In] [MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// `ref string` with BStr makes the description an in/out BSTR: the caller's string goes
        /// in, and the callee's string is copied back into argDiffDescription afterwards. The int
        /// result travels as the HRESULT-wrapped return value.
        /// </summary>
        new int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer
            argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

        new void ExportToDebug();

        new void SetOwnerContainerFor([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        new void BeforeRemoveAsContainedObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISchDocument GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISchDocument GetOwnerDocumentExt();

        new void CopyUniqueIds([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

        new void DestroyObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISchDataContainer GetSchDataContainer();

        new void SetIndexAtDeletion(int argIndex);

        new int GetIndexAtDeletion();

        /// <summary>
        /// Getters declared without `new` still get their own slots here. A base interface may also
        /// declare them, but nothing here shows it.
        /// </summary>
        TLocation GetState_Location();

        /// <summary>
        /// The color values cross as unsigned 32-bit integers. The marshaler applies no color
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
        /// The index goes in as a 32-bit int, and the answer comes back as a one-byte bool.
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
        /// The setters from here redeclare base members with `new` and follow the getters above in
        /// slot order.
        /// </summary>
        new void SetState_Location(TLocation argLocation);

        new void SetState_Color(uint argColor);

        new void SetState_AreaColor(uint argColor);

        new void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_Thickened([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_OwnerPartId(int argValue);

        new void SetState_OwnerPartDisplayMode(byte argValue);

        new void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_ErrorKind(TErrorKind argValue);

        new void SetState_ErrorColor(uint argValue);

        new void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_ErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_SelectionMemoryFlags(byte argValue);

        /// <summary>
        /// Two arguments, a 32-bit index and a one-byte flag, are passed in that order.
        /// </summary>
        new void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_UnionIndex(int argValue);

        new void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool ChangesEffectOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_OwnDisableStatus();

        new void SetState_xSizeySize();

        new void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// This getter has no `new`, unlike the HasOwnBoundingRectangle declaration after it. The
        /// keyword affects only C# name hiding, not the slot each member receives.
        /// </summary>
        TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool HasOwnBoundingRectangle();

        new void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_LocationString();

        new TLocation GetState_CenterLocation();

        new void ResetErrorFields();

        /// <summary>
        /// TLocation and TRotationBy90 are passed by value with their default mappings. Their field
        /// layouts must match what native callers expect.
        /// </summary>
        new void RotateBy90(TLocation argCenter, TRotationBy90 arg);

        new void MoveByXY(int argX, int argY);

        new void MoveToXY(int argX, int argY);

        new void Mirror(TLocation argxis);

        /// <summary>
        /// The parameters string crosses as a BSTR, and the bool result crosses as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

        new void InitiatePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        new void FinalizePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        new void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);

        new void ShiftPositionByXY(int argX, int argY);

        new void UpdateHighlightedSpots();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool CanDragWires();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsBusObject();

        new void MarkFontEntryInFontTable();

        new void MarkStyleEntryInStyleTable();

        new void AfterUndoRedoPlace();

        new void AfterUndoRedoModify();

        new void AfterUndoRedoDelete();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool CanDelete();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool Import_FromUserInPhysicalDocument();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsEditableInPhysicalDocument();

        new void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetHash();

        new void PushOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool PopOwnerContainer();

        /// <summary>
        /// The rectangle geometry members from here are all redeclared with `new`, so a base
        /// interface declares each of them. Their positions must stay after every member above.
        /// </summary>
        new void SetState_Corner(TLocation argLocation);

        new void SetState_LineStyle(TLineStyle argValue);

        new void SetState_LineWidth(TSize argSize);

        new void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argB);

        new TLocation GetState_Corner();

        new TLineStyle GetState_LineStyle();

        new TSize GetState_LineWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsSolid();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Transparent();

        /// <summary>
        /// A new member appended after the last declaration keeps every existing slot offset
        /// intact. A member inserted anywhere above shifts all the slots that follow it.
        /// </summary>
        new void SetState_Collapsed([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Collapsed();

        /// <summary>
        /// As the final member, this holds the last vtable slot. The TCoordRect result is returned
        /// through the retval out parameter that the HRESULT signature adds.
        /// </summary>
        new TCoordRect GetState_CollapseButtonRectangle();
    }
}
