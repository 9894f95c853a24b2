/*
 * Declares the COM contract through which managed code drives a power object in a schematic:
 * paired GetState_/SetState_ calls for stored fields, container operations for child objects and
 * ownership, and geometry, selection, error and label-display calls. Nothing is implemented here;
 * each call crosses into the COM object. Booleans travel as one byte, strings as BSTRs, and object
 * references as interface pointers. Because the interface derives from IUnknown, COM dispatches by
 * vtable slot, and the slots follow the order of the members below.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
	// Description: PowerPort object and PowerObect abstract IntObject
	// Parents: Label
	// Ancestors: GraphicalObject, BasicContainer
	[ComVisible(true)]  
    [Guid("89C6C8BB-4923-4B17-8CCC-4B1ACF56230B")]  
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]  
	public interface ISchPowerObject : ILabel, IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// The ushort and int setters carry blittable values that pass unchanged across the COM
		/// boundary, so they need no MarshalAs attribute. Each has a matching getter further down
		/// that returns the same type.
		/// </summary>
		void SetState_GeneralField(ushort argValue);
		void SetState_GeneralField2(ushort argValue);
		void SetState_LongGeneralField(int argValue);
		void SetState_LongGeneralField2(int argValue);
		/// <summary>
		/// The argument crosses as a COM interface pointer. The COM object sees a reference to the
		/// caller's object, not a copy of it.
		/// </summary>
		void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)]IGraphicalObject argValue);
		/// <summary>
		/// UnmanagedType.I1 makes the flag a single byte. Without it, interop on a COM interface
		/// would marshal bool as a two-byte VARIANT_BOOL, so the native side would read the wrong
		/// width.
		/// </summary>
		void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)]bool argValue);
		/// <summary>
		/// [In] with BStr converts the managed string to a BSTR only on the way in. Nothing the
		/// callee writes to that buffer is copied back to the caller.
		/// </summary>
		void SetState_Text([In, MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetState_IndexInSheetForSave(int argValue);
		void SetState_OwnerIndexForSave(int argValue);
		void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_IndexAtDeletion(int argValue);
		void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);
		/// <summary>
		/// The TObjectId struct is returned by value rather than through a marshaled pointer, so
		/// its layout must match what the native side writes.
		/// </summary>
		Rt_Schematic.TObjectId GetState_ObjectId();
		/// <summary>
		/// These container getters return the results as IBasicContainer interface pointers, with
		/// no conversion to another managed type.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]IBasicContainer GetState_Original();
		[return: MarshalAs(UnmanagedType.Interface)]IBasicContainer GetState_Container();
		[return: MarshalAs(UnmanagedType.Interface)]IBasicContainer GetState_OriginalContainer();
		[return: MarshalAs(UnmanagedType.Interface)]IBasicContainer GetState_TopMostContainer();
		[return: MarshalAs(UnmanagedType.Interface)]IBasicContainer GetState_OriginalTopMostContainer();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_IsInContainer();
		/// <summary>
		/// The name is passed in as a BSTR and the match comes back as an ISchParameter pointer. No
		/// null check is declared here, so callers should be ready for a missing result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)]string argName);
		int GetState_ParameterCount();
		/// <summary>
		/// A returned BSTR is copied into a managed string, and the marshaler then frees the native
		/// BSTR. The caller owns only the managed copy.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_ParameterString();
		ushort GetState_GeneralField();
		ushort GetState_GeneralField2();
		int GetState_LongGeneralField();
		int GetState_LongGeneralField2();
		[return: MarshalAs(UnmanagedType.Interface)]IGraphicalObject GetState_GraphicalObjectField();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_IsAccessible();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_Text();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_TextForFindReplace();
		int GetState_IndexInSheetForSave();
		int GetState_OwnerIndexForSave();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_OwnerIndexForSaveAdditionalList();
		int GetState_IndexAtDeletion();
		[return: MarshalAs(UnmanagedType.Interface)]IGraphicalObject GetState_GraphicalContainer();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_IgnoreOnLoad();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_IsEditable();
		void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)]bool argValue);
		/// <summary>
		/// Read and write calls for the unique id are split: the setter sits earlier at slot order
		/// 27 in the member list. Each member's position in this list fixes its vtable slot, so the
		/// setter and getter keep separate places.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_UniqueId();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_Handle();
		/// <summary>
		/// These three replicate calls take no argument and each returns a container interface.
		/// They differ only in the COM method behind each slot.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]IBasicContainer I_Replicate_SetOriginal();
		[return: MarshalAs(UnmanagedType.Interface)]IBasicContainer I_Replicate_ForgetOriginal();
		[return: MarshalAs(UnmanagedType.Interface)]IBasicContainer I_Replicate_TransferOriginal();
		/// <summary>
		/// Copy and restore calls take the other container as an [In] interface pointer, so the
		/// reference is passed only toward the callee.
		/// </summary>
		void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argCopyContainer);
		void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argContainer);
		void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argContainer);
		int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
		void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
		void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
		/// <summary>
		/// The index argument is a plain int. This contract gives no range check, so any bounds
		/// rule lives in the COM implementation.
		/// </summary>
		void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject, int argi);
		void RestoreOriginal();
		[return: MarshalAs(UnmanagedType.I1)]bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
		[return: MarshalAs(UnmanagedType.I1)]bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
		void DeleteAll();
		void FreeAllContainedObjects();
		/// <summary>
		/// [In] ref passes the TObjectSet by address while telling the marshaler to copy it only
		/// toward the callee. For a blittable struct the memory is pinned instead, so callee writes
		/// may still reach the caller.
		/// </summary>
		void RemoveAndFreeChildObjects([In]ref Rt_Schematic.TObjectSet argObjectSet);
		/// <summary>
		/// Three arguments go in one call: the TUnitSystem value and two one-byte flags. The flags
		/// must keep their I1 marshaling for the same width reason as the other booleans.
		/// </summary>
		void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)]bool argIsNewObject, [MarshalAs(UnmanagedType.I1)]bool argByDataObject);
		/// <summary>
		/// AddParameter has two overloads, and each takes its own vtable slot in declaration order.
		/// This one takes no arguments, so swapping it with the next declaration would make COM
		/// calls land on the wrong method.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]ISchParameter AddParameter();
		/// <summary>
		/// This overload sends a parameter type plus name and value strings as BSTRs, and returns
		/// the created or found ISchParameter.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)]string argName, [In, MarshalAs(UnmanagedType.BStr)]string argValue);
		void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)]ISchParameter argParameter);
		[return: MarshalAs(UnmanagedType.I1)]bool Import_FromUser();
		[return: MarshalAs(UnmanagedType.I1)]bool Import_FromUser_ReadOnly();
		void PreProcess_Import_FromUser();
		void PostProcess_Import_FromUser();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_IdentifierString();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_DescriptionString();
		/// <summary>
		/// Two increment strings and a one-byte flag go in together. The method returns nothing, so
		/// any change can only be seen through later getters such as GetState_Text.
		/// </summary>
		void IncrementString([In, MarshalAs(UnmanagedType.BStr)]string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)]string argIncStringB, [MarshalAs(UnmanagedType.I1)]bool argRemoveLeadingZero);
		void ResetUniqueIds();
		int ObjectsCount();
		int ObjectsCount_AllLevels();
		void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject, int argIndex);
		void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
		void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
		void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argReferenceObject);
		void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argReferenceObject);
		void SetOwnerContainerForFieldObjects();
		/// <summary>
		/// The list argument is marshaled as an interface pointer. The method returns void, so
		/// results reach the caller through that ISafeInterfaceList object rather than a return
		/// value.
		/// </summary>
		void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)]RT_SafeInterfaceList.ISafeInterfaceList argList);
		/// <summary>
		/// The old and new lists are separate interface arguments. Swapping them at a call site
		/// compiles, because both have the same type.
		/// </summary>
		void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)]RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)]RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
		void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)]RT_SafeInterfaceList.ISafeInterfaceList argList);
		/// <summary>
		/// argSkipServerParameters is marked [In] and I1, so it passes as one byte in the call
		/// direction only.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)]IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)]bool argSkipServerParameters);
		/// <summary>
		/// The description is a ref BSTR, which makes it in/out: the marshaler sends the caller's
		/// string, then replaces the caller's variable with the string the callee leaves. The int
		/// result is returned separately.
		/// </summary>
		int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)]IBasicContainer argG, [MarshalAs(UnmanagedType.I1)]bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)]ref string argDiffDescription);
		void ExportToDebug();
		void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argContainer);
		void BeforeRemoveAsContainedObject();
		[return: MarshalAs(UnmanagedType.Interface)]ISchDocument GetDocument();
		[return: MarshalAs(UnmanagedType.Interface)]ISchDocument GetOwnerDocumentExt();
		void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argSourceContainer);
		void DestroyObject();
		[return: MarshalAs(UnmanagedType.Interface)]RT_SchDataModel.ISchDataContainer GetSchDataContainer();
		void SetIndexAtDeletion(int argIndex);
		int GetIndexAtDeletion();
		/// <summary>
		/// TLocation crosses by value in both the getter and SetState_Location. Its managed layout
		/// therefore has to match the native one exactly.
		/// </summary>
		rt_basic.TLocation GetState_Location();
		/// <summary>
		/// Colors are unsigned 32-bit values that are passed through as raw numbers. This contract
		/// does not interpret their bytes.
		/// </summary>
		uint GetState_Color();
		uint GetState_AreaColor();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_Selection();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_EnableDraw();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_Disabled();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_Dimmed();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_Thickened();
		int GetState_OwnerPartId();
		byte GetState_OwnerPartDisplayMode();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_LiveHighlightValue();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_PopupString();
		RT_Workspace.TErrorKind GetState_ErrorKind();
		uint GetState_ErrorColor();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_DisplayError();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_ErrorString();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_CompilationMasked();
		byte GetState_SelectionMemoryFlags();
		/// <summary>
		/// The memory index is an int with no declared range. GetState_SelectionMemoryFlags returns
		/// a whole byte, which may be read alongside this per-index query.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_InSelectionMemory(int argMemoryIndex);
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_EnableAddToHotSpots();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_ContextHelpTopicName();
		int GetState_UnionIndex();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_GraphicallyLocked();
		void SetState_Location(rt_basic.TLocation argLocation);
		void SetState_Color(uint argColor);
		void SetState_AreaColor(uint argColor);
		void SetState_Selection([MarshalAs(UnmanagedType.I1)]bool argB);
		void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]bool argB);
		void SetState_Disabled([MarshalAs(UnmanagedType.I1)]bool argB);
		void SetState_Dimmed([MarshalAs(UnmanagedType.I1)]bool argB);
		void SetState_Thickened([MarshalAs(UnmanagedType.I1)]bool argB);
		void SetState_OwnerPartId(int argValue);
		void SetState_OwnerPartDisplayMode(byte argValue);
		void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
		void SetState_ErrorColor(uint argValue);
		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_SelectionMemoryFlags(byte argValue);
		/// <summary>
		/// This is the per-index setter paired with GetState_InSelectionMemory. It takes the same
		/// int index plus a one-byte flag.
		/// </summary>
		void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_UnionIndex(int argValue);
		void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]bool ChangesEffectOwnerContainer();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_OwnDisableStatus();
		void SetState_xSizeySize();
		void SetEnableDraw([MarshalAs(UnmanagedType.I1)]bool argB);
		/// <summary>
		/// The bounding rectangle comes back as a TCoordRect by value. HasOwnBoundingRectangle is a
		/// separate bool call that callers can check before relying on it.
		/// </summary>
		Basic.TCoordRect GetState_OwnBoundingRectangle();
		[return: MarshalAs(UnmanagedType.I1)]bool HasOwnBoundingRectangle();
		void GraphicallyInvalidate();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_LocationString();
		rt_basic.TLocation GetState_CenterLocation();
		void ResetErrorFields();
		/// <summary>
		/// Rotation takes the center as a TLocation by value and the step as a TRotationBy90 enum,
		/// which crosses with the width of its underlying integer type.
		/// </summary>
		void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
		void Mirror(rt_basic.TLocation argxis);
		/// <summary>
		/// The parameter text goes in as a BSTR, and the one-byte bool result reports the call's
		/// outcome.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)]string argParameters);
		void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)]IGraphicalObject argGraphicalObject);
		void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)]IGraphicalObject argGraphicalObject);
		void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)]bool argB);
		void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)]bool argValue, rt_basic.TLocation argLocation);
		void ShiftPositionByXY(int argX, int argY);
		void UpdateHighlightedSpots();
		[return: MarshalAs(UnmanagedType.I1)]bool CanDragWires();
		[return: MarshalAs(UnmanagedType.I1)]bool IsBusObject();
		void MarkFontEntryInFontTable();
		void MarkStyleEntryInStyleTable();
		void AfterUndoRedoPlace();
		void AfterUndoRedoModify();
		void AfterUndoRedoDelete();
		[return: MarshalAs(UnmanagedType.I1)]bool CanDelete();
		[return: MarshalAs(UnmanagedType.I1)]bool Import_FromUserInPhysicalDocument();
		[return: MarshalAs(UnmanagedType.I1)]bool IsEditableInPhysicalDocument();
		void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)]bool argWithChildren);
		/// <summary>
		/// The hash comes back as a BSTR, which is copied into a managed string and then freed.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]string GetHash();
		/// <summary>
		/// PushOwnerContainer returns nothing, while PopOwnerContainer returns a one-byte bool. The
		/// two names suggest they are meant to be called as a pair.
		/// </summary>
		void PushOwnerContainer();
		[return: MarshalAs(UnmanagedType.I1)]bool PopOwnerContainer();
		void SetState_FontId(int argFontId);
		void SetState_Orientation(Rt_Schematic.TRotationBy90 argRotation);
		void SetState_XSize(int argSize);
		void SetState_YSize(int argSize);
		void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)]string argS);
		void SetState_Justification(Rt_Schematic.TTextJustification argValue);
		void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_IsMouseOver([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_IsDisplayStringOverridden([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_FormulaIsBeingCalculated([MarshalAs(UnmanagedType.I1)]bool argValue);
		int GetState_FontId();
		int GetState_SuperscriptFontId();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_SuperscriptString();
		Rt_Schematic.TRotationBy90 GetState_Orientation();
		int GetState_XSize();
		int GetState_YSize();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_DisplayString();
		int GetState_DisplayFontId();
		uint GetState_DisplayColor();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_Formula();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_CalculatedValueString();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_OverrideDisplayString();
		Rt_Schematic.TTextJustification GetState_Justification();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_IsMirrored();
		Rt_Schematic.TRotationBy90 GetState_DrawOrientation();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_SuperScriptDisplayString();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_Url();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_IsMouseOver();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_IsDisplayStringOverridden();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_FormulaIsBeingCalculated();
		/// <summary>
		/// This method takes no arguments, so any font update it makes comes from state already
		/// held by the COM object.
		/// </summary>
		void UpDateFontFromOrientation();
		/// <summary>
		/// The target is typed as ILabel rather than IBasicContainer, so only objects exposing that
		/// interface can be passed.
		/// </summary>
		void CopyTo_DisplayAttributes([In, MarshalAs(UnmanagedType.Interface)]ILabel argL);
		void SetState_SuperscriptString([MarshalAs(UnmanagedType.BStr)]string argS);
		[return: MarshalAs(UnmanagedType.I1)]bool CanDisplaySuperScript();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_SimpleCalculatedString();
		[return: MarshalAs(UnmanagedType.BStr)]string GetState_FormulaFromText([In, MarshalAs(UnmanagedType.BStr)]string argText);
		[return: MarshalAs(UnmanagedType.BStr)]string GetOwnerComponentCurrentFootprint();
		[return: MarshalAs(UnmanagedType.Interface)]ISchComponent GetOwnerComponent();
		[return: MarshalAs(UnmanagedType.BStr)]string GetOwnerDescription();
		void SetState_IsCrossSheetConnector([MarshalAs(UnmanagedType.I1)]bool argB);
		/// <summary>
		/// TPowerObjectStyle and the two flags that follow have getters below that mirror these
		/// setters in type.
		/// </summary>
		void SetState_Style(Rt_Schematic.TPowerObjectStyle argStyle);
		void SetState_ShowNetName([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_IsCrossSheetConnector();
		/// <summary>
		/// These last getters occupy the final vtable slots. Adding a member after them leaves
		/// existing slots in place, while inserting one earlier shifts every later slot.
		/// </summary>
		Rt_Schematic.TPowerObjectStyle GetState_Style();
		[return: MarshalAs(UnmanagedType.I1)]bool GetState_ShowNetName();
	}
}
