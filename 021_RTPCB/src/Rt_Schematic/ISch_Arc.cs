namespace Rt_Schematic {
using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_Workspace;


/// <summary>
/// The Schematic Arc Object which is derived from the ISch_GraphicalObject interface.  An Arc is a partial circle and is defined by an angular range and a radius.                        <P>                        Note: The LineWidth property only support three unique Melnotro.iFace.AddIns.SizeEnum values    #.DefinedSizes.eSmall.  #.DefinedSizes.eMedium and #.DefinedSizes.eLarge.  Any other values will default to #.DefinedSizes.eSmall.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Guid("873AC957-C4D2-455A-86C3-F60C085E4186")]
[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
public interface ISch_Arc : ISch_GraphicalObject, ISch_BasicContainer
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
    /// This slot's position is part of the shared container layout that is repeated across these
    /// interfaces.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_IdentifierString();

/// <summary>
///This function will return the description string for a specific object. For example, a string of 'Melnotro Ltd' on the manufacturer record of a component would yield a description string such as 'Specifies x Manufacturer x: x Melnotro Ltd'
/// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_DescriptionString();

    /// <summary>
    /// Returns the copy as ISch_BasicContainer. Cast or query it to ISch_Arc to use the arc
    /// members.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_BasicContainer Replicate();

/// <summary>
///This routine is used to export the specified schematic object state to a simple string in the form Param1=Value1 &#124; Param2=Value2 ...
/// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string ExportToParameters();

    /// <summary>
    /// TLocation is returned by value. Writing to the copy does not move the arc.
    /// </summary>
    TLocation GetState_Location();

    /// <summary>
    /// A raw 32-bit unsigned colour value.
    /// </summary>
    uint GetState_Color();

    /// <summary>
    /// Uses the same uint colour form as GetState_Color.
    /// </summary>
    uint GetState_AreaColor();

    /// <summary>
    /// Marshalled as a one-byte bool (I1). The native flag must be one byte wide.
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
    /// A byte from 0 to 255. The existing summary uses 1 and 2.
    /// </summary>
    byte GetState_OwnerPartDisplayMode();

    /// <summary>
    /// Returned as a BSTR.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_LiveHighlightValue();

    /// <summary>
    /// One of the error fields that ResetErrorFields clears.
    /// </summary>
    TErrorKind GetState_ErrorKind();

    /// <summary>
    /// Uses the same uint colour form as GetState_Color.
    /// </summary>
    uint GetState_ErrorColor();

    /// <summary>
    /// A one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DisplayError();

    /// <summary>
    /// This text grows through AddErrorString and is cleared by ResetErrorFields.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ErrorString();

    /// <summary>
    /// A one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_CompilationMasked();

    /// <summary>
    /// A one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_GraphicallyLocked();

    /// <summary>
    /// The struct is passed by value.
    /// </summary>
    void SetState_Location(TLocation argLocation);

    /// <summary>
    /// The raw uint colour, as returned by GetState_Color.
    /// </summary>
    void SetState_Color(uint argColor);

    /// <summary>
    /// The raw uint area colour.
    /// </summary>
    void SetState_AreaColor(uint argColor);

    /// <summary>
    /// A one-byte bool.
    /// </summary>
    void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);

    /// <summary>
    /// A one-byte bool.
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
    /// Sets one error field only. Use ResetErrorFields to clear them all.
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
    /// Replaces the whole error text. AddErrorString appends instead.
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
    /// argtEnd is a 4-byte Win32 BOOL, unlike the I1 flags elsewhere on this interface. The native
    /// signature must use the same width.
    /// </summary>
    void AddErrorString([In, MarshalAs(UnmanagedType.BStr)]  String argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

    /// <summary>
    /// Clears every value set through the error setters and AddErrorString.
    /// </summary>
    void ResetErrorFields();

    /// <summary>
    /// This is the last shared slot. The arc-specific members follow it, so the shared block must
    /// keep its length.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetHash();

/// <summary>
/// Returns the radius of this Arc object.
/// </summary>
    int GetState_Radius();

/// <summary>
/// Returns the staring angle for this Arc object.
/// </summary>
    double GetState_StartAngle();

/// <summary>
/// Returns the ending angle for this Arc object.
/// </summary>
    double GetState_EndAngle();

/// <summary>
/// Returns the LineWidth property for this object.  The only supported Melnotro.iFace.AddIns.SizeEnum values are #.DefinedSizes.eSmall.  #.DefinedSizes.eMedium and #.DefinedSizes.eLarge.  Setting any other Melnotro.iFace.AddIns.SizeEnum value will result in a #.DefinedSizes.eSmall value being assigned.
/// </summary>
    TSize GetState_LineWidth();

/// <summary>
/// Sets the radius of this Arc object.
/// </summary>
    void SetState_Radius(int argRadius);

/// <summary>
/// Sets the staring angle for this Arc object.
/// </summary>
    void SetState_StartAngle(double argAngle);

/// <summary>
/// Sets the ending angle for this Arc object.
/// </summary>
    void SetState_EndAngle(double argAngle);

/// <summary>
/// Sets the LineWidth property for this object.  The only supported Melnotro.iFace.AddIns.SizeEnum values are #.DefinedSizes.eSmall.  #.DefinedSizes.eMedium and #.DefinedSizes.eLarge.  Setting any other Melnotro.iFace.AddIns.SizeEnum value will result in a #.DefinedSizes.eSmall value being assigned.
/// </summary>
    void SetState_LineWidth(TSize argSize);
}
}
