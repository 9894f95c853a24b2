/*
 * Declares the COM contract through which a schematic note object is reached: a text frame that
 * also carries container membership, parameters, save indices, drawing and error state, geometry,
 * line style, font and text layout, and author and collapsed state. State is exposed as paired
 * GetState_/SetState_ methods rather than properties, so each value crosses the boundary as a
 * plain call. Containers, parameters and graphical objects are passed as COM interface pointers.
 * Because the interface derives from IUnknown, declaration order here is the binary vtable layout,
 * so members must not be reordered, removed or inserted mid-list.
 */
namespace SCHInterfaces
{
	/// <summary>
	/// InterfaceIsIUnknown means only early-bound vtable calls are offered, with no IDispatch, so
	/// late-bound callers cannot reach these members. The Guid is the IID that QueryInterface
	/// matches, and changing it makes existing callers fail to obtain the interface. The vtable
	/// holds the three IUnknown slots followed only by the members declared here; the ITextFrame
	/// base adds no slots to this layout.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.Guid("3F0C0E8A-13AC-4698-A661-F1ACCA8FB2F4")]
	public interface INote : SCHInterfaces.ITextFrame
	{
		/// <summary>
		/// No member sets PreserveSig, so each native signature returns an HRESULT and any value
		/// travels in a trailing out-parameter. A failing HRESULT surfaces in managed code as an
		/// exception, not as a special return value. ushort marshals as an unsigned 16-bit value.
		/// </summary>
		void SetState_GeneralField(ushort argValue);

		void SetState_GeneralField2(ushort argValue);

		/// <summary>
		/// The Long variants take a signed 32-bit int, unlike the 16-bit ushort pair above.
		/// </summary>
		void SetState_LongGeneralField(int argValue);

		void SetState_LongGeneralField2(int argValue);

		/// <summary>
		/// Marshalled as the declared interface's vtable pointer, not as IDispatch, so the
		/// receiving side must implement IGraphicalObject itself.
		/// </summary>
		void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);

		/// <summary>
		/// I1 marshals bool as a single byte, where zero is false and any nonzero value is true.
		/// Without it, bool defaults to the four-byte Win32 BOOL and would no longer match the
		/// other side, so getter and setter must keep the same attribute.
		/// </summary>
		void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// BStr sends the text as a length-prefixed BSTR, and In keeps the transfer one-way. A null
		/// string marshals as a null BSTR.
		/// </summary>
		void SetState_Text([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string argValue);

		/// <summary>
		/// Kept as a slot separate from SetState_Text, so setting one does not change the other
		/// through this contract.
		/// </summary>
		void SetState_TextForFindReplace([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string argValue);

		/// <summary>
		/// The three save-index setters each have a matching getter further down. The interface
		/// does not tie them together, so any consistency between them is kept by the implementing
		/// object.
		/// </summary>
		void SetState_IndexInSheetForSave(int argValue);

		void SetState_OwnerIndexForSave(int argValue);

		void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// SetIndexAtDeletion and GetIndexAtDeletion below are separate vtable slots with the same
		/// shape as this pair. Each slot must stay where it is, even though the pairs look alike.
		/// </summary>
		void SetState_IndexAtDeletion(int argValue);

		void SetState_UniqueId([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string argS);

		/// <summary>
		/// The struct comes back by value through the hidden out-parameter, so its managed layout
		/// must match the native layout field for field.
		/// </summary>
		Rt_Schematic.TObjectId GetState_ObjectId();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer GetState_Original();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer GetState_Container();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer GetState_OriginalContainer();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer GetState_TopMostContainer();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsInContainer();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string argName);

		int GetState_ParameterCount();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_ParameterString();

		ushort GetState_GeneralField();

		ushort GetState_GeneralField2();

		int GetState_LongGeneralField();

		int GetState_LongGeneralField2();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsAccessible();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_Text();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_TextForFindReplace();

		int GetState_IndexInSheetForSave();

		int GetState_OwnerIndexForSave();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_OwnerIndexForSaveAdditionalList();

		int GetState_IndexAtDeletion();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IgnoreOnLoad();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsEditable();

		void SetState_IgnoreOnLoad([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_UniqueId();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_Handle();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();

		/// <summary>
		/// The copy container is passed in only, so this call cannot replace the caller's
		/// reference.
		/// </summary>
		void I_RestoreFromCopy([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argCopyContainer);

		/// <summary>
		/// The ForgetOriginal and KeepOriginal variants share one signature and differ only by
		/// slot, so swapping their order would silently swap their behaviour for native callers.
		/// </summary>
		void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argContainer);

		void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argContainer);

		int I_IndexOfObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObject);

		void AddContainedObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObject);

		void RemoveContainedObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObject);

