/*
 * Declares a COM-visible contract for a schematic object that is at once a collapsible rectangle,
 * a graphical object and a container of other objects, so that native and managed code can call it
 * through one IUnknown-based vtable. Callers read and write object state through paired GetState_
 * and SetState_ methods. They manage children through the add, remove, insert and move methods,
 * and they copy or restore objects through the replicate and copy methods. Strings cross as BSTRs,
 * booleans as single bytes and objects as interface pointers, so each signature fixes a binary
 * layout that both sides must agree on.
 */
using Rt_Schematic;
using rt_basic;
using RT_Workspace;
using Basic;
using RT_SchDataModel;
using RT_SafeInterfaceList;
using System.Runtime.InteropServices;

namespace @SCHInterfaces
{

	/// <summary>
	/// The GUID is the interface identity that QueryInterface matches. InterfaceIsIUnknown makes
	/// the vtable hold the three IUnknown slots followed by the methods declared here in source
	/// order. Changing the GUID, inserting, removing or reordering a member, or changing a
	/// marshaling attribute breaks callers built against the current layout.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("F68B6F01-BBFF-41C8-8ABD-925E255E33AA")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface ICompileMask 		: 			ICollapsibleRectangle, 
			IRectangle, 
			IGraphicalObject, 
			IBasicContainer
	{

		/// <summary>
		/// .NET COM interop builds this interface's vtable only from members declared in this body,
		/// so the listed base interfaces add no slots of their own. None of these methods carry
		/// PreserveSig, so natively each one returns an HRESULT and passes any declared result as a
		/// trailing out parameter. A failing HRESULT from the native side surfaces in managed code
		/// as an exception.
		/// </summary>
		void SetState_GeneralField(ushort argValue);
		void SetState_GeneralField2(ushort argValue);
		void SetState_LongGeneralField(int argValue);
		void SetState_LongGeneralField2(int argValue);
		void SetState_GraphicalObjectField([ MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IGraphicalObject argValue);
		/// <summary>
		/// I1 marshals the bool as a single byte, with zero meaning false and any nonzero value
		/// read back as true. This replaces the default COM VARIANT_BOOL, so the native side must
		/// use a one-byte boolean here and in every other I1 parameter or return.
		/// </summary>
		void SetState_IsAccessible([ MarshalAs(UnmanagedType.I1) ] bool argValue);
		/// <summary>
		/// [In] with BStr passes the managed string as a BSTR that the marshaler allocates for the
		/// call and frees afterwards. A callee that keeps the text must copy it, and no changed
		/// string flows back to the caller.
		/// </summary>
		void SetState_Text([ In, MarshalAs(UnmanagedType.BStr) ] string argValue);
		void SetState_TextForFindReplace([ In, MarshalAs(UnmanagedType.BStr) ] string argValue);
		void SetState_IndexInSheetForSave(int argValue);
		void SetState_OwnerIndexForSave(int argValue);
		void SetState_OwnerIndexForSaveAdditionalList([ MarshalAs(UnmanagedType.I1) ] bool argValue);
		void SetState_IndexAtDeletion(int argValue);
		void SetState_UniqueId([ In, MarshalAs(UnmanagedType.BStr) ] string argS);
		Rt_Schematic.TObjectId GetState_ObjectId();
		/// <summary>
		/// An Interface-marshaled return arrives as a runtime-callable wrapper over the pointer the
		/// callee hands back, and a null pointer arrives as null.
		/// </summary>
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.IBasicContainer GetState_Original();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.IBasicContainer GetState_Container();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.IBasicContainer GetState_OriginalContainer();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.IBasicContainer GetState_TopMostContainer();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_IsInContainer();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.ISchParameter GetState_ParameterByName([ In, MarshalAs(UnmanagedType.BStr) ] string argName);
		int GetState_ParameterCount();
		/// <summary>
		/// A BStr return is allocated by the callee. The marshaler converts it to a managed string
		/// and then frees it, so the native side must not free or reuse it after returning.
		/// </summary>
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_ParameterString();
		ushort GetState_GeneralField();
		ushort GetState_GeneralField2();
		int GetState_LongGeneralField();
		int GetState_LongGeneralField2();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_IsAccessible();
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_Text();
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_TextForFindReplace();
		int GetState_IndexInSheetForSave();
		int GetState_OwnerIndexForSave();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_OwnerIndexForSaveAdditionalList();
		int GetState_IndexAtDeletion();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_IgnoreOnLoad();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_IsEditable();
		/// <summary>
		/// This setter sits among the getters rather than beside the other setters. Its slot is
		/// fixed by that position, so moving it next to its peers would shift every later method.
		/// </summary>
		void SetState_IgnoreOnLoad([ MarshalAs(UnmanagedType.I1) ] bool argValue);
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_UniqueId();
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_Handle();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();
		void I_RestoreFromCopy([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argCopyContainer);
		void I_CopyTo_ForgetOriginal([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argContainer);
		void I_CopyTo_KeepOriginal([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argContainer);
		int I_IndexOfObject([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObject);
		void AddContainedObject([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObject);
		void RemoveContainedObject([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObject);
		void InsertObjectAt([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObject, int argi);
		void RestoreOriginal();
		[ return: MarshalAs(UnmanagedType.I1) ]bool IsContainedIn([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObject);
		[ return: MarshalAs(UnmanagedType.I1) ]bool ContainsAsFieldObject([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObject);
		void DeleteAll();
		void FreeAllContainedObjects();
		/// <summary>
		/// ref passes the caller's TObjectSet by address rather than as a value copy, so its layout
		/// must match the native type exactly.
		/// </summary>
		void RemoveAndFreeChildObjects([ In ] ref Rt_Schematic.TObjectSet argObjectSet);
		void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [ MarshalAs(UnmanagedType.I1) ] bool argIsNewObject, [ MarshalAs(UnmanagedType.I1) ] bool argByDataObject);
		/// <summary>
		/// AddParameter occupies two separate, consecutive vtable slots, the parameterless form
		/// first. COM has no overloading, so the native side sees two distinct methods at these
		/// positions.
		/// </summary>
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.ISchParameter AddParameter();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [ In, MarshalAs(UnmanagedType.BStr) ] string argName, [ In, MarshalAs(UnmanagedType.BStr) ] string argValue);
		void RemoveParameter([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.ISchParameter argParameter);
		[ return: MarshalAs(UnmanagedType.I1) ]bool Import_FromUser();
		[ return: MarshalAs(UnmanagedType.I1) ]bool Import_FromUser_ReadOnly();
		void PreProcess_Import_FromUser();
		void PostProcess_Import_FromUser();
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_IdentifierString();
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_DescriptionString();
		void IncrementString([ In, MarshalAs(UnmanagedType.BStr) ] string argIncStringA, [ In, MarshalAs(UnmanagedType.BStr) ] string argIncStringB, [ MarshalAs(UnmanagedType.I1) ] bool argRemoveLeadingZero);
		void ResetUniqueIds();
		int ObjectsCount();
		int ObjectsCount_AllLevels();
		void MoveObjectToIndex([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObject, int argIndex);
		void MoveObjectToEnd([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObject);
		void MoveObjectToBeginning([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObject);
		void MoveObjectBehindReference([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObjectToMove, [ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argReferenceObject);
		void MoveObjectBeforeReference([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argObjectToMove, [ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argReferenceObject);
		void SetOwnerContainerForFieldObjects();
		/// <summary>
		/// The caller supplies the list object. Because it crosses as an interface pointer,
		/// anything the callee adds through it is visible to the caller afterwards without any
		/// copy-back step.
		/// </summary>
		void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [ MarshalAs(UnmanagedType.Interface) ] RT_SafeInterfaceList.ISafeInterfaceList argList);
		/// <summary>
		/// Both list arguments are supplied by the caller as separate interface pointers, and their
		/// order in the signature must match the native method.
		/// </summary>
		void AddAllToListForSave([ MarshalAs(UnmanagedType.Interface) ] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [ MarshalAs(UnmanagedType.Interface) ] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
		void AddAllToListForSave_Additional([ MarshalAs(UnmanagedType.Interface) ] RT_SafeInterfaceList.ISafeInterfaceList argList);
		[ return: MarshalAs(UnmanagedType.I1) ]bool ObjectAttributesSame([ MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argG, [ In, MarshalAs(UnmanagedType.I1) ] bool argSkipServerParameters);
		/// <summary>
		/// ref with BStr makes the string in/out. The caller's text goes in as a BSTR, and the
		/// callee may free it and return a new one, which the marshaler converts back into the
		/// caller's variable. The int result is returned separately from that text.
		/// </summary>
		int ReportAttributesDifferences([ MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argG, [ MarshalAs(UnmanagedType.I1) ] bool argIgnoreSpatialAttributes, [ MarshalAs(UnmanagedType.BStr) ] ref string argDiffDescription);
		void ExportToDebug();
		void SetOwnerContainerFor([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argContainer);
		void BeforeRemoveAsContainedObject();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.ISchDocument GetDocument();
		[ return: MarshalAs(UnmanagedType.Interface) ]SCHInterfaces.ISchDocument GetOwnerDocumentExt();
		void CopyUniqueIds([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IBasicContainer argSourceContainer);
		void DestroyObject();
		[ return: MarshalAs(UnmanagedType.Interface) ]RT_SchDataModel.ISchDataContainer GetSchDataContainer();
		/// <summary>
		/// These occupy slots distinct from SetState_IndexAtDeletion and GetState_IndexAtDeletion
		/// above, despite the same int signature. The interface alone does not bind them to the
		/// same stored value.
		/// </summary>
		void SetIndexAtDeletion(int argIndex);
		int GetIndexAtDeletion();
		rt_basic.TLocation GetState_Location();
		/// <summary>
		/// Colors cross as 32-bit unsigned values. The interface fixes only their width, not how
		/// the color channels are packed.
		/// </summary>
		uint GetState_Color();
		uint GetState_AreaColor();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_Selection();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_EnableDraw();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_Disabled();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_Dimmed();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_Thickened();
		int GetState_OwnerPartId();
		byte GetState_OwnerPartDisplayMode();
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_LiveHighlightValue();
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_PopupString();
		RT_Workspace.TErrorKind GetState_ErrorKind();
		uint GetState_ErrorColor();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_DisplayError();
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_ErrorString();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_CompilationMasked();
		byte GetState_SelectionMemoryFlags();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_InSelectionMemory(int argMemoryIndex);
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_EnableAddToHotSpots();
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_ContextHelpTopicName();
		int GetState_UnionIndex();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_GraphicallyLocked();
		/// <summary>
		/// TLocation is passed by value as a struct, so the bytes copied into the call must match
		/// the native struct layout field for field.
		/// </summary>
		void SetState_Location(rt_basic.TLocation argLocation);
		void SetState_Color(uint argColor);
		void SetState_AreaColor(uint argColor);
		void SetState_Selection([ MarshalAs(UnmanagedType.I1) ] bool argB);
		void SetState_EnableDraw([ MarshalAs(UnmanagedType.I1) ] bool argB);
		void SetState_Disabled([ MarshalAs(UnmanagedType.I1) ] bool argB);
		void SetState_Dimmed([ MarshalAs(UnmanagedType.I1) ] bool argB);
		void SetState_Thickened([ MarshalAs(UnmanagedType.I1) ] bool argB);
		void SetState_OwnerPartId(int argValue);
		void SetState_OwnerPartDisplayMode(byte argValue);
		void SetState_LiveHighlightValue([ MarshalAs(UnmanagedType.BStr) ] string argValue);
		void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
		void SetState_ErrorColor(uint argValue);
		void SetState_DisplayError([ MarshalAs(UnmanagedType.I1) ] bool argValue);
		void SetState_ErrorString([ In, MarshalAs(UnmanagedType.BStr) ] string argValue);
		void SetState_CompilationMasked([ MarshalAs(UnmanagedType.I1) ] bool argValue);
		void SetState_SelectionMemoryFlags(byte argValue);
		void SetState_InSelectionMemory(int argMemoryIndex, [ MarshalAs(UnmanagedType.I1) ] bool argValue);
		void SetState_EnableAddToHotSpots([ MarshalAs(UnmanagedType.I1) ] bool argValue);
		void SetState_UnionIndex(int argValue);
		void SetState_GraphicallyLocked([ MarshalAs(UnmanagedType.I1) ] bool argValue);
		[ return: MarshalAs(UnmanagedType.I1) ]bool ChangesEffectOwnerContainer();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_OwnDisableStatus();
		void SetState_xSizeySize();
		/// <summary>
		/// This is a separate slot from SetState_EnableDraw, even though both take one I1 bool.
		/// Either may be called independently, and their relation is left to the implementation.
		/// </summary>
		void SetEnableDraw([ MarshalAs(UnmanagedType.I1) ] bool argB);
		/// <summary>
		/// TCoordRect is returned by value. Under the HRESULT transformation it travels natively
		/// through a trailing out pointer to a struct of the same layout.
		/// </summary>
		Basic.TCoordRect GetState_OwnBoundingRectangle();
		[ return: MarshalAs(UnmanagedType.I1) ]bool HasOwnBoundingRectangle();
		void GraphicallyInvalidate();
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetState_LocationString();
		rt_basic.TLocation GetState_CenterLocation();
		void ResetErrorFields();
		void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
		void Mirror(rt_basic.TLocation argxis);
		[ return: MarshalAs(UnmanagedType.I1) ]bool SetState_FromParameters([ MarshalAs(UnmanagedType.BStr) ] string argParameters);
		void InitiatePlacementProcess([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IGraphicalObject argGraphicalObject);
		void FinalizePlacementProcess([ In, MarshalAs(UnmanagedType.Interface) ] SCHInterfaces.IGraphicalObject argGraphicalObject);
		void SetState_SelectionFlag([ MarshalAs(UnmanagedType.I1) ] bool argB);
		void SetSelectionWithHitLocation([ MarshalAs(UnmanagedType.I1) ] bool argValue, rt_basic.TLocation argLocation);
		void ShiftPositionByXY(int argX, int argY);
		void UpdateHighlightedSpots();
		[ return: MarshalAs(UnmanagedType.I1) ]bool CanDragWires();
		[ return: MarshalAs(UnmanagedType.I1) ]bool IsBusObject();
		void MarkFontEntryInFontTable();
		void MarkStyleEntryInStyleTable();
		void AfterUndoRedoPlace();
		void AfterUndoRedoModify();
		void AfterUndoRedoDelete();
		[ return: MarshalAs(UnmanagedType.I1) ]bool CanDelete();
		[ return: MarshalAs(UnmanagedType.I1) ]bool Import_FromUserInPhysicalDocument();
		[ return: MarshalAs(UnmanagedType.I1) ]bool IsEditableInPhysicalDocument();
		void InvalidateBoundsRect([ MarshalAs(UnmanagedType.I1) ] bool argWithChildren);
		[ return: MarshalAs(UnmanagedType.BStr) ]string GetHash();
		void PushOwnerContainer();
		[ return: MarshalAs(UnmanagedType.I1) ]bool PopOwnerContainer();
		/// <summary>
		/// The corner, line and fill accessors come as a block of setters followed by a block of
		/// getters rather than as interleaved pairs. The native declaration must follow the same
		/// order.
		/// </summary>
		void SetState_Corner(rt_basic.TLocation argLocation);
		void SetState_LineStyle(Rt_Schematic.TLineStyle argValue);
		void SetState_LineWidth(Rt_Schematic.TSize argSize);
		void SetState_IsSolid([ MarshalAs(UnmanagedType.I1) ] bool argB);
		void SetState_Transparent([ MarshalAs(UnmanagedType.I1) ] bool argB);
		rt_basic.TLocation GetState_Corner();
		Rt_Schematic.TLineStyle GetState_LineStyle();
		Rt_Schematic.TSize GetState_LineWidth();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_IsSolid();
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_Transparent();
		void SetState_Collapsed([ MarshalAs(UnmanagedType.I1) ] bool argValue);
		[ return: MarshalAs(UnmanagedType.I1) ]bool GetState_Collapsed();
		/// <summary>
		/// This is the last slot. New members can only be appended after it, because any earlier
		/// insertion shifts every following method.
		/// </summary>
		Basic.TCoordRect GetState_CollapseButtonRectangle();
	}
}
