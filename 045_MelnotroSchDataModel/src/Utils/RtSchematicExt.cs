/*
 * Holds the fixed tables and small conversions that the schematic data model shares. These are
 * integer record codes for the binary schematic format, two dictionaries that translate between
 * object kinds (Rt_Schematic.TObjectId) and those codes, sets that sort object kinds and IEEE pin
 * symbols into groups, and display-name lookups for object kinds, IEEE symbols, sides and port
 * directions. Writing goes through GetBinCodeForObject, which checks two owner-based special cases
 * before it falls back to the BinCodeForObjectId table. Reading goes through GetObjectIdForBinCode
 * and its reverse table, which throws on any code it does not hold. The other members are
 * stateless helpers for grid snapping, scaling, parsing enum names, picking a cursor code and
 * finding a document's owning project through the workspace. All shared state is static readonly
 * data, built once by static initializers in declaration order before the class is first used.
 */
using Basic;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.Dxp.Interfaces;
using Melnotro.Sch.Base.Annotations;
using Melnotro.Sch.Base.Model;
using Melnotro.Sch.Base.Resources;
using Melnotro.Sch.Base.ThInterfaces;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects;
using SCHInterfaces;
namespace Melnotro.Sch.DataModel.Utils
{
    using Extensions = Melnotro.Sch.Base.Utils.Extensions;

    /// <summary>
    /// Declares no settable fields; its static readonly sets, dictionaries and arrays are shared by
    /// every caller in the process, and readonly fixes only the reference, not the contents, so any
    /// change made to them at run time is seen everywhere.
    /// </summary>
    public static class RtSchematicExt
    {
        /// <summary>
        /// Returns a new TObjectSet holding the ids of objectSet that do not occur in excludeSet,
        /// in the order objectSet.GetValues() yields them; neither argument is changed here.
        /// Example: {eWire, eBus, ePin} minus {eBus} gives {eWire, ePin}; an empty excludeSet gives
        /// every id of objectSet, and an excludeSet covering all of objectSet gives an empty set.
        /// </summary>
        public static Rt_Schematic.TObjectSet CreateExcept(this Rt_Schematic.TObjectSet objectSet, Rt_Schematic.TObjectSet excludeSet)
        {
            // The excluded ids are fetched once here, so the filter below does not call GetValues
            // on excludeSet again for every candidate id.
            var excludeArray = excludeSet.GetValues();
            // ToArray runs the deferred Where filter immediately, so the new set reflects both
            // sets as they are during this call and not at some later enumeration.
            return new Rt_Schematic.TObjectSet(objectSet.GetValues().Where(id => !excludeArray.Contains(id)).ToArray());
        }

        /// <summary>
        /// Record type codes of the binary schematic format. The numbering has gaps (49, 59, 69 to
        /// 79, 83 to 99 and others), and only codes present in ObjectIdForBinCode can be read back;
        /// GetObjectIdForBinCode throws for the rest, such as the Gerber, Pcb, Analog and version
        /// codes. Being constants, these values are compiled into every assembly that uses them, so
        /// a change only reaches other assemblies after they are rebuilt.
        /// </summary>
        public const int BinaryFileCodePart = 1;
        public const int BinaryFileCodePin = 2;
        public const int BinaryFileCodeSymbol = 3;
        public const int BinaryFileCodeLabel = 4;
        public const int BinaryFileCodeBezier = 5;
        public const int BinaryFileCodePolyline = 6;
        public const int BinaryFileCodePolygon = 7;
        public const int BinaryFileCodeEllipse = 8;
        public const int BinaryFileCodePie = 9;
        public const int BinaryFileCodeRoundRectangle = 10;
        public const int BinaryFileCodeEllipticalArc = 11;
        public const int BinaryFileCodeArc = 12;
        public const int BinaryFileCodeLine = 13;
        public const int BinaryFileCodeRectangle = 14;
        public const int BinaryFileCodeSheetSymbol = 15;
        public const int BinaryFileCodeSheetEntry = 16;
        /// <summary>
        /// BinCodeForObjectId writes this code for both ePowerObject and eOffSheetConnector, while
        /// ObjectIdForBinCode reads it back as ePowerObject only.
        /// </summary>
        public const int BinaryFileCodePowerObject = 17;
        public const int BinaryFileCodePort = 18;
        /// <summary>
        /// Codes 19, 20, 21 and 24 have no object kind of their own: ObjectIdForBinCode reads each
        /// of them as eParameterSet, and eParameterSet is always written with code 43, so such a
        /// record comes back out with 43.
        /// </summary>
        public const int BinaryFileCodeSimProbe = 19;
        public const int BinaryFileCodeSimVector = 20;
        public const int BinaryFileCodeSimStimulus = 21;
        public const int BinaryFileCodeNoERC = 22;
        public const int BinaryFileCodeErrorMarker = 23;
        public const int BinaryFileCodeLayoutDirective = 24;
        public const int BinaryFileCodeNetLabel = 25;
        public const int BinaryFileCodeBus = 26;
        public const int BinaryFileCodeWire = 27;
        public const int BinaryFileCodeTextFrame = 28;
        public const int BinaryFileCodeJunction = 29;
        public const int BinaryFileCodeImage = 30;
        public const int BinaryFileCodeSheet = 31;
        public const int BinaryFileCodeSheetName = 32;
        public const int BinaryFileCodeSheetFileName = 33;
        public const int BinaryFileCodeDesignator = 34;
        public const int BinaryFileCodePartType = 35;
        public const int BinaryFileCodePartDescription = 36;
        public const int BinaryFileCodeBusEntry = 37;
        public const int BinaryFileCodeSheetPartFileName = 38;
        public const int BinaryFileCodeTemplate = 39;
        public const int BinaryFileCodeTaskHolder = 40;
        public const int BinaryFileCodeParameter = 41;
        /// <summary>
        /// Read as eComponent, the same kind as code 1; since eComponent is written as 1, a record
        /// read with 42 is written back with 1.
        /// </summary>
        public const int BinaryFileCodeSchComponent = 42;
        public const int BinaryFileCodeParameterSet = 43;
        public const int BinaryFileCodeImplementationsList = 44;
        public const int BinaryFileCodeImplementation = 45;
        public const int BinaryFileCodeImplementationMap = 46;
        public const int BinaryFileCodeMapDefiner = 47;
        public const int BinaryFileCodeParameterList = 48;
        public const int BinaryFileCodeGerberFlash = 50;
        public const int BinaryFileCodeGerberStroke = 51;
        public const int BinaryFileCodeGerberArc = 52;
        public const int BinaryFileCodeGerberText = 53;
        public const int BinaryFileCodeGerberDesign = 54;
        public const int BinaryFileCodeTimingErrorMarker = 55;
        public const int BinaryFileCodeTimingSignal = 56;
        public const int BinaryFileCodeTimingBus = 57;
        public const int BinaryFileCodeTimingDiagram = 58;
        public const int BinaryFileCodePcbDimension = 60;
        public const int BinaryFileCodePcbText = 61;
        public const int BinaryFileCodePcbPad = 62;
        public const int BinaryFileCodePcbVia = 63;
        public const int BinaryFileCodePcbTrack = 64;
        public const int BinaryFileCodePcbPolygon = 65;
        public const int BinaryFileCodePcbFill = 66;
        public const int BinaryFileCodePcbArc = 67;
        public const int BinaryFileCodePcbBezier = 68;
        public const int BinaryFileCodeAnalogChart = 80;
        public const int BinaryFileCodeAnalogSignal = 81;
        public const int BinaryFileCodeAxis = 82;
        public const int BinaryFileCodeSetupPlaceArray = 100;
        public const int BinaryFileCodePreference = 102;
        public const int BinaryFileCodeSetupPrinter = 103;
        /// <summary>
        /// eDevice maps to 200 in both directions, so device records round-trip through this code
        /// while the other 2xx codes up to 207 have no object kind in either table.
        /// </summary>
        public const int BinaryFileCodeLib = 200;
        public const int BinaryFileCodeSch = 201;
        public const int BinaryFileCodePcbLib = 202;
        public const int BinaryFileCodeSchVersion15 = 203;
        public const int BinaryFileCodeAnlgSubchart = 204;
        public const int BinaryFileCodeSchVersion30 = 205;
        public const int BinaryFileCodeSchVersion40 = 206;
        public const int BinaryFileCodeSchVersion50 = 207;
        public const int BinaryFileCodeEmbeddedStream = 208;
        public const int BinaryFileCodeNote = 209;
        public const int BinaryFileCodeProbe = 210;
        public const int BinaryFileCodeCompileMask = 211;
        public const int BinaryFileCodeOpenBusComponent = 212;
        public const int BinaryFileCodeOpenBusLink = 213;
        public const int BinaryFileCodeOpenBusDesignator = 214;
        public const int BinaryFileCodeHarnessConnector = 215;
        public const int BinaryFileCodeHarnessEntry = 216;
        public const int BinaryFileCodeHarnessConnectorType = 217;
        public const int BinaryFileCodeSignalHarness = 218;
        public const int BinaryFileCodeOpenBusPort = 219;
        public const int BinaryFileCodeHighLevelCodeSymbol = 220;
        public const int BinaryFileCodeHighLevelCodeEntry = 221;
        /// <summary>
        /// Returned by GetBinCodeForObject for a sheet name owned by a code symbol (223 likewise
        /// for its sheet file name); neither 222 nor 223 has an entry in ObjectIdForBinCode, so
        /// GetObjectIdForBinCode throws ArgumentException for both.
        /// </summary>
        public const int BinaryFileCodeHighLevelCodeName = 222;
        public const int BinaryFileCodeHighLevelCodeFileName = 223;
        public const int BinaryFileCodeOpenBusPinGroup = 224;
        public const int BinaryFileCodeBlanket = 225;
        public const int BinaryFileCodeHyperlink = 226;
        public const int BinaryFileCodePinDesignator = 230;
        public const int BinaryFileCodePinName = 231;
        public const int BinaryFileCodeRichTextDocument = 240;
        public const int BinaryFileCodeRTFLink = 241;
        public const int BinaryFileCodeFSMState = 242;
        public const int BinaryFileCodeFSMTransition = 243;
        public const int BinaryFileCodeFSMNote = 244;
        public const int BinaryFileCodeExtraObjectIndex = 254;
        /// <summary>
        /// Codes 254 and 255 are the largest values here and neither dictionary ties them to an
        /// object kind.
        /// </summary>
        public const int BinaryFileCodeEndInstruction = 255;

