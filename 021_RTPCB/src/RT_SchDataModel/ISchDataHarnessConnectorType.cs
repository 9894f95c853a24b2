/*
 * Declares the COM contract for the native object that serves as a harness connector's type,
 * exposed as a text label. It repeats the common ownership, save, handle, child-list, part and
 * geometry members. It then adds orientation, font, justification, text and formula text,
 * mirroring, link, auto-position, visibility and text anchors. A connector reaches this object
 * through its connector-type getter and setter. Members are called by slot position, so the
 * declaration order is the layout the native object must match.
 */
using System.Runtime.InteropServices;
using Melnotro.Dxp.Interfaces;

namespace RT_SchDataModel
{
	
	/// <summary>
	/// This IID differs from the connector's, and the same slot-order constraint applies: moving,
	/// adding or removing a member here breaks calls into the native object.
	/// </summary>
	[ComVisible(true)]
	[Guid("C01E9494-1A95-4131-A7DB-7A0E34761FA1")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISchDataHarnessConnectorType : ISchDataComplexText, ISchDataLabel, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		/// <summary>
		/// From here through MoveToXY the members repeat ISchDataHarnessConnector slot for slot.
		/// After MoveToXY the two layouts diverge (orientation here, size and line width there), so
		/// a pointer to one interface cannot stand in for the other even though the early slots
		/// line up.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOwner();
		
		void SetOwner([In, MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_BasicContainer argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetOwnerContainer();
		
		void SetOwnerContainer([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetOriginalContainer();
		
		void SetOriginalContainer([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argValue);

		/// <summary>
		/// As in the connector interface, every bool in this interface is pinned to one byte with
		/// I1, on returns and on arguments.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsAccessible();
		
		void SetIsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

		int GetIndexInSheetForSave();
		void SetIndexInSheetForSave(int argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIgnoreOnLoad();
		
		void SetIgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

		Rt_Schematic.TObjectId GetObjectID();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetInContainer();
		
		void SetInContainer([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetOwnerIndexForSaveAdditionalList();
		
		void SetOwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

		int GetOwnerIndexForSave();
		void SetOwnerIndexForSave(int argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUniqueId();
		
		void SetUniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetTopMostContainer();

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetTopMostContainerOwner();

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOriginalTopMostContainerOwner();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHandle();
		
		void SetHandle([In, MarshalAs(UnmanagedType.BStr)] string argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOwnerDocumentOwner();

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetDocumentOwner();

		void UpdateOwner([In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argList);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject Replicate();

		void CopyFieldsTo([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argDataObject);

		void SetDefault(Rt_Schematic.TUnitSystem argUnit);

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOwnerContainerOwner();
		
		// Returns True if the element has its own handle.
		// Returns False if it shares with the group or sheet.
		// Newly created elements will have their own handle.
		// Call CreateHandle to assign it one if needed.
		[return: MarshalAs(UnmanagedType.I1)]
		bool HandleNeeded();
		
		void CreateHandle();
		void DestroyHandle();
		void Add([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void AddEx([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void Remove([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void RemoveEx([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void Insert([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild, int argIndex);
		
		int IndexOf([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetAt(int argIndex);
		
		void Clear();
		
		int Count();
		
		int CountAllLevels();
		
		void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, int argIdx);
		void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, [In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argRef);
		void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, [In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argRef);
		void AddToListForSave([In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argBaseList, [In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argAdditionalList);
		void AddToAdditionalListForSave([In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argList);
		int GetGeneralField();
		void SetGeneralField(int argValue);

		void SetOwnershipFields([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void ResetOwnershipFields([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void SetOwnerContainerOnly([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void ResetOwnerContainerOnly([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void SetOwnerContainerForFieldObjects();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataParameter GetParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argValue);

		// Which part of the symbol this object belongs to
		int GetOwnerPartId();
		void SetOwnerPartId(int argValue);

		// Part display mode, a symbol can have multiple views of the same part
		byte GetOwnerPartDisplayMode();
		void SetOwnerPartDisplayMode(byte argValue);

		// Flags used to memorize which objects are selected in order to process them later
		byte GetSelectionMemoryFlags();
		void SetSelectionMemoryFlags(byte argValue);

		// Used by Edkif's output structure descriptor to print the alternate items
		// instead of the original ones
		int GetUnionIndex();
		void SetUnionIndex(int argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetGraphicallyLocked();
		
		void SetGraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

		rt_basic.TLocation GetLocation();
		void SetLocation(rt_basic.TLocation argValue);

		uint GetColor();
		void SetColor(uint argValue);

		uint GetAreaColor();
		void SetAreaColor(uint argValue);

		void MarkFontEntryInFontTable();

		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
		/// <summary>
		/// TRotationBy90 is an enum passed by value as its underlying integer.
		/// </summary>
		Rt_Schematic.TRotationBy90 GetOrientation();
		void SetOrientation(Rt_Schematic.TRotationBy90 argValue);

		/// <summary>
		/// The font is held as an integer ID. MarkFontEntryInFontTable above and
		/// UpdateFontIDFromOrientation below also act on the font, but this interface does not
		/// define how an ID maps to a font entry.
		/// </summary>
		int GetFontID();
		void SetFontID(int argValue);

		Rt_Schematic.TTextJustification GetJustification();
		void SetJustification(Rt_Schematic.TTextJustification argValue);

		/// <summary>
		/// Text and formula text have their own slots, and each is read and written as a BSTR.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetText();
		
		void SetText([In, MarshalAs(UnmanagedType.BStr)] string argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFormulaText();
		
		void SetFormulaText([In, MarshalAs(UnmanagedType.BStr)] string argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsMirrored();
		
		void SetIsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUrl();
		
		void SetUrl([In, MarshalAs(UnmanagedType.BStr)] string argValue);

		/// <summary>
		/// GetDisplayOrientation takes a rotated-display flag and returns a TRotationBy90, so the
		/// shown orientation is asked for apart from the stored one from GetOrientation.
		/// UpdateFontIDFromOrientation takes the same flag.
		/// </summary>
		Rt_Schematic.TRotationBy90 GetDisplayOrientation([MarshalAs(UnmanagedType.I1)] bool argDisplayAsRotated);
		void UpdateFontIDFromOrientation([MarshalAs(UnmanagedType.I1)] bool argDisplayAsRotated);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAutoPosition();
		
		void SetAutoPosition([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsHidden();
		
		void SetIsHidden([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// The horizontal and vertical anchors are separate enums with their own getter and setter,
		/// and they are the last slots of this vtable. New members can only be appended after them
		/// without moving existing slots.
		/// </summary>
		Rt_Schematic.TTextHorzAnchor GetTextHorzAnchor();
		void SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor argValue);

		Rt_Schematic.TTextVertAnchor GetTextVertAnchor();
		void SetTextVertAnchor(Rt_Schematic.TTextVertAnchor argValue);
	}
}
