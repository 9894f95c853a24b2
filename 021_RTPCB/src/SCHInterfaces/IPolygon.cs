/*
 * Declares a COM contract for a schematic polygon object, which managed code uses to call into an
 * object that implements it. Calls go through an early-bound vtable, so callers reach a method
 * only by its slot position. The methods fall into several groups: getters and setters for
 * per-object fields, operations on containers and parameters that pass other objects as interface
 * pointers, and operations on indexed vertices that take `TLocation` values. Bools cross the
 * boundary as one-byte values and strings as BSTRs. The polygon object owns all state; the
 * interface keeps none of its own.
 */
using System;
using System.Runtime.InteropServices;
using RT_SafeInterfaceList;
using Rt_Schematic;
using RT_SchDataModel;
using RT_Workspace;
using Basic;
using rt_basic;

namespace SCHInterfaces
{
	/// <summary>
	/// The Guid is the interface ID that `QueryInterface` callers ask for. Because of
	/// `InterfaceIsIUnknown`, there is no `IDispatch`: the vtable is IUnknown's three slots
	/// followed by the methods declared below, in source order. The base interfaces add no slots
	/// here. Reordering, inserting or removing a member shifts every later slot, and existing
	/// callers then invoke the wrong method. Since `PreserveSig` is not set, a failing HRESULT from
	/// any method is raised as a .NET exception, and the declared return type is the native
	/// out-parameter.
	/// </summary>
	[ComVisible(true)]
	[Guid("AA10617D-D804-4522-AA41-0408723D9DC2")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPolygon : IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// The `ushort` and `int` setters pass fixed-width 16-bit and 32-bit values. Both sides
		/// must agree on these widths, or the arguments on the call stack are misread.
		/// </summary>
		void SetState_GeneralField(ushort argValue);

		void SetState_GeneralField2(ushort argValue);

		void SetState_LongGeneralField(int argValue);

		void SetState_LongGeneralField2(int argValue);

		/// <summary>
		/// The `Interface` marshalling passes a COM interface pointer, not a copied object. The
		/// callee and the caller then share the same object.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

		/// <summary>
		/// `UnmanagedType.I1` sends the bool as a single byte. Without it, interop would default to
		/// a 4-byte Win32 BOOL and disagree with the native signature. This holds for every bool in
		/// the interface that carries `I1`.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// With BStr plus `[In]`, the managed string is converted to a BSTR for the call. Any
		/// change the callee makes to it is not copied back.
		/// </summary>
		void SetState_Text([MarshalAs(UnmanagedType.BStr)] [In] string argValue);

		void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr)] [In] string argValue);

		void SetState_IndexInSheetForSave(int argValue);

		void SetState_OwnerIndexForSave(int argValue);

		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_IndexAtDeletion(int argValue);

		void SetState_UniqueId([MarshalAs(UnmanagedType.BStr)] [In] string argS);

		/// <summary>
		/// `TObjectId` comes back by value as a struct, so its layout must match the native
		/// definition field for field.
		/// </summary>
		TObjectId GetState_ObjectId();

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
		/// The name is passed in as a BSTR, and an `ISchParameter` interface pointer comes back.
		/// What this returns when no parameter matches depends on the implementation.
		/// </summary>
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

		/// <summary>
		/// These three take no arguments and each returns an `IBasicContainer` pointer. They differ
		/// only in their native behaviour, which is not visible from the signature.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_SetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_ForgetOriginal();

		[return: MarshalAs(UnmanagedType.Interface)]
		IBasicContainer I_Replicate_TransferOriginal();

		void I_RestoreFromCopy([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argCopyContainer);

		void I_CopyTo_ForgetOriginal([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argContainer);

		void I_CopyTo_KeepOriginal([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argContainer);

		int I_IndexOfObject([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject);

		void AddContainedObject([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject);

		void RemoveContainedObject([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject);

		/// <summary>
		/// The object and an `int` position are passed in that order. The valid range of `argi` is
		/// decided by the implementation.
		/// </summary>
		void InsertObjectAt([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject, int argi);

		void RestoreOriginal();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject);

		void DeleteAll();

		void FreeAllContainedObjects();

		/// <summary>
		/// The struct is passed by reference, so the callee gets a pointer to it. `[In]` marks it
		/// as input-only for marshalling purposes.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

		/// <summary>
		/// The two flags are separate one-byte bools, and they sit after the unit-system enum in
		/// argument order. Swapping them at a call site compiles but changes the meaning.
		/// </summary>
		void SetState_Default(
			TUnitSystem argUnit,
			[MarshalAs(UnmanagedType.I1)] bool argIsNewObject,
			[MarshalAs(UnmanagedType.I1)] bool argByDataObject);

		/// <summary>
		/// COM has no overloading, so each `AddParameter` overload takes its own vtable slot in
		/// declaration order. The parameterless one comes first.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter(TParameterType argParamType, [MarshalAs(UnmanagedType.BStr)] [In] string argName, [MarshalAs(UnmanagedType.BStr)] [In] string argValue);

		void RemoveParameter([MarshalAs(UnmanagedType.Interface)] [In] ISchParameter argParameter);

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
		/// Two input strings and a one-byte flag are passed. The method returns nothing, so any
		/// result is visible only through the object's state.
		/// </summary>
		void IncrementString([MarshalAs(UnmanagedType.BStr)] [In] string argIncStringA, [MarshalAs(UnmanagedType.BStr)] [In] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

		void ResetUniqueIds();

		int ObjectsCount();

		int ObjectsCount_AllLevels();

		void MoveObjectToIndex([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject, int argIndex);

		void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject);

		void MoveObjectToBeginning([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObject);

		void MoveObjectBehindReference([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argReferenceObject);

		void MoveObjectBeforeReference([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argReferenceObject);

		void SetOwnerContainerForFieldObjects();

		/// <summary>
		/// The caller supplies the list, and the callee fills it. The list object must exist before
		/// the call.
		/// </summary>
		void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		/// <summary>
		/// Two separate lists are passed in. Their order in the call matches the old/new names.
		/// </summary>
		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] [In] bool argSkipServerParameters);

		/// <summary>
		/// The description is a `ref` BSTR, so the callee may free and replace it, and the new
		/// string is copied back into the caller's variable. The `int` return and the string are
		/// separate outputs.
		/// </summary>
		int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

		void ExportToDebug();

		void SetOwnerContainerFor([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argContainer);

		void BeforeRemoveAsContainedObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetDocument();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetOwnerDocumentExt();

		void CopyUniqueIds([MarshalAs(UnmanagedType.Interface)] [In] IBasicContainer argSourceContainer);

		void DestroyObject();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataContainer GetSchDataContainer();

		void SetIndexAtDeletion(int argIndex);

		int GetIndexAtDeletion();

		/// <summary>
		/// `TLocation` crosses the boundary by value in both the getter and the setter. A caller
		/// that changes the returned struct does not change the object until it calls
		/// `SetState_Location`.
		/// </summary>
		TLocation GetState_Location();

		/// <summary>
		/// Colours are passed as unsigned 32-bit integers and travel as opaque values.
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

		TErrorKind GetState_ErrorKind();

		uint GetState_ErrorColor();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DisplayError();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ErrorString();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CompilationMasked();

		byte GetState_SelectionMemoryFlags();

		/// <summary>
		/// The memory index is a plain `int` argument. Which indices are accepted is decided by the
		/// native side.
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

		void SetState_ErrorKind(TErrorKind argValue);

		void SetState_ErrorColor(uint argValue);

		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_ErrorString([MarshalAs(UnmanagedType.BStr)] [In] string argValue);

		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_SelectionMemoryFlags(byte argValue);

		/// <summary>
		/// This takes the same index as `GetState_InSelectionMemory`, together with a one-byte bool
		/// to store for it.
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

		TLocation GetState_CenterLocation();

		void ResetErrorFields();

		/// <summary>
		/// Both the centre and the rotation enum are passed by value. The enum must keep the same
		/// underlying size and numbering on both sides.
		/// </summary>
		void RotateBy90(TLocation argCenter, TRotationBy90 arg);

		/// <summary>
		/// `MoveByXY` and `MoveToXY` share one signature, two `int`s, so the compiler cannot catch
		/// a call to the wrong one.
		/// </summary>
		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		void Mirror(TLocation argxis);

		/// <summary>
		/// The parameter text is passed as a BSTR. The one-byte bool return reports the outcome,
		/// separately from any HRESULT failure.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

		void InitiatePlacementProcess([MarshalAs(UnmanagedType.Interface)] [In] IGraphicalObject argGraphicalObject);

		void FinalizePlacementProcess([MarshalAs(UnmanagedType.Interface)] [In] IGraphicalObject argGraphicalObject);

		void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);

		/// <summary>
		/// The bool comes before the location in the argument order.
		/// </summary>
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

		/// <summary>
		/// A single one-byte flag chooses whether children are included.
		/// </summary>
		void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHash();

		void PushOwnerContainer();

		/// <summary>
		/// This returns a bool, unlike `PushOwnerContainer`, which returns nothing. The result can
		/// therefore report that there was nothing to pop.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();

		/// <summary>
		/// `TSize` and `TLineStyle` are passed by value, so their native layouts must match.
		/// </summary>
		void SetState_LineWidth(TSize argValue);

		void SetState_LineStyle(TLineStyle argValue);

		void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_SelectedVertexIndex(int argValue);

		/// <summary>
		/// The vertex index and the location travel together. `argi` is an unchecked `int` at this
		/// level, and bounds handling is left to the implementation.
		/// </summary>
		void SetState_Vertex(int argi, TLocation argLocation);

		/// <summary>
		/// The count is set directly as an `int`. How existing vertex data is affected by a new
		/// count is decided by the implementation.
		/// </summary>
		void SetState_VerticesCount(int argValue);

		TSize GetState_LineWidth();

		TLineStyle GetState_LineStyle();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsSolid();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Transparent();

		int GetState_SelectedVertexIndex();

		TLocation GetState_Vertex(int argi);

		int GetState_VerticesCount();

		int GetState_SelectedVertexIndex2();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsEditing();

		void SetState_IsEditing([MarshalAs(UnmanagedType.I1)] bool argState);

		[return: MarshalAs(UnmanagedType.I1)]
		bool InsertVertex(int argIndex);

		/// <summary>
		/// `RemoveVertex` takes the index by reference, so the callee can write a different index
		/// back. The caller sees that value after the call, alongside the bool result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool RemoveVertex(ref int argIndex);

		/// <summary>
		/// The other polygon is passed as a pointer to this same interface. The comparison
		/// therefore works across any objects that implement it.
		/// </summary>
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
		/// The tolerance is passed as a plain `int`, and the hit segment comes back as an `int`.
		/// That result can then be passed as `argHitSegment` to `GetState_HitVertex`.
		/// </summary>
		int GetState_HitSegment(TLocation argHitLocation, int argTolerance);

		int GetState_HitVertex(TLocation argHitLocation, int argHitSegment);

		/// <summary>
		/// The vertex index is passed by value, and the one-byte bool return carries the outcome.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser_Vertex(int argVertexIndex);

		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser_VertexReadOnly();

		/// <summary>
		/// `SynchronizeLocationCountFromInner` and `SynchronizeLocationCountToInner` take no
		/// arguments and return nothing. All their effect is on the implementing object's internal
		/// state.
		/// </summary>
		void SynchronizeLocationCountFromInner();

		void SynchronizeLocationCountToInner();
	}
}