        /// <summary>
        /// Display names for the file formats; as constants their text is copied into callers at
        /// compile time, so editing one requires rebuilding every assembly that refers to it.
        /// </summary>
        public const string SchFormatStringBinaryV40 = "Advanced Schematic binary v4.0 (*.sch)";
        public const string SchFormatStringBinaryV50 = "Advanced Schematic binary v5.0 (*.sch)";
        public const string SchFormatStringAscii = "Advanced Schematic ascii(*.asc)";
        public const string SchFormatStringLibBinaryV40 = "Advanced Schematic binary library v4.0 (*.lib)";
        public const string SchFormatStringLibBinaryV50 = "Advanced Schematic binary library v5.0 (*.lib)";

        // special strings defaults
        public const string V4SpecialStringName_Date = ".DATE";
        /// <summary>
        /// Like the .DATE name above, each special string name begins with
        /// V4SpecialStringIndicator, the single dot declared below, followed by upper-case text
        /// with underscores and no spaces.
        /// </summary>
        public const string V4SpecialStringName_Time = ".TIME";
        public const string V4SpecialStringName_DocFileName = ".DOC_FILE_NAME";
        public const string V4SpecialStringName_DocFileNameNoPath = ".DOC_FILE_NAME_NO_PATH";
        public const string V4SpecialStringName_Organization = ".ORGANIZATION";
        public const string V4SpecialStringName_Address1 = ".ADDRESS1";
        public const string V4SpecialStringName_Address2 = ".ADDRESS2";
        public const string V4SpecialStringName_Address3 = ".ADDRESS3";
        public const string V4SpecialStringName_Address4 = ".ADDRESS4";
        public const string V4SpecialStringName_Title = ".TITLE";
        public const string V4SpecialStringName_DocNum = ".DOCUMENTNUMBER";
        public const string V4SpecialStringName_Revision = ".REVISION";
        public const string V4SpecialStringName_SheetNum = ".SHEETNUMBER";
        public const string V4SpecialStringName_SheetCount = ".SHEETTOTAL";
        public const string V4SpecialStringIndicator = ".";

        // v4.x and v5.x binary SCH file.
        public const int MaxV4Footprints = 4;
        public const int MaxV4LibraryFields = 8;
        public const int MaxV10Parameters = 8;
        public const int MaxV15Parameters = 8;
        public const int MaxV4PartFieldNames = 16;
        public const int MatchingIndexOffset = 100;

        // Implementation types codes
        public const string ModelType_PCBLIB = "PCBLIB";
        /// <summary>
        /// Some constant names differ from their text (ModelType_VHDL holds "VHD", ModelType_3D
        /// holds "PCB3DLib"), so look for the constant rather than the spelled-out word when
        /// tracing where a tag is produced or matched.
        /// </summary>
        public const string ModelType_SIM = "SIM";
        public const string ModelType_VHDL = "VHD";
        public const string ModelType_3D = "PCB3DLib";
        public const string ModelType_SI = "SI";
        public const string ModelType_PCAD = "PCADLIB";

        /// <summary>
        /// Object kinds counted as spatial; HashSet.Contains tests membership in constant time.
        /// Kinds left out include eDevice, eTemplate, eConnectionLine, eSplitterEntry,
        /// eOpenBusPinGroup, eSchCommentThread and the four implementation-related kinds, so a
        /// Contains check returns false for them.
        /// </summary>
        public static readonly HashSet<Rt_Schematic.TObjectId> SpatialObjectsSet =
            new HashSet<Rt_Schematic.TObjectId>
            {
                Rt_Schematic.TObjectId.eRectangle,
                Rt_Schematic.TObjectId.eLine,
                Rt_Schematic.TObjectId.eBusEntry,
                Rt_Schematic.TObjectId.eArc,
                Rt_Schematic.TObjectId.eEllipticalArc,
                Rt_Schematic.TObjectId.eRoundRectangle,
                Rt_Schematic.TObjectId.eImage,
                Rt_Schematic.TObjectId.ePie,
                Rt_Schematic.TObjectId.eTextFrame,
                Rt_Schematic.TObjectId.eRTFTextFrame,
                Rt_Schematic.TObjectId.eNote,
                Rt_Schematic.TObjectId.eCompileMask,
                Rt_Schematic.TObjectId.eProbe,
                Rt_Schematic.TObjectId.eEllipse,
                Rt_Schematic.TObjectId.eJunction,
                Rt_Schematic.TObjectId.ePolygon,
                Rt_Schematic.TObjectId.ePolyLine,
                Rt_Schematic.TObjectId.eWire,
                Rt_Schematic.TObjectId.eBus,
                Rt_Schematic.TObjectId.eBezier,
                Rt_Schematic.TObjectId.eLabel,
                Rt_Schematic.TObjectId.eHyperlink,
                Rt_Schematic.TObjectId.eNetLabel,
                Rt_Schematic.TObjectId.eDesignator,
                Rt_Schematic.TObjectId.eComponent,
                Rt_Schematic.TObjectId.eParameter,
                Rt_Schematic.TObjectId.eParameterSet,
                Rt_Schematic.TObjectId.eSheetName,
                Rt_Schematic.TObjectId.eSheetFileName,
                Rt_Schematic.TObjectId.eSheet,
                Rt_Schematic.TObjectId.eIEEEsymbol,
                Rt_Schematic.TObjectId.eNoERC,
                Rt_Schematic.TObjectId.eError,
                Rt_Schematic.TObjectId.ePin,
                Rt_Schematic.TObjectId.ePort,
                Rt_Schematic.TObjectId.ePowerObject,
                Rt_Schematic.TObjectId.eSheetEntry,
                Rt_Schematic.TObjectId.eSheetSymbol,
                Rt_Schematic.TObjectId.eOffSheetConnector,
                Rt_Schematic.TObjectId.eOpenBusComponent,
                Rt_Schematic.TObjectId.eOpenBusLink,
                Rt_Schematic.TObjectId.eOpenBusDesignator,
                Rt_Schematic.TObjectId.eTaskHolder,
                Rt_Schematic.TObjectId.eHarnessConnector,
                Rt_Schematic.TObjectId.eHarnessEntry,
                Rt_Schematic.TObjectId.eHarnessType,
                Rt_Schematic.TObjectId.eSignalHarness,
                Rt_Schematic.TObjectId.eOpenBusComponent,
                Rt_Schematic.TObjectId.eOpenBusPort,
                Rt_Schematic.TObjectId.eHighLevelCodeSymbol,
                Rt_Schematic.TObjectId.eHighLevelCodeEntry,
                Rt_Schematic.TObjectId.eBlanket,
                Rt_Schematic.TObjectId.eRTFTextLink,
                Rt_Schematic.TObjectId.eFSMState,
                Rt_Schematic.TObjectId.eFSMTransition,
                Rt_Schematic.TObjectId.eFSMNote
            };

