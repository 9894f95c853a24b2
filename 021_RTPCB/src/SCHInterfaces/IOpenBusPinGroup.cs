/*
 * Declares a COM interface for an open-bus pin group object, so native and .NET code share one
 * binary contract. It covers getters and setters for stored fields, lookups of the container and
 * original objects, management of child objects and parameters, copy and replicate operations, and
 * helpers for saving and comparing. Callers reach each method through an IUnknown vtable by slot
 * position in declaration order, not by name. Strings cross as BSTRs, bools as single bytes and
 * object references as COM interface pointers, and these choices must match the native side or the
 * call reads the wrong data.
 */
using System;
using System.Runtime.InteropServices;
using RT_SchDataModel;
using RT_SafeInterfaceList;
using Rt_Schematic;

namespace SCHInterfaces
{
    /// <summary>
    /// The GUID is the interface identity that QueryInterface matches. InterfaceIsIUnknown gives an
    /// early-bound vtable with no IDispatch, so reordering, inserting or removing any member below
    /// shifts every later slot and breaks callers built against this layout. .NET builds this
    /// interface's COM vtable only from the members declared here, not from IBasicContainer, so a
    /// method is reachable through this interface only if it is declared below.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("CA75BDDF-B624-4043-AD57-62AB13EC1E63")]
    public interface IOpenBusPinGroup : IBasicContainer
    {
        /// <summary>
        /// ushort and int values are blittable, so they pass by value with no conversion.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        void SetState_GeneralField2(ushort argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// The graphical object crosses as a raw COM interface pointer, and the runtime wraps it
        /// for managed code.
        /// </summary>
        void SetState_GraphicalObjectField(
            [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue
        );

        /// <summary>
        /// MarshalAs I1 sends the bool as one byte. Without it the default is a four-byte Win32
        /// BOOL, and the native side would read the wrong width.
        /// </summary>
        void SetState_IsAccessible(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );

        /// <summary>
        /// BStr with In hands the callee a BSTR copy of the text, and nothing is marshaled back, so
        /// any change the native side makes to it is not seen by the caller.
        /// </summary>
        void SetState_Text(
            [MarshalAs(UnmanagedType.BStr), In] string argValue
        );

        void SetState_TextForFindReplace(
            [MarshalAs(UnmanagedType.BStr), In] string argValue
        );

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );

        void SetState_IndexAtDeletion(int argValue);

        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argS);

        TObjectId GetState_ObjectId();

        /// <summary>
        /// Container lookups return COM interface pointers that arrive as runtime-callable
        /// wrappers, and a null pointer arrives as null.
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
        /// The name goes in as a BSTR, and the matching parameter, if any, comes back as an
        /// interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName(
            [MarshalAs(UnmanagedType.BStr), In] string argName
        );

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

        /// <summary>
        /// The IgnoreOnLoad getter and setter sit apart from the other state pairs, and their slots
        /// follow this declaration order, not the grouping of names.
        /// </summary>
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
        /// The three replicate calls each return a container interface pointer, and each takes its
        /// own slot in this order.
        /// </summary>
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
        /// [In] ref passes the TObjectSet by reference while limiting marshaling to the
        /// caller-to-callee direction.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

        void SetState_Default(
            TUnitSystem argUnit,
            [MarshalAs(UnmanagedType.I1)] bool argIsNewObject,
            [MarshalAs(UnmanagedType.I1)] bool argByDataObject
        );

        /// <summary>
        /// Both AddParameter overloads below get separate consecutive vtable slots. COM has no
        /// overloading, so native code sees two distinct entries, the parameterless one first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(TParameterType argParamType, [MarshalAs(UnmanagedType.BStr), In] string argName
          , [MarshalAs(UnmanagedType.BStr), In] string argValue);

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

        /// <summary>
        /// Both increment strings go in as BSTRs, and the removal flag is a one-byte bool like the
        /// other flags.
        /// </summary>
        void IncrementString(
            [MarshalAs(UnmanagedType.BStr), In] string argIncStringA,
            [MarshalAs(UnmanagedType.BStr), In] string argIncStringB,
            [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero
        );

        void ResetUniqueIds();

        int ObjectsCount();

        int ObjectsCount_AllLevels();

        void MoveObjectToIndex(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject,
            int argIndex
        );

        void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void MoveObjectToBeginning([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void MoveObjectBehindReference(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove,
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject
        );

        void MoveObjectBeforeReference(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove,
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject
        );

        void SetOwnerContainerForFieldObjects();

        void GetIteratedObjects(
            TIterationDepth argIterationDepth,
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList
        );

        void AddAllToListForSave(
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList,
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList
        );

        void AddAllToListForSave_Additional(
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList
        );

        /// <summary>
        /// argSkipServerParameters is marked In, so only its value travels to the callee. The
        /// one-byte bool result is converted back to a managed bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame
        (
          [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
          [MarshalAs(UnmanagedType.I1), In] bool argSkipServerParameters
        );

        /// <summary>
        /// argDiffDescription is a two-way BSTR: the caller's text goes in, and whatever string the
        /// callee leaves in the slot replaces it on return. The count comes back as the plain int
        /// return value.
        /// </summary>
        int ReportAttributesDifferences
        (
          [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
          [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes,
          [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription
        );

        void ExportToDebug();

        void SetOwnerContainerFor([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);

        void BeforeRemoveAsContainedObject();

        /// <summary>
        /// Both document lookups return interface pointers in their own slots, in this order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argSourceContainer);

        void DestroyObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataContainer GetSchDataContainer();

        /// <summary>
        /// These are separate vtable entries from SetState_IndexAtDeletion and
        /// GetState_IndexAtDeletion declared earlier, and the two pairs do not share a slot.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// Designator and HarnessType accessors take the final slots. New members can only be
        /// appended after them if every existing slot is to keep its position.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Designator();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_HarnessType();

        void SetState_Designator([MarshalAs(UnmanagedType.BStr), In] string argValue);

        void SetState_HarnessType([MarshalAs(UnmanagedType.BStr), In] string argValue);
    }
}
