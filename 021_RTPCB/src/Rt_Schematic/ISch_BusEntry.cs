/*
 * Declares the COM interface for a native schematic object whose geometry is a location plus a
 * corner point, with a line width and a line style. It also carries the shared identity,
 * container, appearance, error and transform members. Because the interface is IUnknown-based, its
 * vtable holds only what is declared here, in this order. Each member of ISch_Line,
 * ISch_GraphicalObject and ISch_BasicContainer is therefore repeated with new. Every declaration
 * in the list hides an inherited one, so the interface adds no member that its bases lack.
 */
namespace Rt_Schematic
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents the ISch_BusEntry interface.
    /// </summary>
    [Guid("773D5337-D1D2-407A-A3E2-A47B6866E27C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ISch_BusEntry : ISch_Line, ISch_GraphicalObject, ISch_BasicContainer
    {
        #region Methods

        /// <summary>
        /// The Guid attribute above is the identity QueryInterface matches on the native object.
        /// This first member takes the first slot after the three IUnknown methods, and every later
        /// member's slot follows from its position.
        /// </summary>
        new void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        new TObjectId GetState_ObjectId();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISch_BasicContainer GetState_SchBasicContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISch_Document GetState_OwnerSchDocument();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_Text();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_Handle();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_UniqueId();

        new void AddSchObject([In, MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        new void AddAndPositionSchObject([In, MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        new void RemoveSchObject([In, MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISch_Iterator SchIterator_Create();

        /// <summary>
        /// The iterator argument is In and Out by reference, so after the call the caller's
        /// variable holds whatever reference the native side leaves in it.
        /// </summary>
        new void SchIterator_Destroy(
                  [In, Out, MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

        new void DeleteAll();

        new void FreeAllContainedObjects();

        new void SetState_Default(
                  TUnitSystem argUnit);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool Import_FromUser();

        new void PreProcess_Import_FromUser();

        new void PostProcess_Import_FromUser();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_IdentifierString();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_DescriptionString();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISch_BasicContainer Replicate();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string ExportToParameters();

        /// <summary>
        /// TLocation and TCoordRect cross by value as structs, so their managed field layout has to
        /// match what the native methods read and return.
        /// </summary>
        new rt_basic.TLocation GetState_Location();

        new uint GetState_Color();

        new uint GetState_AreaColor();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Selection();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_EnableDraw();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Disabled();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Dimmed();

        new int GetState_OwnerPartId();

        new byte GetState_OwnerPartDisplayMode();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_LiveHighlightValue();

        new RT_Workspace.TErrorKind GetState_ErrorKind();

        new uint GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_CompilationMasked();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_GraphicallyLocked();

        new void SetState_Location(rt_basic.TLocation argLocation);

        new void SetState_Color(uint argColor);

        new void SetState_AreaColor(uint argColor);

        /// <summary>
        /// Each bool here is marshaled as I1 and so crosses as one byte; removing the attribute
        /// would make the marshaler pass a four-byte BOOL instead.
        /// </summary>
        new void SetState_Selection([In, MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_EnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_Disabled([In, MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_Dimmed([In, MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_OwnerPartId(int argValue);

        new void SetState_OwnerPartDisplayMode(byte argValue);

        new void SetState_LiveHighlightValue(
                  [In, MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_ErrorKind(
                  RT_Workspace.TErrorKind argValue);

        new void SetState_ErrorColor(uint argValue);

        new void SetState_DisplayError(
                  [In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_ErrorString(
                  [In, MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_CompilationMasked(
                  [In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_GraphicallyLocked(
                  [In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void RotateBy90(
                  rt_basic.TLocation argCenter,
                  TRotationBy90 arg);

        new void MoveByXY(int argx, int argy);

        new void MoveToXY(int argx, int argy);

        new void Mirror(
                  rt_basic.TLocation argxis);

        new void SetState_xSizeySize();

        new void GraphicallyInvalidate();

        new Basic.TCoordRect BoundingRectangle();

        new Basic.TCoordRect BoundingRectangle_Full();

        /// <summary>
        /// argtEnd uses Bool, a four-byte Win32 BOOL, while the other flags use one-byte I1. The
        /// two attributes are not interchangeable without changing the native signature.
        /// </summary>
        new void AddErrorString(
                  [In, MarshalAs(UnmanagedType.BStr)] string argErrorString,
                  [In, MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        new void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetHash();

        /// <summary>
        /// The corner and line members close the list, and their order of getters first and then
        /// setters is the slot order. Moving them above GetHash, or grouping each setter with its
        /// getter, would route calls to other native methods.
        /// </summary>
        new rt_basic.TLocation GetState_Corner();

        new TSize GetState_LineWidth();

        new TLineStyle GetState_LineStyle();

        new void SetState_Corner(rt_basic.TLocation argLocation);

        new void SetState_LineWidth(TSize argSize);

        new void SetState_LineStyle(TLineStyle argStyle);
        #endregion
    }
}
