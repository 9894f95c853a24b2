/*
 * Declares a COM interface through which managed code reaches a note object: a text frame on a
 * sheet that adds author, collapsed and hidden state to rectangle, text-frame and container
 * members. The interface holds no code. Callers receive an implementation as a COM interface
 * pointer and call it slot by slot. Most state is exposed as matching GetState_ and SetState_
 * pairs. The remaining methods handle copying and replication, contained objects and parameters,
 * moving and rotating, selection, error display and undo notifications. Strings cross as BSTRs,
 * booleans as single bytes, and objects as interface pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace SCHInterfaces
{
    /// <summary>
    /// The Guid is the interface ID passed to QueryInterface, so changing it stops native objects
    /// from answering to this type. InterfaceIsIUnknown makes calls early-bound through the vtable
    /// only, with no IDispatch, so each method's slot is fixed by its position in this list. .NET
    /// interop does not lay out members of the listed base interfaces ahead of these. Any member
    /// that must be callable through this pointer therefore has to be declared here in its native
    /// position. Adding, removing or reordering a line shifts every later slot, and the call then
    /// reaches a different native method.
    /// </summary>
    [Guid("410292BF-DC28-432B-9EE0-61704063B74B"),InterfaceType(ComInterfaceType.InterfaceIsIUnknown),ComVisible(true)]
    public interface IFSMNote : INote, ITextFrame, IRectangle, IGraphicalObject, IBasicContainer
    {
        /* _Methods_ */
        void SetState_GeneralField([In] UInt16 argValue);
        /// <summary>
        /// No [PreserveSig] appears in this interface, so each method's native form returns an
        /// HRESULT. A managed return value is carried as a trailing out argument, and a failure
        /// HRESULT is raised as an exception instead of being returned. UInt16 setters accept only
        /// 0 to 65535, so larger values have to go through the Int32 variants.
        /// </summary>
        void SetState_GeneralField2([In] UInt16 argValue);
        void SetState_LongGeneralField([In] Int32 argValue);
        void SetState_LongGeneralField2([In] Int32 argValue);
        /// <summary>
        /// Interface arguments travel as COM interface pointers, and passing null sends a null
        /// pointer.
        /// </summary>
        void SetState_GraphicalObjectField([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// UnmanagedType.I1 marshals the bool as one byte rather than the four-byte Win32 BOOL that
        /// interop uses by default. The native side must read exactly one byte, and the same holds
        /// for every bool marked I1 in this interface.
        /// </summary>
        void SetState_IsAccessible([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// For an input BStr, the marshaler allocates a BSTR copy of the managed string for the
        /// duration of the call and frees it afterwards. Returned BSTRs are converted to managed
        /// strings and then freed by the marshaler.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_IndexInSheetForSave([In] Int32 argValue);
        void SetState_OwnerIndexForSave([In] Int32 argValue);
        void SetState_OwnerIndexForSaveAdditionalList([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion([In] Int32 argValue);
        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] String argS);
        Rt_Schematic.TObjectId GetState_ObjectId();
        /// <summary>
        /// Returned interface pointers are wrapped in runtime callable wrappers, and a null pointer
        /// comes back as null. These five container getters are separate slots even though they
        /// share a return type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_Original();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_Container();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_OriginalContainer();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_TopMostContainer();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_OriginalTopMostContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsInContainer();
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] String argName);
        Int32 GetState_ParameterCount();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_ParameterString();
        UInt16 GetState_GeneralField();
        UInt16 GetState_GeneralField2();
        Int32 GetState_LongGeneralField();
        Int32 GetState_LongGeneralField2();
        [return: MarshalAs(UnmanagedType.Interface)] IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsAccessible();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_TextForFindReplace();
        Int32 GetState_IndexInSheetForSave();
        Int32 GetState_OwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_OwnerIndexForSaveAdditionalList();
        Int32 GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)] IGraphicalObject GetState_GraphicalContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IgnoreOnLoad();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsEditable();
        void SetState_IgnoreOnLoad([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_Handle();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_TransferOriginal();
        void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        Int32 I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] Int32 argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)] bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)] bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The struct is passed by reference, but [In] stops the marshaler from copying it back. If
        /// TObjectSet is blittable, it is pinned and the callee works on the caller's memory. If it
        /// is not blittable, changes made by the callee are not seen by the caller.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
        void SetState_Default([In] Rt_Schematic.TUnitSystem argUnit, [In, MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [In, MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter AddParameter();
        /// <summary>
        /// The two AddParameter overloads occupy two separate vtable slots in declaration order. C#
        /// chooses between them by argument list, while the native side sees two distinct entries.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter AddParameter([In] Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] String argName, [In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
        [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser();
        [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_DescriptionString();
        void IncrementString([In, MarshalAs(UnmanagedType.BStr)] String argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] String argIncStringB, [In, MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        Int32 ObjectsCount();
        Int32 ObjectsCount_AllLevels();
        void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] Int32 argIndex);
        void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// argList carries no direction attribute, so interop treats the interface pointer as input
        /// only. Any results must come back through the list object itself, because the reference
        /// is never replaced.
        /// </summary>
        void GetIteratedObjects([In] Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// Both lists are passed in as interface pointers; neither is returned, so the caller must
        /// create them first.
        /// </summary>
        void AddAllToListForSave([In, MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [In, MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        [return: MarshalAs(UnmanagedType.I1)] bool ObjectAttributesSame([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// [In, Out] ref sends the caller's string as a BSTR and assigns whatever BSTR the callee
        /// leaves there back to the caller's variable. A null string goes in as a null BSTR. The
        /// Int32 result is returned separately from the description text.
        /// </summary>
        Int32 ReportAttributesDifferences([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [In, Out, MarshalAs(UnmanagedType.BStr)] ref String argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)] ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)] ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)] RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        /// <summary>
        /// SetIndexAtDeletion and GetIndexAtDeletion are separate slots from the
        /// SetState_IndexAtDeletion and GetState_IndexAtDeletion pair declared earlier. Both pairs
        /// must stay where they are for the vtable to line up.
        /// </summary>
        void SetIndexAtDeletion(Int32 argIndex);
        Int32 GetIndexAtDeletion();
        rt_basic.TLocation GetState_Location();
        /// <summary>
        /// Colors cross as raw unsigned 32-bit values with no conversion on the managed side.
        /// </summary>
        UInt32 GetState_Color();
        UInt32 GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Dimmed();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Thickened();
        Int32 GetState_OwnerPartId();
        Byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_PopupString();
        RT_Workspace.TErrorKind GetState_ErrorKind();
        UInt32 GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_CompilationMasked();
        Byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// The memory index is a plain Int32, and nothing in the signature limits its range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InSelectionMemory([In] Int32 argMemoryIndex);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_ContextHelpTopicName();
        Int32 GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_GraphicallyLocked();
        /// <summary>
        /// TLocation is passed by value, so the struct is copied onto the call. Its managed layout
        /// must match the native one for the fields to land correctly.
        /// </summary>
        void SetState_Location([In] rt_basic.TLocation argLocation);
        void SetState_Color([In] UInt32 argColor);
        void SetState_AreaColor([In] UInt32 argColor);
        void SetState_Selection([In, MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([In, MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([In, MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Thickened([In, MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId([In] Int32 argValue);
        void SetState_OwnerPartDisplayMode([In] Byte argValue);
        void SetState_LiveHighlightValue([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_ErrorKind([In] RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor([In] UInt32 argValue);
        void SetState_DisplayError([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_CompilationMasked([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags([In] Byte argValue);
        void SetState_InSelectionMemory([In] Int32 argMemoryIndex, [In, MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex([In] Int32 argValue);
        void SetState_GraphicallyLocked([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        void SetEnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argB);
        /// <summary>
        /// Struct results come back through the hidden out argument that the HRESULT transform
        /// adds, so TCoordRect's layout must also match the native definition.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)] bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_LocationString();
        rt_basic.TLocation GetState_CenterLocation();
        void ResetErrorFields();
        void RotateBy90([In] rt_basic.TLocation argCenter, [In] Rt_Schematic.TRotationBy90 arg);
        void MoveByXY([In] Int32 argX, [In] Int32 argY);
        void MoveToXY([In] Int32 argX, [In] Int32 argY);
        void Mirror([In] rt_basic.TLocation argxis);
        [return: MarshalAs(UnmanagedType.I1)] bool SetState_FromParameters([In, MarshalAs(UnmanagedType.BStr)] String argParameters);
        /// <summary>
        /// Initiate and Finalize each take the graphical object being placed. Nothing in the
        /// signatures links a pair of calls, so keeping them matched is up to the caller.
        /// </summary>
        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([In, MarshalAs(UnmanagedType.I1)] bool argB);
        void SetSelectionWithHitLocation([In, MarshalAs(UnmanagedType.I1)] bool argValue, [In] rt_basic.TLocation argLocation);
        void ShiftPositionByXY([In] Int32 argX, [In] Int32 argY);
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
        void InvalidateBoundsRect([In, MarshalAs(UnmanagedType.I1)] bool argWithChildren);
        [return: MarshalAs(UnmanagedType.BStr)] String GetHash();
        /// <summary>
        /// Push and Pop share no token in their signatures, so balancing them is left to the
        /// caller. Only Pop reports a result.
        /// </summary>
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool PopOwnerContainer();
        /// <summary>
        /// Corner, line style, line width, solidity and transparency form the rectangle part of the
        /// contract, each exposed as a setter followed later by its getter.
        /// </summary>
        void SetState_Corner([In] rt_basic.TLocation argLocation);
        void SetState_LineStyle([In] Rt_Schematic.TLineStyle argValue);
        void SetState_LineWidth([In] Rt_Schematic.TSize argSize);
        void SetState_IsSolid([In, MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Transparent([In, MarshalAs(UnmanagedType.I1)] bool argB);
        rt_basic.TLocation GetState_Corner();
        Rt_Schematic.TLineStyle GetState_LineStyle();
        Rt_Schematic.TSize GetState_LineWidth();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsSolid();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Transparent();
        /// <summary>
        /// Font, text colour, alignment, wrapping, border, clipping, encoded text and margin make
        /// up the text-frame state. The encoded text is a separate BSTR slot from the plain text
        /// set earlier.
        /// </summary>
        void SetState_FontId([In] Int32 argValue);
        void SetState_TextColor([In] UInt32 argValue);
        void SetState_Alignment([In] Rt_Schematic.THorizontalAlign argValue);
        void SetState_WordWrap([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowBorder([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ClipToRect([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EncodedText([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_TextMargin([In] Int32 argValue);
        Int32 GetState_FontId();
        UInt32 GetState_TextColor();
        Rt_Schematic.THorizontalAlign GetState_Alignment();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_WordWrap();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_ShowBorder();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_ClipToRect();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_EncodedText();
        Int32 GetState_TextMargin();
        /// <summary>
        /// The frame size is computed against the view interface passed in, so a view has to be
        /// supplied for each call.
        /// </summary>
        void CalculateFrameSize([In, MarshalAs(UnmanagedType.Interface)] ISCH_GraphicalViewInterface argGraphicalInterface);
        /// <summary>
        /// Author, collapsed state, the collapse button rectangle and hidden state are the note's
        /// own members, declared after those shared with the rectangle and text frame.
        /// </summary>
        void SetState_Author([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_Collapsed([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_Author();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Collapsed();
        Basic.TCoordRect GetState_CollapseButtonRectangle();
        /// <summary>
        /// GetText is a separate slot from GetState_Text and GetState_TextForFindReplace, and the
        /// three must stay distinct entries.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] String GetText();
        void SetState_IsHidden([In, MarshalAs(UnmanagedType.I1)] bool argB);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsHidden();
    };
}