        /// <summary>
        /// Seven kinds, each of which is also in SpatialObjectsSet; WireObjectsSet is the part of
        /// this set that ConnectiveObjectsSet also holds.
        /// </summary>
        public static readonly HashSet<Rt_Schematic.TObjectId> PolygonObjectsSet =
            new HashSet<Rt_Schematic.TObjectId>
            {
                Rt_Schematic.TObjectId.ePolyLine,
                Rt_Schematic.TObjectId.ePolygon,
                Rt_Schematic.TObjectId.eBezier,
                Rt_Schematic.TObjectId.eBlanket,
                Rt_Schematic.TObjectId.eWire,
                Rt_Schematic.TObjectId.eBus,
                Rt_Schematic.TObjectId.eSignalHarness
            };

        /// <summary>
        /// Besides wires, buses and junctions this set holds eComponent, eSheetSymbol,
        /// eParameterSet, eNoERC and eError, so a test against it alone does not separate drawn
        /// connections from other objects. It holds eSheetEntry, eHarnessEntry and
        /// eHighLevelCodeEntry but not eOpenBusPort or eHarnessType.
        /// </summary>
        public static readonly HashSet<Rt_Schematic.TObjectId> ConnectiveObjectsSet =
            new HashSet<Rt_Schematic.TObjectId>
            {
                Rt_Schematic.TObjectId.eBusEntry,
                Rt_Schematic.TObjectId.eJunction,
                Rt_Schematic.TObjectId.eWire,
                Rt_Schematic.TObjectId.eBus,
                Rt_Schematic.TObjectId.eNetLabel,
                Rt_Schematic.TObjectId.eComponent,
                Rt_Schematic.TObjectId.eParameterSet,
                Rt_Schematic.TObjectId.eProbe,
                Rt_Schematic.TObjectId.eSheet,
                Rt_Schematic.TObjectId.eNoERC,
                Rt_Schematic.TObjectId.eError,
                Rt_Schematic.TObjectId.ePin,
                Rt_Schematic.TObjectId.ePort,
                Rt_Schematic.TObjectId.ePowerObject,
                Rt_Schematic.TObjectId.eOffSheetConnector,
                Rt_Schematic.TObjectId.eSheetEntry,
                Rt_Schematic.TObjectId.eSheetSymbol,
                Rt_Schematic.TObjectId.eHarnessConnector,
                Rt_Schematic.TObjectId.eHarnessEntry,
                Rt_Schematic.TObjectId.eSignalHarness,
                Rt_Schematic.TObjectId.eHighLevelCodeSymbol,
                Rt_Schematic.TObjectId.eHighLevelCodeEntry
            };

        /// <summary>
        /// Exactly the three kinds found in both PolygonObjectsSet and ConnectiveObjectsSet, so an
        /// object of one of these kinds passes all three tests and also SpatialObjectsSet.
        /// </summary>
        public static readonly HashSet<Rt_Schematic.TObjectId> WireObjectsSet =
            new HashSet<Rt_Schematic.TObjectId>
            {
                Rt_Schematic.TObjectId.eWire,
                Rt_Schematic.TObjectId.eBus,
                Rt_Schematic.TObjectId.eSignalHarness
            };

        /// <summary>
        /// Eight kinds; all except eOpenBusPinGroup are in SpatialObjectsSet as well, so code that
        /// tests this set first and the spatial set second will treat a pin group differently from
        /// the rest.
        /// </summary>
        public static readonly HashSet<Rt_Schematic.TObjectId> AdditionalObjectsSet =
            new HashSet<Rt_Schematic.TObjectId>
            {
                Rt_Schematic.TObjectId.eHarnessConnector,
                Rt_Schematic.TObjectId.eHarnessEntry,
                Rt_Schematic.TObjectId.eHarnessType,
                Rt_Schematic.TObjectId.eSignalHarness,
                Rt_Schematic.TObjectId.eHighLevelCodeSymbol,
                Rt_Schematic.TObjectId.eHighLevelCodeEntry,
                Rt_Schematic.TObjectId.eOpenBusPinGroup,
                Rt_Schematic.TObjectId.eBlanket
            };

        /// <summary>
        /// Four entry kinds; each is also in SpatialObjectsSet, but only eSheetEntry, eHarnessEntry
        /// and eHighLevelCodeEntry are in ConnectiveObjectsSet, so eOpenBusPort is an entry here
        /// without counting as connective.
        /// </summary>
        public static readonly HashSet<Rt_Schematic.TObjectId> EntryObjectsSet =
            new HashSet<Rt_Schematic.TObjectId>
            {
                Rt_Schematic.TObjectId.eSheetEntry,
                Rt_Schematic.TObjectId.eHarnessEntry,
                Rt_Schematic.TObjectId.eOpenBusPort,
                Rt_Schematic.TObjectId.eHighLevelCodeEntry
            };

        /// <summary>
        /// Each of the four IEEE symbol sets contains eIEEEsymbol_noSymbol, so a pin with no symbol
        /// passes the membership test for every slot. This set has two members;
        /// IeeeSymbolsOuterEdge has four, IeeeSymbolsInner twelve and IeeeSymbolsOuter seven.
        /// </summary>
        public static readonly HashSet<Rt_Schematic.TIeeeSymbol> IeeeSymbolsInnerEdge =
            new HashSet<Rt_Schematic.TIeeeSymbol>
            {
                Rt_Schematic.TIeeeSymbol.eIEEEsymbol_noSymbol,
                Rt_Schematic.TIeeeSymbol.eIEEEsymbol_clock
            };

        /// <summary>
        /// eIEEEsymbol_dot, eIEEEsymbol_activeLowInput and eIEEEsymbol_no5 occur in this set only,
        /// so apart from noSymbol every value accepted here is rejected by IeeeSymbolsInner,
        /// IeeeSymbolsOuter and IeeeSymbolsInnerEdge.
        /// </summary>
        public static readonly HashSet<Rt_Schematic.TIeeeSymbol> IeeeSymbolsOuterEdge =
            new HashSet<Rt_Schematic.TIeeeSymbol>
            {
                Rt_Schematic.TIeeeSymbol.eIEEEsymbol_noSymbol,
                Rt_Schematic.TIeeeSymbol.eIEEEsymbol_dot,
                Rt_Schematic.TIeeeSymbol.eIEEEsymbol_activeLowInput,
                Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no5
            };

        /// <summary>
        /// Twelve values; eIEEEsymbol_clock belongs to IeeeSymbolsInnerEdge and not to this set, so
        /// a clock symbol fails a check against it.
        /// </summary>
        public static readonly HashSet<Rt_Schematic.TIeeeSymbol> IeeeSymbolsInner = new HashSet<Rt_Schematic.TIeeeSymbol>
        {
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_noSymbol,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_openOutput,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no24,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_open_collector,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no23,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_opEmitterPullUp,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_highCurrent,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_pulse,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no17,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_schmitt,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_postponedOutput,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_shiftLeft
        };

        /// <summary>
        /// Seven values that share no member with IeeeSymbolsInner other than eIEEEsymbol_noSymbol,
        /// so any other symbol can pass at most one of the inner and outer checks.
        /// </summary>
        public static readonly HashSet<Rt_Schematic.TIeeeSymbol> IeeeSymbolsOuter = new HashSet<Rt_Schematic.TIeeeSymbol>
        {
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_noSymbol,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_leftRightSignalFlow,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_analogSignalIn,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_not25,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_notLogicConnection,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no21,
            Rt_Schematic.TIeeeSymbol.eIEEEsymbol_bidirectionalSignalFlow
        };