		/// <summary>
		/// argi is a plain signed int with no range stated in the contract, so out-of-range
		/// handling rests with the implementation.
		/// </summary>
		void InsertObjectAt([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObject, int argi);

		void RestoreOriginal();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsContainedIn([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObject);

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool ContainsAsFieldObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObject);

		void DeleteAll();

		void FreeAllContainedObjects();

		/// <summary>
		/// Passed by reference. With In and no Out, a non-blittable struct is copied in only and
		/// the callee's changes are not copied back; a blittable one is pinned, so changes are
		/// visible.
		/// </summary>
		void RemoveAndFreeChildObjects([System.Runtime.InteropServices.In] ref Rt_Schematic.TObjectSet argObjectSet);

		/// <summary>
		/// The unit system and two one-byte flags are applied together in a single call.
		/// </summary>
		void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsNewObject, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argByDataObject);

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.ISchParameter AddParameter();

		/// <summary>
		/// The second overload shares the name of the one above. When exported to a type library it
		/// is given a decorated name, but native callers reach it by vtable slot, which still
		/// follows declaration order.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string argName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string argValue);

		/// <summary>
		/// Takes the parameter interface to remove, not its name or index.
		/// </summary>
		void RemoveParameter([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.ISchParameter argParameter);

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool Import_FromUser();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool Import_FromUser_ReadOnly();

		/// <summary>
		/// The pre- and post-process calls are independent slots; the interface itself enforces no
		/// order between them and the import calls.
		/// </summary>
		void PreProcess_Import_FromUser();

		void PostProcess_Import_FromUser();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_IdentifierString();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_DescriptionString();

		/// <summary>
		/// Two BSTR inputs and a one-byte flag; nothing comes back through the signature.
		/// </summary>
		void IncrementString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string argIncStringA, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string argIncStringB, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRemoveLeadingZero);

		void ResetUniqueIds();

		/// <summary>
		/// ObjectsCount and ObjectsCount_AllLevels are separate queries with no shared state in the
		/// contract.
		/// </summary>
		int ObjectsCount();

		int ObjectsCount_AllLevels();

