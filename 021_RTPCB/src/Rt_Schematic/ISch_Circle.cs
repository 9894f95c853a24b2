/*
 * Declares the COM interface for a native circle-shaped schematic object. It exposes the shared
 * identity, container, appearance, error and transform members, followed by radius, line width,
 * fill and transparency state. Being IUnknown-based, the interface gets no slots from
 * ISch_GraphicalObject or ISch_BasicContainer on its own. Every member is therefore declared again
 * with new, including the shape members that follow GetHash.
 */
namespace Rt_Schematic
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents the ISch_Circle interface.
    /// </summary>
    [Guid("A1555C6F-2344-4A25-A87C-F0ECB3454C0C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ISch_Circle : ISch_GraphicalObject, ISch_BasicContainer
    {
        #region Methods

        /// <summary>
        /// The slot order starts here, right after the three IUnknown methods. Each member's
        /// position in this list is the vtable index the runtime calls, so the list cannot be
        /// reordered or thinned out.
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
        /// The iterator is passed by reference with In and Out, letting the native method overwrite
        /// the caller's variable as well as read the iterator passed in.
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

        new rt_basic.TLocation GetState_Location();

        new uint GetState_Color();

        new uint GetState_AreaColor();

        /// <summary>
        /// These flags use I1, one byte on the native side; the attribute has to stay for each
        /// getter and setter so the byte width matches in both directions.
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
        /// argtEnd is marshaled as a four-byte Win32 BOOL, not the one-byte I1 used by the other
        /// flags here.
        /// </summary>
        new void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [In, MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        new void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetHash();

        /// <summary>
        /// The shape setters come first, then the matching getters. That interleaving is the slot
        /// order, so moving each getter next to its setter would swap slots. Radius crosses as a
        /// plain 32-bit int, while line width crosses as a TSize value.
        /// </summary>
        new void SetState_LineWidth(TSize argWidth);

        new void SetState_IsSolid([In, MarshalAs(UnmanagedType.I1)] bool argSolid);

        new void SetState_Radius(int argRadius);

        new void SetState_Transparent([In, MarshalAs(UnmanagedType.I1)] bool argB);

        new TSize GetState_LineWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsSolid();

        new int GetState_Radius();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Transparent();
        #endregion
    }
}
