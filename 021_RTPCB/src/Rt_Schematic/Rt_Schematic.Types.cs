using System;
using System.Runtime.InteropServices;

// Host types of Rt_Schematic that the parts refer to; members are those the code calls.
namespace Rt_Schematic
{
    /// <summary>
    /// Schematic object model of the scripting API (ISch_*).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_GraphicalObject : ISch_BasicContainer
    {
        Basic.TCoordRect BoundingRectangle_Full();
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        void GraphicallyInvalidate();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Document : ISch_BasicContainer
    {
        Rt_Schematic.ISch_HitTest CreateHitTest(Rt_Schematic.THitTestMode argMode, rt_basic.TLocation argLocation);
        int GetState_CustomMarginWidth();
        int GetState_CustomX();
        int GetState_CustomXZones();
        int GetState_CustomY();
        int GetState_CustomYZones();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DocumentName();
        int GetState_InternalTolerance();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LoadFormat();
        void GraphicallyInvalidate();
        Rt_Schematic.TSheetReferenceZoneStyle GetState_ReferenceZoneStyle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ReferenceZonesOn();
        int GetState_SheetMarginWidth();
        int GetState_SheetSizeX();
        int GetState_SheetSizeY();
        int GetState_SheetZonesX();
        int GetState_SheetZonesY();
        int GetState_SnapGridSize();
        Rt_Schematic.TUnit GetState_Unit();
        Rt_Schematic.TUnitSystem GetState_UnitSystem();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseCustomSheet();
        void RegisterSchObjectInContainer(Rt_Schematic.ISch_BasicContainer argContainer);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Lib : ISch_Document, ISch_BasicContainer
    {
        void LoadFromFile([MarshalAs(UnmanagedType.BStr)] string argVfsAddress);
        Rt_Schematic.ISch_Iterator SchLibIterator_Create();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Polygon : ISch_GraphicalObject, ISch_BasicContainer
    {
        Basic.TCoordRect BoundingRectangle();
        uint GetState_AreaColor();
        uint GetState_Color();
        Rt_Schematic.TSize GetState_LineWidth();
        rt_basic.TLocation GetState_Location();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();
        rt_basic.TLocation GetState_Vertex(int argI);
        int GetState_VerticesCount();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Wire : ISch_Polygon, ISch_GraphicalObject, ISch_BasicContainer
    {
        uint GetState_UnderlineColor();
        rt_basic.TLocation GetState_Vertex(int argIndex);
        int GetState_VerticesCount();
        void SetState_Vertex(int argIndex, rt_basic.TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_LineWidth(Rt_Schematic.TSize argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Rectangle : ISch_GraphicalObject, ISch_BasicContainer
    {
        Basic.TCoordRect BoundingRectangle();
        uint GetState_AreaColor();
        uint GetState_Color();
        Rt_Schematic.TSize GetState_LineWidth();
        rt_basic.TLocation GetState_Location();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Parameter : ISch_ComplexText, ISch_Label, ISch_GraphicalObject, ISch_BasicContainer
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsRule();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSystemParameter();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        Rt_Schematic.TParameterType GetState_ParamType();
        Rt_Schematic.TParameter_ReadOnlyState GetState_ReadOnlyState();
        void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argS);
        void SetState_ParamType(Rt_Schematic.TParameterType argN);
        void SetState_ReadOnlyState(Rt_Schematic.TParameter_ReadOnlyState argR);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_HarnessConnector : ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_SheetSymbol : ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Component : ISch_GraphicalObject, ISch_BasicContainer
    {
        Rt_Schematic.ISch_Implementation AddSchImplementation();
        Rt_Schematic.ISch_Parameter AddSchParameter();
        [return: MarshalAs(UnmanagedType.BStr)]
        string FullPartDesignator(int argPartId);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFullHash([MarshalAs(UnmanagedType.I1)] bool argIncludeName, [MarshalAs(UnmanagedType.I1)] bool argIncludeDescription);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_AliasAt(int argI);
        int GetState_AliasCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ComponentDescription();
        int GetState_CurrentPartID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DatabaseTableName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DesignItemId();
        byte GetState_DisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ItemGUID();
        RT_Library.TLibIdentifierKind GetState_LibIdentifierKind();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LibReference();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LibraryIdentifier();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LibraryPath();
        int GetState_PartCountNoPart0();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PinsMoveable();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_RevisionGUID();
        Rt_Schematic.ISch_Parameter GetState_SchComment();
        Rt_Schematic.ISch_Designator GetState_SchDesignator();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SourceLibraryName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_VaultGUID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasConfiguredPinMapping();
        [return: MarshalAs(UnmanagedType.I1)]
        bool InLibrary();
        void RemoveSchImplementation(Rt_Schematic.ISch_Implementation argImplementation);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Remove_Parameter(Rt_Schematic.ISch_Parameter argParameter);
        void SetState_ComponentDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_LibReference([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_xSizeySize();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SuggestedSearchKeywords();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOpenBus_Link
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGridSetting
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SnapGridOn();
        int GetState_SnapGridSize();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConnectionsArray
    {
        Rt_Schematic.IConnection GetConnectionAt(rt_basic.TLocation argLocation);
        Rt_Schematic.IConnection GetState_Connection(int argIndex);
        int GetState_ConnectionsCount();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectiveData
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentPinSelectionListener
    {
        void ComponentPinSelectionChanged([MarshalAs(UnmanagedType.BStr)] string argNewPinSelectionList);
    }

    public enum TArrowKind
    {
        eArrowKind_Arrow,
        eArrowKind_Triangle,
        eArrowKind_ArrowTail,
        eArrowKind_RectAndTri,
        // Names the callers use for these members.
        AK_Normal = 4,
        eArrowClassic = 5,
        eArrowTail = eArrowKind_ArrowTail,
        eArrowTriangle = eArrowKind_Triangle,
    }

    public enum TAutoPanStyle
    {
    }

    /// <summary>
    /// Windows LOGFONT (wide): the font description handed to GetFontHandle.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TLogFont
    {
        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public int lfOrientation;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConnection
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsManualJunction();
        rt_basic.TLocation GetState_Location();
        int GetState_ObjectsCount();
        void SetState_ObjectsCount(int argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHarnessTypeHolder
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_HarnessType();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsHarnessObject();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILibCompFullInfoReader
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILibCompInfoReader
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_HitTest
    {
        object GetState_HitObject(int argI); // return type not evident from the callers
        int GetState_HitTestCount();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Pin : ISch_GraphicalObject, ISch_BasicContainer
    {
        rt_basic.TLocation GetState_Location();
        Rt_Schematic.TRotationBy90 GetState_Orientation();
        int GetState_PinLength();
        void Add_Parameter([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue, out object argParameter);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Designator();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        byte GetState_OwnerPartDisplayMode();
        int GetState_OwnerPartId();
        Rt_Schematic.ISch_Document GetState_OwnerSchDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        Rt_Schematic.ISch_Component OwnerSchComponent();
        void Remove_Parameter(Rt_Schematic.ISch_Parameter argSch_parameter);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_ServerInterface
    {
        Rt_Schematic.ISch_Lib CreateSchLibraryWrapped();
        Rt_Schematic.ISch_Document GetCurrentSchDocument();
        void DestroySchLibrary(ref Rt_Schematic.ISch_Lib argSchLibrary);
        void DestroySchObject(ref Rt_Schematic.ISch_BasicContainer argOtherContainer);
        void DisableScrapCompile();
        void EnableScrapCompile();
        ISch_Document GetSchDocumentByPath([MarshalAs(UnmanagedType.BStr)] string argValue0);
        Rt_Schematic.ISch_FontManager GetState_FontManager();
        Rt_Schematic.ISch_RobotManager GetState_RobotManager();
        Rt_Schematic.ISch_Preferences GetState_SchPreferences();
        Rt_Schematic.ISch_Component LoadComponent(RT_Library.TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] string argLibIdentifier, [MarshalAs(UnmanagedType.BStr)] string argDesignItemId);
        Rt_Schematic.ISch_Component LoadComponentFromLibrary([MarshalAs(UnmanagedType.BStr)] string argLibReference, [MarshalAs(UnmanagedType.BStr)] string argLibName);
        Rt_Schematic.ISch_Component LoadComponentFromLibraryWrapped([MarshalAs(UnmanagedType.BStr)] string argPattern, [MarshalAs(UnmanagedType.BStr)] string argFilePath);
        Rt_Schematic.ISch_Document LoadSchDocumentByPath([MarshalAs(UnmanagedType.BStr)] string argTemplateFileName);
        Rt_Schematic.ISch_BasicContainer SchObjectFactory(Rt_Schematic.TObjectId argEParameter, Rt_Schematic.TObjectCreationMode argENormal);
        /// <summary>A painter form showing one library component (its parts, pins and selection).</summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.IComponentPainterView CreateComponentPainter();
        /// <summary>A painter form showing a schematic document.</summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.IDocumentPainterView CreateDocumentPainter();
    }

    /// <summary>The schematic server's document painter (an external form).</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocumentPainterView
    {
        void SetState_DocumentToPaint([MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Document argDocument);
        void Refresh();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Sheet
    {
        Rt_Schematic.ISch_HitTest CreateHitTest(Rt_Schematic.THitTestMode argEHitTest_AllObjects, rt_basic.TLocation argCursorClickPosition);
        void FinalizePlacementProcess(SCHInterfaces.IGraphicalObject argComponent);
        RT_IntegratedLibrary.ILibraryDataReader GetState_SelectedObjects();
        void InitiatePlacementProcess(SCHInterfaces.IGraphicalObject argComponent);
    }

    public enum TDisplayMode
    {
        DISPLAY_MODE_NORMAL = 0,
    }

    public enum TPortStyle
    {
        eVHHeight = 0,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_HarnessConnectorType : ISch_ComplexText, ISch_Label, ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_NoERC : ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_TextFrame : ISch_Rectangle, ISch_GraphicalObject, ISch_BasicContainer
    {
        int GetState_FontId();
        THorizontalAlign GetState_Alignment();
        bool GetState_WordWrap();
        bool GetState_ShowBorder();
        bool GetState_ClipToRect();
        int GetState_TextMargin();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Note : ISch_TextFrame, ISch_Rectangle, ISch_GraphicalObject, ISch_BasicContainer
    {
        string GetState_Author();
        bool GetState_Collapsed();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_ParametrizedGroup : ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_OpenBusGroup : ISch_ParametrizedGroup, ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_ParameterSet : ISch_ParametrizedGroup, ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Probe : ISch_ParameterSet, ISch_ParametrizedGroup, ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Pie : ISch_Arc, ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Polyline : ISch_BasicPolyline, ISch_Polygon, ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_RectangularGroup : ISch_ParametrizedGroup, ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_RoundRectangle : ISch_Rectangle, ISch_GraphicalObject, ISch_BasicContainer
    {
        int GetState_CornerXRadius();
        int GetState_CornerYRadius();
    }

    /// <summary>A label that links to a URL.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Hyperlink : ISch_Label, ISch_GraphicalObject, ISch_BasicContainer
    {
        string GetState_Url();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Symbol : ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Template : ISch_GraphicalObject, ISch_BasicContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Voltage
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SignalType();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOpenBus_PinGroup : ISch_BasicContainer
    {
    }

    public static class Rt_SchematicDefines
    {
        /// <summary>
        /// Data model event codes passed to IDataModelEventHandler.HandleEvent.
        /// </summary>
        public enum ESCH_EVENT
        {
            ESCH_EVENT_IMPORT_EXPORT = 3,
            ESCH_EVENT_AFTER_IMPORT_DOCUMENT = 8,
        }

        /// <summary>
        /// Record codes of the binary schematic file format (the same numbers as the
        /// BinaryFileCode constants of the data model).
        /// </summary>
        public enum ESCH_BYTE_RECORD_CODE
        {
            ESCH_BYTE_RT_COMPONENT = 1,
            ESCH_BYTE_RT_PIN = 2,
            ESCH_BYTE_RT_SYMBOL = 3,
            ESCH_BYTE_RT_LABEL = 4,
            ESCH_BYTE_RT_BEZIER = 5,
            ESCH_BYTE_RT_POLYLINE = 6,
            ESCH_BYTE_RT_POLYGON = 7,
            ESCH_BYTE_RT_ELLIPSE = 8,
            ESCH_BYTE_RT_PIE = 9,
            ESCH_BYTE_RT_ROUND_RECTANGLE = 10,
            ESCH_BYTE_RT_ELLIPTICAL_ARC = 11,
            ESCH_BYTE_RT_ARC = 12,
            ESCH_BYTE_RT_LINE = 13,
            ESCH_BYTE_RT_RECTANGLE = 14,
            ESCH_BYTE_RT_SHEET_SYMBOL = 15,
            ESCH_BYTE_RT_SHEET_ITEM = 16,
            ESCH_BYTE_RT_POWER = 17,
            ESCH_BYTE_RT_I_PORT = 18,
            ESCH_BYTE_RT_NO_ERC = 22,
            ESCH_BYTE_RT_INFO_MARKER = 23,
            ESCH_BYTE_RT_NET_LABEL = 25,
            ESCH_BYTE_RT_BUS = 26,
            ESCH_BYTE_RT_WIRE = 27,
            ESCH_BYTE_RT_TEXT_FRAME = 28,
            ESCH_BYTE_RT_JUNCTION = 29,
            ESCH_BYTE_RT_IMAGE = 30,
            ESCH_BYTE_RT_SHEET_ID = 31,
            ESCH_BYTE_RT_SHEET_NAME = 32,
            ESCH_BYTE_RT_SHEET_FILE_NAME = 33,
            ESCH_BYTE_RT_DESIGNATOR = 34,
            ESCH_BYTE_RT_BUS_ENTRY = 37,
            ESCH_BYTE_RT_SHEET_TEMPLATE = 39,
            ESCH_BYTE_RT_COMPONENT_PARAMETER = 41,
            ESCH_BYTE_RT_COMPONENT_PARAMETERS_SET = 43,
            ESCH_BYTE_RT_COMPONENT_IMPLEMENTATION_LIST = 44,
            ESCH_BYTE_RT_COMPONENT_IMPLEMENTATION = 45,
            ESCH_BYTE_RT_COMPONENT_IMPLEMENTATION_MAP = 46,
            ESCH_BYTE_RT_COMPONENT_MAP_DEFINER = 47,
            ESCH_BYTE_RT_COMPONENT_PARAMETER_LIST = 48,
            ESCH_BYTE_RT_NOTE = 209,
            ESCH_BYTE_RT_PROBE = 210,
            ESCH_BYTE_RT_COMPILE_MASK = 211,
            ESCH_BYTE_RT_HARNESS_CONNECTOR = 215,
            ESCH_BYTE_RT_HARNESS_ENTRY = 216,
            ESCH_BYTE_RT_HARNESS_CONNECTOR_POSITION = 217,
            ESCH_BYTE_RT_SIGNAL_HARNESS = 218,
            ESCH_BYTE_RT_SHEET_SYMBOL_V5 = 220,
            ESCH_BYTE_RT_SHEET_ITEM_V5 = 221,
            ESCH_BYTE_RT_SHEET_ITEM_NAME = 222,
            ESCH_BYTE_RT_SHEET_ITEM_FILE_NAME = 223,
            ESCH_BYTE_RT_HARNESS_BLANKET = 225,
            ESCH_BYTE_RT_HYPERLINK = 226,
            ESCH_BYTE_RT_RICH_TEXT_FRAME = 240,
            ESCH_BYTE_RT_RTF_LINK = 241,
        }
    }

    /// <summary>
    /// Robot (server) message ids the schematic engine broadcasts through IRobotManager.SendMessage.
    /// </summary>
    public enum ESCH_ServerEvent : ushort
    {
        eSERVER_OBJECTHASBEENREGISTERED = 1,
        eSERVER_INVALOBJ_BEGIN = 2,
        eSERVER_INVALOBJ_END = 3,
    }

    /// <summary>
    /// Status bar sections, passed as the index of DXP.Utils.StatusBarSetState.
    /// </summary>
    public static class TStatusSection
    {
        public const int eStatusTemporary = -1;
    }

    /// <summary>
    /// Message severities, passed as the message class of the workspace messages manager.
    /// </summary>
    public enum ESeverity
    {
        eInfo = 0,
        eWarning = 1,
        eError = 2,
        eFatal = 3,
    }
}