		/// <summary>
		/// argIndex is a signed int with no stated bounds.
		/// </summary>
		void MoveObjectToIndex([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObject, int argIndex);

		void MoveObjectToEnd([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObject);

		void MoveObjectToBeginning([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObject);

		/// <summary>
		/// Behind and Before take the same two arguments in the same order, object to move first
		/// and reference second, so swapping the arguments reverses the roles.
		/// </summary>
		void MoveObjectBehindReference([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObjectToMove, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argReferenceObject);

		void MoveObjectBeforeReference([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argObjectToMove, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argReferenceObject);

		void SetOwnerContainerForFieldObjects();

		/// <summary>
		/// The caller supplies the list object and keeps its own reference to it; the method
		/// returns nothing of its own.
		/// </summary>
		void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

		/// <summary>
		/// Takes two caller-owned lists in one call, old objects first and new second. The
		/// Additional variant below takes a single list.
		/// </summary>
		void AddAllToListForSave([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

		void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1), System.Runtime.InteropServices.In] bool argSkipServerParameters);

		/// <summary>
		/// The description is a by-ref BSTR, so the callee may release it and hand back a new
		/// string, which replaces the caller's string after the call. The int result is separate
		/// from that text.
		/// </summary>
		int ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argDiffDescription);

		void ExportToDebug();

		void SetOwnerContainerFor([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argContainer);

		void BeforeRemoveAsContainedObject();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.ISchDocument GetDocument();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SCHInterfaces.ISchDocument GetOwnerDocumentExt();

		/// <summary>
		/// The source container is passed in only; the receiving object is the target.
		/// </summary>
		void CopyUniqueIds([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IBasicContainer argSourceContainer);

		void DestroyObject();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_SchDataModel.ISchDataContainer GetSchDataContainer();

		void SetIndexAtDeletion(int argIndex);

		int GetIndexAtDeletion();

		/// <summary>
		/// TLocation crosses the boundary by value, so its field layout must match on both sides.
		/// </summary>
		rt_basic.TLocation GetState_Location();

		/// <summary>
		/// Colours travel as raw unsigned 32-bit values; the contract assigns no format to them.
		/// </summary>
		uint GetState_Color();

		uint GetState_AreaColor();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Selection();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_EnableDraw();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Disabled();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Dimmed();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Thickened();

		int GetState_OwnerPartId();

		/// <summary>
		/// Returned as a single byte, so values above 255 cannot pass through this slot.
		/// </summary>
		byte GetState_OwnerPartDisplayMode();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_LiveHighlightValue();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_PopupString();

		/// <summary>
		/// An enum marshals as its underlying integer, so the enum's values must match between the
		/// two sides.
		/// </summary>
		RT_Workspace.TErrorKind GetState_ErrorKind();

		uint GetState_ErrorColor();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_DisplayError();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_ErrorString();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_CompilationMasked();

		byte GetState_SelectionMemoryFlags();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InSelectionMemory(int argMemoryIndex);

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_EnableAddToHotSpots();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_ContextHelpTopicName();

		int GetState_UnionIndex();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_GraphicallyLocked();

		/// <summary>
		/// The setters from here on mirror the getters above, but in their own slots, so the getter
		/// and setter for one value are not adjacent in the vtable.
		/// </summary>
		void SetState_Location(rt_basic.TLocation argLocation);

		void SetState_Color(uint argColor);

		void SetState_AreaColor(uint argColor);

		void SetState_Selection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

		void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

		void SetState_Disabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

		void SetState_Dimmed([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

		void SetState_Thickened([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

		void SetState_OwnerPartId(int argValue);

		void SetState_OwnerPartDisplayMode(byte argValue);

		void SetState_LiveHighlightValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

		void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);

		void SetState_ErrorColor(uint argValue);

		void SetState_DisplayError([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		void SetState_ErrorString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string argValue);

		void SetState_CompilationMasked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		void SetState_SelectionMemoryFlags(byte argValue);

		void SetState_InSelectionMemory(int argMemoryIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		void SetState_UnionIndex(int argValue);

		void SetState_GraphicallyLocked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool ChangesEffectOwnerContainer();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_OwnDisableStatus();

		/// <summary>
		/// Takes no argument and returns nothing, so it works only from state the object already
		/// holds.
		/// </summary>
		void SetState_xSizeySize();

		/// <summary>
		/// A separate slot from SetState_EnableDraw with the same signature. The two must stay in
		/// their own positions.
		/// </summary>
		void SetEnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

		/// <summary>
		/// The rectangle struct comes back by value. HasOwnBoundingRectangle is a separate call,
		/// and this getter carries no flag of its own.
		/// </summary>
		Basic.TCoordRect GetState_OwnBoundingRectangle();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool HasOwnBoundingRectangle();

		void GraphicallyInvalidate();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_LocationString();

		rt_basic.TLocation GetState_CenterLocation();

		void ResetErrorFields();

		/// <summary>
		/// Takes the centre location first and the rotation enum second.
		/// </summary>
		void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

		/// <summary>
		/// MoveByXY and MoveToXY share the signature of two signed ints, so only slot order tells
		/// them apart for native callers.
		/// </summary>
		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		void Mirror(rt_basic.TLocation argxis);

		/// <summary>
		/// The string has no In attribute, but a by-value BSTR is still marshalled one way. The
		/// one-byte bool result is the only feedback.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);

		/// <summary>
		/// The initiate and finalize placement calls each take the same graphical object interface;
		/// the contract itself enforces no pairing or order.
		/// </summary>
		void InitiatePlacementProcess([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IGraphicalObject argGraphicalObject);

		void FinalizePlacementProcess([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.IGraphicalObject argGraphicalObject);

		void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

		/// <summary>
		/// Sets the selection flag and passes a hit location in one call, unlike
		/// SetState_SelectionFlag above, which takes only the flag.
		/// </summary>
		void SetSelectionWithHitLocation([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);

		void ShiftPositionByXY(int argX, int argY);

		void UpdateHighlightedSpots();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool CanDragWires();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsBusObject();

		void MarkFontEntryInFontTable();

		void MarkStyleEntryInStyleTable();

		/// <summary>
		/// The three AfterUndoRedo hooks take no arguments and return nothing, so they act only on
		/// the object's own state.
		/// </summary>
		void AfterUndoRedoPlace();

		void AfterUndoRedoModify();

		void AfterUndoRedoDelete();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool CanDelete();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool Import_FromUserInPhysicalDocument();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsEditableInPhysicalDocument();

		/// <summary>
		/// A single one-byte flag chooses whether child bounds are included.
		/// </summary>
		void InvalidateBoundsRect([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argWithChildren);

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetHash();

		/// <summary>
		/// The push and pop calls are separate slots. Only the pop call reports a bool, and nothing
		/// here guards against popping more times than pushing.
		/// </summary>
		void PushOwnerContainer();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool PopOwnerContainer();

		/// <summary>
		/// The corner, line style, width, solid and transparent setters come before their getters,
		/// which follow in the same order.
		/// </summary>
		void SetState_Corner(rt_basic.TLocation argLocation);

		void SetState_LineStyle(Rt_Schematic.TLineStyle argValue);

		/// <summary>
		/// TSize is passed by value, so its layout must match the native struct.
		/// </summary>
		void SetState_LineWidth(Rt_Schematic.TSize argSize);

		void SetState_IsSolid([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

		void SetState_Transparent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

		rt_basic.TLocation GetState_Corner();

		Rt_Schematic.TLineStyle GetState_LineStyle();

		Rt_Schematic.TSize GetState_LineWidth();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsSolid();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Transparent();

		/// <summary>
		/// The font is referred to by an int id, not by a font object.
		/// </summary>
		void SetState_FontId(int argValue);

		void SetState_TextColor(uint argValue);

		void SetState_Alignment(Rt_Schematic.THorizontalAlign argValue);

		void SetState_WordWrap([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		void SetState_ShowBorder([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		void SetState_ClipToRect([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// EncodedText is separate from SetState_Text above, and this contract does not link the
		/// two.
		/// </summary>
		void SetState_EncodedText([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

		void SetState_TextMargin(int argValue);

		int GetState_FontId();

		uint GetState_TextColor();

		Rt_Schematic.THorizontalAlign GetState_Alignment();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_WordWrap();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_ShowBorder();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_ClipToRect();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_EncodedText();

		int GetState_TextMargin();

		/// <summary>
		/// Takes a view interface as input and returns nothing, so any size it computes stays
		/// inside the object.
		/// </summary>
		void CalculateFrameSize([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In] SCHInterfaces.ISCH_GraphicalViewInterface argGraphicalInterface);

		void SetState_Author([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

		void SetState_Collapsed([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_Author();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Collapsed();

		/// <summary>
		/// Returned by value as the same rectangle struct as GetState_OwnBoundingRectangle, so the
		/// same layout rule applies.
		/// </summary>
		Basic.TCoordRect GetState_CollapseButtonRectangle();
	}
}
