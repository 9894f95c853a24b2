/*
 * Sets out the COM contract for a schematic sheet entry object. It covers getter and setter pairs
 * for the entry's state, container and copy operations, and parameter handling. It also covers
 * graphical placement, selection and error display, and the entry's own name, side, harness and
 * arrow settings. The interface is exposed as a vtable-only COM interface, so native and managed
 * callers reach each member by its position in declaration order rather than by name. Strings
 * cross as BSTRs and flags as single-byte bools, and object arguments and results cross as COM
 * interface pointers, so both sides must agree on these layouts.
 */
using System;
using System.Runtime.InteropServices;
using RT_SafeInterfaceList;
using rt_basic;

namespace SCHInterfaces
{
	/// <summary>
	/// ComVisible exposes the interface to COM, and the Guid is the interface identifier that
	/// QueryInterface callers ask for. InterfaceIsIUnknown gives it a plain vtable with no
	/// IDispatch, so late-bound script callers cannot invoke it. Under .NET COM interop the listed
	/// base interfaces do not add their members to this interface's vtable; through this IID, only
	/// the members declared below are reachable, after the three IUnknown slots.
	/// </summary>
	[ComVisible(true)]
	[Guid("DBFB6755-72ED-4726-97AA-E1FBB5C1EE4A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISchSheetEntry : SCHInterfaces.IBasicEntry, SCHInterfaces.IGraphicalObject, SCHInterfaces.IBasicContainer
	{
		/// <summary>
		/// Vtable slots follow declaration order: QueryInterface, AddRef and Release take slots 0
		/// to 2, so this method is slot 3, SetState_GeneralField2 is slot 4, and so on. Inserting,
		/// removing or reordering any member shifts every later slot and breaks native code built
		/// against the old layout. Because PreserveSig is not set, each method natively returns an
		/// HRESULT, and a declared return value travels as a trailing out pointer.
		/// </summary>
		void SetState_GeneralField(ushort argValue);

		void SetState_GeneralField2(ushort argValue);

		void SetState_LongGeneralField(int argValue);

		void SetState_LongGeneralField2(int argValue);

		/// <summary>
		/// An interface argument crosses as a COM interface pointer: a managed object is handed
		/// over through a COM callable wrapper, and null arrives as a null pointer.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);

		/// <summary>
		/// UnmanagedType.I1 makes the bool a one-byte value, 1 for true and 0 for false, instead of
		/// the two-byte VARIANT_BOOL that COM interface bools use by default; a native side reading
		/// it as VARIANT_BOOL would read the wrong size.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// When managed code calls a native implementation, the marshaler allocates the [In] BSTR
		/// for the call and frees it afterwards, so an implementation that keeps the text must copy
		/// it rather than store the pointer.
		/// </summary>
		void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_IndexInSheetForSave(int argValue);

		void SetState_OwnerIndexForSave(int argValue);

		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_IndexAtDeletion(int argValue);

		void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);

		/// <summary>
		/// A non-interface result is written through the trailing out pointer of the HRESULT
		/// signature, so its binary layout must match exactly on both sides.
		/// </summary>
		Rt_Schematic.TObjectId GetState_ObjectId();

		/// <summary>
		/// A returned interface pointer becomes a runtime callable wrapper on the managed side, and
		/// a null pointer comes back as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer GetState_Original();

		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer GetState_Container();

		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer GetState_OriginalContainer();

		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer GetState_TopMostContainer();

		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsInContainer();

		/// <summary>
		/// The name goes in as a BSTR and the parameter comes back as an interface pointer. A
		/// failing HRESULT from a native implementation reaches managed callers as a thrown
		/// exception, not as a null result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

		int GetState_ParameterCount();

		/// <summary>
		/// A returned BSTR is allocated by the callee; the marshaler copies it into a managed
		/// string and then frees it, so the callee must not free it itself.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ParameterString();

		/// <summary>
		/// ushort, int, uint and byte values cross as integers of the same width with no conversion
		/// or range check.
		/// </summary>
		ushort GetState_GeneralField();

		ushort GetState_GeneralField2();
		int GetState_LongGeneralField();

		int GetState_LongGeneralField2();

		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();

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
		SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();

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
		SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();

		void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argCopyContainer);

		void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);

