/*
 * Declares COM-visible, IUnknown-based interfaces that let managed code and the schematic engine
 * call each other's objects: a virtual parameter object, a container that holds such parameters, a
 * selection filter with its per-kind entries, and a set of selected graphical objects. Each
 * interface carries a fixed GUID and is laid out as a vtable in declaration order, so callers on
 * either side depend on a method's position, not its name. Strings cross as BSTRs, booleans as
 * single bytes, and object arguments as interface pointers. The container hands out
 * ISchVirtualParameter instances by index, the filter hands out ISch_SelectionObject entries the
 * same way, and ISelectedObjects holds IGraphicalObject references.
 */
namespace SCHInterfaces
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Microsoft.Win32;

	/// <summary>
	/// InterfaceIsIUnknown gives a plain vtable with no IDispatch, so late-bound clients cannot
	/// call these members by name. The Guid is the identity that QueryInterface matches, so
	/// changing it stops existing callers from finding the interface.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("7FD4C3A2-18B1-4B07-B801-81BDB804AA56")]
	public interface ISchVirtualParameter : SCHInterfaces.IGraphicalObject, SCHInterfaces.IBasicContainer
	{
		/// <summary>
		/// COM interop does not put a base interface's members into a derived IUnknown interface's
		/// vtable, so every slot the native side expects must be declared here in the native order.
		/// Inserting, removing or reordering any line below shifts every later slot, and calls then
		/// run the wrong method with mismatched arguments.
		/// </summary>
		void SetState_GeneralField(UInt16 argValue);
		void SetState_GeneralField2(UInt16 argValue);
		void SetState_LongGeneralField(Int32 argValue);
		void SetState_LongGeneralField2(Int32 argValue);
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);
		/// <summary>
		/// MarshalAs I1 passes the bool as one byte. Without it the marshaler would use a four-byte
		/// Win32 BOOL, which does not match a one-byte native parameter and can corrupt the
		/// arguments that follow.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// With [In] and BStr, the managed string is copied into a newly allocated BSTR for the
		/// duration of the call and nothing is copied back.
		/// </summary>
		void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_IndexInSheetForSave(Int32 argValue);
		void SetState_OwnerIndexForSave(Int32 argValue);
		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_IndexAtDeletion(Int32 argValue);
		void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);
		Rt_Schematic.TObjectId GetState_ObjectId();
		/// <summary>
		/// Interface-typed returns arrive as interface pointers wrapped for managed use. A null
		/// native pointer arrives as null, so callers must check before use.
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
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
		Int32 GetState_ParameterCount();
		/// <summary>
		/// For a BStr return value, the marshaler copies the native string into a new managed
		/// string and then frees the native BSTR. The caller never owns or releases native memory
		/// here.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ParameterString();
		UInt16 GetState_GeneralField();
		UInt16 GetState_GeneralField2();
		Int32 GetState_LongGeneralField();
		Int32 GetState_LongGeneralField2();
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAccessible();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Text();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_TextForFindReplace();
		Int32 GetState_IndexInSheetForSave();
		Int32 GetState_OwnerIndexForSave();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_OwnerIndexForSaveAdditionalList();
		Int32 GetState_IndexAtDeletion();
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
		void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argCopyContainer);
		void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
		void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
		Int32 I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
		void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
		void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
		void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, Int32 argi);
		void RestoreOriginal();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
		void DeleteAll();
		void FreeAllContainedObjects();
		/// <summary>
		/// [In] ref passes the TObjectSet by address. The In attribute limits marshaling to the
		/// inbound direction, so if the type has to be copied rather than pinned, any changes the
		/// callee makes are not copied back to the caller's variable.
		/// </summary>
		void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
		void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
		/// <summary>
		/// Both AddParameter overloads take consecutive slots in the order shown, and the native
		/// side tells them apart only by position. Swapping them would route each managed signature
		/// to the other's native entry.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchParameter AddParameter();
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchParameter argParameter);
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
		Int32 ObjectsCount();
		Int32 ObjectsCount_AllLevels();
		void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, Int32 argIndex);
		void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
		void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
		void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
		void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
		void SetOwnerContainerForFieldObjects();
		/// <summary>
		/// Returns void, so results can reach the caller only through the list object passed in.
		/// Only an interface pointer crosses, so the callee works on the same list instance the
		/// caller holds.
		/// </summary>
		void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
		/// <summary>
		/// A ref string is marshaled both ways: the caller's text goes in as a BSTR, and whatever
		/// BSTR the callee leaves there is copied back into the managed variable, replacing its old
		/// value.
		/// </summary>
		Int32 ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
		void ExportToDebug();
		void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
		void BeforeRemoveAsContainedObject();
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchDocument GetDocument();
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchDocument GetOwnerDocumentExt();
		void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argSourceContainer);
		void DestroyObject();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataContainer GetSchDataContainer();
		void SetIndexAtDeletion(Int32 argIndex);
		Int32 GetIndexAtDeletion();
		rt_basic.TLocation GetState_Location();
		/// <summary>
		/// Colors cross as raw unsigned 32-bit values with no conversion in either direction, so
		/// any packing of channels is whatever both sides already agree on.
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
		Int32 GetState_OwnerPartId();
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
		/// The selection memory flags travel as one unsigned byte. GetState_InSelectionMemory and
		/// SetState_InSelectionMemory address a single entry by an Int32 index.
		/// </summary>
		byte GetState_SelectionMemoryFlags();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory(Int32 argMemoryIndex);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableAddToHotSpots();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ContextHelpTopicName();
		/// <summary>
		/// int and Int32 are the same type, so these slots have the same binary signature as the
		/// Int32 members elsewhere.
		/// </summary>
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
		void SetState_OwnerPartId(Int32  argValue);
		void SetState_OwnerPartDisplayMode(byte argValue);
		void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
		void SetState_ErrorColor(UInt32 argValue);
		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_SelectionMemoryFlags(byte argValue);
		void SetState_InSelectionMemory(Int32 argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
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
		/// <summary>
		/// The rotation center travels by value as a TLocation struct. MoveByXY and MoveToXY take
		/// their coordinates as two separate Int32 values instead.
		/// </summary>
		void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
		void MoveByXY(Int32 argX, Int32 argY);
		void MoveToXY(Int32 argX, Int32 argY);
		void Mirror(rt_basic.TLocation argxis);
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
		void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
		void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
		void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue,rt_basic.TLocation argLocation);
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
		string GetHash();
		void PushOwnerContainer();
		[return: MarshalAs(UnmanagedType.I1)]
		bool PopOwnerContainer();
		Int32 GetState_XSize();
		Int32 GetState_YSize();
		UInt32 GetState_BackgroundColor();
		void SetState_FontId(Int32 argFontId);
		void SetState_BackgroundColor(UInt32 argColor);
		void SetState_SnapLineBegin(rt_basic.TLocation argPoint);
		void SetState_SnapLineStyle(Rt_Schematic.TLineStyle argLineStyle);
	}

	/// <summary>
	/// Not derived from any other interface here, so its vtable is IUnknown's three methods
	/// followed by the six below, in that order.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("FB9FA21B-6E85-4C20-9C01-20EB42366C07")]
	public interface ISchVirtualParametersContainer
	{
		/// <summary>
		/// The container argument is typed as Rt_Schematic.ISch_BasicContainer, not
		/// SCHInterfaces.IBasicContainer. A caller that holds the latter must cast or query the
		/// object to the former before calling.
		/// </summary>
		void AddVirtualParameter([In, MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_BasicContainer argContainer, [MarshalAs(UnmanagedType.BStr)] string argText, UInt32 argColor);
		/// <summary>
		/// Removal is keyed by the text string, while GetVirtualParameter reads by position.
		/// Removing by text can therefore shift the indices of later entries seen through
		/// GetVirtualParameter.
		/// </summary>
		void RemoveVirtualParameter([MarshalAs(UnmanagedType.BStr)] string argText);
		void ClearVirtualParameters();
		void RePositionVirtualParameters();
		/// <summary>
		/// Walk the entries with an index from zero up to GetVirtualParametersCount. Any range
		/// check on the index happens in the implementation, not on this side.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISchVirtualParameter GetVirtualParameter(Int32 argIndex);
		Int32 GetVirtualParametersCount();
	}

	/// <summary>
	/// Independent of the other interfaces here, with its own GUID and vtable. Its entries are read
	/// by position through the count and the indexed accessor below.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("90813B5A-5A62-4C05-90FC-5284ECC28005")]
	public interface ISch_SelectionFilter
	{
		Int32 GetState_SelectionObjectsCount();
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.ISch_SelectionObject GetState_SelectionObjects(Int32 argIndex);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSelectionAllowed([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argObject);
		/// <summary>
		/// Keyed by an Int32 selection object id, a different parameter from the position index
		/// that GetState_SelectionObjects takes. The two must not be used interchangeably.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsSelectable(Int32 argSelectionObjectId);
		void SetIsSelectable(Int32 argSelectionObjectId, [MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetIsSelectableForAll([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled();
		void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// Returns an interface pointer into another library's settings storage type, so callers
		/// work with that object directly and not with a copy.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_ThreeStatesSettingStorage.IUserThreeStatesSettingStorage GetState_ThreeStatesSettings();
    }

	/// <summary>
	/// Entries handed out by ISch_SelectionFilter.GetState_SelectionObjects. Each exposes an Int32
	/// id, a BSTR name and its own enabled flag.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("8892FCA9-7E4F-4CA1-933E-3178EFB1EC95")]
	public interface ISch_SelectionObject
    {
		/// <summary>
		/// Returns the same Int32 id type that ISch_SelectionFilter.GetIsSelectable and
		/// SetIsSelectable accept.
		/// </summary>
		Int32 GetState_SelectionObjectId();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Name();
		/// <summary>
		/// A separate enabled flag from the filter's own GetState_Enabled. The two are different
		/// slots on different interfaces.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled();
		void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
    }

	/// <summary>
	/// Holds IGraphicalObject references. Members read them back by Int32 position through Count
	/// and At, or test membership through Includes.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("F703B72B-A387-43E8-96A4-A1889027DD12")]
	public interface ISelectedObjects
    {
		/// <summary>
		/// BeginUpdate and EndUpdate return nothing, so this side reports neither nesting depth nor
		/// an unmatched call.
		/// </summary>
		void BeginUpdate();
		void EndUpdate();
		void SingleObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argP);
		void Add([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argP);
		void Delete([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool Includes([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IncludesObjOrOwnerGroup([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argP);
		void Clear();
		Int32 Count();
		[return: MarshalAs(UnmanagedType.Interface)]
		SCHInterfaces.IGraphicalObject At(Int32 argIndex);
		/// <summary>
		/// Returns void and takes a caller-supplied list, so the selection can reach the caller
		/// only through that list object.
		/// </summary>
		void GetState([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
		/// <summary>
		/// Coordinates come as two separate Int32 values, not as a TLocation, along with a hit-test
		/// object passed in as an interface pointer. The result is a plain Int32.
		/// </summary>
		Int32 GetState_AppropriateCursor(Int32 argX, Int32 argY, [In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IHitTestResult argHitTestObj);
		void MarkCentrePointAsDirty();
		rt_basic.TLocation GetStateCentrePoint();
		/// <summary>
		/// Same signature as ISch_SelectionFilter.IsSelectionAllowed, but each interface has its
		/// own slot, so implementing one does not supply the other.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSelectionAllowed([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argP);
		void ForceSelectionChangedNotify();
    }
}
