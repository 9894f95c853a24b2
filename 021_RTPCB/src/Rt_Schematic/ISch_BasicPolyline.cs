/*
 * Declares the COM interface for a schematic polyline object, covering text and identity,
 * container membership and iteration, import, display and error flags, moves and rotations, line
 * attributes and an editable vertex list. The interface is IUnknown-based, and .NET builds such a
 * vtable only from the members declared in the interface itself. So each member is listed here in
 * full, with new hiding the base declaration, in the slot order the COM object expects. Strings
 * cross as BSTRs and most flags as single bytes. Reordering, inserting or deleting a line shifts
 * every later slot and sends calls to the wrong method.
 */
using System;
using System.Runtime.InteropServices;
using TLocation = rt_basic.TLocation;
using TErrorKind = RT_Workspace.TErrorKind;
using TCoordRect = Basic.TCoordRect;

namespace Rt_Schematic
{
    /// <summary>
    /// This GUID is the interface identifier that QueryInterface is asked for when a COM object is
    /// cast to this type. It must match the implementing object's identifier, or the cast fails at
    /// run time.
    /// </summary>
    [Guid("3E7E1CD7-98AD-4581-BFDC-20D0DA1A88CC")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_BasicPolyline : ISch_Polygon
    {
        /// <summary>
        /// This takes the first vtable slot after the three IUnknown methods. [In] marks the BSTR
        /// as passed into the callee only, so nothing is copied back to the caller.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// new hides the base interface's declaration so that this interface's own vtable gets the
        /// slot. The signature must match the COM method exactly, since a different parameter or
        /// return type reads the stack wrongly.
        /// </summary>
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

        /// <summary>
        /// Objects are passed as COM interface pointers, not managed references, so the callee
        /// receives the object's underlying COM interface.
        /// </summary>
        new void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        new void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        new void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISch_Iterator SchIterator_Create();

        /// <summary>
        /// The iterator is passed by ref, so the implementation can overwrite the caller's
        /// variable. Callers should read the variable again after the call rather than keep a copy.
        /// </summary>
        new void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

        new void DeleteAll();

        new void FreeAllContainedObjects();

        new void SetState_Default(TUnitSystem argUnit);

        /// <summary>
        /// UnmanagedType.I1 makes the return value a one-byte boolean. The COM method must return a
        /// single byte, not a four-byte BOOL, for the value to be read correctly.
        /// </summary>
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

        new TLocation GetState_Location();

        new UInt32 GetState_Color();

        new UInt32 GetState_AreaColor();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Selection();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_EnableDraw();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Disabled();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Dimmed();

        new Int32 GetState_OwnerPartId();

        new byte GetState_OwnerPartDisplayMode();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_LiveHighlightValue();

        new TErrorKind GetState_ErrorKind();

        new UInt32 GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_CompilationMasked();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_GraphicallyLocked();

        /// <summary>
        /// The setters from here to SetState_GraphicallyLocked mirror the getters above, each in
        /// its own fixed slot. A setter and its getter are not adjacent, so moving one to sit
        /// beside the other would change the layout.
        /// </summary>
        new void SetState_Location(TLocation argLocation);

        new void SetState_Color(UInt32 argColor);

        new void SetState_AreaColor(UInt32 argColor);

        new void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_OwnerPartId(Int32 argValue);

        new void SetState_OwnerPartDisplayMode(byte argValue);

        new void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_ErrorKind(TErrorKind argValue);

        new void SetState_ErrorColor(UInt32 argValue);

        new void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        new void RotateBy90(TLocation argCenter, TRotationBy90 arg);

        new void MoveByXY(int argx, int argy);

        new void MoveToXY(int argx, int argy);

        new void Mirror(TLocation argxis);

        new void SetState_xSizeySize();

        new void GraphicallyInvalidate();

        new TCoordRect BoundingRectangle();

        new TCoordRect BoundingRectangle_Full();

        /// <summary>
        /// argtEnd is marshaled as UnmanagedType.Bool, a four-byte integer, unlike the one-byte
        /// flags elsewhere in this interface. The COM parameter for it must be four bytes wide.
        /// </summary>
        new void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        new void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetHash();

        new void SetState_LineWidth(TSize argValue);

        new void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_Vertex(int argI, TLocation argLocation);

        new void SetState_VerticesCount(int argValue);

        new void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argB);

        new TSize GetState_LineWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsSolid();

        new TLocation GetState_Vertex(int argI);

        new int GetState_VerticesCount();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Transparent();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool InsertVertex(int argIndex);

        /// <summary>
        /// The index is passed by ref, so the implementation can write a changed index back to the
        /// caller. The result is a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool RemoveVertex(ref int argIndex);

        new void ClearAllVertices();

        new void SetState_LineStyle(TLineStyle argValue);

        /// <summary>
        /// This is the final slot. A member appended after it is usable only if the COM object
        /// provides a method at that same position.
        /// </summary>
        new TLineStyle GetState_LineStyle();
    }
}
