// Stand-in: record and field codes of the older file formats, declared from the importers that use them.
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.ImportExport
{
    /// <summary>
    /// Object record codes of the version 4 ASCII sheet format, by the object names the file
    /// uses. The values are the binary record codes (Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE) the
    /// object factory understands; kinds this data model has no object for (task holders, layout
    /// directives, simulation stimuli/vectors/probes, sheet nets) keep codes the factory rejects.
    /// </summary>
    internal enum TObjectBinCode
    {
        eNone = 0,
        eComponent = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT,
        ePart = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT,
        ePin = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_PIN,
        eSymbol = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SYMBOL,
        eLabel = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_LABEL,
        eBezier = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_BEZIER,
        ePolyline = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_POLYLINE,
        ePolygon = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_POLYGON,
        eEllipse = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_ELLIPSE,
        ePie = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_PIE,
        eRoundRectangle = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_ROUND_RECTANGLE,
        eEllipticalArc = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_ELLIPTICAL_ARC,
        eArc = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_ARC,
        eLine = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_LINE,
        eRectangle = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_RECTANGLE,
        eSheetSymbol = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_SYMBOL,
        ePowerObject = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_POWER,
        ePort = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_I_PORT,
        eNoErc = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_NO_ERC,
        eErrorMarker = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_INFO_MARKER,
        eNetLabel = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_NET_LABEL,
        eBus = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_BUS,
        eWire = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_WIRE,
        eTextFrame = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_TEXT_FRAME,
        eJunction = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_JUNCTION,
        eImage = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_IMAGE,
        eBusEntry = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_BUS_ENTRY,
        eTemplate = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_TEMPLATE,
        eParameter = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_PARAMETER,
        eImplementation = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_IMPLEMENTATION,
        eTaskHolder = 19,
        eLayoutDirective = 20,
        eSimStimulus = 21,
        eSimVector = 24,
        eSimProbe = 35,
        eSheetNet = 36,
    }

    /// <summary>
    /// Record codes of the version 4 binary sheet format: section markers and the object records
    /// the importer creates directly (object records otherwise carry the binary record code).
    /// </summary>
    internal enum TPIEOType
    {
        ePIE_END = 0,
        ePIEC_Component = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT,
        ePIEComponentCacheComponent = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT,
        ePSheetSymbol = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_SYMBOL,
        eNetLabel = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_NET_LABEL,
        ePIEXT_Parameter = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_PARAMETER,
        eCanvasGraphics = 250,
        ePIE__ComponentCache = 251,
        eUnique_Id = 252,
    }

    /// <summary>
    /// Record codes the version 4 library importer creates objects with.
    /// </summary>
    internal enum BinTag
    {
        Component = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT,
        SchParameter = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_PARAMETER,
        ImplementationList = Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_IMPLEMENTATION,
    }

    /// <summary>
    /// Values the version 4 importers keep in an object's general field while loading.
    /// </summary>
    internal static class TGeneralFields
    {
        public const int Uninitialized = 0;
        /// <summary>Header read; the body is still to be read.</summary>
        public const int ChildrenInitialized = 1;
        /// <summary>Base of the net-list parameter indexes (100 + index).</summary>
        public const int NetList1Initialized = 100;
    }

    /// <summary>
    /// Instruction bytes of the version 5 record stream, compared with the byte read.
    /// </summary>
    internal static class TSchDataRecordCode
    {
        /// <summary>A component record starts the next component.</summary>
        public const byte ImportBreakingRecordCode = (byte)Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT;
        public const byte StorageBinary = (byte)SchDataInstruction.EmbeddedData;
        public const byte RepeatRecordCount = 252;
        public const byte RepeatRecordBeginning = 253;
        public const byte RecordEx = (byte)SchDataInstruction.BinaryCodeEx;
    }

    /// <summary>
    /// Part display modes of the version 4 ASCII format.
    /// </summary>
    internal enum TComponentDisplayMode : byte
    {
        eNormal = 0,
        eDeMorgan = 1,
        eIEEE = 2,
    }
}

namespace Melnotro.Sch.DataModel.FileFormats
{
    /// <summary>
    /// Codes FileFormatBase passes with the per-object export and import notifications.
    /// </summary>
    internal static class TFileFormatEvent
    {
        public const int smExportObject = 1;
        public const int smAfterExportObject = 2;
        public const int smImportObject = 3;
        public const int smAfterImportObject = 4;
    }
}

namespace Melnotro.Sch.DataModel.Serialization
{
    /// <summary>
    /// File open modes of the serializers (the numbers the binary serializer tests literally).
    /// </summary>
    internal enum TFileOpenMode
    {
        FM_OPENREAD = 0,
        FM_CREATE = 65280,
    }
}
