/*
 * Declares a COM-visible, IUnknown-based interface for an object that is both graphical and a
 * container. Native and managed code reach its members through a vtable built in declaration
 * order, and every argument crosses with explicit marshaling: strings as BSTR, booleans as one
 * byte, object references as COM interface pointers. Its state is read and written through paired
 * GetState_/SetState_ methods. The interface itself holds no state and enforces no call order, so
 * any sequencing is left to the implementing object.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using Rt_Schematic;

namespace SCHInterfaces
{
	/// <summary>
	/// ComVisible, the fixed Guid and InterfaceIsIUnknown together make this a custom IUnknown
	/// interface. The Guid is the IID that native callers query for, so changing it breaks existing
	/// clients. Slots follow IUnknown's three methods in the exact order declared here, so
	/// inserting, removing or reordering members shifts every later slot.
	/// </summary>
	[ComVisible(true)]
	[Guid("C18297D2-B8E0-48EF-AC9C-A0649FBD92D5")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBasicEntry : IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// The general fields are plain 16-bit and 32-bit integers with get/set pairs further down,
		/// and nothing here gives them a fixed meaning. Changing a parameter type, for example
		/// ushort to int, changes the native signature for that slot.
		/// </summary>
		void SetState_GeneralField(ushort argValue);

		void SetState_GeneralField2(ushort argValue);

		void SetState_LongGeneralField(int argValue);

		void SetState_LongGeneralField2(int argValue);

		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

		/// <summary>
		/// UnmanagedType.I1 sends the bool as a single byte rather than the default COM
		/// VARIANT_BOOL of two bytes. A slot that omits it would disagree in size with a native
		/// side that expects one byte.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// The string travels as a BSTR. [In] marks it as input only, so the callee's view of it is
		/// not copied back to the caller.
		/// </summary>
		void SetState_Text([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr)] [In] string argValue);

		void SetState_IndexInSheetForSave(int argValue);

		void SetState_OwnerIndexForSave(int argValue);

		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_IndexAtDeletion(int argValue);

		void SetState_UniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argS);

		/// <summary>
		/// TObjectId returns by value with no MarshalAs, so its layout must match the native struct
		/// field for field.
		/// </summary>
		TObjectId GetState_ObjectId();

		/// <summary>
		/// The container accessors all hand back COM interface pointers typed as IBasicContainer. A
		/// null return reaches managed code as null.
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
		ISchParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr)] [In] string argName);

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

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IgnoreOnLoad();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsEditable();

		void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_UniqueId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Handle();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_SetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_ForgetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_TransferOriginal();

		void I_RestoreFromCopy([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

		void I_CopyTo_ForgetOriginal([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

		void I_CopyTo_KeepOriginal([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

		int I_IndexOfObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void AddContainedObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void RemoveContainedObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		/// <summary>
		/// argi is a plain int index passed straight through. The valid range and behavior outside
		/// it are decided by the implementation, not by this declaration.
		/// </summary>
		void InsertObjectAt([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);

		void RestoreOriginal();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void DeleteAll();

		void FreeAllContainedObjects();

		/// <summary>
		/// The struct is passed by address, but [In] stops the marshaler from copying it back. When
		/// the marshaler works on a copy, the callee's changes are not guaranteed to reach the
		/// caller's variable.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

		/// <summary>
		/// TUnitSystem is qualified with Rt_Schematic, which fixes which imported type this slot
		/// uses. The two flags each cross as one byte.
		/// </summary>
		void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

		/// <summary>
		/// The two AddParameter overloads are separate methods with consecutive vtable slots in
		/// this order. Native callers see two distinct entries, not one overloaded name.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter();

		/// <summary>
		/// Type, name and value all go in as inputs. Name and value are read-only BSTRs, and the
		/// new ISchParameter is returned as an interface pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter(TParameterType argParamType, [MarshalAs(UnmanagedType.BStr)] [In] string argName, [In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void RemoveParameter([MarshalAs(UnmanagedType.Interface)] [In] ISchParameter argParameter);

		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser();

		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser_ReadOnly();

		/// <summary>
		/// The pre/post methods sit beside Import_FromUser and Import_FromUser_ReadOnly by name
		/// only. This interface does not force them to be called around the import, so callers must
		/// keep any order the implementation needs.
		/// </summary>
		void PreProcess_Import_FromUser();

		void PostProcess_Import_FromUser();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_IdentifierString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DescriptionString();

		void IncrementString([MarshalAs(UnmanagedType.BStr)] [In] string argIncStringA, [MarshalAs(UnmanagedType.BStr)] [In] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

		void ResetUniqueIds();

		int ObjectsCount();

		int ObjectsCount_AllLevels();

		void MoveObjectToIndex([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject, int argIndex);

		void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject);

		void MoveObjectToBeginning([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

		void MoveObjectBehindReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argReferenceObject);

		void MoveObjectBeforeReference([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

		void SetOwnerContainerForFieldObjects();

		/// <summary>
		/// The caller supplies the list object, and the method fills it. TIterationDepth selects
		/// how deep to go, with no return value.
		/// </summary>
		void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

		/// <summary>
		/// Two caller-owned lists are passed in, and results go into them rather than being
		/// returned.
		/// </summary>
		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] [In] bool argSkipServerParameters);

		/// <summary>
		/// The description is a ref BSTR, so it is in/out and the callee may replace the caller's
		/// string. The int result and the text are separate outputs.
		/// </summary>
		int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

		void ExportToDebug();

		void SetOwnerContainerFor([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argContainer);

		void BeforeRemoveAsContainedObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetDocument();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetOwnerDocumentExt();

		void CopyUniqueIds([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

		void DestroyObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataContainer GetSchDataContainer();

		void SetIndexAtDeletion(int argIndex);

		int GetIndexAtDeletion();

		/// <summary>
		/// TLocation comes from rt_basic and is returned or passed by value, so its managed layout
		/// must match the native one.
		/// </summary>
		rt_basic.TLocation GetState_Location();

		/// <summary>
		/// Colors cross as unsigned 32-bit values, and no packing of channels is imposed here.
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
		/// The selection-memory bit is addressed by an int index paired with
		/// SetState_InSelectionMemory below. Which indexes are valid is not fixed by this
		/// declaration.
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

		void SetState_ErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_SelectionMemoryFlags(byte argValue);

		/// <summary>
		/// Same index as GetState_InSelectionMemory, with the new value as a one-byte bool.
		/// </summary>
		void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_UnionIndex(int argValue);

		void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ChangesEffectOwnerContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_OwnDisableStatus();

		void SetState_xSizeySize();

		void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

		TCoordRect GetState_OwnBoundingRectangle();

		[return: MarshalAs(UnmanagedType.I1)]
		bool HasOwnBoundingRectangle();

		void GraphicallyInvalidate();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LocationString();

		rt_basic.TLocation GetState_CenterLocation();

		void ResetErrorFields();

		/// <summary>
		/// Rotation takes a centre point and a TRotationBy90 value, while Mirror takes one
		/// TLocation. Neither returns a result, so any change shows up through the getters
		/// afterwards.
		/// </summary>
		void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);

		/// <summary>
		/// MoveByXY takes offsets and MoveToXY takes absolute coordinates, both as plain ints. The
		/// signatures are identical, so swapping their order would silently swap behavior for
		/// native callers.
		/// </summary>
		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		void Mirror(rt_basic.TLocation argxis);

		/// <summary>
		/// The settings arrive as one BSTR, and a one-byte bool reports the outcome.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

		void InitiatePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

		void FinalizePlacementProcess([MarshalAs(UnmanagedType.Interface)] [In] IGraphicalObject argGraphicalObject);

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
		/// The hash comes back as a BSTR produced by the callee, and the managed side takes
		/// ownership of the string.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHash();

		/// <summary>
		/// PushOwnerContainer returns nothing, while PopOwnerContainer reports a bool. The pairing
		/// rests on names alone, since the interface does not check that pushes and pops balance.
		/// </summary>
		void PushOwnerContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Name();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_HarnessType();

		/// <summary>
		/// TLeftRightSide and DistanceFromTop have matching setters below.
		/// SetLocationFromSideAndDistanceFromTop takes a container argument for working a location
		/// out from them.
		/// </summary>
		TLeftRightSide GetState_Side();

		int GetState_DistanceFromTop();

		uint GetState_TextColor();

		int GetState_TextFontID();

		TBusTextStyle GetState_TextStyle();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_OverrideDisplayString();

		[return: MarshalAs(UnmanagedType.Interface)]
		IRectangularEntryContainer GetState_OwnerEntryContainer();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DisplayString();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_HarnessTypeInferred();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsHarnessObject();

		int GetState_SymbolWidth();

		void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_HarnessType([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_Side(TLeftRightSide argValue);

		void SetState_DistanceFromTop(int argValue);

		void SetState_TextColor(uint argValue);

		void SetState_TextFontID(int argValue);

		void SetState_TextStyle(TBusTextStyle argValue);

		void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_HarnessTypeInferred([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_IsHarnessObject([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsVertical();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsBusSheetEntry();

		/// <summary>
		/// The container is passed as an IRectangularEntryContainer interface pointer without [In].
		/// The managed reference is still only an input, because interface pointers are not
		/// replaced on return.
		/// </summary>
		void SetLocationFromSideAndDistanceFromTop([MarshalAs(UnmanagedType.Interface)] IRectangularEntryContainer argEntriesContainer);

		void SwapSide();

		/// <summary>
		/// SwapSide and ToggleIOType take no arguments and return nothing, so their effect is
		/// visible only through the related getters.
		/// </summary>
		void ToggleIOType();
	}
}
