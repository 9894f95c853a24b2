/*
 * Declares the COM contract for a high-level-code entry. Its leading slots repeat the same
 * container and graphical members as the harness entry in the same order. After them come
 * port-like settings (style, side, distance from top, IO type, text, harness type, arrow kind) and
 * then harness colour. Last come code-binding data: identifier, data type, width, entry type,
 * parent routine and role. As an IUnknown interface, its vtable layout is exactly this member
 * order, and the runtime does not merge it with the listed base interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_Schematic
{
    /// <summary>
    /// The Guid must match the identifier the native object recognises in QueryInterface; binding
    /// is by slot position because the interface has no IDispatch side.
    /// </summary>
    [ComVisible(true)]
    [Guid("82CA5A5E-9F24-4A40-B872-6BEACAF1AD56")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_HighLevelCodeEntry : ISch_SheetEntry, ISch_GraphicalObject, ISch_BasicContainer
    {
        /// <summary>
        /// This is the first slot after IUnknown; every later member's slot is fixed by its place
        /// in this list, so additions belong only at the end.
        /// </summary>
        void SetState_Text([MarshalAs(UnmanagedType.BStr), In]string argValue);

        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In]string argValue);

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

        void AddSchObject([MarshalAs(UnmanagedType.Interface)]ISch_BasicContainer argObject);

        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)]ISch_BasicContainer argObject);

        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)]ISch_BasicContainer argObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();

        /// <summary>
        /// The iterator is passed by reference, letting the native side replace or clear the
        /// caller's variable.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)]ref ISch_Iterator argIterator);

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

        RT_Workspace.TErrorKind GetState_ErrorKind();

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

        void SetState_Selection([MarshalAs(UnmanagedType.I1)]bool argB);

        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]bool argB);

        void SetState_Disabled([MarshalAs(UnmanagedType.I1)]bool argB);

        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)]bool argB);

        void SetState_OwnerPartId(int argValue);

        void SetState_OwnerPartDisplayMode(byte argValue);

        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);

        void SetState_ErrorColor(uint argValue);

        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)]bool argValue);

        void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In]string argValue);

        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)]bool argValue);

        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)]bool argValue);

        void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);

        void MoveByXY(int argx, int argy);

        void MoveToXY(int argx, int argy);

        void Mirror(rt_basic.TLocation argxis);

        void SetState_xSizeySize();

        void GraphicallyInvalidate();

        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangle_Full();

        /// <summary>
        /// argtEnd is a four-byte BOOL, not the one-byte form used by the other flags; the width
        /// must be kept as declared.
        /// </summary>
        void AddErrorString([MarshalAs(UnmanagedType.BStr), In]string argErrorString, [MarshalAs(UnmanagedType.Bool)]bool argtEnd);

        void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// Entry-specific slots begin here. Compared with the harness entry, this list adds Style,
        /// IOType and ArrowKind and puts TextFontID before TextStyle, so the two orders cannot be
        /// copied between files.
        /// </summary>
        void SetState_Name([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_Style(TPortArrowStyle argValue);

        void SetState_Side(TLeftRightSide argValue);

        void SetState_DistanceFromTop(int argValue);

        void SetState_IOType(TPortIO argValue);

        void SetState_TextColor(uint argValue);

        void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_HarnessType([MarshalAs(UnmanagedType.BStr)]string argValue);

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

        /// <summary>
        /// Where the harness entry exposes a harness connector as its owner, this entry exposes an
        /// owning sheet symbol, returned as an interface pointer.
        /// </summary>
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
        /// HarnessColor sits after IsVertical rather than beside the other colours, and moving it
        /// would shift every slot after it.
        /// </summary>
        void SetState_HarnessColor(uint argValue);

        uint  GetState_HarnessColor();

        void SetState_DataIdentifier([MarshalAs(UnmanagedType.BStr)]string argValue);

        /// <summary>
        /// The data type is set as an enum; GetState_DataTypeString further down gives a string
        /// form of it.
        /// </summary>
        void SetState_DataType(THighLevelCodeDataType argValue);

        void SetState_DataWidth(int argValue);

        void SetState_EntryType(THighLevelCodeEntryType argValue);

        void SetState_ParentRoutine([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_Role(THighLevelCodeEntryRole argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DataIdentifier();

        THighLevelCodeDataType GetState_DataType();

        int GetState_DataWidth();

        THighLevelCodeEntryType GetState_EntryType();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParentRoutine();

        THighLevelCodeEntryRole GetState_Role();

        /// <summary>
        /// The string form of the data type is produced by the native side, and its exact text is
        /// not fixed by this declaration.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DataTypeString();

        /// <summary>
        /// Returns a bare interface pointer typed as object; callers must cast it to the interface
        /// they expect, and the cast goes through QueryInterface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object SymbolInfo();
    }
}
