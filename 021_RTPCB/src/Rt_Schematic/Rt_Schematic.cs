/*
 * Declares the COM interfaces through which managed code reaches native schematic objects: an
 * ellipse and an elliptical arc that carry a secondary radius, an error marker, and two
 * font-manager interfaces with identical member lists. Each interface is IUnknown-based, so the
 * runtime builds its vtable only from the members written inside it, in declaration order, after
 * the three IUnknown slots. That is why the three shape interfaces repeat the full shared member
 * block even though they list base interfaces. The MarshalAs attributes set how each value crosses
 * the boundary: strings as BSTRs, most flags as one-byte I1 values, and object references as COM
 * interface pointers. Both sides must agree on order, GUIDs and widths, or calls land in the wrong
 * native slot.
 */
using System;
using System.Runtime.InteropServices;

using Basic;
using rt_basic;
using RT_Workspace;


namespace Rt_Schematic
{
    /// <summary>
    /// The Guid is the interface ID the runtime sends to QueryInterface when a COM object is cast
    /// to ISch_Ellipse; if the native object does not answer to it, the cast throws
    /// InvalidCastException. Changing the GUID breaks that lookup for every existing native
    /// implementation.
    /// </summary>
    [Guid("50286CCC-CFCB-4CB6-98AE-A573995272D8")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Ellipse : ISch_Circle, ISch_GraphicalObject, ISch_BasicContainer
    {
        /// <summary>
        /// The first declared member takes the first slot after IUnknown, so inserting, removing or
        /// reordering anything in this body shifts every later slot and sends calls to the wrong
        /// native method. The In string is converted to a BSTR for the call only; nothing is copied
        /// back.
        /// </summary>
        void SetState_Text([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argValue);
        TObjectId GetState_ObjectId();
        /// <summary>
        /// Interface-typed returns come back as COM interface pointers wrapped by the runtime, and
        /// a null pointer arrives as null, so callers should test before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer GetState_SchBasicContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Document GetState_OwnerSchDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        /// <summary>
        /// The three container methods take another object as an ISch_BasicContainer pointer, so
        /// the argument must be a COM object or a COM-visible managed object that exposes that
        /// interface.
        /// </summary>
        void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();
        /// <summary>
        /// The iterator is passed by ref, so the native side receives the caller's variable and may
        /// overwrite it; pass the same reference that SchIterator_Create returned.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
        void DeleteAll();
        void FreeAllContainedObjects();
        void SetState_Default(TUnitSystem argUnit);
        /// <summary>
        /// I1 marshals the bool as a single byte; the native side must return exactly one byte,
        /// where zero reads as false and any other value as true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer Replicate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToParameters();
        TLocation GetState_Location();
        /// <summary>
        /// Colors cross as raw 32-bit unsigned values with no conversion on the managed side.
        /// </summary>
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Dimmed();
        int GetState_OwnerPartId();
        /// <summary>
        /// The display mode crosses as a single unsigned byte, so values above 255 cannot be
        /// expressed here.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        /// <summary>
        /// The setters mirror the getters above with the same types and widths, but they sit in
        /// their own run of slots, so a getter and its setter are not adjacent in the vtable.
        /// </summary>
        void SetState_Location(TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);
        void MoveByXY(int argx, int argy);
        void MoveToXY(int argx, int argy);
        void Mirror(TLocation argxis);
        void SetState_xSizeySize();
        void GraphicallyInvalidate();
        TCoordRect BoundingRectangle();
        TCoordRect BoundingRectangle_Full();
        /// <summary>
        /// argtEnd is marshaled as UnmanagedType.Bool, a four-byte Win32 BOOL, unlike the one-byte
        /// I1 flags elsewhere in this interface; the native side must read it at that width or the
        /// argument is misread.
        /// </summary>
        void AddErrorString([MarshalAs(UnmanagedType.BStr), In] string argErrorString, [MarshalAs(UnmanagedType.Bool), In] bool argtEnd);
        void ResetErrorFields();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// The ellipse-specific members start here, after the shared block, so they take the last
        /// slots; any new ellipse member has to be appended after SetState_SecondaryRadius for the
        /// earlier slots to stay where they are.
        /// </summary>
        void SetState_LineWidth(TSize argWidth);
        /// <summary>
        /// Here the one-byte I1 flag is also marked In, so the value is only passed to the native
        /// side.
        /// </summary>
        void SetState_IsSolid([MarshalAs(UnmanagedType.I1), In] bool argSolid);
        void SetState_Radius(int argRadius);
        void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argB);
        TSize GetState_LineWidth();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();
        int GetState_Radius();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();
        /// <summary>
        /// Radius and SecondaryRadius are separate int slots; the interface itself sets no relation
        /// or range between them.
        /// </summary>
        void SetState_SecondaryRadius(int argRadius);
        int GetState_SecondaryRadius();
    }

    /// <summary>
    /// ISch_EllipticalArc repeats the same shared block in the same order as ISch_Ellipse, so slots
    /// up to GetHash line up, but its own tail below is ordered differently. Even members with the
    /// same name, such as GetState_Radius, sit in different slots in the two interfaces, so one
    /// cannot be called through the other.
    /// </summary>
    [Guid("14C5EC56-E59A-4A03-9FD4-FE7648F834D8")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_EllipticalArc : ISch_Arc, ISch_GraphicalObject, ISch_BasicContainer
    {
        void SetState_Text([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argValue);
        TObjectId GetState_ObjectId();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer GetState_SchBasicContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Document GetState_OwnerSchDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();
        /// <summary>
        /// Same by-ref iterator contract as in the ellipse interface: the native side may rewrite
        /// the caller's variable.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
        void DeleteAll();
        void FreeAllContainedObjects();
        void SetState_Default(TUnitSystem argUnit);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer Replicate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToParameters();
        TLocation GetState_Location();
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Dimmed();
        int GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        void SetState_Location(TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);
        void MoveByXY(int argx, int argy);
        void MoveToXY(int argx, int argy);
        void Mirror(TLocation argxis);
        void SetState_xSizeySize();
        void GraphicallyInvalidate();
        TCoordRect BoundingRectangle();
        TCoordRect BoundingRectangle_Full();
        /// <summary>
        /// As in the ellipse interface, argtEnd crosses as a four-byte BOOL, not a one-byte I1.
        /// </summary>
        void AddErrorString([MarshalAs(UnmanagedType.BStr), In] string argErrorString, [MarshalAs(UnmanagedType.Bool), In] bool argtEnd);
        void ResetErrorFields();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// The arc tail alternates differently from the ellipse tail: getters for radius, angles
        /// and line width come first, then their setters, and the secondary radius pair comes last
        /// with the getter before the setter.
        /// </summary>
        int GetState_Radius();
        /// <summary>
        /// Angles cross as eight-byte doubles, which need no MarshalAs attribute; the interface
        /// sets no range or unit on them.
        /// </summary>
        double GetState_StartAngle();
        double GetState_EndAngle();
        TSize GetState_LineWidth();
        void SetState_Radius(int argRadius);
        void SetState_StartAngle(double argAngle);
        void SetState_EndAngle(double argAngle);
        void SetState_LineWidth(TSize argSize);
        int GetState_SecondaryRadius();
        void SetState_SecondaryRadius(int argRadius);
    }


    /// <summary>
    /// ISch_ErrorMarker carries only the shared block, ending at GetHash, with no members of its
    /// own, so its slot layout matches the first part of the two shape interfaces while having its
    /// own interface ID.
    /// </summary>
    [Guid("69CB1A0E-3ACF-48B8-9EEC-1F56B1C7C723")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_ErrorMarker : ISch_Directive, ISch_GraphicalObject, ISch_BasicContainer
    {
        void SetState_Text([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argValue);
        TObjectId GetState_ObjectId();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer GetState_SchBasicContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Document GetState_OwnerSchDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();
        /// <summary>
        /// The iterator is again passed by ref, so the native side may overwrite the caller's
        /// variable.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
        void DeleteAll();
        void FreeAllContainedObjects();
        void SetState_Default(TUnitSystem argUnit);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer Replicate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToParameters();
        TLocation GetState_Location();
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Dimmed();
        int GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        void SetState_Location(TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);
        void MoveByXY(int argx, int argy);
        void MoveToXY(int argx, int argy);
        void Mirror(TLocation argxis);
        void SetState_xSizeySize();
        void GraphicallyInvalidate();
        TCoordRect BoundingRectangle();
        TCoordRect BoundingRectangle_Full();
        /// <summary>
        /// argtEnd is again a four-byte BOOL here.
        /// </summary>
        void AddErrorString([MarshalAs(UnmanagedType.BStr), In] string argErrorString, [MarshalAs(UnmanagedType.Bool), In] bool argtEnd);
        void ResetErrorFields();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
    }


    /// <summary>
    /// ISch_FontManager derives from no other interface, so its first member takes the slot right
    /// after IUnknown. Fonts are handled through int IDs: the per-ID getters read one property of a
    /// font, and GetFontID and GetFontSpec translate between an ID and its full property set.
    /// </summary>
    [Guid("B2555CD1-842B-4D7E-9BF4-87160C7874C8")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_FontManager
    {
        int GetState_DefaultHorizontalSysFontId();
        int GetState_DefaultVerticalSysFontId();
        int GetState_FontCount();
        /// <summary>
        /// The per-ID getters pass argnId straight through; the interface does no range check, so
        /// any handling of an unknown ID happens in the implementation.
        /// </summary>
        int GetState_Rotation(int argnId);
        int GetState_Size(int argnId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Italic(int argnId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Bold(int argnId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UnderLine(int argnId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_StrikeOut(int argnId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SaveFlag(int argnId);
        string GetState_FontName(int argnId);

        /// <summary>
        /// The IntPtr is a raw native handle that the garbage collector does not track or release.
        /// TLogFont is passed In only, so changes the native side makes to it are not copied back.
        /// </summary>
        IntPtr GetFontHandle(int argnId, [In] TLogFont argCurrentLogFont, int argScreenSize);
        /// <summary>
        /// The seven arguments follow the same order as GetFontSpec's outputs: size, rotation,
        /// underline, italic, bold, strikeout, name. A spec read from GetFontSpec can therefore be
        /// passed back here in the same order.
        /// </summary>
        int GetFontID(int argSize, int argRotation, [MarshalAs(UnmanagedType.I1)] bool argUnderline, [MarshalAs(UnmanagedType.I1)] bool argItalic, [MarshalAs(UnmanagedType.I1)] bool argBold, [MarshalAs(UnmanagedType.I1)] bool argStrikeOut, [In, MarshalAs(UnmanagedType.BStr)] string argFontName);
        /// <summary>
        /// Every output is a ref marked In and Out, so values travel both ways and C# requires each
        /// local to be assigned before the call. For the BSTR font name, the current string is sent
        /// in and the returned one replaces it in the caller's variable.
        /// </summary>
        void GetFontSpec(int argFontID, [In, Out] ref int argSize, [In, Out] ref int argRotation, [In, Out, MarshalAs(UnmanagedType.I1)] ref bool argUnderline, [In, Out, MarshalAs(UnmanagedType.I1)] ref bool argItalic, [In, Out, MarshalAs(UnmanagedType.I1)] ref bool argBold, [In, Out, MarshalAs(UnmanagedType.I1)] ref bool argStrikeOut, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string argFontName);
        int GetFontSize(int argFontID);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFontVertical(int argFontID);
        /// <summary>
        /// The font ID is passed In and Out by ref, so the caller's variable is sent in and may be
        /// overwritten; the one-byte bool result comes back separately from that ID.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser([In, Out] ref int argFontID);
    }

    /// <summary>
    /// ISch_FontManager2 has the same members as ISch_FontManager, in the same order and with the
    /// same signatures, so the two vtable layouts match and only the interface ID differs. Casting
    /// succeeds only for the IIDs the native object answers to, which may be one, both or neither.
    /// </summary>
    [Guid("8F98C2DF-7A87-417B-955B-84B07152C12A")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_FontManager2
    {
        int GetState_DefaultHorizontalSysFontId();
        int GetState_DefaultVerticalSysFontId();
        int GetState_FontCount();
        int GetState_Rotation(int argnId);
        int GetState_Size(int argnId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Italic(int argnId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Bold(int argnId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UnderLine(int argnId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_StrikeOut(int argnId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SaveFlag(int argnId);
        string GetState_FontName(int argnId);

        /// <summary>
        /// Same contract as in ISch_FontManager: the returned handle is untracked by the garbage
        /// collector, and TLogFont is not copied back.
        /// </summary>
        IntPtr GetFontHandle(int argnId, [In] TLogFont argCurrentLogFont, int argScreenSize);
        int GetFontID(int argSize, int argRotation, [MarshalAs(UnmanagedType.I1)] bool argUnderline, [MarshalAs(UnmanagedType.I1)] bool argItalic, [MarshalAs(UnmanagedType.I1)] bool argBold, [MarshalAs(UnmanagedType.I1)] bool argStrikeOut, [In, MarshalAs(UnmanagedType.BStr)] string argFontName);
        /// <summary>
        /// As above, all outputs are In and Out refs that must be initialized before the call.
        /// </summary>
        void GetFontSpec(int argFontID, [In, Out] ref int argSize, [In, Out] ref int argRotation, [In, Out, MarshalAs(UnmanagedType.I1)] ref bool argUnderline, [In, Out, MarshalAs(UnmanagedType.I1)] ref bool argItalic, [In, Out, MarshalAs(UnmanagedType.I1)] ref bool argBold, [In, Out, MarshalAs(UnmanagedType.I1)] ref bool argStrikeOut, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string argFontName);
        int GetFontSize(int argFontID);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFontVertical(int argFontID);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser([In, Out] ref int argFontID);
    }
}
