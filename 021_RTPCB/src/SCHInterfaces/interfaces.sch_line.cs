/*
 * Declares a COM interface through which managed code calls an object by vtable slot position
 * rather than by name. Its members read and write scalar, string, color and location state,
 * operate on other containers passed as IBasicContainer pointers, look up and create parameters,
 * move and transform geometry, and end with corner, width and style accessors. Strings cross as
 * BSTRs, booleans as one-byte values and object references as interface pointers. Most members fix
 * these forms with MarshalAs attributes, and those forms must match what the implementing object
 * expects.
 */
namespace SCHInterfaces
{
	/// <summary>
	/// The GUID is the interface identifier the runtime passes to QueryInterface when a COM object
	/// is cast to ISchLine, so it must equal the identifier the implementing object answers to;
	/// otherwise the cast fails with InvalidCastException. InterfaceIsIUnknown gives the interface
	/// no IDispatch support, so it can only be called early bound through the vtable and not by
	/// name from late-bound clients.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(true), global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), global::System.Runtime.InteropServices.GuidAttribute("C31D1282-341A-49D9-9D39-6844E9192B6D")]
	public interface ISchLine : IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// The ushort and int parameters carry no MarshalAs because their default interop forms are
		/// already unsigned 16-bit and signed 32-bit. The two short fields therefore take 0 to
		/// 65535, and the long fields on the following lines take the full Int32 range.
		/// </summary>
		void SetState_GeneralField([global::System.Runtime.InteropServices.In] ushort argValue);
		void SetState_GeneralField2([global::System.Runtime.InteropServices.In] ushort argValue);
		void SetState_LongGeneralField([global::System.Runtime.InteropServices.In] int argValue);
		void SetState_LongGeneralField2([global::System.Runtime.InteropServices.In] int argValue);
		/// <summary>
		/// An interface parameter passes a COM pointer: a runtime callable wrapper hands over its
		/// underlying object, a purely managed implementation is exposed through a COM callable
		/// wrapper, and null goes as a null pointer. The callee gets a reference to the same
		/// object, not a copy.
		/// </summary>
		void SetState_GraphicalObjectField([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IGraphicalObject argValue);
		/// <summary>
		/// UnmanagedType.I1 sends the bool as a single byte, where zero is false and any other
		/// value is true. Without it, COM interface methods would use the two-byte VARIANT_BOOL,
		/// and a width mismatch with the implementing side would corrupt the argument. Every bool
		/// parameter and bool return in this interface uses the same one-byte form.
		/// </summary>
		void SetState_IsAccessible([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
		/// <summary>
		/// BStr makes the runtime allocate a BSTR copy of the string for the duration of the call
		/// and free it afterwards. The callee must therefore copy the text if it keeps it. A null
		/// string is passed as a null BSTR.
		/// </summary>
		void SetState_Text([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argValue);
		void SetState_TextForFindReplace([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argValue);
		void SetState_IndexInSheetForSave([global::System.Runtime.InteropServices.In] int argValue);
		void SetState_OwnerIndexForSave([global::System.Runtime.InteropServices.In] int argValue);
		void SetState_OwnerIndexForSaveAdditionalList([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
		void SetState_IndexAtDeletion([global::System.Runtime.InteropServices.In] int argValue);
		void SetState_UniqueId([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argS);
		/// <summary>
		/// No method here is marked PreserveSig, so each native slot returns an HRESULT and the
		/// declared return value travels back through a hidden trailing out parameter. A failing
		/// HRESULT is raised as an exception, such as COMException, instead of being returned.
		/// TObjectId and the other Rt_Schematic, rt_basic and Basic types carry no MarshalAs, so
		/// they use whatever default marshaling their own declarations give them.
		/// </summary>
		global::Rt_Schematic.TObjectId GetState_ObjectId();
		/// <summary>
		/// An interface return is wrapped in a runtime callable wrapper, and a null pointer arrives
		/// as null. Pointers with the same COM identity map to the same cached wrapper, so two
		/// returns of one underlying object compare equal by reference. The container getters that
		/// follow are marshaled the same way.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.IBasicContainer GetState_Original();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.IBasicContainer GetState_Container();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.IBasicContainer GetState_OriginalContainer();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.IBasicContainer GetState_TopMostContainer();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsInContainer();
		/// <summary>
		/// The name goes in as a BSTR and the result comes back as an ISchParameter wrapper. A null
		/// pointer from the callee arrives as null, so check the result before use.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.ISchParameter GetState_ParameterByName([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argName);
		/// <summary>
		/// I4 is already the default for int and only states the 32-bit signed form explicitly.
		/// Getters without it, such as GetIndexAtDeletion, marshal identically.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int GetState_ParameterCount();
		/// <summary>
		/// A returned BSTR is copied into a managed string and then released by the runtime with
		/// SysFreeString. The callee hands over ownership and the managed caller has nothing to
		/// free. A null BSTR arrives as null.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_ParameterString();
		/// <summary>
		/// These ushort getters have no MarshalAs on the return, matching the default unsigned
		/// 16-bit form used by their setters above.
		/// </summary>
		ushort GetState_GeneralField();
		ushort GetState_GeneralField2();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int GetState_LongGeneralField();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int GetState_LongGeneralField2();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsAccessible();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_Text();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_TextForFindReplace();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int GetState_IndexInSheetForSave();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int GetState_OwnerIndexForSave();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_OwnerIndexForSaveAdditionalList();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int GetState_IndexAtDeletion();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IgnoreOnLoad();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsEditable();
		/// <summary>
		/// SetState_IgnoreOnLoad sits after GetState_IsEditable rather than beside its getter.
		/// Because slots follow declaration order, moving it up next to GetState_IgnoreOnLoad would
		/// swap it with GetState_IsEditable on the native side.
		/// </summary>
		void SetState_IgnoreOnLoad([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_UniqueId();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_Handle();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();
		/// <summary>
		/// The restore and copy methods from here through I_CopyTo_KeepOriginal take the other
		/// container as an interface pointer. The callee therefore reads or writes the caller's own
		/// object, not a marshaled snapshot of it.
		/// </summary>
		void I_RestoreFromCopy([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argCopyContainer);
		void I_CopyTo_ForgetOriginal([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argContainer);
		void I_CopyTo_KeepOriginal([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argContainer);
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int I_IndexOfObject([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObject);
		void AddContainedObject([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObject);
		void RemoveContainedObject([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObject);
		/// <summary>
		/// InsertObjectAt takes the object first and the int position second. Parameter order has
		/// to match the native signature as strictly as member order does.
		/// </summary>
		void InsertObjectAt([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObject, [global::System.Runtime.InteropServices.In] int argi);
		void RestoreOriginal();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsContainedIn([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObject);
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool ContainsAsFieldObject([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObject);
		void DeleteAll();
		void FreeAllContainedObjects();
		/// <summary>
		/// The object set is passed by reference. With In on a ref parameter, the marshaler does
		/// not copy a converted value back, so if TObjectSet needs conversion the callee's changes
		/// stay on the native side. If it is passed by direct pointer, the callee works on the
		/// caller's storage.
		/// </summary>
		void RemoveAndFreeChildObjects([global::System.Runtime.InteropServices.In]ref global::Rt_Schematic.TObjectSet argObjectSet);
		/// <summary>
		/// SetState_Default passes a TUnitSystem value with its default marshaling, followed by two
		/// one-byte booleans. All three must stay in the native parameter order.
		/// </summary>
		void SetState_Default([global::System.Runtime.InteropServices.In]global::Rt_Schematic.TUnitSystem argUnit, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argIsNewObject, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argByDataObject);
		/// <summary>
		/// The two AddParameter overloads occupy separate, consecutive slots. C# chooses between
		/// them by argument list, but the native side sees two unrelated functions. Swapping their
		/// order would send a three-argument call to a slot that expects none.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.ISchParameter AddParameter();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.ISchParameter AddParameter([global::System.Runtime.InteropServices.In]global::Rt_Schematic.TParameterType argParamType, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argName, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argValue);
		void RemoveParameter([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.ISchParameter argParameter);
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool Import_FromUser();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool Import_FromUser_ReadOnly();
		void PreProcess_Import_FromUser();
		void PostProcess_Import_FromUser();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_IdentifierString();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_DescriptionString();
		/// <summary>
		/// IncrementString takes two BSTR inputs and a one-byte flag and returns nothing. Any
		/// effect it has can be observed only through other members.
		/// </summary>
		void IncrementString([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argIncStringA, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argIncStringB, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argRemoveLeadingZero);
		void ResetUniqueIds();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int ObjectsCount();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int ObjectsCount_AllLevels();
		/// <summary>
		/// MoveObjectToIndex takes the target index as a plain int. The interop layer does no range
		/// check, so an out-of-range value reaches the implementation unchanged.
		/// </summary>
		void MoveObjectToIndex([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObject, [global::System.Runtime.InteropServices.In] int argIndex);
		void MoveObjectToEnd([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObject);
		void MoveObjectToBeginning([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObject);
		/// <summary>
		/// MoveObjectBehindReference and MoveObjectBeforeReference both take the object to move
		/// first and the reference object second. Both are IBasicContainer pointers, so passing
		/// them the wrong way round compiles and marshals without complaint.
		/// </summary>
		void MoveObjectBehindReference([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObjectToMove, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argReferenceObject);
		void MoveObjectBeforeReference([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argObjectToMove, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argReferenceObject);
		void SetOwnerContainerForFieldObjects();
		/// <summary>
		/// The list is passed as an ISafeInterfaceList pointer, so anything the callee puts into it
		/// is visible to the caller through the same object, and nothing comes back through the
		/// return value. The iteration depth uses its type's default marshaling.
		/// </summary>
		void GetIteratedObjects([global::System.Runtime.InteropServices.In]global::Rt_Schematic.TIterationDepth argIterationDepth, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::RT_SafeInterfaceList.ISafeInterfaceList argList);
		/// <summary>
		/// AddAllToListForSave receives two separate list objects of the same interface type.
		/// Exchanging the old and new lists at a call site compiles and marshals without any error.
		/// </summary>
		void AddAllToListForSave([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
		void AddAllToListForSave_Additional([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::RT_SafeInterfaceList.ISafeInterfaceList argList);
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool ObjectAttributesSame([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argG, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argSkipServerParameters);
		/// <summary>
		/// The description string is a ref BSTR, so it is marshaled both ways. The caller's string
		/// goes in, the callee may free and replace it, and the runtime copies whatever BSTR is
		/// left there back into the managed variable after the call. The int result and that string
		/// come back from the same call.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int ReportAttributesDifferences([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argG, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argIgnoreSpatialAttributes, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]ref string argDiffDescription);
		void ExportToDebug();
		void SetOwnerContainerFor([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argContainer);
		void BeforeRemoveAsContainedObject();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.ISchDocument GetDocument();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::SCHInterfaces.ISchDocument GetOwnerDocumentExt();
		void CopyUniqueIds([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IBasicContainer argSourceContainer);
		void DestroyObject();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		global::RT_SchDataModel.ISchDataContainer GetSchDataContainer();
		/// <summary>
		/// SetIndexAtDeletion and GetIndexAtDeletion are slots of their own, distinct from
		/// SetState_IndexAtDeletion and GetState_IndexAtDeletion above. The interface alone does
		/// not tie them to the same stored value.
		/// </summary>
		void SetIndexAtDeletion([global::System.Runtime.InteropServices.In] int argIndex);
		int GetIndexAtDeletion();
		global::rt_basic.TLocation GetState_Location();
		/// <summary>
		/// U4 matches the default for uint and fixes each color at an unsigned 32-bit value on both
		/// sides.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U4)]
		uint GetState_Color();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U4)]
		uint GetState_AreaColor();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Selection();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_EnableDraw();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Disabled();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Dimmed();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Thickened();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int GetState_OwnerPartId();
		/// <summary>
		/// The part display mode, and further down the selection memory flags, are single unsigned
		/// bytes (U1), so only 0 to 255 can be passed.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		byte GetState_OwnerPartDisplayMode();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_LiveHighlightValue();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_PopupString();
		/// <summary>
		/// TErrorKind carries no MarshalAs and is returned with its type's default marshaling. The
		/// error kind, color, display flag and string getters here are repeated as setters further
		/// down in the same order.
		/// </summary>
		global::RT_Workspace.TErrorKind GetState_ErrorKind();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U4)]
		uint GetState_ErrorColor();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_DisplayError();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_ErrorString();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_CompilationMasked();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		byte GetState_SelectionMemoryFlags();
		/// <summary>
		/// The memory index is a plain int passed straight through. The interop layer applies no
		/// range check, so the valid values are whatever the implementation accepts.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InSelectionMemory([global::System.Runtime.InteropServices.In] int argMemoryIndex);
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_EnableAddToHotSpots();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_ContextHelpTopicName();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I4)]
		int GetState_UnionIndex();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_GraphicallyLocked();
		/// <summary>
		/// The setters from here down follow the getters from GetState_Location through
		/// GetState_GraphicallyLocked in the same order. They skip PopupString and
		/// ContextHelpTopicName, which have no setter. Each getter and setter is a separate slot,
		/// so each must stay in its own place.
		/// </summary>
		void SetState_Location([global::System.Runtime.InteropServices.In]global::rt_basic.TLocation argLocation);
		void SetState_Color([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U4)]uint argColor);
		void SetState_AreaColor([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U4)]uint argColor);
		void SetState_Selection([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argB);
		void SetState_EnableDraw([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argB);
		void SetState_Disabled([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argB);
		void SetState_Dimmed([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argB);
		void SetState_Thickened([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argB);
		void SetState_OwnerPartId([global::System.Runtime.InteropServices.In] int argValue);
		void SetState_OwnerPartDisplayMode([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]byte argValue);
		void SetState_LiveHighlightValue([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argValue);
		void SetState_ErrorKind([global::System.Runtime.InteropServices.In]global::RT_Workspace.TErrorKind argValue);
		void SetState_ErrorColor([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U4)]uint argValue);
		void SetState_DisplayError([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
		void SetState_ErrorString([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argValue);
		void SetState_CompilationMasked([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
		void SetState_SelectionMemoryFlags([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]byte argValue);
		/// <summary>
		/// SetState_InSelectionMemory takes the index first and the one-byte value second, matching
		/// the single index argument of GetState_InSelectionMemory.
		/// </summary>
		void SetState_InSelectionMemory([global::System.Runtime.InteropServices.In] int argMemoryIndex, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
		void SetState_EnableAddToHotSpots([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
		void SetState_UnionIndex([global::System.Runtime.InteropServices.In] int argValue);
		void SetState_GraphicallyLocked([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool ChangesEffectOwnerContainer();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_OwnDisableStatus();
		/// <summary>
		/// SetState_xSizeySize takes no arguments and returns nothing, so any change it makes is
		/// observable only through other members.
		/// </summary>
		void SetState_xSizeySize();
		/// <summary>
		/// SetEnableDraw occupies a different slot from SetState_EnableDraw above, though both take
		/// one one-byte bool. The signatures do not show whether the two act the same.
		/// </summary>
		void SetEnableDraw([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argB);
		/// <summary>
		/// TCoordRect comes back through the hidden out parameter with default marshaling.
		/// HasOwnBoundingRectangle is a separate call, and the interface does not require calling
		/// it first.
		/// </summary>
		global::Basic.TCoordRect GetState_OwnBoundingRectangle();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool HasOwnBoundingRectangle();
		void GraphicallyInvalidate();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetState_LocationString();
		global::rt_basic.TLocation GetState_CenterLocation();
		void ResetErrorFields();
		/// <summary>
		/// RotateBy90 takes the center first and the rotation value second, both with their types'
		/// default marshaling.
		/// </summary>
		void RotateBy90([global::System.Runtime.InteropServices.In]global::rt_basic.TLocation argCenter, [global::System.Runtime.InteropServices.In]global::Rt_Schematic.TRotationBy90 arg);
		/// <summary>
		/// MoveByXY and MoveToXY share the same two-int signature, and so does ShiftPositionByXY
		/// below. Calling one in place of another compiles and marshals identically; only the slot
		/// differs.
		/// </summary>
		void MoveByXY([global::System.Runtime.InteropServices.In] int argX, [global::System.Runtime.InteropServices.In] int argY);
		void MoveToXY([global::System.Runtime.InteropServices.In] int argX, [global::System.Runtime.InteropServices.In] int argY);
		void Mirror([global::System.Runtime.InteropServices.In]global::rt_basic.TLocation argxis);
		/// <summary>
		/// SetState_FromParameters takes one BSTR and reports its outcome as a one-byte bool. A
		/// failing HRESULT surfaces as an exception instead.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool SetState_FromParameters([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]string argParameters);
		/// <summary>
		/// InitiatePlacementProcess and FinalizePlacementProcess each take an IGraphicalObject
		/// pointer. Nothing in the interface requires calling them in order or in pairs.
		/// </summary>
		void InitiatePlacementProcess([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IGraphicalObject argGraphicalObject);
		void FinalizePlacementProcess([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]global::SCHInterfaces.IGraphicalObject argGraphicalObject);
		void SetState_SelectionFlag([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argB);
		void SetSelectionWithHitLocation([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue, [global::System.Runtime.InteropServices.In]global::rt_basic.TLocation argLocation);
		void ShiftPositionByXY([global::System.Runtime.InteropServices.In] int argX, [global::System.Runtime.InteropServices.In] int argY);
		void UpdateHighlightedSpots();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool CanDragWires();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsBusObject();
		void MarkFontEntryInFontTable();
		void MarkStyleEntryInStyleTable();
		void AfterUndoRedoPlace();
		void AfterUndoRedoModify();
		void AfterUndoRedoDelete();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool CanDelete();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool Import_FromUserInPhysicalDocument();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsEditableInPhysicalDocument();
		void InvalidateBoundsRect([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argWithChildren);
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetHash();
		/// <summary>
		/// PushOwnerContainer and PopOwnerContainer are separate slots, and the pop reports its
		/// result as a one-byte bool. Nothing in the interface makes pushes and pops balance.
		/// </summary>
		void PushOwnerContainer();
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool PopOwnerContainer();
		/// <summary>
		/// The corner, line width and line style accessors are the last six slots. Appending new
		/// members after them leaves every earlier slot unchanged, while inserting before them
		/// would move all six.
		/// </summary>
		global::rt_basic.TLocation GetState_Corner();
		global::Rt_Schematic.TSize GetState_LineWidth();
		global::Rt_Schematic.TLineStyle GetState_LineStyle();
		void SetState_Corner([global::System.Runtime.InteropServices.In]global::rt_basic.TLocation argLocation);
		void SetState_LineWidth([global::System.Runtime.InteropServices.In]global::Rt_Schematic.TSize argSize);
		void SetState_LineStyle([global::System.Runtime.InteropServices.In]global::Rt_Schematic.TLineStyle argStyle);
	}
}
