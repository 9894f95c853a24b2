/*
 * Declares the COM contract for a graphical object that also holds other IBasicContainer objects,
 * exposed to unmanaged code through an IUnknown-based vtable rather than IDispatch. Most members
 * are GetState_/SetState_ accessor pairs, and the rest cover containment, copy and replicate
 * operations, parameters, and graphical state such as location, colors, selection and error
 * display. Each member crosses the COM boundary with explicit marshaling: strings as BSTR,
 * booleans as one-byte values, objects as interface pointers, and records such as TLocation by
 * value. Callers on both sides bind to vtable positions rather than names, so the order of these
 * declarations is part of the contract.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// The Guid is the IID that QueryInterface matches, so changing it stops existing callers from
    /// getting this interface. With InterfaceIsIUnknown, slots start after QueryInterface, AddRef
    /// and Release and then follow declaration order, so inserting, removing or reordering a member
    /// shifts every later slot. In .NET COM interop, the listed base interfaces add no slots here:
    /// only members declared in this body are reachable through this IID.
    /// </summary>
    [Guid("7AF23355-A94B-4D3A-85D1-2E2130D4F33C")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IClipBoardContainer : IGraphicalObject, IBasicContainer
    {
		/// <summary>
		/// The two general fields use UInt16 and the two long fields use Int32, matching the
		/// getters below. A short field holds only 0 to 65535, so a larger count must go through a
		/// long field.
		/// </summary>
		void SetState_GeneralField(UInt16 argValue);
		void SetState_GeneralField2(UInt16 argValue);
		void SetState_LongGeneralField(Int32 argValue);
		void SetState_LongGeneralField2(Int32 argValue);
		/// <summary>
		/// UnmanagedType.Interface passes a COM interface pointer to the object rather than a copy
		/// of its data, and the same applies to every Interface-marshaled argument and return in
		/// this file.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
		/// <summary>
		/// UnmanagedType.I1 marshals the Boolean as one byte, zero for false and nonzero for true.
		/// The unmanaged side must use a one-byte boolean rather than a four-byte BOOL, or the
		/// value is read wrongly, and this holds for every I1 argument and return below.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] Boolean argValue);
		/// <summary>
		/// With [In] and BStr, the string travels as a BSTR that is marshaled only into the call,
		/// so any change the callee makes is not copied back to the caller.
		/// </summary>
		void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] String argValue);
		void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] String argValue);
		void SetState_IndexInSheetForSave(Int32 argValue);
		void SetState_OwnerIndexForSave(Int32 argValue);
		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] Boolean argValue);
		void SetState_IndexAtDeletion(Int32 argValue);
		/// <summary>
		/// This pairs with GetState_UniqueId further down. The pair is not adjacent, and callers
		/// bind to each one's slot position, not its name.
		/// </summary>
		void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] String argS);

		/// <summary>
		/// TObjectId comes back as a plain struct return value with no MarshalAs attribute.
		/// </summary>
		Rt_Schematic.TObjectId GetState_ObjectId(); // No params.

		/// <summary>
		/// Five container getters in a row return IBasicContainer pointers. The Original variants
		/// and the plain variants are separate slots that an implementation can answer differently.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer GetState_Original(); // No params.
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer GetState_Container(); // No params.
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer GetState_OriginalContainer(); // No params.
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer GetState_TopMostContainer(); // No params.
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer GetState_OriginalTopMostContainer(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_IsInContainer(); // No params.
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] String argName);
		Int32 GetState_ParameterCount(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_ParameterString(); // No params.
		UInt16 GetState_GeneralField(); // No params.
		UInt16 GetState_GeneralField2(); // No params.
		Int32 GetState_LongGeneralField(); // No params.
		Int32 GetState_LongGeneralField2(); // No params.
		[return: MarshalAs(UnmanagedType.Interface)]
		IGraphicalObject GetState_GraphicalObjectField(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_IsAccessible(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_Text(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_TextForFindReplace(); // No params.
		Int32 GetState_IndexInSheetForSave(); // No params.
		Int32 GetState_OwnerIndexForSave(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_OwnerIndexForSaveAdditionalList(); // No params.
		Int32 GetState_IndexAtDeletion(); // No params.
		[return: MarshalAs(UnmanagedType.Interface)]
		IGraphicalObject GetState_GraphicalContainer(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_IgnoreOnLoad(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_IsEditable(); // No params.
		void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] Boolean argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_UniqueId(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_Handle(); // No params.
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_SetOriginal(); // No params.
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_ForgetOriginal(); // No params.
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_TransferOriginal(); // No params.
		/// <summary>
		/// The restore and the two CopyTo operations each take the other container as an inbound
		/// interface pointer. The copy direction is fixed by which object receives the call and
		/// which one is passed in.
		/// </summary>
		void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
		void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		/// <summary>
		/// This returns an Int32 position, and InsertObjectAt and MoveObjectToIndex take positions
		/// of the same Int32 type.
		/// </summary>
		Int32 I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, Int32 argi);
		void RestoreOriginal(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void DeleteAll(); // No params.
		void FreeAllContainedObjects(); // No params.
		/// <summary>
		/// [In] ref passes the TObjectSet by address while marshaling it only inward.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
		/// <summary>
		/// The unit system and two one-byte flags are passed by value, so the implementation
		/// receives them exactly as given.
		/// </summary>
		void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] Boolean argIsNewObject, [MarshalAs(UnmanagedType.I1)] Boolean argByDataObject);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter(); // No params.
		/// <summary>
		/// COM has no overloading, so this AddParameter overload gets its own slot right after the
		/// parameterless one. Unmanaged code sees two distinct methods in that order.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] String argName, [In, MarshalAs(UnmanagedType.BStr)] String argValue);
		void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean Import_FromUser(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean Import_FromUser_ReadOnly(); // No params.
		void PreProcess_Import_FromUser(); // No params.
		void PostProcess_Import_FromUser(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_IdentifierString(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_DescriptionString(); // No params.
		/// <summary>
		/// Both increment strings are inbound BSTRs, and the third argument is a one-byte flag.
		/// </summary>
		void IncrementString([In, MarshalAs(UnmanagedType.BStr)] String argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] String argIncStringB, [MarshalAs(UnmanagedType.I1)] Boolean argRemoveLeadingZero);
		void ResetUniqueIds(); // No params.
		Int32 ObjectsCount(); // No params.
		/// <summary>
		/// ObjectsCount and ObjectsCount_AllLevels are separate slots, each returning an Int32.
		/// </summary>
		Int32 ObjectsCount_AllLevels(); // No params.

		void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, Int32 argIndex);
		void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
		void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
		void SetOwnerContainerForFieldObjects(); // No params.

		/// <summary>
		/// Results go into an ISafeInterfaceList that the caller creates and passes in, rather than
		/// coming back as a return value. The TIterationDepth argument selects the depth.
		/// </summary>
		void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

		/// <summary>
		/// Two caller-supplied lists are filled in one call, and the _Additional variant below
		/// takes a single list.
		/// </summary>
		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] Boolean argSkipServerParameters);

		/// <summary>
		/// The ref BSTR has no [In], so it is marshaled in both directions. The callee can return
		/// description text through it, alongside the Int32 result.
		/// </summary>
		Int32 ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] Boolean argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref String argDiffDescription);

		void ExportToDebug(); // No params.
		void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		void BeforeRemoveAsContainedObject(); // No params.

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetDocument(); // No params.

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetOwnerDocumentExt(); // No params.

		/// <summary>
		/// This takes the source container as an inbound interface pointer, so unique ids move from
		/// the argument to the object receiving the call.
		/// </summary>
		void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
		void DestroyObject(); // No params.

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataContainer GetSchDataContainer(); // No params.

		/// <summary>
		/// SetIndexAtDeletion and GetIndexAtDeletion are slots separate from
		/// SetState_IndexAtDeletion and GetState_IndexAtDeletion, although their signatures match.
		/// </summary>
		void SetIndexAtDeletion(Int32 argIndex);
		Int32 GetIndexAtDeletion(); // No params.

		/// <summary>
		/// TLocation is returned by value, and SetState_Location further down takes it by value.
		/// </summary>
		rt_basic.TLocation GetState_Location(); // No params.
		/// <summary>
		/// Colors cross the boundary as UInt32 values, and ErrorColor uses the same type.
		/// </summary>
		UInt32 GetState_Color(); // No params.
		UInt32 GetState_AreaColor(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_Selection(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_EnableDraw(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_Disabled(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_Dimmed(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_Thickened(); // No params.
		Int32 GetState_OwnerPartId(); // No params.
		/// <summary>
		/// The owner part display mode is a single Byte, while OwnerPartId is an Int32.
		/// </summary>
		Byte GetState_OwnerPartDisplayMode(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_LiveHighlightValue(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_PopupString(); // No params.
		/// <summary>
		/// TErrorKind comes from RT_Workspace, so this interface depends on that namespace's enum
		/// layout.
		/// </summary>
		RT_Workspace.TErrorKind GetState_ErrorKind(); // No params.
		UInt32 GetState_ErrorColor(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_DisplayError(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_ErrorString(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_CompilationMasked(); // No params.
		Byte GetState_SelectionMemoryFlags(); // No params.
		/// <summary>
		/// This getter takes a memory index and pairs with SetState_InSelectionMemory(index,
		/// value). The whole Byte of flags is read and written separately through
		/// GetState_SelectionMemoryFlags and SetState_SelectionMemoryFlags.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_InSelectionMemory(Int32 argMemoryIndex);
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_EnableAddToHotSpots(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_ContextHelpTopicName(); // No params.
		Int32 GetState_UnionIndex(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_GraphicallyLocked(); // No params.
		/// <summary>
		/// The setters from here through SetState_GraphicallyLocked mirror the getters above in the
		/// same order.
		/// </summary>
		void SetState_Location(rt_basic.TLocation argLocation);
		void SetState_Color(UInt32 argColor);
		void SetState_AreaColor(UInt32 argColor);
		void SetState_Selection([MarshalAs(UnmanagedType.I1)] Boolean argB);
		void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] Boolean argB);
		void SetState_Disabled([MarshalAs(UnmanagedType.I1)] Boolean argB);
		void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] Boolean argB);
		void SetState_Thickened([MarshalAs(UnmanagedType.I1)] Boolean argB);
		void SetState_OwnerPartId(Int32 argValue);
		void SetState_OwnerPartDisplayMode(Byte argValue);
		void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] String argValue);
		void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
		void SetState_ErrorColor(UInt32 argValue);
		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] Boolean argValue);
		void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] String argValue);
		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] Boolean argValue);
		void SetState_SelectionMemoryFlags(Byte argValue);
		void SetState_InSelectionMemory(Int32 argMemoryIndex, [MarshalAs(UnmanagedType.I1)] Boolean argValue);
		void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] Boolean argValue);
		void SetState_UnionIndex(Int32 argValue);
		void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] Boolean argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean ChangesEffectOwnerContainer(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean GetState_OwnDisableStatus(); // No params.
		void SetState_xSizeySize(); // No params.
		void SetEnableDraw([MarshalAs(UnmanagedType.I1)] Boolean argB);
		/// <summary>
		/// Basic.TCoordRect is returned by value, and HasOwnBoundingRectangle is a separate
		/// one-byte query.
		/// </summary>
		Basic.TCoordRect GetState_OwnBoundingRectangle(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean HasOwnBoundingRectangle(); // No params.
		void GraphicallyInvalidate(); // No params.
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_LocationString(); // No params.
		rt_basic.TLocation GetState_CenterLocation(); // No params.
		void ResetErrorFields(); // No params.
		/// <summary>
		/// The rotation takes a center TLocation and a TRotationBy90 value, and both are passed by
		/// value.
		/// </summary>
		void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
		void MoveByXY(Int32 argX, Int32 argY);
		void MoveToXY(Int32 argX, Int32 argY);
		void Mirror(rt_basic.TLocation argxis);
		/// <summary>
		/// The parameters arrive as one BSTR, and the one-byte result is returned to the caller.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] String argParameters);
		/// <summary>
		/// The placement begin and end calls both take the IGraphicalObject being placed.
		/// </summary>
		void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
		void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
		void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] Boolean argB);
		void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] Boolean argValue, rt_basic.TLocation argLocation);
		void ShiftPositionByXY(Int32 argX, Int32 argY);
		void UpdateHighlightedSpots(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean CanDragWires(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean IsBusObject(); // No params.
		void MarkFontEntryInFontTable(); // No params.
		void MarkStyleEntryInStyleTable(); // No params.
		/// <summary>
		/// These are three separate callbacks, one each for place, modify and delete, and none of
		/// them takes arguments.
		/// </summary>
		void AfterUndoRedoPlace(); // No params.
		void AfterUndoRedoModify(); // No params.
		void AfterUndoRedoDelete(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean CanDelete(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean Import_FromUserInPhysicalDocument(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean IsEditableInPhysicalDocument(); // No params.
		/// <summary>
		/// The single one-byte flag selects whether children are included.
		/// </summary>
		void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] Boolean argWithChildren);
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetHash(); // No params.
		/// <summary>
		/// PushOwnerContainer returns nothing, while PopOwnerContainer returns a one-byte boolean.
		/// </summary>
		void PushOwnerContainer(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean PopOwnerContainer(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean ContainsOnlySheetEntries(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean ContainsOnlyHarnessEntries(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean ContainsOnlyHighLevelCodeEntries(); // No params.
		[return: MarshalAs(UnmanagedType.I1)]
		Boolean IsSnapShot(); // No params.
		/// <summary>
		/// The boolean carries an explicit [In]. This is the last slot in the vtable, so new
		/// members appended after it leave existing slots unchanged.
		/// </summary>
		void SetSnapShot([In, MarshalAs(UnmanagedType.I1)] Boolean argValue);	
        
	}
}
