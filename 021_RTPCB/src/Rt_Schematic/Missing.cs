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
        rt_basic.TLocation GetState_Vertex(int argIndex);
        int GetState_VerticesCount();
        void SetState_Vertex(int argIndex, rt_basic.TLocation argLocation);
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
    public interface ISch_Pin
    {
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
        void DestroySchLibrary(ref Rt_Schematic.ISch_Lib argSchLibrary);
        void DestroySchObject(ref Rt_Schematic.ISch_BasicContainer argOtherContainer);
        void DisableScrapCompile();
        void EnableScrapCompile();
        object GetSchDocumentByPath([MarshalAs(UnmanagedType.BStr)] string argValue0); // return type not evident from the callers
        Rt_Schematic.ISch_FontManager GetState_FontManager();
        object GetState_RobotManager(); // return type not evident from the callers
        Rt_Schematic.ISch_Preferences GetState_SchPreferences();
        Rt_Schematic.ISch_Component LoadComponent(RT_Library.TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] string argLibIdentifier, [MarshalAs(UnmanagedType.BStr)] string argDesignItemId);
        Rt_Schematic.ISch_Component LoadComponentFromLibrary([MarshalAs(UnmanagedType.BStr)] string argLibReference, [MarshalAs(UnmanagedType.BStr)] string argLibName);
        Rt_Schematic.ISch_BasicContainer LoadComponentFromLibraryWrapped([MarshalAs(UnmanagedType.BStr)] string argPattern, [MarshalAs(UnmanagedType.BStr)] string argFilePath);
        Rt_Schematic.ISch_Document LoadSchDocumentByPath([MarshalAs(UnmanagedType.BStr)] string argTemplateFileName);
        Rt_Schematic.ISch_BasicContainer SchObjectFactory(Rt_Schematic.TObjectId argEParameter, Rt_Schematic.TObjectCreationMode argENormal);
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
}
