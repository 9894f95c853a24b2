/*
 * Declares a COM interface, based directly on IUnknown and identified by the GUID in its
 * attribute, through which callers reach a pie object. It holds a long block restating inherited
 * members, a push and pop pair, and getters and setters for radius, start and end angle, line
 * width and solid fill. For an IUnknown-based interface the runtime builds the vtable only from
 * the methods the interface itself declares, in declaration order, after the three IUnknown slots.
 * Every inherited member is therefore restated here, and each line's position is its slot number.
 * Moving, adding or removing any line sends every later call to a different method of the
 * implementing object.
 */
using System;
using System.Runtime.InteropServices;
using Rt_Schematic;
using Basic;
using rt_basic;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using RT_Workspace;

namespace SCHInterfaces
{
    /// <summary>
    /// Interface IPie
    /// </summary>
    [System.Runtime.InteropServices.Guid("1CC57049-E8E8-4FD1-8DDE-4E5E6AF0DCB1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPie : SCHInterfaces.IArc
    {
        /// <summary>
        /// The restated block begins here. The new keyword only hides the IArc declarations from
        /// C#. It is the order of these lines that must agree with the slot order the implementing
        /// object uses for IArc and its bases.
        /// </summary>
        new void SetState_GeneralField(ushort argValue);
        new void SetState_GeneralField2(ushort argValue);
        new void SetState_LongGeneralField(int argValue);
        new void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// Interface marshaling passes the argument's IGraphicalObject interface pointer obtained
        /// by the runtime. A null argument arrives as a null pointer.
        /// </summary>
        new void SetState_GraphicalObjectField([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);
        /// <summary>
        /// UnmanagedType.I1 sends the bool as a single byte, 1 for true and 0 for false. Without it
        /// the default is a four-byte Win32 BOOL, and the callee would read a different argument
        /// size than it expects. The same holds for every I1 parameter and return below.
        /// </summary>
        new void SetState_IsAccessible([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// An [In] BStr makes the marshaler allocate a BSTR copy of the string for the call and
        /// release it afterwards, so the callee does not own it. A null string goes across as a
        /// null BSTR.
        /// </summary>
        new void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        new void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        new void SetState_IndexInSheetForSave(int argValue);
        new void SetState_OwnerIndexForSave(int argValue);
        new void SetState_OwnerIndexForSaveAdditionalList([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        new void SetState_IndexAtDeletion(int argValue);
        new void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);
        new Rt_Schematic.TObjectId GetState_ObjectId();
        /// <summary>
        /// Interface returns hand back a COM pointer that the runtime wraps in a managed object
        /// usable as IBasicContainer. A null pointer comes back as null, which applies to each of
        /// these container getters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.IBasicContainer GetState_Original();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.IBasicContainer GetState_Container();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.IBasicContainer GetState_OriginalContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.IBasicContainer GetState_TopMostContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsInContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
        new int GetState_ParameterCount();
        /// <summary>
        /// BStr returns are allocated by the callee. The marshaler copies each into a managed
        /// string and frees the native BSTR, so callers never release it themselves.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ParameterString();
        new ushort GetState_GeneralField();
        new ushort GetState_GeneralField2();
        new int GetState_LongGeneralField();
        new int GetState_LongGeneralField2();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsAccessible();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_TextForFindReplace();
        new int GetState_IndexInSheetForSave();
        new int GetState_OwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_OwnerIndexForSaveAdditionalList();
        new int GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IgnoreOnLoad();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsEditable();
        new void SetState_IgnoreOnLoad([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_Handle();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();
        new void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argCopyContainer);
        new void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        new void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        new int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        new void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        new void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        new void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argi);
        new void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)]
        new bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        new void DeleteAll();
        new void FreeAllContainedObjects();
        /// <summary>
        /// The ref passes the address of the caller's TObjectSet, and [In] stops a marshaled copy
        /// from being written back. If the struct needs conversion, any callee change is lost; a
        /// blittable struct is pinned instead, and changes land directly in argObjectSet.
        /// </summary>
        new void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
        /// <summary>
        /// Enum arguments such as argUnit travel as their underlying integer value, and the two
        /// bools after it as single bytes.
        /// </summary>
        new void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [In, MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [In, MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// The two AddParameter overloads are separate slots in declaration order. C# picks one by
        /// its arguments, but the slot it calls is fixed by which line it is on.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.ISchParameter AddParameter();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);
        new void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchParameter argParameter);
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
        new void IncrementString([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [In, MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        new void ResetUniqueIds();
        new int ObjectsCount();
        new int ObjectsCount_AllLevels();
        new void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argIndex);
        new void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        new void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        new void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
        new void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
        new void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// These three list methods return void, so anything they produce reaches the caller
        /// through the list objects passed in. The callee works on the caller's own list objects
        /// through their interface pointers, not on copies.
        /// </summary>
        new void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        new void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        new void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        [return: MarshalAs(UnmanagedType.I1)]
        new bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// argDiffDescription is an in-out BSTR: the current text is sent, and the callee may free
        /// and replace it. Whatever the callee leaves is copied back into the variable and the
        /// native string freed, while the int result is returned separately.
        /// </summary>
        new int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        new void ExportToDebug();
        new void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        new void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        new SCHInterfaces.ISchDocument GetOwnerDocumentExt();
        new void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argSourceContainer);
        new void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        new void SetIndexAtDeletion(int argIndex);
        new int GetIndexAtDeletion();
        /// <summary>
        /// Structs such as TLocation, and TCoordRect below, cross by value, so their managed layout
        /// has to match the layout the implementing object uses.
        /// </summary>
        new rt_basic.TLocation GetState_Location();
        new uint GetState_Color();
        new uint GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Dimmed();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Thickened();
        new int GetState_OwnerPartId();
        new byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_PopupString();
        /// <summary>
        /// TErrorKind comes back as its underlying integer and is converted to the enum without any
        /// range check, so an undefined value arrives unchanged.
        /// </summary>
        new RT_Workspace.TErrorKind GetState_ErrorKind();
        new uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_CompilationMasked();
        new byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// GetState_InSelectionMemory and its setter take the memory index as a plain int, and
        /// nothing in these declarations bounds it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InSelectionMemory(int argMemoryIndex);
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ContextHelpTopicName();
        new int GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_GraphicallyLocked();
        new void SetState_Location(rt_basic.TLocation argLocation);
        new void SetState_Color(uint argColor);
        new void SetState_AreaColor(uint argColor);
        new void SetState_Selection([In, MarshalAs(UnmanagedType.I1)] bool argB);
        new void SetState_EnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argB);
        new void SetState_Disabled([In, MarshalAs(UnmanagedType.I1)] bool argB);
        new void SetState_Dimmed([In, MarshalAs(UnmanagedType.I1)] bool argB);
        new void SetState_Thickened([In, MarshalAs(UnmanagedType.I1)] bool argB);
        new void SetState_OwnerPartId(int argValue);
        new void SetState_OwnerPartDisplayMode(byte argValue);
        new void SetState_LiveHighlightValue([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        new void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        new void SetState_ErrorColor(uint argValue);
        new void SetState_DisplayError([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        new void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        new void SetState_CompilationMasked([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        new void SetState_SelectionMemoryFlags(byte argValue);
        new void SetState_InSelectionMemory(int argMemoryIndex, [In, MarshalAs(UnmanagedType.I1)] bool argValue);
        new void SetState_EnableAddToHotSpots([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        new void SetState_UnionIndex(int argValue);
        new void SetState_GraphicallyLocked([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_OwnDisableStatus();
        new void SetState_xSizeySize();
        new void SetEnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argB);
        new Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool HasOwnBoundingRectangle();
        new void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_LocationString();
        new rt_basic.TLocation GetState_CenterLocation();
        new void ResetErrorFields();
        /// <summary>
        /// RotateBy90, Mirror and the move and shift methods return nothing, so any change they
        /// make to the position is seen only through later getters such as GetState_Location.
        /// </summary>
        new void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        new void MoveByXY(int argX, int argY);
        new void MoveToXY(int argX, int argY);
        new void Mirror(rt_basic.TLocation argxis);
        [return: MarshalAs(UnmanagedType.I1)]
        new bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
        new void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
        new void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
        new void SetState_SelectionFlag([In, MarshalAs(UnmanagedType.I1)] bool argB);
        new void SetSelectionWithHitLocation([In, MarshalAs(UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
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
        /// <summary>
        /// GetHash is the last restated slot. The members after it are declared without new.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetHash();

        /// <summary>
        /// PushOwnerContainer and PopOwnerContainer are declared without new, so they are IPie's
        /// own slots immediately after GetHash. PopOwnerContainer reports its result as a one-byte
        /// bool.
        /// </summary>
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        /// <summary>
        /// Getters come first and setters after, and that grouping is part of the slot layout:
        /// putting each getter beside its setter would renumber them. Radius is an int and the
        /// angles are doubles, all passed by value, and the declarations place no range on any of
        /// them.
        /// </summary>
        int GetState_Radius();
        double GetState_StartAngle();
        double GetState_EndAngle();
        /// <summary>
        /// TSize is returned by value, so the same layout rule as for TLocation applies.
        /// </summary>
        Rt_Schematic.TSize GetState_LineWidth();
        void SetState_Radius(int argRadius);
        void SetState_StartAngle(double argAngle);
        void SetState_EndAngle(double argAngle);
        void SetState_LineWidth(Rt_Schematic.TSize argSize);
        /// <summary>
        /// IsSolid is the last pair of slots, and its bool crosses as one byte in both directions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();
        void SetState_IsSolid([In, MarshalAs(UnmanagedType.I1)] bool argB);
    }
}
