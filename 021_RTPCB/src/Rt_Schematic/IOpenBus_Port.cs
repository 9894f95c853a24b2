namespace Rt_Schematic {
using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_Workspace;


/// <summary>
/// Declared with InterfaceIsIUnknown, so COM calls go by vtable slot in declaration order. The
/// inherited members are declared again here because .NET does not place base-interface methods in
/// a derived IUnknown vtable. Adding, removing or reordering any member shifts every later slot and
/// breaks the native binding.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Guid("D31C4276-91D4-42CC-8397-B11656E7FFEC")]
[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
public interface IOpenBus_Port : ISch_GraphicalObject, ISch_BasicContainer
{
/// <summary>
///Sets the 'Text' property of this object
/// </summary>
    void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

/// <summary>
///Sets the 'UniqueId' property of this object
/// </summary>
    void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

/// <summary>
///Returns the enumerated value of the object ID for this object. This can be used to determine the type of an object.
/// </summary>
    TObjectId GetState_ObjectId();

/// <summary>
///Returns a reference to the basic container that this object is in.  A basic container is normally a schematic sheet or a schematic library.
/// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_BasicContainer GetState_SchBasicContainer();

/// <summary>
///This function returns a reference to the parent document object.
/// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_Document GetState_OwnerSchDocument();

/// <summary>
///Returns the Text property for this object
/// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Text();

/// <summary>
///Returns a unique identifier for this specific object
/// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Handle();

/// <summary>
///Returns a unique identifier for the report manager
/// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_UniqueId();

/// <summary>
///This function will add the specified ISch_Object into the container.
/// </summary>
    void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

/// <summary>
///This function will add the specified ISch_Object into the container.  It will also be graphically positioned.
/// </summary>
    void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

/// <summary>
///This function will remove the specified ISch_Object (if contained ) from the container.
/// </summary>
    void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

/// <summary>
///This function will return an object iterator for enumerating sub-objects of this object.
/// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_Iterator SchIterator_Create();

/// <summary>
///This function will destroy an ISch_Iterator object.  All created iterators must be passed to this function in order to internally free memory
/// </summary>
    void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

/// <summary>
///This procedure deletes all children contained within this object
/// </summary>
    void DeleteAll();

/// <summary>
///This procedure frees all children contained within this object
/// </summary>
    void FreeAllContainedObjects();

/// <summary>
///This function will set the state of this object to it's default value.
/// </summary>
    void SetState_Default(TUnitSystem argUnit);

/// <summary>
///This function is used when schematic objects are pasted to a sheet. This procedure prompts the user for information regarding sheet specific information specific to the object. The schematic import object feature looks at the file extension and determines the latest built in file parser.
/// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool Import_FromUser();

/// <summary>
///This procedure is called before pasting objects to dialogs and schematic objects so the user can suppress the presence of dialogs when importing the file.
/// </summary>
    void PreProcess_Import_FromUser();

/// <summary>
///This procedure is called after pasting objects to dialogs and schematic objects so the user can suppress the presence of dialogs when importing the file.  In this procedure often all needed connectivity information can be generated. Thus increasing performance of the schematic application while the objects are imported.                 The schematic  import object feature looks at the file extension and determines the latest  built in file parser.
/// </summary>
    void PostProcess_Import_FromUser();

    /// <summary>
    /// Returns a BSTR that the marshaller turns into a managed string. The declaration order of
    /// this slot must match the native interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_IdentifierString();

/// <summary>
///This function will return the description string for a specific object. For example, a string of 'Melnotro Ltd' on the manufacturer record of a component would yield a description string such as 'Specifies x Manufacturer x: x Melnotro Ltd'
/// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_DescriptionString();

    /// <summary>
    /// Returns the copy typed as the base container interface. Cast or query it for IOpenBus_Port
    /// before using port-specific members.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_BasicContainer Replicate();

/// <summary>
///This routine is used to export the specified schematic object state to a simple string in the form Param1=Value1 &#124; Param2=Value2 ...
/// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string ExportToParameters();

    /// <summary>
    /// TLocation comes back by value. Changing the returned struct does not move the object; call
    /// SetState_Location to apply a change.
    /// </summary>
    TLocation GetState_Location();

    /// <summary>
    /// The colour is a raw 32-bit unsigned value, passed through unchanged in both directions.
    /// </summary>
    uint GetState_Color();

    /// <summary>
    /// The area colour uses the same uint form as GetState_Color, so the two values can be copied
    /// between each other as they are.
    /// </summary>
    uint GetState_AreaColor();

    /// <summary>
    /// The bool is marshalled as a single byte (I1). The native side must use a one-byte flag, or
    /// the value is misread.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selection();

/// <summary>
///This function indicates whether the schematic object should draw or not. The EnableDraw attribute would be set false for protected objects that should not show when the schematic object is shown in a list mode, but should be still visible graphically.
/// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EnableDraw();

/// <summary>
///This function indicates whether the schematic object is enabled or not. Disabled objects do not appear on the schematic sheet to the user however, connectivity in terms of joining wires and buses are still enabled.
/// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Disabled();

/// <summary>
///This function returns whether the schematic object should be dimmed or not. A schematic object would be dimmed when the Usage Qualifiers has been set to a specific unit in a multi-part component. The other units shown when one unit part in a multi-part component would be dimmed to indicate they are not editable parts.
/// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Dimmed();

/// <summary>
///This function returns a pin's owner part ID. For example, a component may consist of 8 parts where each part has its own set of pins. To control which pins to display, a unit number index is used to indicate which part this pin belongs to. The OwnerPartDisplayMode indicates whether it is for normal (set to 1) or demorgan (set to 2) from the symbol's dual state display.
/// </summary>
    int GetState_OwnerPartId();

    /// <summary>
    /// The value is a byte, so it holds 0 to 255. The existing summary gives 1 for normal and 2 for
    /// the alternate display.
    /// </summary>
    byte GetState_OwnerPartDisplayMode();

    /// <summary>
    /// The string is marshalled as a BSTR. It pairs with SetState_LiveHighlightValue below.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_LiveHighlightValue();

    /// <summary>
    /// The error fields (kind, colour, display flag, string) are read one by one. ResetErrorFields
    /// clears them as a group.
    /// </summary>
    TErrorKind GetState_ErrorKind();

    /// <summary>
    /// Uses the same uint colour form as GetState_Color.
    /// </summary>
    uint GetState_ErrorColor();

    /// <summary>
    /// A one-byte bool, like the other state flags on this interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DisplayError();

    /// <summary>
    /// This text can grow through AddErrorString and is cleared by ResetErrorFields.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ErrorString();

    /// <summary>
    /// A one-byte bool flag; it is written by SetState_CompilationMasked.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_CompilationMasked();

    /// <summary>
    /// A one-byte bool flag; it is written by SetState_GraphicallyLocked.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_GraphicallyLocked();

    /// <summary>
    /// Takes TLocation by value. The marshaller copies the struct into the call.
    /// </summary>
    void SetState_Location(TLocation argLocation);

    /// <summary>
    /// Takes the raw uint colour, in the same form GetState_Color returns.
    /// </summary>
    void SetState_Color(uint argColor);

    /// <summary>
    /// Takes the raw uint area colour, in the same form GetState_AreaColor returns.
    /// </summary>
    void SetState_AreaColor(uint argColor);

    /// <summary>
    /// The argument is marshalled as a one-byte bool (I1).
    /// </summary>
    void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);

    /// <summary>
    /// A one-byte bool; the existing GetState_EnableDraw summary explains its effect.
    /// </summary>
    void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

/// <summary>
///This function sets if the schematic object should be enabled.
/// </summary>
    void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);

/// <summary>
///This function sets if the pin graphic should appear dimmed onscreen.
/// </summary>
    void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);

