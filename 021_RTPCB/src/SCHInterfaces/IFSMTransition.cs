/*
 * Declares the COM contract through which managed code calls a finite-state-machine transition
 * object on a schematic sheet. The interface is IUnknown-based, so .NET builds its vtable only
 * from the members declared here, in declaration order. That is why every member of the base
 * polyline, polygon, graphical and container interfaces is declared again first, followed by the
 * transition's own getters and setters and then its operations. Declaration order is therefore the
 * binary contract with whatever object implements this IID. The transition exposes its from-state
 * and to-state as identifier strings and also has accessors that return IFSMState objects.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using Rt_Schematic;
using RT_Geometry;
using RT_Workspace;

namespace SCHInterfaces
{
	/// <summary>
	/// Interface for schematic FSM transition element
	/// </summary>
	[ComVisible(true), Guid("C2313C9A-B22E-40F9-9AA5-F56BFA3A454B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IFSMTransition : IBasicPolyline, IPolygon, IGraphicalObject, IBasicContainer
	{
		#region Base interface members
		/// <summary>
		/// Members in this region repeat the base interface members in vtable order. An IUnknown
		/// COM interface in .NET gets slots only for members declared directly on it. Removing,
		/// reordering or inserting a member here shifts every later slot, and calls then land on
		/// the wrong native method. Blittable values such as ushort and int cross the call by value
		/// with no marshaling attribute.
		/// </summary>
		void SetState_GeneralField(
			ushort argValue);
		void SetState_GeneralField2(
			ushort argValue);
		void SetState_LongGeneralField(
			int argValue);
		void SetState_LongGeneralField2(
			int argValue);
		void SetState_GraphicalObjectField(
			[MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
		/// <summary>
		/// Booleans in this interface are marshaled as one-byte values (I1) instead of the two-byte
		/// VARIANT_BOOL default. The native side must therefore read and write a single byte.
		/// Dropping the attribute on any one of them changes that call's argument layout.
		/// </summary>
		void SetState_IsAccessible(
			[MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// Strings go in as BSTRs marked [In]. The marshaler allocates a BSTR for the duration of
		/// the call and frees it afterwards, so under COM rules the callee must neither free it nor
		/// keep the pointer.
		/// </summary>
		void SetState_Text(
			[In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_TextForFindReplace(
			[In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_IndexInSheetForSave(
			int argValue);
		void SetState_OwnerIndexForSave(
			int argValue);
		void SetState_OwnerIndexForSaveAdditionalList(
			[MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_IndexAtDeletion(
			int argValue);
		void SetState_UniqueId(
			[In, MarshalAs(UnmanagedType.BStr)] string argS);
		TObjectId GetState_ObjectId();
		/// <summary>
		/// Container and object accessors return COM interface pointers, which the runtime wraps
		/// for managed use. A null native pointer arrives as null, so callers should check before
		/// use, for example when an object sits in no container.
		/// </summary>
		IBasicContainer GetState_Original();
		IBasicContainer GetState_Container();
		IBasicContainer GetState_OriginalContainer();
		IBasicContainer GetState_TopMostContainer();
		IBasicContainer GetState_OriginalTopMostContainer();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsInContainer();
		ISchParameter GetState_ParameterByName(
			[In, MarshalAs(UnmanagedType.BStr)] string argName);
		int GetState_ParameterCount();
		/// <summary>
		/// String returns without a MarshalAs attribute use the COM default of BSTR. The marshaler
		/// converts the returned BSTR to a managed string and frees it, so the native side must
		/// hand over a BSTR allocated with the system string allocator.
		/// </summary>
		string GetState_ParameterString();
		ushort GetState_GeneralField();
		ushort GetState_GeneralField2();
		int GetState_LongGeneralField();
		int GetState_LongGeneralField2();
		IGraphicalObject GetState_GraphicalObjectField();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAccessible();
		string GetState_Text();
		string GetState_TextForFindReplace();
		int GetState_IndexInSheetForSave();
		int GetState_OwnerIndexForSave();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_OwnerIndexForSaveAdditionalList();
		int GetState_IndexAtDeletion();
		IGraphicalObject GetState_GraphicalContainer();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IgnoreOnLoad();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsEditable();
		void SetState_IgnoreOnLoad(
			[MarshalAs(UnmanagedType.I1)] bool argValue);
		string GetState_UniqueId();
		string GetState_Handle();
		IBasicContainer I_Replicate_SetOriginal();
		IBasicContainer I_Replicate_ForgetOriginal();
		IBasicContainer I_Replicate_TransferOriginal();
		void I_RestoreFromCopy(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
		void I_CopyTo_ForgetOriginal(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		void I_CopyTo_KeepOriginal(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		int I_IndexOfObject(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void AddContainedObject(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void RemoveContainedObject(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void InsertObjectAt(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject,
			int argi);
		void RestoreOriginal();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void DeleteAll();
		void FreeAllContainedObjects();
		/// <summary>
		/// The set is passed by reference but marked [In], so the marshaler copies it inward only.
		/// Changes the callee makes are seen by the caller only if TObjectSet is blittable and
		/// pinned rather than copied.
		/// </summary>
		void RemoveAndFreeChildObjects(
			[In] ref TObjectSet argObjectSet);
		void SetState_Default(
			TUnitSystem argUnit,
			[MarshalAs(UnmanagedType.I1)] bool argIsNewObject,
			[MarshalAs(UnmanagedType.I1)] bool argByDataObject);
		ISchParameter AddParameter();
		/// <summary>
		/// COM has no overloading, so each AddParameter overload gets its own vtable slot in
		/// declaration order, with the parameterless one first. Swapping the two declarations would
		/// make each call invoke the other native entry.
		/// </summary>
		ISchParameter AddParameter(
			TParameterType argParamType,
			[In, MarshalAs(UnmanagedType.BStr)] string argName,
			[In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void RemoveParameter(
			[In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser();
		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser_ReadOnly();
		void PreProcess_Import_FromUser();
		void PostProcess_Import_FromUser();
		string GetState_IdentifierString();
		string GetState_DescriptionString();
		void IncrementString(
			[In, MarshalAs(UnmanagedType.BStr)] string argIncStringA,
			[In, MarshalAs(UnmanagedType.BStr)] string argIncStringB,
			[MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
		void ResetUniqueIds();
		int ObjectsCount();
		int ObjectsCount_AllLevels();
		void MoveObjectToIndex(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject,
			int argIndex);
		void MoveObjectToEnd(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void MoveObjectToBeginning(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void MoveObjectBehindReference(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove,
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
		void MoveObjectBeforeReference(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove,
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
		void SetOwnerContainerForFieldObjects();
		/// <summary>
		/// List arguments are passed as interface pointers to the caller's own list objects.
		/// Anything the callee does through them acts on those same objects, not on copies.
		/// </summary>
		void GetIteratedObjects(
			TIterationDepth argIterationDepth,
			[MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		void AddAllToListForSave(
			[MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList,
			[MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
		void AddAllToListForSave_Additional(
			[MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame(
			[MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
			[In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
		/// <summary>
		/// The description string is marshaled in both directions. The callee may free the incoming
		/// BSTR and return a new one, which the marshaler converts back into the caller's variable.
		/// The int result comes back separately from that text.
		/// </summary>
		int ReportAttributesDifferences(
			[MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
			[MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes,
			[MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
		void ExportToDebug();
		void SetOwnerContainerFor(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		void BeforeRemoveAsContainedObject();
		ISchDocument GetDocument();
		ISchDocument GetOwnerDocumentExt();
		void CopyUniqueIds(
			[In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
		void DestroyObject();
		RT_SchDataModel.ISchDataContainer GetSchDataContainer();
		void SetIndexAtDeletion(
			int argIndex);
		int GetIndexAtDeletion();
		TLocation GetState_Location();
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
		string GetState_LiveHighlightValue();
		string GetState_PopupString();
		TErrorKind GetState_ErrorKind();
		uint GetState_ErrorColor();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DisplayError();
		string GetState_ErrorString();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CompilationMasked();
		byte GetState_SelectionMemoryFlags();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory(
			int argMemoryIndex);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableAddToHotSpots();
		string GetState_ContextHelpTopicName();
		int GetState_UnionIndex();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_GraphicallyLocked();
		void SetState_Location(
			TLocation argLocation);
		void SetState_Color(
			uint argColor);
		void SetState_AreaColor(
			uint argColor);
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
			int argValue);
		void SetState_OwnerPartDisplayMode(
			byte argValue);
		void SetState_LiveHighlightValue(
			[MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_ErrorKind(
			TErrorKind argValue);
		void SetState_ErrorColor(
			uint argValue);
		void SetState_DisplayError(
			[MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_ErrorString(
			[In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_CompilationMasked(
			[MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_SelectionMemoryFlags(
			byte argValue);
		void SetState_InSelectionMemory(
			int argMemoryIndex,
			[MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_EnableAddToHotSpots(
			[MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_UnionIndex(
			int argValue);
		void SetState_GraphicallyLocked(
			[MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ChangesEffectOwnerContainer();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_OwnDisableStatus();
		void SetState_xSizeySize();
		void SetEnableDraw(
			[MarshalAs(UnmanagedType.I1)] bool argB);
		Basic.TCoordRect GetState_OwnBoundingRectangle();
		[return: MarshalAs(UnmanagedType.I1)]
		bool HasOwnBoundingRectangle();
		void GraphicallyInvalidate();
		string GetState_LocationString();
		TLocation GetState_CenterLocation();
		void ResetErrorFields();
		void RotateBy90(
			TLocation argCenter,
			TRotationBy90 arg);
		void MoveByXY(
			int argX,
			int argY);
		void MoveToXY(
			int argX,
			int argY);
		void Mirror(
			TLocation argxis);
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters(
			[MarshalAs(UnmanagedType.BStr)] string argParameters);
		void InitiatePlacementProcess(
			[In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
		void FinalizePlacementProcess(
			[In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
		void SetState_SelectionFlag(
			[MarshalAs(UnmanagedType.I1)] bool argB);
		void SetSelectionWithHitLocation(
			[MarshalAs(UnmanagedType.I1)] bool argValue,
			TLocation argLocation);
		void ShiftPositionByXY(
			int argX,
			int argY);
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
		void InvalidateBoundsRect(
			[MarshalAs(UnmanagedType.I1)] bool argWithChildren);
		string GetHash();
		void PushOwnerContainer();
		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();
		/// <summary>
		/// The line, fill, vertex and editing members from here to the end of the region belong to
		/// the polyline and polygon bases. They keep the same ordering rule as the rest of the
		/// region.
		/// </summary>
		void SetState_LineWidth(
			TSize argValue);
		void SetState_LineStyle(
			TLineStyle argValue);
		void SetState_IsSolid(
			[MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_Transparent(
			[MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_SelectedVertexIndex(
			int argValue);
		void SetState_Vertex(
			int argi,
			TLocation argLocation);
		void SetState_VerticesCount(
			int argValue);
		TSize GetState_LineWidth();
		TLineStyle GetState_LineStyle();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsSolid();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Transparent();
		int GetState_SelectedVertexIndex();
		TLocation GetState_Vertex(
			int argi);
		int GetState_VerticesCount();
		int GetState_SelectedVertexIndex2();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsEditing();
		void SetState_IsEditing(
			[MarshalAs(UnmanagedType.I1)] bool argState);
		[return: MarshalAs(UnmanagedType.I1)]
		bool InsertVertex(
			int argIndex);
		/// <summary>
		/// The vertex index is passed by ref without [In], so it is marshaled in and out. The
		/// callee can change the caller's index, and callers should read the variable again after
		/// the call instead of reusing the value they passed.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool RemoveVertex(
			ref int argIndex);
		[return: MarshalAs(UnmanagedType.I1)]
		bool SameVerticesAs(
			[MarshalAs(UnmanagedType.Interface)] IPolygon argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool SameVerticesAs_Reverse(
			[MarshalAs(UnmanagedType.Interface)] IPolygon argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool VerticesMatch(
			[MarshalAs(UnmanagedType.Interface)] IPolygon argP);
		void ReverseVertices();
		void ClearAllVertices();
		[return: MarshalAs(UnmanagedType.I1)]
		bool ClearRedundantVertices();
		void CheckSelectedVertex();
		/// <summary>
		/// Both hit tests take a location and return an int. GetState_HitVertex also takes an int
		/// segment argument of the same type as the value GetState_HitSegment returns.
		/// </summary>
		int GetState_HitSegment(
			TLocation argHitLocation,
			int argTolerance);
		int GetState_HitVertex(
			TLocation argHitLocation,
			int argHitSegment);
		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser_Vertex(
			int argVertexIndex);
		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser_VertexReadOnly();
		void SynchronizeLocationCountFromInner();
		void SynchronizeLocationCountToInner();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSuitableForOptimization();
		#endregion
		#region Fields
		
		/// <summary>
		/// Transition-specific slots start after the last repeated base member. New members must be
		/// appended at the end of the interface so earlier slots keep their positions. This
		/// accessor has its own name, and therefore its own slot, separate from GetState_UniqueId
		/// in the base region.
		/// </summary>
		string GetState_UniqueId_IFSMTransition();
		/// <summary>
		/// The end states are stored as identifier strings with matching setters below.
		/// GetFromState and GetToState in the methods region return the state objects themselves.
		/// </summary>
		string GetState_FromStateId();
		string GetState_ToStateId();
		TFSMTransitionShape GetState_Shape();
		/// <summary>
		/// Comment and the Actions_ accessors return parameter objects rather than text. This
		/// region has no setters for them; SetCommentForLoad and SetActionsForLoad at the end are
		/// the only members that accept a comment or an actions note.
		/// </summary>
		ISchParameter GetState_Comment();
		ISchParameter GetState_Actions_VHDL();
		ISchParameter GetState_Actions_Verilog();
		ISchParameter GetState_Actions_Curr();
		int GetState_Priority();
		/// <summary>
		/// Returns an IFSMNote rather than an ISchParameter like the other Actions_ accessors.
		/// SetActionsForLoad is its only counterpart that takes the same type.
		/// </summary>
		IFSMNote GetState_Actions();
		void SetState_UniqueId_IFSMTransition(
			[In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_FromStateId(
			[In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_ToStateId(
			[In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_Shape(
			[In] TFSMTransitionShape argValue);
		/// <summary>
		/// Priority is a plain int with no range stated by the contract. Any bounds belong to the
		/// implementing object.
		/// </summary>
		void SetState_Priority(
			[In] int argValue);
		#endregion
		#region Public methods
		/// <summary>
		/// The operation slots follow the field accessors. Their order is part of the binary
		/// contract exactly like the base region.
		/// </summary>
		void SetDefaultPosition();
		/// <summary>
		/// Takes the state as an interface pointer plus a one-byte flag. A null state arrives at
		/// the native side as a null pointer.
		/// </summary>
		void UpdateLoopLocation(
			[In, MarshalAs(UnmanagedType.Interface)] IFSMState argState,
			[MarshalAs(UnmanagedType.I1)] bool argIsFirstPlase);
		void Flip();
		void Straighten();
		void Normalize();
		IFSMState GetFromState();
		IFSMState GetToState();
		/// <summary>
		/// The location is passed by value. The [In] mark matches the default for by-value
		/// arguments, so the callee's changes never reach the caller.
		/// </summary>
		void SmartToggleShape(
			[In] TLocation argLocation);
		void UpdateStartLocation(
			[In] TLocation argLocation);
		void UpdateFinishLocation(
			[In] TLocation argLocation);
		/// <summary>
		/// This slot stays declared even though its name says not to call it. Removing it would
		/// shift IsLoop, SetCommentForLoad and SetActionsForLoad each one slot earlier and break
		/// binary callers.
		/// </summary>
		void DoNotUse_UpdateLocationsByState_25();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsLoop();
		/// <summary>
		/// Unlike the setters in the fields region, this takes a whole parameter object as an
		/// interface pointer. The callee receives a reference to the caller's object, not a copy.
		/// </summary>
		void SetCommentForLoad(
			[In, MarshalAs(UnmanagedType.Interface)] ISchParameter argComment);
		void SetActionsForLoad(
			[In, MarshalAs(UnmanagedType.Interface)] IFSMNote argActions);
		#endregion
	}
}
