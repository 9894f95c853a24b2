/*
 * Declares a COM-visible, IUnknown-based interface for a schematic net label object, covering
 * container membership and copying, parameters, graphical state such as location, color and
 * selection, and text display state such as font, orientation and justification. The interface
 * holds no state or logic of its own: a caller gets an implementation elsewhere and calls its
 * slots directly. COM interop does not merge inherited interface members into the vtable, so every
 * method a COM client reaches through this interface has to be declared here, in slot order.
 * Strings cross as BSTR and booleans as single bytes, as the marshaling attributes set out.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.Dxp.Interfaces;
using rt_basic;
using Basic;
using Rt_Schematic;
using RT_Workspace;
using RT_Wrapper;
using RT_SafeInterfaceList;
using RT_SchDataModel;
namespace SCHInterfaces
{
    /// <summary>
    /// Being IUnknown-based rather than dispatch-based, callers bind to fixed vtable slots, so the
    /// Guid stands for this exact layout; reordering, inserting or changing any signature without a
    /// new Guid makes existing native callers reach the wrong method.
    /// </summary>
    [ComVisible(true),
    Guid("256E091C-ED2A-4ABE-8229-D0B5A9B55DCA"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
    ]
    public interface ISchNetLabel:ILabel, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// The GeneralField setters take ushort and the Long variants take int, matching the UInt16
        /// and Int32 getters further down; getters and setters are not kept side by side, because
        /// slot position, not pairing, decides where each member sits.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// UnmanagedType.Interface passes a COM interface pointer for the object, and a null
        /// reference goes across as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// I1 sends the bool as one byte instead of the default four-byte Win32 BOOL, so the
        /// implementation must read a one-byte value at this position or the flag comes out wrong.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// In with BStr sends the string as a BSTR for the duration of the call and copies nothing
        /// back; a null string arrives as a null BSTR.
        /// </summary>
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);
        TObjectId GetState_ObjectId();
        /// <summary>
        /// The container getters each return an interface pointer wrapped for managed use, and a
        /// null pointer comes back as null, so check the result before calling through it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_Original();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_Container();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_OriginalContainer();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_TopMostContainer();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_OriginalTopMostContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsInContainer();
        /// <summary>
        /// argName is input only; the parameter comes back as an interface pointer, null if the
        /// implementation returns none.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
        Int32 GetState_ParameterCount();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_ParameterString();
        UInt16 GetState_GeneralField();
        UInt16 GetState_GeneralField2();
        Int32 GetState_LongGeneralField();
        Int32 GetState_LongGeneralField2();
        [return: MarshalAs(UnmanagedType.Interface)] IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsAccessible();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_TextForFindReplace();
        Int32 GetState_IndexInSheetForSave();
        Int32 GetState_OwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_OwnerIndexForSaveAdditionalList();
        Int32 GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)] IGraphicalObject GetState_GraphicalContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IgnoreOnLoad();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsEditable();
        void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)] string GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_Handle();
        /// <summary>
        /// The three Replicate methods take no arguments and return an IBasicContainer, so whatever
        /// they produce reaches the caller only through that return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_TransferOriginal();
        void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        Int32 I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, Int32 argi);
        void RestoreOriginal();
        /// <summary>
        /// A return attribute on its own line applies to the method on the following line, the same
        /// as the inline form used elsewhere.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// ref without Out makes TObjectSet in/out: its contents go to the callee and come back
        /// after the call, so changes the implementation makes to the set are visible to the
        /// caller.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);
        /// <summary>
        /// The two flags come in the order IsNewObject, then ByDataObject; swapping them at a call
        /// site still compiles but passes each value in the other's place.
        /// </summary>
        void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// COM has no overloading, so the two AddParameter overloads take two separate vtable slots
        /// in declaration order, and the native side sees two distinct methods here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter AddParameter();
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter AddParameter(TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
        [return:MarshalAs(UnmanagedType.I1)] bool Import_FromUser();
        [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_DescriptionString();
        /// <summary>
        /// Both strings are input only and the third argument is a one-byte flag; nothing is
        /// returned, so any result lives in the object's own state.
        /// </summary>
        void IncrementString([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        Int32 ObjectsCount();
        Int32 ObjectsCount_AllLevels();
        void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, Int32 argIndex);
        void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// Returns nothing, and the list goes in as an interface pointer to one shared object, so
        /// anything the implementation adds to it is visible to the caller afterwards.
        /// </summary>
        void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        /// <summary>
        /// The old and new lists are two separate parameters in that order, and both are passed by
        /// reference to the same objects the caller holds.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        /// <summary>
        /// In on a by-value bool is already the default direction and changes nothing; the
        /// attribute still marshals as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// ref string with BStr passes the current value in as a BSTR and writes back whatever BSTR
        /// the callee leaves, so pass an initialized or null string; the Int32 result is returned
        /// separately from that description.
        /// </summary>
        Int32 ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)] ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)] ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)] ISchDataContainer GetSchDataContainer();
        void SetIndexAtDeletion(Int32 argIndex);
        Int32 GetIndexAtDeletion();
        /// <summary>
        /// TLocation is returned by value, and SetState_Location below takes the same type, so a
        /// value read here can be written back unchanged.
        /// </summary>
        TLocation GetState_Location();
        /// <summary>
        /// Colors cross as 32-bit unsigned values; this interface does not interpret their layout.
        /// </summary>
        UInt32 GetState_Color();
        UInt32 GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Dimmed();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Thickened();
        Int32 GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_PopupString();
        TErrorKind GetState_ErrorKind();
        UInt32 GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_CompilationMasked();
        byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// argMemoryIndex is a plain Int32 with no range declared here, so the implementation
        /// decides which indices are valid; SetState_InSelectionMemory takes the same index first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InSelectionMemory(Int32 argMemoryIndex);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_ContextHelpTopicName();
        Int32 GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_GraphicallyLocked();
        /// <summary>
        /// These setters follow the getter block above in the same order, except that PopupString
        /// and ContextHelpTopicName have getters but no setter here.
        /// </summary>
        void SetState_Location(TLocation argLocation);
        void SetState_Color(UInt32 argColor);
        void SetState_AreaColor(UInt32 argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Thickened([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(Int32 argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        /// <summary>
        /// No In attribute is given, but a by-value string already marshals in only, so it behaves
        /// like the other string setters.
        /// </summary>
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(TErrorKind argValue);
        void SetState_ErrorColor(UInt32 argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags(byte argValue);
        void SetState_InSelectionMemory(Int32 argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex(Int32 argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_OwnDisableStatus();
        /// <summary>
        /// Takes no arguments, so it can only work from values the object already holds.
        /// </summary>
        void SetState_xSizeySize();
        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)] bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_LocationString();
        TLocation GetState_CenterLocation();
        void ResetErrorFields();
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);
        /// <summary>
        /// MoveByXY and MoveToXY have identical signatures of two Int32 values, so swapping one for
        /// the other still compiles; only the method chosen tells them apart.
        /// </summary>
        void MoveByXY(Int32 argX, Int32 argY);
        void MoveToXY(Int32 argX, Int32 argY);
        void Mirror(TLocation argxis);
        /// <summary>
        /// The parameters arrive as one BSTR, and the bool result is a single byte like every other
        /// bool here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);
        void ShiftPositionByXY(Int32 argX, Int32 argY);
        void UpdateHighlightedSpots();
        [return: MarshalAs(UnmanagedType.I1)] bool CanDragWires();
        [return: MarshalAs(UnmanagedType.I1)] bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: MarshalAs(UnmanagedType.I1)] bool CanDelete();
        [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUserInPhysicalDocument();
        [return: MarshalAs(UnmanagedType.I1)] bool IsEditableInPhysicalDocument();
        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);
        [return: MarshalAs(UnmanagedType.BStr)] string GetHash();
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool PopOwnerContainer();
        /// <summary>
        /// The text display setters start here, and the matching getters follow as a separate
        /// block.
        /// </summary>
        void SetState_FontId(Int32 argFontId);
        void SetState_Orientation(TRotationBy90 argRotation);
        void SetState_XSize(Int32 argSize);
        void SetState_YSize(Int32 argSize);
        void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argS);
        void SetState_Justification(TTextJustification argValue);
        void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IsMouseOver([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IsDisplayStringOverridden([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_FormulaIsBeingCalculated([MarshalAs(UnmanagedType.I1)] bool argValue);
        Int32 GetState_FontId();
        Int32 GetState_SuperscriptFontId();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_SuperscriptString();
        TRotationBy90 GetState_Orientation();
        Int32 GetState_XSize();
        Int32 GetState_YSize();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_DisplayString();
        Int32 GetState_DisplayFontId();
        UInt32 GetState_DisplayColor();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_Formula();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_CalculatedValueString();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_OverrideDisplayString();
        TTextJustification GetState_Justification();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsMirrored();
        TRotationBy90 GetState_DrawOrientation();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_SuperScriptDisplayString();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_Url();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsMouseOver();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsDisplayStringOverridden();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_FormulaIsBeingCalculated();
        void UpDateFontFromOrientation();
        /// <summary>
        /// Takes an ILabel rather than this interface, so any ILabel implementation can be passed
        /// as argL.
        /// </summary>
        void CopyTo_DisplayAttributes([In, MarshalAs(UnmanagedType.Interface)] ILabel argL);
        void SetState_SuperscriptString([MarshalAs(UnmanagedType.BStr)] string argS);
        [return: MarshalAs(UnmanagedType.I1)] bool CanDisplaySuperScript();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_SimpleCalculatedString();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_FormulaFromText([In, MarshalAs(UnmanagedType.BStr)] string argText);
        [return: MarshalAs(UnmanagedType.BStr)] string GetOwnerComponentCurrentFootprint();
        [return: MarshalAs(UnmanagedType.Interface)] ISchComponent GetOwnerComponent();
        /// <summary>
        /// This is the last slot: adding methods after it leaves every earlier slot offset
        /// unchanged, while inserting anywhere above shifts all the slots that follow.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetOwnerDescription();
    }


}