/// <summary>
///This function sets OwnerPartID property.
/// </summary>
    void SetState_OwnerPartId(int argValue);

/// <summary>
///This function sets the OwnerPartDisplayMode property.
/// </summary>
    void SetState_OwnerPartDisplayMode(byte argValue);

/// <summary>
///This function sets the LiveHighLightValue property.
/// </summary>
    void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] String argValue);

    /// <summary>
    /// Each setter changes one error field only. Call ResetErrorFields to clear all of them.
    /// </summary>
    void SetState_ErrorKind(TErrorKind argValue);

    /// <summary>
    /// Uses the same uint colour form as the other colour setters.
    /// </summary>
    void SetState_ErrorColor(uint argValue);

    /// <summary>
    /// A one-byte bool.
    /// </summary>
    void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// This replaces the whole error string. AddErrorString appends to it instead.
    /// </summary>
    void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)]  string argValue);

    /// <summary>
    /// A one-byte bool.
    /// </summary>
    void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// A one-byte bool.
    /// </summary>
    void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

/// <summary>
///This Procedure rotates the specified Schematic Object either 90, 180 or 270 degrees clockwise about the specified Schematic Point
/// </summary>
    void RotateBy90(TLocation argCenter, TRotationBy90 arg);

/// <summary>
///This function will move an object by (x,y)
/// </summary>
    void MoveByXY(int argx, int argy);