        // only export objects that are referenced in the TObjectKind type.
        public static readonly string[] GetStateStringObjectId =
        {
            string.Empty, // 0
            string.Empty, // 1 TObjectId.eCount
            "Note", // 2 TObjectId.eNote
            "Probe", // 3 TObjectId.eProbe
            "Rectangle", // 4 TObjectId.eRectangle
            "Line", // 5 TObjectId.eLine
            "Connection Line", // 6 TObjectId.eConnectionLine
            "Bus Entry", // 7 TObjectId.eBusEntry
            "Arc", // 8 TObjectId.eArc
            "Elliptical Arc", // 9 TObjectId.eEllipticalArc
            "Round Rectangle", // 10 TObjectId.eRoundRectangle
            "Image", // 11 TObjectId.eImage
            "Pie", // 12 TObjectId.ePie
            "Text Frame", // 13 TObjectId.eTextFrame
            "Rich Text Document", // 14 TObjectId.eRTFTextFrame
            "Ellipse", // 15 TObjectId.eEllipse
            "Junction", // 16 TObjectId.eJunction
            "Polygon", // 17 TObjectId.ePolygon
            "Line", // 18 TObjectId.ePolyLine
            "Wire", // 19 TObjectId.eWire
            "Bus", // 20 TObjectId.eBus
            "Bezier", // 21 TObjectId.eBezier
            "Text String", // 22 TObjectId.eLabel
            "Hyperlink", // 23 TObjectId.eHyperlink
            "Net Label", // 24 TObjectId.eNetLabel
            "Designator", // 25 TObjectId.eDesignator
            "Part", // 26 TObjectId.eComponent (PartInstance)
            "Parameter", // 27 TObjectId.eParameter
            "Parameter Set", // 28 TObjectId.eParameterSet
            "Parameter List", // 29 TObjectId.eSplitterEntry
            "Sheet Name", // 30 TObjectId.eSheetName
            "Sheet File Name", // 31 TObjectId.eSheetFileName
            "Sheet", // 32 TObjectId.eSheet
            "Library", // 33 TObjectId.eDevice
            "IEEE Symbol", // 34 TObjectId.eIEEEsymbol
            "No ERC", // 35 TObjectId.eNoERC
            "Error Marker", // 36 TObjectId.eError
            "Pin", // 37 TObjectId.ePin
            "Port", // 38 TObjectId.ePort
            "Power Object", // 39 TObjectId.ePowerObject
            "Sheet Entry", // 40 TObjectId.eSheetEntry
            "Sheet Symbol", // 41 TObjectId.eSheetSymbol
            "Template", // 42 TObjectId.eTemplate
            "Process Container", // 43 TObjectId.eTaskHolder
            "MapDefiner", // 44 TObjectId.eMapDefiner
            "ImplementationMap", // 45 TObjectId.eImplementationMap
            "Implementation", // 46 TObjectId.eImplementation
            "ImplementationsList", // 47 TObjectId.eImplementationList
            "Off Sheet Connector", // 48 TObjectId.eOffSheetConnector
            "Compile Mask", // 49 TObjectId.eCompileMask
            "OpenBus Component", // 50 TObjectId.eOpenBusComponent
            "OpenBus Link", // 51 TObjectId.eOpenBusLink
            "OpenBus Designator", // 52 TObjectId.eOpenBusDesignator
            "Harness Connector", // 53 TObjectId.eHarnessConnector
            "Harness Entry", // 54 TObjectId.eHarnessEntry
            "Harness Connector Type", // 55 TObjectId.eHarnessType
            "Signal Harness", // 56 TObjectId.eSignalHarness
            "OpenBus Port", // 57 TObjectId.eOpenBusPort
            "Code Symbol", // 58 TObjectId.eHighLevelCodeSymbol
            "Code Entry", // 59 TObjectId.eHighLevelCodeEntry
            "OpenBus Pin Group", // 60 TObjectId.eOpenBusPinGroup
            "Blanket", // 61 TObjectId.eBlanket
            "RTF Document Link", // 62 TObjectId.eRTFTextLink
            "FSM State", // 63 TObjectId.eFSMState
            "FSM Transition", // 64 TObjectId.eFSMTransition
            "Comment Thread", // 65 TObjectId.eSchCommentThread
            "Comment Thread Note", // 66 TObjectId.eSchCommentThreadNote
            "FSM Note", // 67 TObjectId.eFSMNote
            "", "", "", "", "", "", "", "", "", "", ""
        };

        /// <summary>
        /// Looks the kind up in BinCodeForObjectId and returns 0 when it has no entry, for example
        /// for eConnectionLine or eSchCommentThread. No record code is 0 (the lowest is 1), so 0
        /// unambiguously means the kind has no code, and unlike GetObjectIdForBinCode a miss never
        /// throws.
        /// </summary>
        public static int GetBinCodeForObjectId(Rt_Schematic.TObjectId objectId)
        {
            int binCode;
            if (BinCodeForObjectId.TryGetValue(objectId, out binCode))
            {
                return binCode;
            }

            return 0;
        }

        /// <summary>
        /// Chooses the record code for a live object. A sheet name or sheet file name whose
        /// Container is a code symbol gets 222 or 223; every other object, including sheet names
        /// under ordinary sheet symbols, takes its code from GetState_ObjectId and
        /// BinCodeForObjectId, so kinds without an entry yield 0.
        /// </summary>
        public static int GetBinCodeForObject(IBasicContainer container)
        {
            // Both the concrete type and its owner are checked, and these checks must stay ahead
            // of the table lookup at the end, otherwise the code would come from GetState_ObjectId
            // alone and the code-symbol case could not be told apart.
            if (container is SchSheetName && ((SchSheetName) container).Container is ISchHighLevelCodeSymbol)
            {
                return BinaryFileCodeHighLevelCodeName;
            }

            if (container is SchSheetFileName && ((SchSheetFileName) container).Container is ISchHighLevelCodeSymbol)
            {
                return BinaryFileCodeHighLevelCodeFileName;
            }

            return GetBinCodeForObjectId(container.GetState_ObjectId());
        }

        /// <summary>
        /// Reverse lookup for reading. Several codes map to one kind (19, 20, 21, 24 and 43 all
        /// give eParameterSet; 1 and 42 give eComponent), so the code read is not always the one
        /// that is written again.
        /// </summary>
        public static Rt_Schematic.TObjectId GetObjectIdForBinCode(int binaryCode)
        {
            Rt_Schematic.TObjectId objectId;
            if (ObjectIdForBinCode.TryGetValue(binaryCode, out objectId))
            {
                return objectId;
            }

            // A code without an entry, such as the unused 49 or the 255 end code, raises
            // ArgumentException with the number in its message, e.g. "Invalid binary code 49".
            throw new ArgumentException(string.Format("Invalid binary code {0}", binaryCode));
        }

        /// <summary>
        /// The same text for a display unit: metric units format in millimetres, the others in mils.
        /// </summary>
        public static string GetDisplayStringFromLocation(this rt_basic.TLocation point, Rt_Schematic.TUnit unit)
        {
            // Converts the display unit to its unit system through EnumUtils.GetUnitSystem and
            // delegates to the overload below, so every unit belonging to one system produces
            // identical text.
            return GetDisplayStringFromLocation(point, EnumUtils.GetUnitSystem(unit));
        }

        public static string GetDisplayStringFromLocation(this rt_basic.TLocation point, Rt_Schematic.TUnitSystem unit)
        {
            // Produces "(x,y)" with no space after the comma, each coordinate converted on its own
            // by UnitConverter.CoordUnitToString in the given system; the number format itself
            // comes entirely from that converter.
            return "(" + UnitConverter.CoordUnitToString(point.X, unit) + "," + UnitConverter.CoordUnitToString(point.Y, unit) + ")";
        }

        /// <summary>
        /// Snaps away from zero to the next multiple of gridSize: the magnitude is rounded up and
        /// the sign put back. With grid 5, 7 gives ceil(1.4) = 2 steps, so 10; -7 gives -10; 10
        /// stays 10; 0 stays 0 because Math.Sign(0) is 0. A gridSize of zero or less returns value
        /// unchanged, which also keeps the division below from using zero.
        /// </summary>
        public static int AlignToGridIncrease(this int value, int gridSize)
        {
            if (gridSize <= 0)
            {
                return value;
            }

            // Rounding the absolute value makes negatives behave like positives; Math.Ceiling on
            // the signed quotient would turn -7 into ceil(-1.4) = -1 and so -5, moving toward zero
            // instead of away from it.
            var steps = (int) Math.Ceiling(Math.Abs((double) value) / gridSize);
            return Math.Sign(value) * steps * gridSize;
        }

        /// <summary>
        /// Snaps to the nearest multiple by rounding the quotient with Extensions.RoundStd. With
        /// grid 5, 7 gives 1.4, rounded to 1, so 5; 8 gives 1.6, rounded to 2, so 10. A gridSize of
        /// zero or less returns value unchanged.
        /// </summary>
        public static int AlignToGridClosest(this int value, int gridSize)
        {
            if (gridSize <= 0)
            {
                return value;
            }

            // Unlike the other two helpers the signed quotient is rounded directly, so the result
            // for negative values and exact halves (such as 5 on grid 2, a quotient of 2.5) is
            // whatever RoundStd does with them.
            return (int) Extensions.RoundStd((double) value / gridSize) * gridSize;
        }

        /// <summary>
        /// Snaps toward zero to the previous multiple of gridSize. With grid 5, 7 gives 5, -7 gives
        /// -5 and 4 gives 0. It is declared without this, so it is called as
        /// RtSchematicExt.AlignToGridDecrease(value, grid), not as an extension like the two
        /// helpers above.
        /// </summary>
        public static int AlignToGridDecrease(int value, int gridSize)
        {
            if (gridSize <= 0)
            {
                return value;
            }

            // Flooring the magnitude keeps negatives moving toward zero; Math.Floor on the signed
            // quotient would turn -7 into floor(-1.4) = -2 and so -10.
            var steps = (int) Math.Floor(Math.Abs((double) value) / gridSize);
            return Math.Sign(value) * steps * gridSize;
        }

