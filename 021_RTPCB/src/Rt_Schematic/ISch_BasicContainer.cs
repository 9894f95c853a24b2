namespace Rt_Schematic {
using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_Workspace;


/// <summary>
/// This is the base IUnknown layout that the derived interfaces repeat at their start. Any change
/// in member order here must also be made in every redeclaring interface.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Guid("2ACD6248-23E0-4175-A734-3AFE3D5BDA65")]
[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
public interface ISch_BasicContainer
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
    /// Returned as a BSTR. This member sits between the import members and
    /// GetState_DescriptionString in slot order.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_IdentifierString();

/// <summary>
///This function will return the description string for a specific object. For example, a string of 'Melnotro Ltd' on the manufacturer record of a component would yield a description string such as 'Specifies x Manufacturer x: x Melnotro Ltd'
/// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_DescriptionString();

    /// <summary>
    /// Returns a new object typed only as this base interface. Query it for the concrete interface
    /// you need.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_BasicContainer Replicate();

/// <summary>
///This routine is used to export the specified schematic object state to a simple string in the form Param1=Value1 &#124; Param2=Value2 ...
/// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string ExportToParameters();

}
}