/// <summary>
///You can move an object using this procedure. The source x,y reference point is undefined as each object has its own structure and there is no &quot;reference point&quot; for a schematic object.
/// </summary>
    void MoveToXY(int argx, int argy);

/// <summary>
///The Mirror procedure will mirror the schematic object about the specified Schematic Point and optially Schematic Axis
/// </summary>
    void Mirror(TLocation argxis);

/// <summary>
///This function sets the Size and SizeY properties of the schematic object.
/// </summary>
    void SetState_xSizeySize();

/// <summary>
///This procedure invalidates a rectangle surrounding the schematic object in question and forces an redraw of the location surrounding any schematic object.
/// </summary>
    void GraphicallyInvalidate();

/// <summary>
///This function calculates the bounding rectangle of this object. Bounding rectangle is the same as ExtendedRectangle only that ExtendedRectangle contains more information
/// </summary>
    Basic.TCoordRect BoundingRectangle();

/// <summary>
///This function calculates the bounding rectangle of this object as it appears graphically on a schematic sheet or library, also considering the children
/// </summary>
    Basic.TCoordRect BoundingRectangle_Full();

    /// <summary>
    /// argtEnd is marshalled as a 4-byte Win32 BOOL, unlike the one-byte I1 flags elsewhere. The
    /// native signature must match this width.
    /// </summary>
    void AddErrorString([In, MarshalAs(UnmanagedType.BStr)]  String argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

    /// <summary>
    /// Clears the values set through the ErrorKind, ErrorColor, DisplayError and ErrorString
    /// setters and through AddErrorString.
    /// </summary>
    void ResetErrorFields();

    /// <summary>
    /// Returns a BSTR. The shown code does not define how the hash is formed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetHash();

    /// <summary>
    /// From here on, the members are specific to the port, after the shared container and graphical
    /// slots.
    /// </summary>
    void SetState_Number([In] int argValue);

    /// <summary>
    /// Sets the value that GetState_PortType returns.
    /// </summary>
    void SetState_PortType([In] TOpenBusPortType argValue);

    /// <summary>
    /// Takes a TRotationBy90 value, so the rotation is limited to the values of that enum.
    /// </summary>
    void SetState_Rotation([In] TRotationBy90 argValue);

    /// <summary>
    /// The X and Y setters are separate calls, so between the two calls the port holds a mixed
    /// position.
    /// </summary>
    void SetState_X([In] int argValue);

    /// <summary>
    /// Pairs with SetState_X.
    /// </summary>
    void SetState_Y([In] int argValue);

    /// <summary>
    /// The link is set two ways: by id here, and by reference through SetState_SchLink.
    /// </summary>
    void SetState_LinkId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// Passes an IOpenBus_Link interface pointer. It is read back through GetState_SchLink.
    /// </summary>
    void SetState_SchLink([In, MarshalAs(UnmanagedType.Interface)] IOpenBus_Link argValue);

    /// <summary>
    /// The width and address members are plain 32-bit ints. Their units are not given here.
    /// </summary>
    void SetState_AddrWidth([In] int argValue);

    /// <summary>
    /// A 32-bit int, read back through GetState_DataWidth.
    /// </summary>
    void SetState_DataWidth([In] int argValue);

    /// <summary>
    /// A 32-bit signed int.
    /// </summary>
    void SetState_AddrBase([In] int argValue);

    /// <summary>
    /// A 32-bit int mode value, read back through GetState_AddrMode.
    /// </summary>
    void SetState_AddrMode([In] int argValue);

    /// <summary>
    /// A 32-bit int, read back through GetState_AddrDecodeWidth.
    /// </summary>
    void SetState_AddrDecodeWidth([In] int argValue);

    /// <summary>
    /// Marshalled in as a BSTR.
    /// </summary>
    void SetState_Prefix([In, MarshalAs(UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// Read back as a BSTR.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Prefix();

    /// <summary>
    /// Returns the owning graphical object through the ISch_GraphicalObject interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_GraphicalObject GetState_SchOwner();

    /// <summary>
    /// There is no matching SetState_Name in this interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Name();

    /// <summary>
    /// Returns the value set through SetState_Number.
    /// </summary>
    int GetState_Number();

/// <summary>
///The type of port to be represented on the sheet symbol. If used inside an openBus component, All the ports will be of the same type.
/// </summary>
    TOpenBusPortType GetState_PortType();

    /// <summary>
    /// Returns the value set through SetState_X.
    /// </summary>
    int GetState_X();

    /// <summary>
    /// Returns the value set through SetState_Y.
    /// </summary>
    int GetState_Y();

    /// <summary>
    /// Returns the value set through SetState_LinkId.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_LinkId();

    /// <summary>
    /// Returns the value set through SetState_SchLink.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IOpenBus_Link GetState_SchLink();

    /// <summary>
    /// Returns the value set through SetState_AddrWidth.
    /// </summary>
    int GetState_AddrWidth();

    /// <summary>
    /// Returns the value set through SetState_DataWidth.
    /// </summary>
    int GetState_DataWidth();

    /// <summary>
    /// Returns the value set through SetState_AddrBase.
    /// </summary>
    int GetState_AddrBase();

    /// <summary>
    /// Returns the value set through SetState_AddrMode.
    /// </summary>
    int GetState_AddrMode();

    /// <summary>
    /// Returns the value set through SetState_AddrDecodeWidth.
    /// </summary>
    int GetState_AddrDecodeWidth();

    /// <summary>
    /// Unlike Replicate, this returns the copy already typed as IOpenBus_Port.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IOpenBus_Port Duplicate();

    /// <summary>
    /// The flags from here to the end are marshalled as one-byte bools in both directions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ZeroDelay();

    /// <summary>
    /// A one-byte bool marked In.
    /// </summary>
    void SetState_ZeroDelay([In, MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// A one-byte bool, paired with SetState_HasSelectLines.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_HasSelectLines();

    /// <summary>
    /// A one-byte bool marked In.
    /// </summary>
    void SetState_HasSelectLines([In, MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// A one-byte bool, paired with SetState_HasOutputData.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_HasOutputData();

    /// <summary>
    /// A one-byte bool marked In.
    /// </summary>
    void SetState_HasOutputData([In, MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// A one-byte bool, paired with SetState_HasInputData.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_HasInputData();

    /// <summary>
    /// A one-byte bool marked In.
    /// </summary>
    void SetState_HasInputData([In, MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// Caption is a separate property from Text.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Caption();

    /// <summary>
    /// Marshalled as a BSTR.
    /// </summary>
    void SetState_Caption([In, MarshalAs(UnmanagedType.BStr)]  String argValue);

    /// <summary>
    /// A one-byte bool, paired with SetState_HasText.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_HasText();

    /// <summary>
    /// This is the last vtable slot. New members must go after it so existing slots keep their
    /// positions.
    /// </summary>
    void SetState_HasText([MarshalAs(UnmanagedType.I1)] bool argValue);

}
}