        /// <summary>
        /// Scales by 10 × 10000 = 100000, so 1.5 gives 150000 and 0.25 gives 25000. The product
        /// goes through Extensions.RoundStd before the int cast, since the cast alone would simply
        /// drop the fraction (12345.6 cast directly gives 12345).
        /// </summary>
        public static int DxpsToCoord(double m)
        {
            return (int) Extensions.RoundStd(m * 10d * 10000d);
        }

        /// <summary>
        /// Returns the first enum value whose entry in Rt_Schematic.Consts.cBusTextStyleStrings
        /// equals name with case ignored, or defaultValue when none does. Enum.GetValues yields
        /// values in ascending numeric order, so if two values share a string the lower one wins.
        /// </summary>
        public static Rt_Schematic.TBusTextStyle GetBusTextStyleFromString(this string name, Rt_Schematic.TBusTextStyle defaultValue)
        {
            // Enum.GetValues builds a fresh array on every call, so each lookup costs one pass
            // over all members of the enum.
            foreach (Rt_Schematic.TBusTextStyle busTextStyle in Enum.GetValues(typeof(Rt_Schematic.TBusTextStyle)))
            {
                string styleName;
                // TryGetValue lets the loop skip enum values that have no string in the table
                // instead of failing on them; an ordinal, case-insensitive compare means "Full"
                // and "FULL" match the same entry.
                if (Rt_Schematic.Consts.cBusTextStyleStrings.TryGetValue(busTextStyle, out styleName) &&
                    string.Equals(name, styleName, StringComparison.OrdinalIgnoreCase))
                {
                    return busTextStyle;
                }
            }

            return defaultValue;
        }


        /// <summary>
        /// Forward table used for writing. Keys must be unique, because a duplicate key in a
        /// Dictionary collection initializer throws while the class initializes; values need not
        /// be, as eOffSheetConnector and ePowerObject both give 17. A new kind that must also be
        /// readable needs an entry here and one in ObjectIdForBinCode.
        /// </summary>
        public static readonly Dictionary<Rt_Schematic.TObjectId, int> BinCodeForObjectId =
            new Dictionary<Rt_Schematic.TObjectId, int>
            {
                {Rt_Schematic.TObjectId.eRectangle, BinaryFileCodeRectangle},
                {Rt_Schematic.TObjectId.eLine, BinaryFileCodeLine},
                {Rt_Schematic.TObjectId.eBusEntry, BinaryFileCodeBusEntry},
                {Rt_Schematic.TObjectId.eArc, BinaryFileCodeArc},
                {Rt_Schematic.TObjectId.eEllipticalArc, BinaryFileCodeEllipticalArc},
                {Rt_Schematic.TObjectId.eRoundRectangle, BinaryFileCodeRoundRectangle},
                {Rt_Schematic.TObjectId.eImage, BinaryFileCodeImage},
                {Rt_Schematic.TObjectId.ePie, BinaryFileCodePie},
                {Rt_Schematic.TObjectId.eTextFrame, BinaryFileCodeTextFrame},
                {Rt_Schematic.TObjectId.eRTFTextFrame, BinaryFileCodeRichTextDocument},
                {Rt_Schematic.TObjectId.eNote, BinaryFileCodeNote}, 
                {Rt_Schematic.TObjectId.eProbe, BinaryFileCodeProbe}, 
                {Rt_Schematic.TObjectId.eBlanket, BinaryFileCodeBlanket}, 
                {Rt_Schematic.TObjectId.eCompileMask, BinaryFileCodeCompileMask}, 
                {Rt_Schematic.TObjectId.eEllipse, BinaryFileCodeEllipse},
                {Rt_Schematic.TObjectId.eJunction, BinaryFileCodeJunction},
                {Rt_Schematic.TObjectId.ePolygon, BinaryFileCodePolygon},
                {Rt_Schematic.TObjectId.ePolyLine, BinaryFileCodePolyline},
                {Rt_Schematic.TObjectId.eWire, BinaryFileCodeWire},
                {Rt_Schematic.TObjectId.eBus, BinaryFileCodeBus},
                {Rt_Schematic.TObjectId.eBezier, BinaryFileCodeBezier},
                {Rt_Schematic.TObjectId.eLabel, BinaryFileCodeLabel},
                {Rt_Schematic.TObjectId.eHyperlink, BinaryFileCodeHyperlink},
                {Rt_Schematic.TObjectId.eNetLabel, BinaryFileCodeNetLabel},
                {Rt_Schematic.TObjectId.eDesignator, BinaryFileCodeDesignator},
                {Rt_Schematic.TObjectId.eComponent, BinaryFileCodePart},
                {Rt_Schematic.TObjectId.eParameter, BinaryFileCodeParameter},
                {Rt_Schematic.TObjectId.eParameterSet, BinaryFileCodeParameterSet},
                {Rt_Schematic.TObjectId.eSplitterEntry, BinaryFileCodeParameterList},
                {Rt_Schematic.TObjectId.eSheetName, BinaryFileCodeSheetName},
                {Rt_Schematic.TObjectId.eSheetFileName, BinaryFileCodeSheetFileName},
                {Rt_Schematic.TObjectId.eSheet, BinaryFileCodeSheet},
                {Rt_Schematic.TObjectId.eDevice, BinaryFileCodeLib},
                {Rt_Schematic.TObjectId.eIEEEsymbol, BinaryFileCodeSymbol},
                {Rt_Schematic.TObjectId.eNoERC, BinaryFileCodeNoERC},
                {Rt_Schematic.TObjectId.eError, BinaryFileCodeErrorMarker},
                {Rt_Schematic.TObjectId.ePin, BinaryFileCodePin},
                {Rt_Schematic.TObjectId.ePort, BinaryFileCodePort},
                {Rt_Schematic.TObjectId.ePowerObject, BinaryFileCodePowerObject},
                {Rt_Schematic.TObjectId.eOffSheetConnector, BinaryFileCodePowerObject},
                {Rt_Schematic.TObjectId.eSheetEntry, BinaryFileCodeSheetEntry},
                {Rt_Schematic.TObjectId.eSheetSymbol, BinaryFileCodeSheetSymbol},
                {Rt_Schematic.TObjectId.eTemplate, BinaryFileCodeTemplate},
                {Rt_Schematic.TObjectId.eTaskHolder, BinaryFileCodeTaskHolder},
                {Rt_Schematic.TObjectId.eMapDefiner, BinaryFileCodeMapDefiner},
                {Rt_Schematic.TObjectId.eImplementationMap, BinaryFileCodeImplementationMap},
                {Rt_Schematic.TObjectId.eImplementation, BinaryFileCodeImplementation},
                {Rt_Schematic.TObjectId.eImplementationList, BinaryFileCodeImplementationsList},
                {Rt_Schematic.TObjectId.eOpenBusComponent, BinaryFileCodeOpenBusComponent},
                {Rt_Schematic.TObjectId.eOpenBusLink, BinaryFileCodeOpenBusLink},
                {Rt_Schematic.TObjectId.eOpenBusDesignator, BinaryFileCodeOpenBusDesignator},
                {Rt_Schematic.TObjectId.eHarnessConnector, BinaryFileCodeHarnessConnector},
                {Rt_Schematic.TObjectId.eHarnessEntry, BinaryFileCodeHarnessEntry},
                {Rt_Schematic.TObjectId.eHarnessType, BinaryFileCodeHarnessConnectorType},
                {Rt_Schematic.TObjectId.eSignalHarness, BinaryFileCodeSignalHarness},
                {Rt_Schematic.TObjectId.eOpenBusPort, BinaryFileCodeOpenBusPort},
                {Rt_Schematic.TObjectId.eHighLevelCodeSymbol, BinaryFileCodeHighLevelCodeSymbol},
                {Rt_Schematic.TObjectId.eHighLevelCodeEntry, BinaryFileCodeHighLevelCodeEntry},
                {Rt_Schematic.TObjectId.eOpenBusPinGroup, BinaryFileCodeOpenBusPinGroup},
                {Rt_Schematic.TObjectId.eRTFTextLink, BinaryFileCodeRTFLink},
                {Rt_Schematic.TObjectId.eFSMState, BinaryFileCodeFSMState},
                {Rt_Schematic.TObjectId.eFSMTransition, BinaryFileCodeFSMTransition},
                {Rt_Schematic.TObjectId.eFSMNote, BinaryFileCodeFSMNote},
            };

