/*
 * Declares the COM interface through which managed code drives a native bus object in a schematic.
 * It covers reading and writing the object's state, editing the objects it contains, moving and
 * redrawing it, and editing its vertex list. The interface is IUnknown-based, so each call goes
 * straight through the native vtable in the order the methods are declared here, and the runtime
 * adds no slots from the listed base interfaces. For that reason every inherited member is
 * declared again with new before the members this interface adds. Strings cross as BSTR, flags
 * mostly as one-byte I1, and object references as COM interface pointers.
 */
namespace Rt_Schematic
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents the ISch_Bus interface.
    /// </summary>
    [Guid("42E6F345-C330-4EEA-AC31-55703AB09C5C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ISch_Bus : ISch_Wire, ISch_BasicPolyline, ISch_Polygon, ISch_GraphicalObject, ISch_BasicContainer
    {
        /// <summary>
        /// Each new declaration hides the same-named base member so that it gets a slot in this
        /// interface's own vtable. The slot index is the position in this list, counted after the
        /// three IUnknown methods. Inserting, removing or reordering any declaration shifts every
        /// later call onto a different native method.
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
        /// The iterator is taken by reference with In and Out, so the native side can replace the
        /// reference held in the caller's variable as well as read it.
        /// </summary>
        new void SchIterator_Destroy([In, Out, MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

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

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISch_BasicContainer Replicate();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string ExportToParameters();

        new rt_basic.TLocation GetState_Location();

        new uint GetState_Color();

        new uint GetState_AreaColor();

        /// <summary>
        /// Results and arguments marshaled as I1 cross as a single byte rather than a four-byte
        /// BOOL; dropping the attribute would change the size the native method reads or writes.
        /// </summary>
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

        new void SetState_Selection([In, MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_EnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_Disabled([In, MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_Dimmed([In, MarshalAs(UnmanagedType.I1)] bool argB);

        new void SetState_OwnerPartId(int argValue);

        new void SetState_OwnerPartDisplayMode(byte argValue);

        new void SetState_LiveHighlightValue([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);

        new void SetState_ErrorColor(uint argValue);

        new void SetState_DisplayError([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetState_CompilationMasked([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_GraphicallyLocked([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);

        new void MoveByXY(int argx, int argy);

        new void MoveToXY(int argx, int argy);

        new void Mirror(rt_basic.TLocation argxis);

        new void SetState_xSizeySize();

        new void GraphicallyInvalidate();

        new Basic.TCoordRect BoundingRectangle();

        new Basic.TCoordRect BoundingRectangle_Full();

        /// <summary>
        /// argtEnd is marshaled as Bool, a four-byte Win32 BOOL, unlike the one-byte I1 flags
        /// elsewhere in this list. Changing either attribute changes the argument layout the native
        /// method expects.
        /// </summary>
        new void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [In, MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        new void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetHash();

        /// <summary>
        /// The polyline members follow GetHash with all setters first and then all getters. That
        /// interleaving is the slot order, so placing each getter beside its setter would swap
        /// their slots.
        /// </summary>
        new void SetState_LineWidth(TSize argValue);

        new void SetState_IsSolid([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_Vertex(int argI, rt_basic.TLocation argLocation);

        new void SetState_VerticesCount(int argValue);

        new void SetState_Transparent([In, MarshalAs(UnmanagedType.I1)] bool argB);

        new TSize GetState_LineWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsSolid();

        new rt_basic.TLocation GetState_Vertex(int argI);

        new int GetState_VerticesCount();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Transparent();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool InsertVertex(int argIndex);

        /// <summary>
        /// The index is passed by reference without a MarshalAs attribute, so the native method
        /// receives a pointer to the int and can write a changed value back into the caller's
        /// variable; the result comes back as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool RemoveVertex(ref int argIndex);

        new void ClearAllVertices();

        new void SetState_LineStyle(TLineStyle argValue);

        new TLineStyle GetState_LineStyle();

        /// <summary>
        /// These members have no new modifier and come after every redeclared inherited member, so
        /// they occupy the last slots. Any further member for this interface has to be appended
        /// after ResetCompilationMaskedSegments to leave all earlier slot positions unchanged.
        /// </summary>
        void SetState_CompilationMaskedSegment(int argIndex, [In, MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMaskedSegment(int argIndex);

        void SetState_AutoWire([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_EditingEndPoint([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UnderlineColor(uint argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AutoWire();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EditingEndPoint();

        uint GetState_UnderlineColor();

        void OrderCrossOverArray();

        void ResetCompilationMaskedSegments();
    }
}
