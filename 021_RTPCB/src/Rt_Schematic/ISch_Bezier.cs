/*
 * Declares the COM interface for a Bezier curve object. It lists the same members, with the same
 * signatures and in the same order, as ISch_BasicPolyline, and adds none of its own. The full list
 * is repeated because an IUnknown-based interface gets its vtable only from its own declarations.
 * Each line therefore also fixes a slot position, and editing one interface without the other lets
 * their layouts drift apart. Unlike the polyline interface, this one marks SetState_Text and
 * SetState_UniqueId with new as well.
 */
using System;
using System.Runtime.InteropServices;
using TLocation = rt_basic.TLocation;
using TErrorKind = RT_Workspace.TErrorKind;
using TCoordRect = Basic.TCoordRect;

namespace Rt_Schematic
{
    /// <summary>
    /// This is the interface identifier QueryInterface uses to reach the Bezier view of an object.
    /// It is distinct from ISch_BasicPolyline's, so the two interfaces can be requested separately
    /// even though their layouts match.
    /// </summary>
    [Guid("F7C22182-F6C2-4392-A8F7-BD9B4DCF26F5")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Bezier : ISch_BasicPolyline
    {
        /// <summary>
        /// new is applied here too, so every member of this interface, including the first slot
        /// after IUnknown, hides its base declaration.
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

        new void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        new void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        new void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        /// <summary>
        /// The iterator comes back as a COM interface pointer. It walks the objects that
        /// AddSchObject and RemoveSchObject manage through the same object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new ISch_Iterator SchIterator_Create();

        /// <summary>
        /// The iterator is passed by ref, so the implementation may replace or clear the caller's
        /// variable during the call.
        /// </summary>
        new void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

        new void DeleteAll();

        new void FreeAllContainedObjects();

        new void SetState_Default(TUnitSystem argUnit);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool Import_FromUser();

        new void PreProcess_Import_FromUser();

        new void PostProcess_Import_FromUser();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_IdentifierString();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_DescriptionString();

        /// <summary>
        /// Replicate returns an interface pointer typed as the base container, not as ISch_Bezier.
        /// Callers who need the curve members must cast the result, which makes a QueryInterface
        /// call.
        /// </summary>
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

        /// <summary>
        /// The rotation takes a centre point and a TRotationBy90 value, passed in that order, so
        /// turns are always in 90-degree steps about that point.
        /// </summary>
        new void RotateBy90(TLocation argCenter, TRotationBy90 arg);

        new void MoveByXY(int argx, int argy);

        new void MoveToXY(int argx, int argy);

        new void Mirror(TLocation argxis);

        new void SetState_xSizeySize();

        new void GraphicallyInvalidate();

        new TCoordRect BoundingRectangle();

        new TCoordRect BoundingRectangle_Full();

        /// <summary>
        /// argtEnd is a four-byte BOOL, while the other boolean parameters in this interface are
        /// single bytes. This width must match the COM method's parameter.
        /// </summary>
        new void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        new void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetHash();

        new void SetState_LineWidth(TSize argValue);

        new void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Vertices are addressed by an integer index in SetState_Vertex, GetState_Vertex,
        /// InsertVertex and RemoveVertex. These must keep the same signatures as the polyline
        /// interface, because both describe the same slots.
        /// </summary>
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
        /// RemoveVertex takes its index by ref, so a caller passing a variable may find it changed
        /// afterwards. It returns a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool RemoveVertex(ref int argIndex);

        new void ClearAllVertices();

        new void SetState_LineStyle(TLineStyle argValue);

        /// <summary>
        /// This is the last slot, matching the end of ISch_BasicPolyline. Members can only follow
        /// it if the COM object puts them at the next position.
        /// </summary>
        new TLineStyle GetState_LineStyle();
    }
}
