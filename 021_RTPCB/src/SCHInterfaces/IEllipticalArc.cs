/*
 * Declares the COM view of an elliptical-arc schematic object, so managed code can call a native
 * implementation through its vtable. The interface is IUnknown-based, so each method is bound by
 * its slot position, counted in declaration order after the three IUnknown methods, and not by its
 * name. The members of IArc, IGraphicalObject and IBasicContainer are declared again here because
 * COM interop lays out only the methods declared on this interface itself. The arc-specific
 * radius, angle, line-width and secondary-radius accessors come last. Strings cross as BSTRs and
 * bools as single bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    // IEllipticalArc
    [ComVisible(true)]
    [Guid("48291E9A-3464-4CB5-A488-C294779298FE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEllipticalArc : IArc, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// Slot order is the contract with the native object. Inserting, removing or reordering any
        /// member here shifts every later slot, so calls would reach the wrong native method with
        /// no compile-time error.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        void SetState_GeneralField2(ushort argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// Interface-typed arguments travel as COM interface pointers. A managed object is exposed
        /// through a COM-callable wrapper, and an object that came from COM is handed back as its
        /// own pointer.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// UnmanagedType.I1 marshals the bool as one byte. Without it the default is a four-byte
        /// Win32 BOOL, and the two sides would disagree on the argument's width.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// An [In] BStr argument sends a BSTR copy of the managed string, which the marshaler frees
        /// after the call. Anything the callee does to that copy is not seen by the caller.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        /// <summary>
        /// The parameter is named argS rather than argValue, but the name has no effect on the slot
        /// or the marshaling.
        /// </summary>
        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// A struct return such as TObjectId is copied by value out of the native call. Its managed
        /// layout has to match the native layout field for field.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// Interface returns arrive as runtime-callable wrappers, and a null native pointer comes
        /// back as null. Callers of these container getters need a null check before using the
        /// result.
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
        ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        int GetState_ParameterCount();

        /// <summary>
        /// A BStr return is allocated by the callee, copied into a managed string, and then freed
        /// by the marshaler. The caller never owns the native buffer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();

        /// <summary>
        /// Getters and setters for one field do not sit next to each other in slot order. Both must
        /// stay exactly where they are, even when grouping them would read better.
        /// </summary>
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

        /// <summary>
        /// Each of these three replicate methods returns an interface pointer in its own slot. The
        /// names differ only in suffix, so a mix-up while editing would silently swap native calls.
        /// </summary>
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
        /// The TObjectSet struct is passed by reference and marked [In]. This tells the marshaler
        /// the value flows into the call, so it does not copy a marshaled copy back out.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// Both flags use one-byte bools, and argUnit crosses as the integer value of the enum.
        /// That enum's values have to match the native enumeration.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// COM has no overloading, so the two AddParameter overloads take separate consecutive
        /// slots in the order written. Swapping them would swap which native method each call
        /// reaches.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);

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
        /// The list argument is an interface pointer, so the callee works on the caller's own list
        /// object rather than a copy of it.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// The two lists are separate parameters. Passing the same list object for both would hand
        /// the callee one object under two roles.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// The ref BStr string is marshaled both ways. The caller's current string goes in as a
        /// BSTR, and whatever BSTR the callee leaves in that slot replaces it on return. The int
        /// result is returned separately from this text.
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
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// TLocation is returned and passed by value as a struct. Changes the callee makes to a
        /// passed location do not flow back to the caller.
        /// </summary>
        rt_basic.TLocation GetState_Location();

        /// <summary>
        /// Colors cross as plain 32-bit unsigned values with no conversion in either direction.
        /// Their bit meaning is set only by the native side.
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

        RT_Workspace.TErrorKind GetState_ErrorKind();

        uint GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        byte GetState_SelectionMemoryFlags();

        /// <summary>
        /// The memory index is passed straight through as a 32-bit int. No range check happens on
        /// the managed side, so any bounds rule is enforced natively, if at all.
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

        /// <summary>
        /// This setter takes the same index as GetState_InSelectionMemory, plus a one-byte bool.
        /// Keep both index parameters in the same int form.
        /// </summary>
        void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UnionIndex(int argValue);

        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();

        /// <summary>
        /// This method has no arguments and no return value, so nothing about its effect is visible
        /// through this declaration. Only the native implementation decides what it changes.
        /// </summary>
        void SetState_xSizeySize();

        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// TCoordRect is returned by value. Its layout must match the native rectangle, or every
        /// coordinate read from it is shifted.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        rt_basic.TLocation GetState_CenterLocation();

        void ResetErrorFields();

        /// <summary>
        /// The center goes in as a TLocation struct and the rotation step as an enum value. Both
        /// are copied into the call.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

        /// <summary>
        /// Both coordinates are 32-bit ints passed by value. The same holds for MoveToXY and
        /// ShiftPositionByXY, whose slots differ only by position.
        /// </summary>
        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void Mirror(rt_basic.TLocation argxis);

        /// <summary>
        /// The parameter string is sent as a BSTR, and the one-byte bool result reports the native
        /// outcome.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);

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

        /// <summary>
        /// The hash comes back as a BSTR string. Its format is produced entirely by the native
        /// implementation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        void PushOwnerContainer();

        /// <summary>
        /// PopOwnerContainer returns a one-byte bool. PushOwnerContainer, declared just before it,
        /// returns nothing, so the caller learns about state only through this result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        /// <summary>
        /// Radii are 32-bit ints, while the start and end angles are doubles, so they cross as
        /// eight-byte floating values with no unit conversion.
        /// </summary>
        int GetState_Radius();

        double GetState_StartAngle();

        double GetState_EndAngle();

        /// <summary>
        /// The line width uses the TSize type in both directions, passed by value. Its getter and
        /// setter must keep the same type.
        /// </summary>
        Rt_Schematic.TSize GetState_LineWidth();

        void SetState_Radius(int argRadius);

        void SetState_StartAngle(double argAngle);

        void SetState_EndAngle(double argAngle);

        void SetState_LineWidth(Rt_Schematic.TSize argSize);

        /// <summary>
        /// SecondaryRadius sits in the final two slots. Any new member has to match the native
        /// order, and appending after it is the only change that leaves every earlier slot in
        /// place.
        /// </summary>
        int GetState_SecondaryRadius();

        void SetState_SecondaryRadius(int argRadius);
    }
}
