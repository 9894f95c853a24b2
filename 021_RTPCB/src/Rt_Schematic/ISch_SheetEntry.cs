/*
 * Declares the COM contract through which managed code reads and changes a sheet entry implemented
 * by native code. Every call crosses into unmanaged code: strings travel as BSTRs, most flags as
 * one-byte booleans, and object references as COM interface pointers. The members of
 * ISch_GraphicalObject and ISch_BasicContainer are restated ahead of the entry's own members. The
 * CLR builds an IUnknown-based interface's vtable only from that interface's own declared members,
 * so the restated ones fill its first slots.
 */
using System;
using System.Runtime.InteropServices;
using RT_Workspace;

namespace Rt_Schematic
{
    /// <summary>
    /// The Guid is the interface ID that a cast of a COM object queries for. InterfaceIsIUnknown
    /// places the slots straight after the three IUnknown methods. Changing either attribute, or
    /// inserting, removing or reordering any member below, shifts calls onto the wrong native
    /// method.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("DC121310-702F-4E60-A970-6DE079B3ACE7")]
    public interface ISch_SheetEntry : ISch_GraphicalObject, ISch_BasicContainer
    {
        /// <summary>
        /// Members from here down to GetHash restate the base interfaces' methods, so that they
        /// take the first slots of this interface's vtable in the order written.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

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

        /// <summary>
        /// Child objects cross as COM interface pointers, not as managed references.
        /// </summary>
        void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();

        /// <summary>
        /// The iterator is passed by reference, so the native method can overwrite the caller's
        /// variable. Passing a copy would leave the original variable unchanged.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

        void DeleteAll();

        void FreeAllContainedObjects();

        void SetState_Default(TUnitSystem argUnit);

        /// <summary>
        /// I1 makes the boolean a single byte on the native side, where zero is false. Without the
        /// attribute a wider default boolean type would be used and the result would be misread.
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

        rt_basic.TLocation GetState_Location();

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

        void SetState_Location(rt_basic.TLocation argLocation);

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

        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);

        void MoveByXY(int argx, int argy);

        void MoveToXY(int argx, int argy);

        void Mirror(rt_basic.TLocation argxis);

        void SetState_xSizeySize();

        void GraphicallyInvalidate();

        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangle_Full();

        /// <summary>
        /// argtEnd is marshaled as a four-byte Win32 BOOL, unlike the one-byte I1 flags elsewhere
        /// here. Each width has to match its native parameter.
        /// </summary>
        void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// Sheet-entry members start after all restated base slots. New members must be appended at
        /// the end so existing slots keep their positions.
        /// </summary>
        void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_Style(TPortArrowStyle argValue);

        void SetState_Side(TLeftRightSide argValue);

        void SetState_DistanceFromTop(int argValue);

        void SetState_IOType(TPortIO argValue);

        void SetState_TextColor(uint argValue);

        void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_HarnessType([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextFontID(int argValue);

        void SetState_TextStyle(TBusTextStyle argValue);

        void SetState_ArrowKind(TArrowKind argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();

        TPortArrowStyle GetState_Style();

        TLeftRightSide GetState_Side();

        int GetState_DistanceFromTop();

        TPortIO GetState_IOType();

        uint GetState_TextColor();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_OverrideDisplayString();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_SheetSymbol GetState_OwnerSchSheetSymbol();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_HarnessType();

        int GetState_TextFontID();

        TBusTextStyle GetState_TextStyle();

        TArrowKind GetState_ArrowKind();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsVertical();

        /// <summary>
        /// The harness color pair comes after IsVertical rather than beside HarnessType. Moving it
        /// would renumber IsVertical's slot and every slot after it.
        /// </summary>
        void SetState_HarnessColor(uint argValue);

        uint GetState_HarnessColor();
    }
}
