/*
 * Declares the binary COM contract for a label object as a single IUnknown-based interface. Its
 * members cover state getters and setters, containment and copying, parameters, geometry,
 * selection, error display, and text or formula display. Callers on either side obtain it through
 * QueryInterface with its fixed GUID, then call through vtable slots laid out in the exact order
 * of the declarations below. The marshalling attributes fix the wire form of each argument:
 * strings as BSTRs, booleans as single bytes, objects as typed interface pointers. Because the
 * layout is positional, the order of the members is part of the contract.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
	/// <summary>
	/// The GUID is the IID that QueryInterface matches, so changing it stops already built callers
	/// from obtaining this interface. InterfaceIsIUnknown means the vtable starts with the three
	/// IUnknown slots and has no IDispatch slots, so late-bound clients cannot call these members
	/// by name.
	/// </summary>
	[Guid("C003F682-9195-44E5-8314-3064567E6644")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ILabel : IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// COM interop puts only the members declared in this body into the vtable, one slot each
		/// after IUnknown's, in declaration order. The listed base interfaces add no slots here, so
		/// inserting, deleting or reordering any line shifts every later slot and breaks callers
		/// built against the old order.
		/// </summary>
		void SetState_GeneralField(UInt16 argValue);
		void SetState_GeneralField2(UInt16 argValue);
		void SetState_LongGeneralField(Int32 argValue);
		void SetState_LongGeneralField2(Int32 argValue);
		/// <summary>
		/// Interface marshalling passes a pointer for the IGraphicalObject IID itself rather than
		/// IUnknown or IDispatch, so the receiver can call it without a QueryInterface. A null
		/// reference passes a null pointer.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
		/// <summary>
		/// I1 sends the bool as one byte, 0 for false and 1 for true, instead of the default
		/// two-byte VARIANT_BOOL where true is -1. Each bool in this interface is declared the same
		/// way, so a native side must read and write them as single bytes.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// The string crosses as a BSTR, a length-prefixed UTF-16 buffer that the callee only
		/// borrows for the duration of the call. A null String passes a null BSTR.
		/// </summary>
		void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] String argValue);
		void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] String argValue);
		void SetState_IndexInSheetForSave(Int32 argValue);
		void SetState_OwnerIndexForSave(Int32 argValue);
		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_IndexAtDeletion(Int32 argValue);
		void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] String argS);
		/// <summary>
		/// Without PreserveSig, each method is exposed natively as returning an HRESULT, with any
		/// non-void result, such as this struct, moved to a trailing out pointer. A failure HRESULT
		/// surfaces on the managed side as an exception, and a managed exception becomes a failure
		/// HRESULT.
		/// </summary>
		Rt_Schematic.TObjectId GetState_ObjectId();
		/// <summary>
		/// A returned interface pointer arrives already AddRef'd for the caller under COM reference
		/// counting. The runtime wrapper releases it once the managed reference is collected, while
		/// a native caller must call Release itself.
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
		ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] String argName);
		Int32 GetState_ParameterCount();
		/// <summary>
		/// Ownership of a returned BSTR passes to the caller, who frees it with SysFreeString. When
		/// the caller is managed, the marshaller copies it into a String and frees it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_ParameterString();
		UInt16 GetState_GeneralField();
		UInt16 GetState_GeneralField2();
		Int32 GetState_LongGeneralField();
		Int32 GetState_LongGeneralField2();
		[return: MarshalAs(UnmanagedType.Interface)]
		IGraphicalObject GetState_GraphicalObjectField();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAccessible();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_Text();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_TextForFindReplace();
		Int32 GetState_IndexInSheetForSave();
		Int32 GetState_OwnerIndexForSave();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_OwnerIndexForSaveAdditionalList();
		Int32 GetState_IndexAtDeletion();
		[return: MarshalAs(UnmanagedType.Interface)]
		IGraphicalObject GetState_GraphicalContainer();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IgnoreOnLoad();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsEditable();
		void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);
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
		void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
		void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		Int32 I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, Int32 argi);
		void RestoreOriginal();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void DeleteAll();
		void FreeAllContainedObjects();
		/// <summary>
		/// [In] ref passes a pointer to the caller's TObjectSet, and [In] limits marshalling to the
		/// inbound direction. If the struct needs conversion, the callee's changes to its copy are
		/// not copied back. A blittable struct is pinned instead, so changes land in the caller's
		/// variable.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
		/// <summary>
		/// TUnitSystem passes as its enum's underlying integer, then the two flags follow as single
		/// bytes in the order shown. Swapping the two bool parameters would leave the binary
		/// signature unchanged yet swap their meaning.
		/// </summary>
		void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter();
		/// <summary>
		/// Overloads get no special treatment in COM: this AddParameter takes its own slot right
		/// after the parameterless one. If a type library is exported from this assembly, it gets a
		/// numeric suffix, because COM member names must be unique.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] String argName, [In, MarshalAs(UnmanagedType.BStr)] String argValue);
		void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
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
		void IncrementString([In, MarshalAs(UnmanagedType.BStr)] String argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] String argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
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
		/// The list crosses as an ISafeInterfaceList pointer, not as a copy. Anything the callee
		/// does to it through that pointer is visible to the caller after return.
		/// </summary>
		void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
		/// <summary>
		/// ref String with BStr makes argDiffDescription an in/out BSTR. The caller's string goes
		/// in, the callee may free it and hand back a new one, and the marshaller turns that into
		/// the caller's updated String. The Int32 result travels separately through the out pointer
		/// of the HRESULT mapping.
		/// </summary>
		Int32 ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref String argDiffDescription);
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
		void SetIndexAtDeletion(Int32 argIndex);
		Int32 GetIndexAtDeletion();
		/// <summary>
		/// TLocation comes back by value through an out pointer to a caller-provided struct, so its
		/// field layout must match the native definition exactly.
		/// </summary>
		rt_basic.TLocation GetState_Location();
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
		Byte GetState_OwnerPartDisplayMode();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_LiveHighlightValue();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_PopupString();
		RT_Workspace.TErrorKind GetState_ErrorKind();
		UInt32 GetState_ErrorColor();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DisplayError();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_ErrorString();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CompilationMasked();
		Byte GetState_SelectionMemoryFlags();
		/// <summary>
		/// The memory index is a plain Int32, and this declaration enforces no range on it.
		/// SetState_InSelectionMemory takes the same index first and the flag second.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory(Int32 argMemoryIndex);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableAddToHotSpots();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_ContextHelpTopicName();
		Int32 GetState_UnionIndex();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_GraphicallyLocked();
		void SetState_Location(rt_basic.TLocation argLocation);
		void SetState_Color(UInt32 argColor);
		void SetState_AreaColor(UInt32 argColor);
		void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_Thickened([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_OwnerPartId(Int32 argValue);
		void SetState_OwnerPartDisplayMode(Byte argValue);
		void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] String argValue);
		void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
		void SetState_ErrorColor(UInt32 argValue);
		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] String argValue);
		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_SelectionMemoryFlags(Byte argValue);
		void SetState_InSelectionMemory(Int32 argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_UnionIndex(Int32 argValue);
		void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ChangesEffectOwnerContainer();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_OwnDisableStatus();
		void SetState_xSizeySize();
		/// <summary>
		/// SetEnableDraw and SetState_EnableDraw share a signature but occupy separate slots, as do
		/// SetIndexAtDeletion and SetState_IndexAtDeletion. An implementation must provide each
		/// one, and a caller reaches whichever slot it was built against.
		/// </summary>
		void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
		/// <summary>
		/// Basic.TCoordRect is returned by value like TLocation, so the same layout rule holds for
		/// it.
		/// </summary>
		Basic.TCoordRect GetState_OwnBoundingRectangle();
		[return: MarshalAs(UnmanagedType.I1)]
		bool HasOwnBoundingRectangle();
		void GraphicallyInvalidate();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_LocationString();
		rt_basic.TLocation GetState_CenterLocation();
		void ResetErrorFields();
		void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
		/// <summary>
		/// Offsets and targets are raw Int32 values passed by value. This declaration adds no
		/// scaling and no range check.
		/// </summary>
		void MoveByXY(Int32 argX, Int32 argY);
		void MoveToXY(Int32 argX, Int32 argY);
		void Mirror(rt_basic.TLocation argxis);
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] String argParameters);
		void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
		void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
		void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
		void ShiftPositionByXY(Int32 argX, Int32 argY);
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
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetHash();
		void PushOwnerContainer();
		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();
		void SetState_FontId(Int32 argFontId);
		/// <summary>
		/// TRotationBy90 passes as its enum's underlying integer, so the managed and native enum
		/// definitions must agree value for value. GetState_Orientation and
		/// GetState_DrawOrientation return the same type from separate slots.
		/// </summary>
		void SetState_Orientation(Rt_Schematic.TRotationBy90 argRotation);
		void SetState_XSize(Int32 argSize);
		void SetState_YSize(Int32 argSize);
		void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] String argS);
		void SetState_Justification(Rt_Schematic.TTextJustification argValue);
		void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_IsMouseOver([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_IsDisplayStringOverridden([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_FormulaIsBeingCalculated([MarshalAs(UnmanagedType.I1)] bool argValue);
		Int32 GetState_FontId();
		Int32 GetState_SuperscriptFontId();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_SuperscriptString();
		Rt_Schematic.TRotationBy90 GetState_Orientation();
		Int32 GetState_XSize();
		Int32 GetState_YSize();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_DisplayString();
		Int32 GetState_DisplayFontId();
		UInt32 GetState_DisplayColor();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_Formula();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_CalculatedValueString();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_OverrideDisplayString();
		Rt_Schematic.TTextJustification GetState_Justification();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsMirrored();
		Rt_Schematic.TRotationBy90 GetState_DrawOrientation();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_SuperScriptDisplayString();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_Url();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsMouseOver();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsDisplayStringOverridden();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_FormulaIsBeingCalculated();
		void UpDateFontFromOrientation();
		/// <summary>
		/// The other label is passed as an ILabel pointer, so the callee receives this same
		/// interface on that object. A null argument arrives as a null pointer.
		/// </summary>
		void CopyTo_DisplayAttributes([In, MarshalAs(UnmanagedType.Interface)] ILabel argL);
		void SetState_SuperscriptString([MarshalAs(UnmanagedType.BStr)] String argS);
		[return: MarshalAs(UnmanagedType.I1)]
		bool CanDisplaySuperScript();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_SimpleCalculatedString();
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetState_FormulaFromText([In, MarshalAs(UnmanagedType.BStr)] String argText);
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetOwnerComponentCurrentFootprint();
		/// <summary>
		/// Nothing in this declaration rules out a null pointer here, so a caller should check the
		/// returned ISchComponent before use.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchComponent GetOwnerComponent();
		/// <summary>
		/// This member holds the final vtable slot. New members go after it so that every existing
		/// slot keeps its position.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetOwnerDescription();
	}
}
