/*
 * Declares a COM-visible interface that lets native and managed code reach a schematic
 * comment-thread object through one vtable. It covers general object state, containment and
 * ordering of child objects, parameters, graphical attributes and transforms, and members specific
 * to comment threads. Native callers bind to slot positions, not names, so the order of
 * declarations here is part of the contract. Strings cross the boundary as BSTRs, booleans as
 * single bytes and object references as COM interface pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Basic;
using RT_SafeInterfaceList;
using rt_basic;
using RT_Classes;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;

namespace SCHInterfaces {
	/// <summary>
	/// The GUID is the interface identifier that QueryInterface matches. InterfaceIsIUnknown gives
	/// a plain vtable with no IDispatch, so only early-bound callers can use it. The vtable holds
	/// the three IUnknown slots followed by the members declared in this body, in this order, and
	/// the listed base interfaces add no slots. Any member a native caller needs must therefore
	/// appear here, and adding, removing or reordering members shifts every later slot. Without
	/// PreserveSig, each method returns an HRESULT natively, and the declared return value travels
	/// as a trailing out parameter.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("BB82A705-6417-4FEB-BA3C-B86C7BDE2CA5")]
	public interface ICommentThread : IGraphicalObject, IBasicContainer {
		/// <summary>
		/// The ushort setters and getters carry unsigned 16-bit values, and the int variants carry
		/// signed 32-bit values. The native side has to use the same widths, or neighbouring stack
		/// data would be read as part of the value.
		/// </summary>
		void SetState_GeneralField(ushort argValue);
		void SetState_GeneralField2(ushort argValue);
		void SetState_LongGeneralField(int argValue);
		void SetState_LongGeneralField2(int argValue);
		/// <summary>
		/// The object goes across as a COM interface pointer. Managed objects are exposed through a
		/// COM callable wrapper, and native ones arrive wrapped in a runtime callable wrapper.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
		/// <summary>
		/// MarshalAs I1 makes the bool a single byte in which any nonzero value reads as true.
		/// Without it, COM interop would use a two-byte VARIANT_BOOL and the native side would
		/// misread the value. The same holds for every I1 parameter and return in this interface.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// With [In] and BStr, the marshaler allocates a BSTR copy for the call and frees it
		/// afterwards. The callee must copy the text if it needs it later and must never free it.
		/// </summary>
		void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_IndexInSheetForSave(int argValue);
		void SetState_OwnerIndexForSave(int argValue);
		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_IndexAtDeletion(int argValue);
		void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);
		/// <summary>
		/// TObjectId is returned by value with no marshaling attribute, so its managed layout must
		/// match what the native side writes.
		/// </summary>
		TObjectId GetState_ObjectId();
		/// <summary>
		/// Interface returns come back as COM pointers. A null pointer arrives as null in managed
		/// code, and a non-null one arrives wrapped.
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
		ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);
		int GetState_ParameterCount();
		/// <summary>
		/// A returned BSTR is converted to a managed string, and the marshaler then frees it. The
		/// native side must allocate it with the COM BSTR allocator.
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
		/// <summary>
		/// Each IBasicContainer argument here is passed in only. Work the callee does on that
		/// object goes through the pointer, and the caller's reference itself is never replaced.
		/// </summary>
		void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
		void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		int I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);
		void RestoreOriginal();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void DeleteAll();
		void FreeAllContainedObjects();
		/// <summary>
		/// The structure is passed by address rather than by value. [In] means that if the
		/// marshaler had to make a copy, it does not copy the value back after the call.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);
		void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
		/// <summary>
		/// COM has no overloading, so this AddParameter and the next one occupy two separate
		/// consecutive slots. Native code sees them as two distinct methods, told apart only by
		/// position.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter();
		/// <summary>
		/// TParameterType goes across as its underlying integer, and both strings are passed in as
		/// temporary BSTRs.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchParameter AddParameter(TParameterType argParamType, [In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);
		void RemoveParameter([In][MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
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
		/// The two strings go in as temporary BSTRs, and the final flag is a one-byte bool.
		/// </summary>
		void IncrementString([In][MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In][MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
		void ResetUniqueIds();
		int ObjectsCount();
		int ObjectsCount_AllLevels();
		void MoveObjectToIndex([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);
		void MoveObjectToEnd([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void MoveObjectToBeginning([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
		void MoveObjectBehindReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
		void MoveObjectBeforeReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
		void SetOwnerContainerForFieldObjects();
		/// <summary>
		/// The caller supplies the list as an interface pointer, and the enum goes across as its
		/// underlying integer.
		/// </summary>
		void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
		/// <summary>
		/// argDiffDescription is in and out. The caller's current string goes in as a BSTR, and
		/// whatever BSTR the callee leaves in that slot comes back as the caller's new value. The
		/// int result and the string are separate outputs.
		/// </summary>
		int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
		void ExportToDebug();
		void SetOwnerContainerFor([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
		void BeforeRemoveAsContainedObject();
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetDocument();
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDocument GetOwnerDocumentExt();
		void CopyUniqueIds([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
		void DestroyObject();
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataContainer GetSchDataContainer();
		void SetIndexAtDeletion(int argIndex);
		int GetIndexAtDeletion();
		/// <summary>
		/// TLocation is returned by value. Under the HRESULT rewrite, the native side writes it
		/// through a trailing out pointer.
		/// </summary>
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
		/// The memory index is a plain int, and no range is expressed in the signature, so the
		/// allowed indices are set by the implementation.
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
		void SetState_ErrorString([In][MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_SelectionMemoryFlags(byte argValue);
		/// <summary>
		/// This setter pairs with the getter above: the same int index, plus a one-byte bool value.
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
		/// TLocation is passed by value, and TRotationBy90 goes across as its underlying integer.
		/// </summary>
		void RotateBy90(TLocation argCenter, TRotationBy90 arg);
		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
		void Mirror(TLocation argxis);
		/// <summary>
		/// The string has no [In], but by-value strings are marshaled inward by default, so the
		/// effect is the same as the [In] BStr parameters.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
		void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
		void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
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
		string GetThreadId();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetObjectUniqueId();
		/// <summary>
		/// The return type is written with its full namespace because Rt_Comments.Interfaces is not
		/// imported at the top of the file.
		/// </summary>
		Rt_Comments.Interfaces.TCommentThreadKind GetKind();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetNumber();
		int GetStatus();
		/// <summary>
		/// TCoordRect is returned by value, like TLocation, so its managed layout must match the
		/// native one.
		/// </summary>
		TCoordRect GetArea();
		[return: MarshalAs(UnmanagedType.Interface)]
		ISafeInterfaceList GetChildList();
		TLocation GetCorner();
		/// <summary>
		/// [In] on a by-value structure restates the default: nothing is copied back.
		/// </summary>
		void SetCorner([In] TLocation argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsActive();
		void SetIsActive([MarshalAs(UnmanagedType.I1)] bool argValue);
		TCommentThreadDisplayMode GetDisplayMode();
		void SetDisplayMode(TCommentThreadDisplayMode argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IGraphicalObject GetCommentedObject();
		void SetCommentedObject([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argObject);
		/// <summary>
		/// Rt_Comments.Interfaces.ICommentThread shares its simple name with this interface, so it
		/// must stay fully qualified. Otherwise it would resolve to SCHInterfaces.ICommentThread.
		/// Both arguments are interface pointers passed in.
		/// </summary>
		void SetState([In][MarshalAs(UnmanagedType.Interface)] ISchDocument argDocument, [In][MarshalAs(UnmanagedType.Interface)] Rt_Comments.Interfaces.ICommentThread argCommentThread);
		/// <summary>
		/// The same qualification rule applies here. IPolyline is passed in as a COM interface
		/// pointer alongside the thread.
		/// </summary>
		void AddLineToCommentThread([In][MarshalAs(UnmanagedType.Interface)] Rt_Comments.Interfaces.ICommentThread argCommentThread, [In][MarshalAs(UnmanagedType.Interface)] IPolyline argLine);
	}
}