        /// <summary>
        /// Reverse table used for reading, which is not the plain inverse of BinCodeForObjectId:
        /// extra codes (19, 20, 21, 24, 42) map onto existing kinds, and 222 and 223 from
        /// GetBinCodeForObject have no entry. A kind-to-code-to-kind round trip returns the same
        /// kind for every forward entry except eOffSheetConnector, which comes back as
        /// ePowerObject.
        /// </summary>
        public static readonly Dictionary<int, Rt_Schematic.TObjectId> ObjectIdForBinCode =
            new Dictionary<int, Rt_Schematic.TObjectId>
            {
                {BinaryFileCodeRectangle, Rt_Schematic.TObjectId.eRectangle},
                {BinaryFileCodeLine, Rt_Schematic.TObjectId.eLine},
                {BinaryFileCodeBusEntry, Rt_Schematic.TObjectId.eBusEntry},
                {BinaryFileCodeArc, Rt_Schematic.TObjectId.eArc},
                {BinaryFileCodeEllipticalArc, Rt_Schematic.TObjectId.eEllipticalArc},
                {BinaryFileCodeRoundRectangle, Rt_Schematic.TObjectId.eRoundRectangle},
                {BinaryFileCodeImage, Rt_Schematic.TObjectId.eImage},
                {BinaryFileCodePie, Rt_Schematic.TObjectId.ePie},
                {BinaryFileCodeTextFrame, Rt_Schematic.TObjectId.eTextFrame},
                {BinaryFileCodeRichTextDocument, Rt_Schematic.TObjectId.eRTFTextFrame},
                {BinaryFileCodeNote, Rt_Schematic.TObjectId.eNote}, 
                {BinaryFileCodeProbe, Rt_Schematic.TObjectId.eProbe}, 
                {BinaryFileCodeBlanket, Rt_Schematic.TObjectId.eBlanket}, 
                {BinaryFileCodeCompileMask, Rt_Schematic.TObjectId.eCompileMask}, 
                {BinaryFileCodeEllipse, Rt_Schematic.TObjectId.eEllipse},
                {BinaryFileCodeJunction, Rt_Schematic.TObjectId.eJunction},
                {BinaryFileCodePolygon, Rt_Schematic.TObjectId.ePolygon},
                {BinaryFileCodePolyline, Rt_Schematic.TObjectId.ePolyLine},
                {BinaryFileCodeWire, Rt_Schematic.TObjectId.eWire},
                {BinaryFileCodeBus, Rt_Schematic.TObjectId.eBus},
                {BinaryFileCodeBezier, Rt_Schematic.TObjectId.eBezier},
                {BinaryFileCodeLabel, Rt_Schematic.TObjectId.eLabel},
                {BinaryFileCodeHyperlink, Rt_Schematic.TObjectId.eHyperlink},
                {BinaryFileCodeNetLabel, Rt_Schematic.TObjectId.eNetLabel},
                {BinaryFileCodeDesignator, Rt_Schematic.TObjectId.eDesignator},
                {BinaryFileCodePart, Rt_Schematic.TObjectId.eComponent},
                {BinaryFileCodeParameter, Rt_Schematic.TObjectId.eParameter},
                {BinaryFileCodeParameterSet, Rt_Schematic.TObjectId.eParameterSet},
                {BinaryFileCodeSimProbe, Rt_Schematic.TObjectId.eParameterSet},
                {BinaryFileCodeSimVector, Rt_Schematic.TObjectId.eParameterSet},
                {BinaryFileCodeSchComponent, Rt_Schematic.TObjectId.eComponent},
                {BinaryFileCodeSimStimulus, Rt_Schematic.TObjectId.eParameterSet},
                {BinaryFileCodeLayoutDirective, Rt_Schematic.TObjectId.eParameterSet},
                {BinaryFileCodeParameterList, Rt_Schematic.TObjectId.eSplitterEntry},
                {BinaryFileCodeSheetName, Rt_Schematic.TObjectId.eSheetName},
                {BinaryFileCodeSheetFileName, Rt_Schematic.TObjectId.eSheetFileName},
                {BinaryFileCodeSheet, Rt_Schematic.TObjectId.eSheet},
                {BinaryFileCodeLib, Rt_Schematic.TObjectId.eDevice},
                {BinaryFileCodeSymbol, Rt_Schematic.TObjectId.eIEEEsymbol},
                {BinaryFileCodeNoERC, Rt_Schematic.TObjectId.eNoERC},
                {BinaryFileCodeErrorMarker, Rt_Schematic.TObjectId.eError},
                {BinaryFileCodePin, Rt_Schematic.TObjectId.ePin},
                {BinaryFileCodePort, Rt_Schematic.TObjectId.ePort},
                {BinaryFileCodePowerObject, Rt_Schematic.TObjectId.ePowerObject},
                {BinaryFileCodeSheetEntry, Rt_Schematic.TObjectId.eSheetEntry},
                {BinaryFileCodeSheetSymbol, Rt_Schematic.TObjectId.eSheetSymbol},
                {BinaryFileCodeTemplate, Rt_Schematic.TObjectId.eTemplate},
                {BinaryFileCodeTaskHolder, Rt_Schematic.TObjectId.eTaskHolder},
                {BinaryFileCodeMapDefiner, Rt_Schematic.TObjectId.eMapDefiner},
                {BinaryFileCodeImplementationMap, Rt_Schematic.TObjectId.eImplementationMap},
                {BinaryFileCodeImplementation, Rt_Schematic.TObjectId.eImplementation},
                {BinaryFileCodeImplementationsList, Rt_Schematic.TObjectId.eImplementationList},
                {BinaryFileCodeOpenBusComponent, Rt_Schematic.TObjectId.eOpenBusComponent},
                {BinaryFileCodeOpenBusLink, Rt_Schematic.TObjectId.eOpenBusLink},
                {BinaryFileCodeOpenBusDesignator, Rt_Schematic.TObjectId.eOpenBusDesignator},
                {BinaryFileCodeHarnessConnector, Rt_Schematic.TObjectId.eHarnessConnector},
                {BinaryFileCodeHarnessEntry, Rt_Schematic.TObjectId.eHarnessEntry},
                {BinaryFileCodeHarnessConnectorType, Rt_Schematic.TObjectId.eHarnessType},
                {BinaryFileCodeSignalHarness, Rt_Schematic.TObjectId.eSignalHarness},
                {BinaryFileCodeOpenBusPort, Rt_Schematic.TObjectId.eOpenBusPort},
                {BinaryFileCodeHighLevelCodeSymbol, Rt_Schematic.TObjectId.eHighLevelCodeSymbol},
                {BinaryFileCodeHighLevelCodeEntry, Rt_Schematic.TObjectId.eHighLevelCodeEntry},
                {BinaryFileCodeOpenBusPinGroup, Rt_Schematic.TObjectId.eOpenBusPinGroup},
                {BinaryFileCodeRTFLink, Rt_Schematic.TObjectId.eRTFTextLink},
                {BinaryFileCodeFSMState, Rt_Schematic.TObjectId.eFSMState},
                {BinaryFileCodeFSMTransition, Rt_Schematic.TObjectId.eFSMTransition},
                {BinaryFileCodeFSMNote, Rt_Schematic.TObjectId.eFSMNote},
            };

        /// <summary>
        /// Each element has exactly one bit set, moving up one place per index from 0x01 to 0x80,
        /// so element i equals 1 &lt;&lt; i and can be tested against a flag byte with a bitwise
        /// AND; what each bit means is given only by the notes beside it.
        /// </summary>
        public static readonly byte[] SelectionMemoryMask =
        {
            0x01, // not used...
            0x02, // not used...
            0x04, // Selection bit
            0x08, // eOtherSelection: set if we 'Pick' an object that is not actually 'Selected'
            0x10, // eBadSchematic
            0x20,
            0x40,
            0x80,
        };


        /// <summary>
        /// Starts inverted, with Left and Bottom at int.MaxValue and Right and Top at
        /// -int.MaxValue, so a running minimum into Left/Bottom and maximum into Right/Top replaces
        /// all four with the first real point, and a rect still holding these values has Left &gt;
        /// Right. -int.MaxValue equals int.MinValue + 1, so negating any of these four values stays
        /// within int range.
        /// </summary>
        public static readonly Basic.TCoordRect DefaultMaxMinRect = new Basic.TCoordRect()
            {Left = int.MaxValue, Right = -int.MaxValue, Bottom = int.MaxValue, Top = -int.MaxValue};

