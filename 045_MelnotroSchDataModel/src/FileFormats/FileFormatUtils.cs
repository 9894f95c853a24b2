/*
 * Static helpers for schematic file formats. Two probes decide whether a file is a binary
 * schematic library: one uses loose substring tests on its header for the 1.2 or 2.0 layout, and
 * the other uses an exact header match for version 5.0 after first asking ole32 whether the file
 * is a compound storage file. Both probes turn any exception into false. A lookup maps a file
 * format version and serializer type to a description string and throws for pairs it does not
 * list. A factory turns a binary record code into a new data object with no owner, then applies
 * unit-system defaults.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Serialization;
using Rt_Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.FileFormats
{
	public static class FileFormatUtils
	{
	    /// <summary>
	    /// Win32 API from ole32: returns S_OK (0) when the named file is an OLE compound storage
	    /// file, S_FALSE when it is not, and an error code on failure.
	    /// </summary>
	    [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
	    private static extern int StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

        /// <summary>
        /// Opens the file with the binary serializer and reads its HEADER string. Any failure, such
        /// as a missing or unreadable file, is caught and reported as false, and the using
        /// declaration disposes the serializer on every path.
        /// </summary>
        public static bool IsCylelorBinarySchematicLibraryFileV40(string filePath)
        {
            try
            {
                using SchDataSerializerBinary dataSerializer = new SchDataSerializerBinary(filePath, 0);
                string header = string.Empty;
                dataSerializer.Import_String(ref header, "HEADER");
                // Guards against the ref argument coming back null, so the Contains checks cannot
                // throw.
                header = header ?? string.Empty;
                // All three checks are ordinal, case-sensitive substring tests. A header holding
                // "Binary", "Library" and "2.0" anywhere passes, while one with "binary" in lower
                // case, or with only "5.0", fails.
                return (header.Contains("Binary") && header.Contains("Library") && (header.Contains("1.2") || header.Contains("2.0")));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Convenience overload that discards the minor version.
        /// </summary>
        public static bool IsCylelorBinarySchematicLibraryFileV50(string filePath) => IsCylelorBinarySchematicLibraryFileV50(filePath, out _);

        public static bool IsCylelorBinarySchematicLibraryFileV50(string filePath, out int minorVersion)
        {
            // Assigned first because an out parameter must be set on every path. It stays 0 when
            // the storage check fails or an exception is thrown before the read, but it holds the
            // read value even when the header then fails to match.
            minorVersion = 0;
            try
            {
	            int result = StgIsStorageFile(filePath);
	            // Any nonzero result, S_FALSE or an error code, rejects the file before the
	            // serializer opens it.
	            if (result != 0) return false;

	            // Reads the FileHeader stream in the order record instruction, HEADER string,
	            // MinorVersion; the record code that is read is not checked.
	            using var reader = new SchDataSerializerParam(filePath, 0);
	            reader.StartStream(string.Empty, "FileHeader");
	            byte recordCode = 0;
	            reader.Import_Instruction(ref recordCode, "RECORD");

	            var header = string.Empty;
	            reader.Import_String(ref header, "HEADER");
	            reader.Import_LongInt(ref minorVersion, "MinorVersion");

	            // Unlike the older-format probe, this requires the whole header to match, ignoring
	            // case only; the minor version has no bearing on the result.
	            return string.Equals(header, "Cylelor for Windows - Schematic Library Editor Binary File Version 5.0", StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
	            return false;
            }
        }

        /// <summary>
        /// Maps a format version and serializer type to a description string. Under _V4, binary and
        /// param share the binary v4.0 text, and both ASCII serializers share the ascii text. Under
        /// _V5, only binary, Delphi ASCII and JSON are accepted, so ST_Param with _V5 throws
        /// ApplicationException, as does any version other than _V4 and _V5.
        /// </summary>
        public static string GetDataFormatByParameters(TSerializerType serializerType, TFileFormatVersion version)
        {
	        switch (version)
	        {
		        case TFileFormatVersion._V4:
		        {
			        switch (serializerType)
			        {
				        case TSerializerType.ST_Binary:
				        case TSerializerType.ST_Param:
					        return "Advanced Schematic binary v4.0 (*.sch)";
				        case TSerializerType.ST_AsciiDelphi:
				        case TSerializerType.ST_AsciiNet:
					        return "Advanced Schematic ascii(*.asc)";
				        case TSerializerType.ST_Json:
					        return "Advanced Schematic json(*.json)";
				        default:
					        throw new ApplicationException($"Serializer type {serializerType} is not supported");
			        }
		        }
		        case TFileFormatVersion._V5:
		        {
			        switch (serializerType)
			        {
				        case TSerializerType.ST_Binary:
					        return "Advanced Schematic binary v5.0 (*.sch)";
				        case TSerializerType.ST_AsciiDelphi:
					        return "Advanced Schematic ascii(*.asc)";
				        case TSerializerType.ST_Json:
					        return "Advanced Schematic json(*.json)";
				        default:
					        throw new ApplicationException($"Serializer type {serializerType} is not supported");
			        }
		        }
		        default:
			        throw new ApplicationException($"File format version {version} is not supported");
	        }
        }

        /// <summary>
        /// Builds the object for the code, then applies defaults for the unit system; an unknown
        /// code throws from the internal switch rather than returning null.
        /// </summary>
        public static ISchDataObject CreateObjectByBinaryCode(int code, TUnitSystem unitSystem)
        {
            var result = CreateObjectByBinaryCodeInternal(code);
            result?.SetDefault(unitSystem);
            return result;
        }

        private static ISchDataObject CreateObjectByBinaryCodeInternal(int code)
        {
	        // Casting an int to the enum never fails, so a value with no case falls through the
	        // switch to the exception at the end. Each case creates the object with a null owner
	        // and its matching object id.
	        switch ((Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE) code)
	        {
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_TEMPLATE:
			        return new SchDataTemplate(null, TObjectId.OBJ_TEMPLATE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_RECTANGLE:
			        return new SchDataRectangle(null, TObjectId.OBJ_RECTANGLE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_LINE:
			        return new SchDataLine(null, TObjectId.OBJ_LINE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_BUS_ENTRY:
			        return new SchDataBusEntry(null, TObjectId.OBJ_BUS_ENTRY);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_ARC:
			        return new SchDataArc(null, TObjectId.OBJ_ARC);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_ELLIPTICAL_ARC:
			        return new SchDataEllipticalArc(null, TObjectId.OBJ_ELLIPTICAL_ARC);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_ROUND_RECTANGLE:
			        return new SchDataRoundRectangle(null, TObjectId.OBJ_ROUND_RECTANGLE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_IMAGE:
			        return new SchDataImage(null, TObjectId.OBJ_IMAGE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_PIE:
			        return new SchDataPie(null, TObjectId.OBJ_PIE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_TEXT_FRAME:
			        return new SchDataTextFrame(null, TObjectId.OBJ_TEXT_FRAME);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_NOTE:
			        return new SchDataNote(null, TObjectId.OBJ_NOTE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_RICH_TEXT_FRAME:
			        return new SchDataRichTextDocument(null, TObjectId.OBJ_RICH_TEXT_DOCUMENT);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPILE_MASK:
			        return new SchDataCompileMask(null, TObjectId.OBJ_COMPILE_MASK);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_PROBE:
			        return new SchDataProbe(null, TObjectId.OBJ_PROBE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_ELLIPSE:
			        return new SchDataEllipse(null, TObjectId.OBJ_ELLIPSE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_JUNCTION:
			        return new SchDataJunction(null, TObjectId.OBJ_JUNCTION);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_POLYGON:
			        return new SchDataPolygon(null, TObjectId.OBJ_POLYGON);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_POLYLINE:
			        return new SchDataPolyline(null, TObjectId.OBJ_POLYLINE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_WIRE:
			        return new SchDataWire(null, TObjectId.OBJ_WIRE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_BUS:
			        return new SchDataBus(null, TObjectId.OBJ_BUS);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_LABEL:
			        return new SchDataLabel(null, TObjectId.OBJ_LABEL);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_HYPERLINK:
			        return new SchDataHyperlink(null, TObjectId.OBJ_HYPERLINK);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_NAME:
			        return new SchDataSheetName(null, TObjectId.OBJ_SHEET_NAME);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_FILE_NAME:
			        return new SchDataSheetFileName(null, TObjectId.OBJ_SHEET_FILE_NAME);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_NET_LABEL:
			        return new SchDataNetLabel(null, TObjectId.OBJ_NET_LABEL);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SYMBOL:
			        return new SchDataSymbol(null, TObjectId.OBJ_SYMBOL);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_NO_ERC:
			        return new SchDataNoERC(null, TObjectId.OBJ_NO_ERC);
		        // Info marker records produce an error marker object.
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_INFO_MARKER:
			        return new SchDataErrorMarker(null, TObjectId.OBJ_ERROR_MARKER);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_PIN:
			        return new SchDataPin(null, TObjectId.OBJ_PIN);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_PARAMETERS_SET:
			        return new SchDataParameterSet(null, TObjectId.OBJ_PARAMETER_SET);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_I_PORT:
			        return new SchDataPort(null, TObjectId.OBJ_PORT);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_POWER:
			        return new SchDataPower(null, TObjectId.OBJ_POWER_OBJECT);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_ITEM:
			        return new SchDataSheetEntry(null, TObjectId.OBJ_SHEET_ENTRY);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_SYMBOL:
			        return new SchDataSheetSymbol(null, TObjectId.OBJ_SHEET_SYMBOL);
		        // Component and sheet-id records both produce a component with OBJ_COMPONENT.
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT:
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_ID:
			        // The cast gives the null owner a type, which picks the constructor overload
			        // taking ISch_BasicContainer.
			        return new SchDataComponent((ISch_BasicContainer)null, TObjectId.OBJ_COMPONENT);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_PARAMETER:
			        return new SchDataParameter(null, TObjectId.OBJ_PARAMETER);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_DESIGNATOR:
			        return new SchDataDesignator(null, TObjectId.OBJ_DESIGNATOR);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_IMPLEMENTATION_LIST:
			        return new SchDataImplementationList(null, TObjectId.OBJ_IMPLEMENTATION_LIST);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_IMPLEMENTATION:
			        return new SchDataImplementation(null, TObjectId.OBJ_IMPLEMENTATION);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_IMPLEMENTATION_MAP:
			        return new SchDataImplementationMap(null, TObjectId.OBJ_IMPLEMENTATION_MAP);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_MAP_DEFINER:
			        return new SchDataMapDefiner(null, TObjectId.OBJ_MAP_DEFINER);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_COMPONENT_PARAMETER_LIST:
			        return new SchDataParameterList(null, TObjectId.OBJ_PARAMETER_LIST);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_HARNESS_CONNECTOR:
			        return new SchDataHarnessConnector(null, TObjectId.OBJ_HARNESS_CONNECTOR);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_HARNESS_CONNECTOR_POSITION:
			        return new SchDataHarnessConnectorType(null, TObjectId.OBJ_HARNESS_CONNECTOR_TYPE);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_HARNESS_ENTRY:
			        return new SchDataHarnessEntry(null, TObjectId.OBJ_HARNESS_ENTRY);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SIGNAL_HARNESS:
			        return new SchDataSignalHarness(null, TObjectId.OBJ_SIGNAL_HARNESS);
		        // The V5 sheet symbol reuses SchDataSheetSymbol but keeps its own object id. The
		        // V5 sheet item, sheet item name and sheet item file name records below map to the
		        // same class and id as SHEET_ITEM, SHEET_NAME and SHEET_FILE_NAME.
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_SYMBOL_V5:
			        return new SchDataSheetSymbol(null, TObjectId.OBJ_SHEET_SYMBOL_V5);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_ITEM_V5:
			        return new SchDataSheetEntry(null, TObjectId.OBJ_SHEET_ENTRY);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_ITEM_NAME:
			        return new SchDataSheetName(null, TObjectId.OBJ_SHEET_NAME);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_SHEET_ITEM_FILE_NAME:
			        return new SchDataSheetFileName(null, TObjectId.OBJ_SHEET_FILE_NAME);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_HARNESS_BLANKET:
			        return new SchDataBlanket(null, TObjectId.OBJ_BLANKET);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_RTF_LINK:
			        return new SchDataRTFLink(null, TObjectId.OBJ_RTF_LINK);
		        case Rt_SchematicDefines.ESCH_BYTE_RECORD_CODE.ESCH_BYTE_RT_BEZIER:
			        return new SchDataBezier(null, TObjectId.OBJ_BEZIER);
	        }

	        // Reached for any code without a case; the message includes the numeric code.
	        throw new Exception($"Undefined object binary code {code}");
        }
    }
}
