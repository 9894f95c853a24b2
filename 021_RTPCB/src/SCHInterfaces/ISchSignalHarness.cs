/*
 * Declares the COM interface through which a signal harness object in a schematic is called, with
 * each method occupying a vtable slot that native code reaches by its position. The runtime does
 * not place base-interface members in a COM-visible interface's vtable, so this interface declares
 * again the container, graphical-object, polyline, polygon and wire members, in the order IWire in
 * IWire.cs uses. It then appends GetState_HarnessType. Callers obtain the interface by
 * QueryInterface on the GUID below. Inserting, removing or reordering a member shifts every later
 * slot and breaks callers built against the current layout.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
	/// <summary>
	/// ComVisible exposes the interface to COM, and the GUID is the interface ID that
	/// QueryInterface must be asked for. InterfaceIsIUnknown gives a vtable of the three IUnknown
	/// slots followed directly by the declared members, with no IDispatch slots, so the object can
	/// be reached only through early-bound calls on this layout.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("72AD78E7-EBCC-45AE-A21D-5AA9D48A1AE5")]
	public interface ISchSignalHarness : ISchBus, IWire, IBasicPolyline, IPolygon, IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// ushort values travel as unsigned 16-bit integers, so the general fields hold 0 to 65535
		/// on this path, while the long variants take signed 32-bit values. The setters come first
		/// here and the matching getters sit further down, each in its own slot.
		/// </summary>
		void SetState_GeneralField(ushort argValue);
		void SetState_GeneralField2(ushort argValue);
		void SetState_LongGeneralField(int argValue);
		void SetState_LongGeneralField2(int argValue);
		/// <summary>
		/// An interface parameter is passed as a COM interface pointer to the caller's object
		/// rather than as a copy, and passing null sends a null pointer.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
		/// <summary>
		/// MarshalAs I1 turns each bool into a single byte, so the native implementation must read
		/// and write exactly one byte for these flags. A wider boolean type on the native side
		/// would read stray bytes or leave them behind.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// With [In] and BStr, the marshaller builds a BSTR from the managed string for the
		/// duration of the call and frees it afterwards. Anything the implementation writes into
		/// that BSTR is not seen by the caller.
		/// </summary>
		void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_IndexInSheetForSave(int argValue);
		void SetState_OwnerIndexForSave(int argValue);
		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_IndexAtDeletion(int argValue);
		void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);
		Rt_Schematic.TObjectId GetState_ObjectId();
		/// <summary>
		/// A returned interface pointer is wrapped in a runtime callable wrapper before the caller
		/// gets it, and a null pointer comes back as null.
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
		/// A returned BSTR is copied into a managed string and then freed by the marshaller, so the
		/// implementation has to allocate a fresh BSTR on each call and must not keep ownership of
		/// it.
		/// </summary>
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
		/// ref passes the address of the caller's TObjectSet. The [In] attribute tells the
		/// marshaller not to copy the value back when it has to marshal through a temporary copy,
		/// so changes made by the implementation may not reach the caller.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
		void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
		/// <summary>
		/// COM has no overloading, so the two AddParameter declarations are two separate slots,
		/// with the parameterless one first. C# picks the slot from the argument list, and
		/// reordering the pair would swap which native method each call reaches.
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
		/// The list travels as an interface pointer, not as a copy, so whatever the implementation
		/// does through it acts on the caller's own list object.
		/// </summary>
		void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
		/// <summary>
		/// ref with BStr makes the description an in/out BSTR. The current text goes in, the
		/// implementation can replace it, and the caller's variable holds the returned text after
		/// the call.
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
		rt_basic.TLocation GetState_Location();
		/// <summary>
		/// Colours are plain unsigned 32-bit values in both directions, and this interface does not
		/// fix how their bits are laid out.
		/// </summary>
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
		int GetState_OwnerPartId();
		byte GetState_OwnerPartDisplayMode();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LiveHighlightValue();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_PopupString();
		RT_Workspace.TErrorKind GetState_ErrorKind();
		UInt32 GetState_ErrorColor();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DisplayError();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ErrorString();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CompilationMasked();
		/// <summary>
		/// The selection-memory flags are one unsigned byte, read and written whole. The per-index
		/// getter and setter address single memory entries by an int index whose valid range is
		/// left to the implementation.
		/// </summary>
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
		void SetState_Location(rt_basic.TLocation argLocation);
		void SetState_Color(UInt32 argColor);
		void SetState_AreaColor(UInt32 argColor);
		void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_Thickened([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_OwnerPartId(int argValue);
		void SetState_OwnerPartDisplayMode(byte argValue);
		void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
		void SetState_ErrorColor(UInt32 argValue);
		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);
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
		rt_basic.TLocation GetState_CenterLocation();
		void ResetErrorFields();
		void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
		void Mirror(rt_basic.TLocation argxis);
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
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHash();
		void PushOwnerContainer();
		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();
		/// <summary>
		/// From here the slots carry the polyline and polygon members, with vertex access by int
		/// index and count. From SetState_AutoWire onward come the wire members. Their position
		/// after the graphical-object members is part of the binary layout that native callers rely
		/// on.
		/// </summary>
		void SetState_LineWidth(Rt_Schematic.TSize argValue);
		void SetState_LineStyle(Rt_Schematic.TLineStyle argValue);
		void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_SelectedVertexIndex(int argValue);
		void SetState_Vertex(int argi, rt_basic.TLocation argLocation);
		void SetState_VerticesCount(int argValue);
		Rt_Schematic.TSize GetState_LineWidth();
		Rt_Schematic.TLineStyle GetState_LineStyle();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsSolid();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Transparent();
		int GetState_SelectedVertexIndex();
		rt_basic.TLocation GetState_Vertex(int argi);
		int GetState_VerticesCount();
		int GetState_SelectedVertexIndex2();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsEditing();
		void SetState_IsEditing([MarshalAs(UnmanagedType.I1)] bool argState);
		[return: MarshalAs(UnmanagedType.I1)]
		bool InsertVertex(int argIndex);
		/// <summary>
		/// argIndex is passed by reference, so the implementation receives a pointer and can write
		/// a different index back into the caller's variable before returning.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool RemoveVertex(ref int argIndex);
		[return: MarshalAs(UnmanagedType.I1)]
		bool SameVerticesAs([MarshalAs(UnmanagedType.Interface)] IPolygon argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool SameVerticesAs_Reverse([MarshalAs(UnmanagedType.Interface)] IPolygon argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool VerticesMatch([MarshalAs(UnmanagedType.Interface)] IPolygon argP);
		void ReverseVertices();
		void ClearAllVertices();
		[return: MarshalAs(UnmanagedType.I1)]
		bool ClearRedundantVertices();
		void CheckSelectedVertex();
		/// <summary>
		/// Both hit tests take their int arguments by value and report only through the return
		/// value.
		/// </summary>
		int GetState_HitSegment(rt_basic.TLocation argHitLocation, int argTolerance);
		int GetState_HitVertex(rt_basic.TLocation argHitLocation, int argHitSegment);
		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser_Vertex(int argVertexIndex);
		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser_VertexReadOnly();
		void SynchronizeLocationCountFromInner();
		void SynchronizeLocationCountToInner();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSuitableForOptimization();
		void SetState_AutoWire([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_EditingEndPoint([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_UnderlineColor(UInt32 argValue);
		void SetState_CompilationMaskedSegment(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AutoWire();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EditingEndPoint();
		[return: MarshalAs(UnmanagedType.Interface)]
		ICrossOversArray GetState_CrossOversArray();
		UInt32 GetState_UnderlineColor();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CompilationMaskedSegment(int argIndex);
		void OrderCrossOverArray();
		void ResetCompilationMaskedSegments();
		UInt32 GetState_UnderlineColorForDrawing();
		void SetState_UnderlineColorForDrawing(UInt32 argValue);
		/// <summary>
		/// This is the only member after the sequence that IWire in IWire.cs declares, and it
		/// occupies the last slot. Further members belong after it, since inserting them earlier
		/// would move GetState_HarnessType and break callers built for this layout.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_HarnessType();
	}
}