        /// <summary>
        /// A fixed list of attribute names, grouped by the object type named in the inline notes;
        /// the RO and RW marks there are the only access information kept with the names. The field
        /// cannot be reassigned, but its elements can be overwritten by any caller, and string
        /// comparisons against it are case-sensitive unless the caller chooses otherwise.
        /// </summary>
        public static readonly string[] ObjectAttributeStringsFilter =
        {
            // Global Attributes:
            "ObjectKind", // RO -> used by Comp. Sort
            "OwnerDocument", // RO -> used by Button Adv. Mode

            "Color",
            "TextColor", // RW -> was '.Color' in old ocx

            "FillColor", // .AreaColor in old ocx

            "LocationX",
            "LocationY", // Do not remove or shadow if possible
            "CornerLocationX",
            "CornerLocationY", // Do not remove or shadow if possible

            "OwnerPartId",
            "OwnerPartDisplayMode", // RO

            // Graphical Object Attributes (2371 - 2395):
            "AutoSize", // RW - 2376

            "Width",
            "Height", // Do not remove or shadow if possible
            "Radius", // RW - ---2380---

            "Solid", // RW - ---2372---
            "Transparent", // RW - ---2373---
            "StartAngle",
            "EndAngle", // Do not remove or shadow if possible
            "SecondaryRadius", // .MinorRadius in old ocx RW - ---2385---

            "StringText", // .CaptionString in old ocx RW - ---2308---
            "LongStringText", // .CaptionString in old ocx RW - ---2308---

            "LineStyle", // RW
            "StartLineShape",
            "EndLineShape",
            "LineShapeSize", // RW

            "IsHidden", // RW - ---2313---
            "FontId", // RW - 2368
            "Font", // for setting only
            "Orientation", // RW - 2370

            "HorizontalJustification",
            "VerticalJustification", // RW - missing entirely in old ocx!
            "TextHorizontalAnchor",
            "TextVerticalAnchor", // Do not remove or shadow if possible
            "Alignment", // RW - ---2316---

            "BorderWidth", // RW - 2374
            "LineWidth", // RW - 2379

            "JunctionSize", // RW - 2308

            // Misc. Graphical Object Attributes:
            "Locked", // RW - ---2315---
            "Accessible", // RW -

            "Name", // RW - ---2309---
            "OwnerName", // RW -
            "Description", // RW - ---2310---
            "ShowName", // RW - ---2311---
            "IsMirrored", // RW - ---2312---

            "DesignatorLocked", // RW

            "PartIDLocked", // RW
            "PinsLocked", // RW

            "FileName",
            "FileNameRTF", // RW - ---2314---
            "Configuration", // Do not remove or shadow if possible

            "ImageKeepAspect", // RW
            "ImageEmbedded", // RW

            // Component Parameter Attributes:
            "ParametersList",

            "ParameterValue", // RW - ---2386---
            "ParameterName", // RW - ---2387---
            "ParameterType", // RW -
            "ParameterReadOnlyState", // RW
            "ParameterAllowLibrarySynchronize", // RW
            "ParameterAllowDatabaseSynchronize", // RW
            "ParameterAutoposition", // RW

            // Pin Attributes:
            "PinWidth", // RW

            "PinFormalType", // RO

            "PinDefaultValue",

            "PinDesignator", // RW - ---263---
            "PinHiddenNetName",
            "PinShowDesignator",
            "PinElectrical", // RW - ---247--- ePinElect distinguished

            "PinLength", // RW - ---2322---
            "PinIeeeSymbolInner", // RO
            "PinIeeeSymbolOuter", // RO
            "PinIeeeSymbolInnerEdge", // RO
            "PinIeeeSymbolOuterEdge", // RO

            // Pin Swap ID
            "PinSwapId_Pin",
            "PinSwapId_Part",
            "PinSwapId_PartPin",

            // Pin Name
            "PinName_PositionMode", // Do not remove or shadow if possible
            "PinName_CustomPosition_Margin", // Do not remove or shadow if possible
            "PinName_CustomPosition_RotationRelative", // Do not remove or shadow if possible
            "PinName_CustomPosition_RotationAnchor", // Do not remove or shadow if possible
            "PinName_FontMode", // Do not remove or shadow if possible
            "PinName_CustomFontID", // Do not remove or shadow if possible
            "PinName_CustomFont", // Do not remove or shadow if possible
            "PinName_CustomColor", // Do not remove or shadow if possible

            // Pin Designator
            "PinDesignator_PositionMode", // Do not remove or shadow if possible
            "PinDesignator_CustomPosition_Margin", // Do not remove or shadow if possible
            "PinDesignator_CustomPosition_RotationRelative", // Do not remove or shadow if possible
            "PinDesignator_CustomPosition_RotationAnchor", // Do not remove or shadow if possible
            "PinDesignator_FontMode", // Do not remove or shadow if possible
            "PinDesignator_CustomFontID", // Do not remove or shadow if possible
            "PinDesignator_CustomFont", // Do not remove or shadow if possible
            "PinDesignator_CustomColor", // Do not remove or shadow if possible

            // Port Attributes:
            "PortArrowStyle", // RO
            "PortIOType",

            // Power Port Attributes:
            "PowerObjectStyle", // RO
            "ShowNetName",

            // Off-Sheet-Connector Attributes:
            "OffSheetStyle",

            // Round Rectangle
            "RoundRectangleCornerRadiusX", // RW
            "RoundRectangleCornerRadiusY", // RW

            // Part Attributes:
            "PartLibrary",
            "PartSymbolReference",
            "PartDesignator",
            "PartDisplayMode", // RO
            "PartId", // RW
            "PartComment", // RO
            "CurrentFootprint", // RW
            "ComponentType", // RO

            "ShowHiddenFields", // $7
            "ShowHiddenPins", // RW - ---2368---
            "ShowDesignator", // RW

            // Sheet-Symbol Attributes:

            "SheetFileName", // RW - ---2367---
            "SheetName", // RW - ---2367---
            "SheetEntrySide", // RO
            "SheetEntryDistanceFromTop", // RO

            // IEEE-Symbol Attributes:
            "IeeeSymbol", // RO
            "SymbolScaleFactor", // RO

            // Process Container Attributes:
            "TaskHolderProcess", // RO
            "TaskHolderInstanceName",
            "TaskHolderConfiguration",

            // Text Frame Attributes:
            "TextFrameWordWrap", // RW
            "TextFrameShowBorder", // RW
            "TextFrameClipToRect", // RW
            "RichText",

            // Comment Thread
            "Author", // RW
            "Collapsed", // RW

            // Error Markers
            "ErrorKind", // RW

            // Line
            "SelectedVertex_X", // RW
            "SelectedVertex_Y", // RW
            "SelectedVertex2_X", // RW
            "SelectedVertex2_Y", // RW


            "UnionIndex", // RW

            // Database
            "DatabaseTableName", // .SelectedDataBaseFile in old ocx RW

            "UseLibraryName", // RW
            "UseDBTableName", // RW

            // OpenBus, HardLink and HighLevelCode
            "DesignItemID", // RW

            // OpenBus Component
            "OpenBusComponentKind", // RO

            // Harness Connector
            "PrimaryConnectionPosition",
            "HarnessConnectorSide",
            "HarnessType",
            "HideHarnessType",
            "BusTextStyle",
            // Harness Entry
            "ArrowKind", // RW

            "OpenBusPortType", // RO
            "OpenBusPortLink",
            "OpenBusLinkMasterPort",
            "OpenBusLinkSlavePort",

            "CodeSymbolFunctionName", // RW
            "CodeEntryName",

            "OpenBusComponentInterfaceType", // RO

            "ParameterSetStyle", // RO

            // Parts
            "Vault", // Do not remove or shadow if possible
            "Item", // Do not remove or shadow if possible
            "Revision", // Do not remove or shadow if possible

            // Sheet Symbols
            "SymbolVault", // Do not remove or shadow if possible
            "SymbolItem", // Do not remove or shadow if possible
            "SymbolRevision", // Do not remove or shadow if possible

            "SuppressSpecific", // RW

            // Prameters
            "Active", // RW

            // No ERC
            "NoERCSymbol", // RW
            "URL", // Do not remove or shadow if possible

            //Pin Ieee Symbol
            "PinIeeeSymbolLineWidth", // RW

            // FSM state
            "FSMStateShape", //RO


            // FSM Transition
            "FSMTransitionShape", // RO
            "FSMTransitionFromState", // RO
            "FSMTransitionToState", // RO

            // FSM State
            "FSMStateAction", // Do not remove or shadow if possible

            // FSM Default State
            "FSMDefaultState", // RO

            // FSM Transition
            "FSMTransitionCondition", // Do not remove or shadow if possible

            // IBIS Model
            "PinPackageLength",
            "PinPropagationDelay"
        };

        /// <summary>
        /// Four widths selected by position 0 to 3; index 0 holds 0 and index 1 holds 100000, the
        /// value DxpsToCoord returns for 1.0. BusLineWidthArray below has the same four-slot shape
        /// with every value larger than the one at the same index here, and an index outside 0 to 3
        /// throws IndexOutOfRangeException in either array.
        /// </summary>
        public static readonly int[] LineWidthArray = {0, 100000, 300000, 500000};