		void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);

		int I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

		void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

		void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

		void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argi);

		void RestoreOriginal();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

		void DeleteAll();

		void FreeAllContainedObjects();

		/// <summary>
		/// The set is passed by reference as a pointer. With only [In], the marshaler copies the
		/// value in and copies nothing back, unless the type is blittable and pinned, in which case
		/// the callee writes straight into the caller's storage.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

		/// <summary>
		/// The unit system crosses as its underlying integer value, and each of the two flags is
		/// marshaled as its own one-byte bool.
		/// </summary>
		void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

		/// <summary>
		/// The two AddParameter overloads occupy separate vtable slots in declaration order. COM
		/// has no overloading, so native callers tell them apart only by slot, and type library
		/// export gives the second one a decorated name such as AddParameter_2.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchParameter AddParameter();

		/// <summary>
		/// Enum arguments such as the parameter type cross as their underlying integer, so the enum
		/// numbering must stay identical on both sides.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);

		void RemoveParameter([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchParameter argParameter);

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

		void IncrementString([In][MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In][MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

		void ResetUniqueIds();

		int ObjectsCount();
		int ObjectsCount_AllLevels();

		void MoveObjectToIndex([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argIndex);

		void MoveObjectToEnd([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

		void MoveObjectToBeginning([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

		void MoveObjectBehindReference([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);

		void MoveObjectBeforeReference([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);

		void SetOwnerContainerForFieldObjects();

		/// <summary>
		/// The method returns nothing and the list is passed in as an interface pointer, so the
		/// only channel back to the caller in this signature is the list object itself.
		/// </summary>
		void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

		/// <summary>
		/// [In] on the by-value bool only restates the default direction; the I1 marshaling is what
		/// fixes it at one byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

		/// <summary>
		/// The description is an in/out BSTR: the caller's string is passed in, and under COM rules
		/// a callee that replaces it frees the incoming BSTR. The marshaler then copies the final
		/// string back into argDiffDescription and frees it, while the int result travels through
		/// the out pointer.
		/// </summary>
		int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

		void ExportToDebug();

		void SetOwnerContainerFor([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);

		void BeforeRemoveAsContainedObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchDocument GetDocument();

		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchDocument GetOwnerDocumentExt();

		void CopyUniqueIds([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argSourceContainer);

		void DestroyObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataContainer GetSchDataContainer();

		void SetIndexAtDeletion(int argIndex);

		int GetIndexAtDeletion();

		/// <summary>
		/// The location is returned and, in SetState_Location, passed by value, so its field layout
		/// is part of this binary contract.
		/// </summary>
		TLocation GetState_Location();

		/// <summary>
		/// Colors travel as raw 32-bit unsigned values; this interface itself defines no channel
		/// packing for them.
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

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory(int argMemoryIndex);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableAddToHotSpots();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ContextHelpTopicName();

		int GetState_UnionIndex();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_GraphicallyLocked();

		void SetState_Location(TLocation argLocation);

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

		void SetState_ErrorString([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_SelectionMemoryFlags(byte argValue);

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

		Basic.TCoordRect GetState_OwnBoundingRectangle();

		[return: MarshalAs(UnmanagedType.I1)]
		bool HasOwnBoundingRectangle();

		void GraphicallyInvalidate();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LocationString();

		TLocation GetState_CenterLocation();

		void ResetErrorFields();

		/// <summary>
		/// The rotation amount crosses as the enum's underlying integer, next to the center
		/// location passed by value.
		/// </summary>
		void RotateBy90(TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		void Mirror(TLocation argxis);

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

		void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);

		void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);

		void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);

		void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);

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

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHash();

		void PushOwnerContainer();

		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Name();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_HarnessType();

		Rt_Schematic.TLeftRightSide GetState_Side();

		int GetState_DistanceFromTop();

		uint GetState_TextColor();

		int GetState_TextFontID();

		Rt_Schematic.TBusTextStyle GetState_TextStyle();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_OverrideDisplayString();

		/// <summary>
		/// The owning entry container is returned as an IRectangularEntryContainer pointer, the
		/// same interface that SetLocationFromSideAndDistanceFromTop takes as its argument.
		/// </summary>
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

		void SetState_Side(Rt_Schematic.TLeftRightSide argValue);

		void SetState_DistanceFromTop(int argValue);

		void SetState_TextColor(uint argValue);

		void SetState_TextFontID(int argValue);

		void SetState_TextStyle(Rt_Schematic.TBusTextStyle argValue);

		void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_HarnessTypeInferred([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_IsHarnessObject([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsVertical();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsBusSheetEntry();

		/// <summary>
		/// The container argument has no [In] attribute, but an interface pointer passed by value
		/// is still marshaled in one direction only, so the callee cannot hand a different
		/// container back through it.
		/// </summary>
		void SetLocationFromSideAndDistanceFromTop([MarshalAs(UnmanagedType.Interface)] IRectangularEntryContainer argEntriesContainer);

		void SwapSide();

		void ToggleIOType();

		void SetState_Style(Rt_Schematic.TPortArrowStyle argValue);

		void SetState_ArrowKind(Rt_Schematic.TArrowKind argValue);

		void SetState_IOType(Rt_Schematic.TPortIO argValue);

		void SetState_HarnessColor(uint argValue);

		Rt_Schematic.TPortArrowStyle GetState_Style();

		Rt_Schematic.TArrowKind GetState_ArrowKind();

		Rt_Schematic.TPortIO GetState_IOType();

		/// <summary>
		/// Like the other interface results, the owner symbol is wrapped for managed callers, and a
		/// null pointer comes back as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchSheetSymbol GetState_OwnerSheetSymbol();

		/// <summary>
		/// As the last declared member, this getter holds the highest vtable slot; new members can
		/// be appended after it without shifting any existing slot.
		/// </summary>
		uint GetState_HarnessColor();
	}
}
