/*
 * Declares the COM contract for a harness connector object that native code calls through an
 * IUnknown vtable. The runtime builds that vtable from the three IUnknown slots followed by the
 * members declared in this body, in order, so moving, inserting or removing a member shifts every
 * later slot. The members fall into a few groups: GetState_/SetState_ accessors, operations on
 * IBasicContainer children and copies, parameter management, graphical edits, and harness-specific
 * size, side and entry settings. Strings cross as BSTRs, booleans as one-byte values and object
 * references as interface pointers, and native callers must use the same layouts.
 */
using RT_EditBuffer;
using Rt_Schematic;
using Rt_SchObjects;
using RT_SafeInterfaceList;
using rt_basic;
using RT_Workspace;
using RT_SchDataModel;
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{    
    /// <summary>
    /// The Guid is the interface ID that native code passes to QueryInterface; changing it stops
    /// existing callers from finding this interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7F02C043-3184-43FD-9F89-45BC61696260")]
    public interface ISchHarnessConnector : IRectangularEntryContainer
    {
        /// <summary>
        /// Two 16-bit and two 32-bit general values are set here and read back through the getters
        /// further down, and the widths must match the native side.
        /// </summary>
        void SetState_GeneralField(UInt16 argValue); 
        void SetState_GeneralField2(UInt16 argValue); 
        void SetState_LongGeneralField(Int32 argValue); 
        void SetState_LongGeneralField2(Int32 argValue); 
        /// <summary>
        /// The object is passed as a COM interface pointer, not as a copied value.
        /// </summary>
        void SetState_GraphicalObjectField(
            [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue); 
        void SetState_IsAccessible(
            [MarshalAs(UnmanagedType.I1)] bool argValue); 
        /// <summary>
        /// With [In], the BSTR is marshaled to the callee only; any change the callee makes does
        /// not flow back to the managed string.
        /// </summary>
        void SetState_Text(
            [MarshalAs(UnmanagedType.BStr)] [In] string argValue); 
        void SetState_TextForFindReplace(
            [MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        /// <summary>
        /// These save-index and deletion-index setters pair with the Int32 and one-byte bool
        /// getters declared further down.
        /// </summary>
        void SetState_IndexInSheetForSave(Int32 argValue); 
        void SetState_OwnerIndexForSave(Int32 argValue); 
        void SetState_OwnerIndexForSaveAdditionalList(
            [MarshalAs(UnmanagedType.I1)] bool argValue); 
        void SetState_IndexAtDeletion(Int32 argValue); 
        /// <summary>
        /// The unique ID goes in as a BSTR and is read back through GetState_UniqueId.
        /// </summary>
        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr)] [In] string argS); 

        /// <summary>
        /// TObjectId is returned by value, so its managed layout must match the native structure
        /// field for field.
        /// </summary>
        TObjectId GetState_ObjectId(); 
        /// <summary>
        /// The original, container and top-most container getters each hand back an interface
        /// pointer marshaled as IBasicContainer.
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
        /// The parameter is looked up by a BSTR name; count and combined string forms follow as
        /// separate slots.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] 
        ISchParameter GetState_ParameterByName(
            [MarshalAs(UnmanagedType.BStr)] [In] string argName); 
        Int32 GetState_ParameterCount(); 
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetState_ParameterString();
        UInt16 GetState_GeneralField(); 
        UInt16 GetState_GeneralField2(); 
        Int32 GetState_LongGeneralField(); 
        Int32 GetState_LongGeneralField2(); 
        [return: MarshalAs(UnmanagedType.Interface)] 
        IGraphicalObject GetState_GraphicalObjectField(); 
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_IsAccessible(); 
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetState_Text(); 
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetState_TextForFindReplace();
        Int32 GetState_IndexInSheetForSave(); 
        Int32 GetState_OwnerIndexForSave(); 
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_OwnerIndexForSaveAdditionalList(); 
        Int32 GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)] 
        IGraphicalObject GetState_GraphicalContainer();
        /// <summary>
        /// The IgnoreOnLoad getter and setter are not adjacent, so each keeps its own fixed slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_IgnoreOnLoad(); 
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_IsEditable(); 
        void SetState_IgnoreOnLoad(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetState_Handle();
        /// <summary>
        /// These three calls each return an IBasicContainer, unlike the copy calls below, which
        /// take the target container as an argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] 
        IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)] 
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)] 
        IBasicContainer I_Replicate_TransferOriginal(); 
        /// <summary>
        /// Copy and restore calls pass the other container in only and return nothing.
        /// </summary>
        void I_RestoreFromCopy(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argCopyContainer); 
        void I_CopyTo_ForgetOriginal(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argContainer); 
        void I_CopyTo_KeepOriginal(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argContainer); 
        /// <summary>
        /// Returns an Int32 position for the given child container.
        /// </summary>
        Int32 I_IndexOfObject(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject); 
        /// <summary>
        /// Children are added, removed or inserted at the Int32 position argi, each passed as an
        /// IBasicContainer.
        /// </summary>
        void AddContainedObject(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject); 
        void RemoveContainedObject(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject); 
        void InsertObjectAt(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject, 
            Int32 argi); 
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)] 
        bool IsContainedIn(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject ); 
        [return: MarshalAs(UnmanagedType.I1)] 
        bool ContainsAsFieldObject(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject ); 
        void DeleteAll();
        void FreeAllContainedObjects(); 
        /// <summary>
        /// The object set is passed by reference, and [In] asks for in-only marshaling of its
        /// contents.
        /// </summary>
        void RemoveAndFreeChildObjects(
            [In] ref TObjectSet argObjectSet ); 
        /// <summary>
        /// Takes the unit system plus two one-byte flags for new-object and data-object defaults.
        /// </summary>
        void SetState_Default(
            TUnitSystem argUnit, 
            [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, 
            [MarshalAs(UnmanagedType.I1)] bool argByDataObject); 
        /// <summary>
        /// The two AddParameter overloads take two consecutive vtable slots: the parameterless form
        /// first, then the typed name/value form.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] 
        ISchParameter AddParameter();
        [return: MarshalAs(UnmanagedType.Interface)] 
        ISchParameter AddParameter(
            TParameterType argParamType, 
            [MarshalAs(UnmanagedType.BStr)] [In] string argName, 
            [MarshalAs(UnmanagedType.BStr)] [In] string argValue); 
        void RemoveParameter(
            [MarshalAs(UnmanagedType.Interface)] [In] ISchParameter argParameter); 
        /// <summary>
        /// The user-import calls report their outcome as one-byte booleans; pre- and
        /// post-processing hooks are separate void slots.
        /// </summary>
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
        /// Takes two BSTR increment strings and a one-byte flag for leading-zero removal.
        /// </summary>
        void IncrementString(
            [MarshalAs(UnmanagedType.BStr)] [In] string argIncStringA, 
            [MarshalAs(UnmanagedType.BStr)] [In] string argIncStringB, 
            [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero); 
        void ResetUniqueIds();
        /// <summary>
        /// Two separate Int32 counts, one for each name's scope of contained objects.
        /// </summary>
        int ObjectsCount(); 
        int ObjectsCount_AllLevels(); 
        /// <summary>
        /// Reordering takes either an Int32 target index or a reference object to place the moved
        /// object before or after.
        /// </summary>
        void MoveObjectToIndex(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject, int argIndex); 
        void MoveObjectToEnd(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject); 
        void MoveObjectToBeginning(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject); 
        void MoveObjectBehindReference(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObjectToMove, 
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argReferenceObject); 
        void MoveObjectBeforeReference(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObjectToMove, 
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argReferenceObject); 
        void SetOwnerContainerForFieldObjects(); 
        /// <summary>
        /// The results come back by filling the caller's ISafeInterfaceList, not through a return
        /// value, so the caller supplies the list.
        /// </summary>
        void GetIteratedObjects(
            TIterationDepth argIterationDepth, 
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList); 
        /// <summary>
        /// The caller supplies both the old-objects and new-objects lists for this call to fill.
        /// </summary>
        void AddAllToListForSave(
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, 
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList); 
        void AddAllToListForSave_Additional(
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList); 
        /// <summary>
        /// Compares attributes with another container; the second flag is marshaled in only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] 
        bool ObjectAttributesSame(
            [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, 
            [MarshalAs(UnmanagedType.I1)] [In] bool argSkipServerParameters); 
        /// <summary>
        /// The description is a ref BSTR, so text flows in and the callee's text flows back, while
        /// the Int32 result is returned separately.
        /// </summary>
        Int32 ReportAttributesDifferences(
            [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, 
            [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, 
            [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription );
        void ExportToDebug(); 
        void SetOwnerContainerFor(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argContainer); 
        void BeforeRemoveAsContainedObject(); 
        /// <summary>
        /// Two distinct slots return an owning ISchDocument interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] 
        ISchDocument GetDocument(); 
        [return: MarshalAs(UnmanagedType.Interface)] 
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds(
            [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argSourceContainer); 
        void DestroyObject(); 
        [return: MarshalAs(UnmanagedType.Interface)] 
        ISchDataContainer GetSchDataContainer(); 
        /// <summary>
        /// These deletion-index accessors occupy slots separate from SetState_IndexAtDeletion and
        /// GetState_IndexAtDeletion above.
        /// </summary>
        void SetIndexAtDeletion(Int32 argIndex); 
        Int32 GetIndexAtDeletion();
        /// <summary>
        /// Colors travel as UInt32 and the location as a TLocation value whose layout must match
        /// native code.
        /// </summary>
        TLocation GetState_Location();
        UInt32 GetState_Color();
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
        Int32 GetState_OwnerPartId();
        /// <summary>
        /// The part display mode crosses as a single Byte.
        /// </summary>
        Byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetState_LiveHighlightValue(); 
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetState_PopupString();
        /// <summary>
        /// TErrorKind is marshaled as its underlying integer, so its size and values must agree
        /// with the native enum.
        /// </summary>
        TErrorKind GetState_ErrorKind();
        UInt32 GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_DisplayError(); 
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_CompilationMasked();
        Byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// Selection memory membership is queried per Int32 memory index, separately from the Byte
        /// flags getter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_InSelectionMemory(
            Int32 argMemoryIndex);
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetState_ContextHelpTopicName();
        Int32 GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_GraphicallyLocked();
        /// <summary>
        /// The setters from here follow the getter order above, except that PopupString and
        /// ContextHelpTopicName have no setter in this interface.
        /// </summary>
        void SetState_Location(
            TLocation argLocation);
        void SetState_Color(
            UInt32 argColor);
        void SetState_AreaColor(
            UInt32 argColor);
        void SetState_Selection(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Thickened(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(
            Int32 argValue);
        void SetState_OwnerPartDisplayMode(
            Byte argValue);
        void SetState_LiveHighlightValue(
            [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(
            TErrorKind argValue);
        void SetState_ErrorColor(
            UInt32 argValue);
        void SetState_DisplayError(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString(
            [MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetState_CompilationMasked(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags(
            Byte argValue);
        /// <summary>
        /// Takes the memory index and the new one-byte value together.
        /// </summary>
        void SetState_InSelectionMemory(
            Int32 argMemoryIndex,
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex(
            Int32 argValue);
        void SetState_GraphicallyLocked(
            [MarshalAs(UnmanagedType.I1)] bool argValue); 
        [return: MarshalAs(UnmanagedType.I1)] 
        bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_OwnDisableStatus();
        void SetState_xSizeySize(); 
        /// <summary>
        /// SetEnableDraw occupies its own slot apart from SetState_EnableDraw.
        /// </summary>
        void SetEnableDraw( 
            [MarshalAs(UnmanagedType.I1)] bool argB );
        /// <summary>
        /// Basic.TCoordRect is returned by value; HasOwnBoundingRectangle is a separate one-byte
        /// check.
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
        /// Rotation takes a center TLocation and a TRotationBy90 step.
        /// </summary>
        void RotateBy90(
            TLocation argCenter,
            TRotationBy90 arg); 
        /// <summary>
        /// MoveByXY and MoveToXY take X and Y as separate Int32 values instead of a TLocation.
        /// </summary>
        void MoveByXY(
            Int32 argX,
            Int32 argY); 
        void MoveToXY(
            Int32 argX,
            Int32 argY); 
        void Mirror(
            TLocation argxis);
        /// <summary>
        /// Takes a BSTR of parameters and returns a one-byte success flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] 
        bool SetState_FromParameters(
            [MarshalAs(UnmanagedType.BStr)] string argParameters); 
        /// <summary>
        /// The placement start and finish calls each take the same kind of IGraphicalObject
        /// argument.
        /// </summary>
        void InitiatePlacementProcess(
            [MarshalAs(UnmanagedType.Interface)] [In] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess(
            [MarshalAs(UnmanagedType.Interface)] [In] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag(
            [MarshalAs(UnmanagedType.I1)] bool argB); 
        /// <summary>
        /// Takes the selection value together with the TLocation of the hit.
        /// </summary>
        void SetSelectionWithHitLocation(
            [MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation); 
        void ShiftPositionByXY(
            Int32 argX,
            Int32 argY); 
        void UpdateHighlightedSpots();
        [return: MarshalAs(UnmanagedType.I1)] 
        bool CanDragWires(); 
        [return: MarshalAs(UnmanagedType.I1)] 
        bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable(); 
        /// <summary>
        /// Three separate hooks for undo and redo of place, modify and delete.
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
        /// The one-byte flag selects whether children are included.
        /// </summary>
        void InvalidateBoundsRect( 
            [MarshalAs(UnmanagedType.I1)] bool argWithChildren ); 
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetHash();
        /// <summary>
        /// Push takes no arguments; Pop returns a one-byte boolean result.
        /// </summary>
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)] 
        bool PopOwnerContainer(); 
        void RemoveAllParameters(); 
        /// <summary>
        /// Parameters are gathered into the caller-supplied ISafeInterfaceList.
        /// </summary>
        void GetState_AllParameters( 
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList ); 
        void ResetAllSchParametersPosition(); 
        [return: MarshalAs(UnmanagedType.I1)] 
        bool Import_FromUser_Parameters();
        void OffsetParameters_Default(); 
        /// <summary>
        /// Sizes are plain Int32 values, while line width uses the TSize type.
        /// </summary>
        void SetState_XSize(Int32 argValue); 
        void SetState_YSize(Int32 argValue); 
        Int32 GetState_XSize(); 
        Int32 GetState_YSize(); 
        void SetState_LineWidth(TSize argValue); 
        TSize GetState_LineWidth(); 
        Int32 GetState_MinBorderGap(); 
        /// <summary>
        /// Sheet entries are gathered into the caller-supplied list argL.
        /// </summary>
        void GetState_AllSheetEntrys(
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argL); 
        /// <summary>
        /// Takes the ISchDocument whose sheet entries the size is adjusted against.
        /// </summary>
        void AdjustSizeToEncloseAllSheetEntries(
            [MarshalAs(UnmanagedType.Interface)] ISchDocument argSchDocument); 
        void ToggleIOType();
        /// <summary>
        /// Harness setters for connection position, side, type string, arc radius and type
        /// visibility pair with the getters below.
        /// </summary>
        void SetState_PrimaryConnectionPosition(
            Int32 argValue); 
        void SetState_Side(
            TLeftRightSide argValue); 
        void SetState_HarnessType(
            [MarshalAs(UnmanagedType.BStr)] string argValue); 
        void SetState_ArcRadius(
            Int32 argValue); 
        void SetState_HideHarnessConnectorType(
            [MarshalAs(UnmanagedType.I1)] bool argValue); 
        Int32 GetState_PrimaryConnectionPosition(); 
        TLeftRightSide GetState_Side(); 
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetState_HarnessType(); 
        /// <summary>
        /// The master entry location, highlight brace and highlight color have getters but no
        /// setters in this interface.
        /// </summary>
        TLocation GetState_MasterEntryLocation(); 
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_HighlightBrace(); 
        UInt32 GetState_HighlightColor(); 
        Int32 GetState_ArcRadius();
        [return: MarshalAs(UnmanagedType.I1)] 
        bool GetState_HideHarnessConnectorType();
        /// <summary>
        /// Returns an IHarnessConnectorType interface, while SetState_HarnessType takes a BSTR, so
        /// the type is read and written in different forms.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] 
        IHarnessConnectorType GetState_HarnessConnectorType();
        [return: MarshalAs(UnmanagedType.I1)] 
        bool IsVertical();
        /// <summary>
        /// Takes the harness definition, the target document and a one-byte flag for sorting
        /// entries.
        /// </summary>
        void SetState_HarnessEntriesFromHarnessDefinition(
            [MarshalAs(UnmanagedType.Interface)] IHarnessDefinition argHarnessDefinition, 
            [MarshalAs(UnmanagedType.Interface)] ISchDocument argSchDocument, 
            [MarshalAs(UnmanagedType.I1)] bool argSortEntries); 
    }
}