        // used for bus line widths
        public static readonly int[] BusLineWidthArray = {200000, 300000, 500000, 700000};

        /// <summary>
        /// Display text for an IEEE symbol value, defined by this switch alone, so a label is
        /// changed here and nowhere else. Any value not listed, including an integer cast to the
        /// enum outside its members, gets string.Empty rather than an exception.
        /// </summary>
        public static string GetStateString_IeeeSymbol(Rt_Schematic.TIeeeSymbol symbol)
        {
            switch (symbol)
            {
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_noSymbol:
                    return "No Symbol";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_dot:
                    return "Dot";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_leftRightSignalFlow:
                    return "Right Left Signal Flow";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_clock:
                    return "Clock";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_activeLowInput:
                    return "Active Low Input";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_analogSignalIn:
                    return "Analog Signal In";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_notLogicConnection:
                    return "Not Logic Connection";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_shiftRightType1:
                    return "Shift Right";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_postponedOutput:
                    return "Postponed Output";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_open_collector:
                    return "Open Collector";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_highCurrent:
                    return "Hiz";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_pulse:
                    return "High Current";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no17:
                    return "Pulse";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_schmitt:
                    return "Schmitt";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no15:
                    return "Delay";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no16:
                    return "Group Line";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_schmittOutposition:
                    return "Group Bin";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no5:
                    return "Active Low Output";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_piSymbol:
                    return "PiSymbol";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no11:
                    return "GreaterThan/Equal";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no22:
                    return "Less Than/Equal";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_sigma:
                    return "Sigma";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no23:
                    return "Open Collector Pull Up";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no24:
                    return "Open Emitter";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_opEmitterPullUp:
                    return "Open Emitter Pull Up";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_not25:
                    return "Digital Signal In";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_not30:
                    return "And";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_not31:
                    return "Invertor";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_not32:
                    return "Or";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_xor:
                    return "Xor";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_shiftLeft:
                    return "Shift Left";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_inputOutput:
                    return "Input/Output";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_openOutput:
                    return "Open Output";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_no21:
                    return "Left Right Signal Flow";
                case Rt_Schematic.TIeeeSymbol.eIEEEsymbol_bidirectionalSignalFlow:
                    return "Bidirectional Signal Flow";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Handles four sides, eTop and eBottom included; any other value, such as an out-of-range
        /// cast, returns string.Empty.
        /// </summary>
        public static string GetStateString_LeftRightSide(Rt_Schematic.TLeftRightSide side)
        {
            switch (side)
            {
                case Rt_Schematic.TLeftRightSide.eLeft:
                    return "Left";
                case Rt_Schematic.TLeftRightSide.eRight:
                    return "Right";
                case Rt_Schematic.TLeftRightSide.eTop:
                    return "Top";
                case Rt_Schematic.TLeftRightSide.eBottom:
                    return "Bottom";
                default:
                    return string.Empty;
            }
        }


        /// <summary>
        /// Finds the project that owns the container's schematic document by asking the DXP
        /// workspace for the document stored under the owner document's name. Each failed step
        /// returns null: no owner document, a workspace that is not an RT_Workspace.IWorkspace (the
        /// as cast yields null and ?. skips the lookup), or no document found for that path.
        /// </summary>
        public static RT_Workspace.IProject Sch_GetOwnerProject(this Rt_Schematic.ISch_BasicContainer container)
        {
            var schDocument = container.GetState_OwnerSchDocument();
            // A null owner ends the search here, before the global workspace is read.
            if (schDocument == null)
            {
                return null;
            }

            var workspace = DXP.GlobalVars.DXPWorkSpace as RT_Workspace.IWorkspace;
            // The document name is passed as the lookup path, so a match depends on it being the
            // path under which the workspace knows the document.
            var docName = schDocument.GetState_DocumentName();
            var document = workspace?.DM_GetDocumentFromPath(docName);
            // A missing workspace and a missing document both arrive here as null, so both end in
            // the same null result.
            if (document==null)
            {
                return null;
            }

            // The wrapper is disposed when the using block ends, which is after DM_Project() has
            // returned, so the project is read while the wrapper still holds the document; the
            // returned project is not wrapped here.
            using (new ComWrapperExt<RT_Workspace.IDocument>(document, workspace, true))
            {
                return document.DM_Project();
            }
        }

        /// <summary>
        /// Case-insensitive match against Rt_Schematic.Consts.cNoERCSymbolStrings in ascending enum
        /// order, first match wins. An unmatched name falls back to the fixed eNoERCSymbol_Cross,
        /// not to a caller-supplied default as in GetBusTextStyleFromString.
        /// </summary>
        public static Rt_Schematic.TNoERCSymbol GetNoErcSymbolFromString(this string name)
        {
            foreach (Rt_Schematic.TNoERCSymbol noErcSym in Enum.GetValues(typeof(Rt_Schematic.TNoERCSymbol)))
            {
                // The table is read with its indexer rather than TryGetValue, so what happens for
                // an enum value with no entry depends on that table's own type.
                if (string.Equals(name, Rt_Schematic.Consts.cNoERCSymbolStrings[noErcSym], StringComparison.OrdinalIgnoreCase))
                {
                    return noErcSym;
                }
            }

            return Rt_Schematic.TNoERCSymbol.eNoERCSymbol_Cross;
        }

        /// <summary>
        /// Four directions are named, with ePortIO_Bidi spelled out as "Bidirectional"; anything
        /// else gives string.Empty.
        /// </summary>
        public static string GetStateStringPortIO(Rt_Schematic.TPortIO portIo)
        {
            switch (portIo)
            {
                case Rt_Schematic.TPortIO.ePortIO_Unspecified: return "Unspecified";
                case Rt_Schematic.TPortIO.ePortIO_Output: return "Output";
                case Rt_Schematic.TPortIO.ePortIO_Input: return "Input";
                case Rt_Schematic.TPortIO.ePortIO_Bidi: return "Bidirectional";
                default: return string.Empty;
            }
        }

        public static string ConvertSheetFileNameToFullPath_DeviceSheet(string sheetFileName)
        {
            return string.Empty;
        }

        /// <summary>
        /// Maps a hit-test result to an integer cursor code, grouping handles by direction.
        /// Opposite corners on one diagonal share a code (top-right with bottom-left gives -6,
        /// top-left with bottom-right gives -8), top and bottom edges with vertical handles give
        /// -7, and left and right edges with horizontal handles give -9. Inner handles get the same
        /// code as their outer ones; eVertex gives -16, eInside and eInsideDrag give -22, eTextEdit
        /// gives -4, and every other result gives 0.
        /// </summary>
        public static int HitTestResultToCursor(Rt_Schematic.THitTestResult hitTestResult)
        {
            switch (hitTestResult)
            {
                case Rt_Schematic.THitTestResult.eTextEdit:
                    return -4;
                case Rt_Schematic.THitTestResult.eTopRight:
                case Rt_Schematic.THitTestResult.eBottomLeft:
                case Rt_Schematic.THitTestResult.eInnerTopRight:
                case Rt_Schematic.THitTestResult.eInnerBottomLeft:
                    return -6;
                case Rt_Schematic.THitTestResult.eTop:
                case Rt_Schematic.THitTestResult.eBottom:
                case Rt_Schematic.THitTestResult.eInnerTop:
                case Rt_Schematic.THitTestResult.eInnerBottom:
                case Rt_Schematic.THitTestResult.eStartVertical:
                case Rt_Schematic.THitTestResult.eEndVertical:
                case Rt_Schematic.THitTestResult.eMiddleVertical:
                    return -7;
                case Rt_Schematic.THitTestResult.eTopLeft:
                case Rt_Schematic.THitTestResult.eBottomRight:
                case Rt_Schematic.THitTestResult.eInnerTopLeft:
                case Rt_Schematic.THitTestResult.eInnerBottomRight:
                    return -8;
                case Rt_Schematic.THitTestResult.eRight:
                case Rt_Schematic.THitTestResult.eLeft:
                case Rt_Schematic.THitTestResult.eInnerRight:
                case Rt_Schematic.THitTestResult.eInnerLeft:
                case Rt_Schematic.THitTestResult.eStartHorizontal:
                case Rt_Schematic.THitTestResult.eEndHorizontal:
                case Rt_Schematic.THitTestResult.eMiddleHorizontal:
                    return -9;
                case Rt_Schematic.THitTestResult.eVertex:
                    return -16;
                case Rt_Schematic.THitTestResult.eInside:
                case Rt_Schematic.THitTestResult.eInsideDrag:
                    return -22;
                default: return 0;
            }
        }
    }

}
