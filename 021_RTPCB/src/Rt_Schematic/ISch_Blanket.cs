/*
 * Declares the COM interface for a blanket, a collapsible polygon-like schematic object. It
 * repeats the shape, text, container, display, error and vertex members also found in
 * ISch_BasicPolyline, each with new to hide its base declaration, because an IUnknown-based
 * interface gets its vtable only from its own members. It also carries a Collapsed getter and
 * setter. These are placed between ClearAllVertices and SetState_LineStyle rather than at the end,
 * so the line-style members come after them. The order of every declaration is the order of the
 * COM slots.
 */
using System;
using System.Runtime.InteropServices;
using TLocation = rt_basic.TLocation;
using TErrorKind = RT_Workspace.TErrorKind;
using TCoordRect = Basic.TCoordRect;

namespace Rt_Schematic
{
    //
    // Summary:
    //     The ISch_Blanket interface.
    [Guid("6B76751E-D6D8-405E-877E-B00918F0630B")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Blanket : ISch_CollapsiblePolygon
    {
        /// <summary>
        /// This and SetState_UniqueId are declared without new. They still take the first two slots
        /// after IUnknown, so their position matters as much as the members that follow.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// From here on, each member uses new so that it gets a slot in this interface's own
        /// vtable. Its signature must equal the COM method's exactly.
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

        new void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        new void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        new void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        /// <summary>
        /// The iterator is a COM interface pointer returned to the caller. SchIterator_Destroy
        /// below takes it by ref, so the implementation can overwrite the caller's variable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new ISch_Iterator SchIterator_Create();

        new void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

        new void DeleteAll();

        new void FreeAllContainedObjects();

        new void SetState_Default(TUnitSystem argUnit);

        /// <summary>
        /// The one-byte boolean marshaling requires the COM method to return a single byte, not a
        /// four-byte BOOL.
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
        /// argtEnd is marshaled as a four-byte BOOL, unlike the one-byte flags elsewhere, and the
        /// COM parameter must use that width.
        /// </summary>
        new void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        new void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetHash();

        new void SetState_LineWidth(TSize argValue);

        new void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_Vertex(int argI, TLocation argLocation);

        /// <summary>
        /// Int32 is the same type as the int used for this member in the polyline interfaces, so
        /// the marshaled signature and slot size are unchanged.
        /// </summary>
        new void SetState_VerticesCount(Int32 argValue);

        new void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argB);

        new TSize GetState_LineWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsSolid();

        new TLocation GetState_Vertex(int argI);

        new Int32 GetState_VerticesCount();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Transparent();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool InsertVertex(int argIndex);

        /// <summary>
        /// RemoveVertex passes the index by ref, so the caller's variable can receive a value
        /// written by the implementation. The result is a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool RemoveVertex(ref int argIndex);

        new void ClearAllVertices();

        /// <summary>
        /// The collapsed flag sits in the slot right after ClearAllVertices. It is marshaled as a
        /// single byte, like the other flags here.
        /// </summary>
        void SetState_Collapsed([MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// This is the getter for the same flag, in the next slot. Swapping it with the setter, or
        /// moving both below the line-style members, would route calls to the wrong methods.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Collapsed();

        new void SetState_LineStyle(TLineStyle argValue);

        /// <summary>
        /// This is the last slot, one position later than in the polyline interfaces because of the
        /// two Collapsed members above.
        /// </summary>
        new TLineStyle GetState_LineStyle();
    }
}
