/*
 * Converts schematic property values to and from named fields, in binary or as a name/value
 * parameter table. Each public Export_/Import_ method maps one domain value (coordinate, font id,
 * enum, colour, string, error-kind set) onto a primitive write or read. Subclasses supply byte
 * transport and stream handling through WriteData/ReadData and the stream members. Every binary
 * primitive asserts that the expected byte count moved and throws ApplicationException otherwise.
 * A separate ordered parameter table, filled by SetParameter and read by GetParameter, backs the
 * ASCII-only double and the defaulted coordinate import. ASCII-only primitives write nothing and
 * read zero or null here unless overridden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Melnotro.DotNetSupport;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Serialization.Types;
using Ionic.Zlib;
using Rt_Schematic;
using RT_SchDataModel;
using RT_Workspace;

namespace Melnotro.Sch.DataModel.Serialization
{
    public abstract class SchDataSerializer : ISchDataSerializer
    {
        /// <summary>
        /// Sentinel that ReadStringWithDefault hands back when a read throws.
        /// Import_ErrorKindSet_WithDefault compares against it to tell a failed read from a real
        /// value.
        /// </summary>
        private const string InvalidString = "?Invalid string?";
        /// <summary>
        /// Initial capacity of the parameter dictionary.
        /// </summary>
        private const int Capacity = 51;
        /// <summary>
        /// Parameter values keyed by name. Key equality comes from the comparer given in the
        /// constructor. Entries are added only by SetParameter, which keeps the first value for a
        /// name.
        /// </summary>
        private readonly Dictionary<string, string> parameters;
        /// <summary>
        /// Parameter names in insertion order, kept beside the dictionary because Dictionary
        /// enumeration order is not guaranteed. Both are passed together to ParamList, so they must
        /// always be added to and cleared in step.
        /// </summary>
        private readonly List<string> parametersOrder;

        /// <summary>
        /// Display names used to store a no-ERC symbol as text rather than as its ordinal.
        /// Export_NoERCSymbol indexes this map, so a value missing from it throws
        /// KeyNotFoundException. Import_NoERCSymbol searches it backwards by exact string.
        /// </summary>
        protected static readonly Dictionary<TNoERCSymbol, string> NoERCSymbolStrings = new Dictionary<TNoERCSymbol, string>
        {
            {TNoERCSymbol.eNoERC_Cross, "Thin Cross"},
            {TNoERCSymbol.eNoERC_ThickCross, "Thick Cross"},
            {TNoERCSymbol.eNoERC_SmallCross, "Small Cross"},
            {TNoERCSymbol.eNoERC_Checkbox, "Checkbox"},
            {TNoERCSymbol.eNoERC_Triangle, "Triangle"}
        };

        /// <summary>
        /// Display name for each error kind, used both to write an error-kind set as comma-joined
        /// text and to rebuild it. ErrorKidnSetFromString indexes this map for every value
        /// Enum.GetValues returns, so each enum member needs an entry or reading throws
        /// KeyNotFoundException. Trailing spaces inside some strings are part of the stored text.
        /// </summary>
        public static readonly Dictionary<TErrorKind, string> ErrorKindStrings = new Dictionary<TErrorKind, string>
        {
            {TErrorKind.eErrKind_OffGrid, "Off-grid object"},
            {TErrorKind.eErrKind_OutsideSheet, "Object not completely within sheet boundaries"},
            {TErrorKind.eErrKind_SheetSymbolMissingChildSheet, "Missing child sheet for sheet symbol"},
            {TErrorKind.eErrKind_SheetSymbolMissingChildProject, "Missing sub-Project sheet for component"},
            {TErrorKind.eErrKind_PortLinkedToMissingParent, "Port not linked to parent sheet symbol"},
            {TErrorKind.eErrKind_SheetEntry_LinkedTo_MissingSheet, "Sheet entry not linked to child sheet"},
            {TErrorKind.eErrKind_SheetFileMultipleUsage, "Duplicate sheet numbers"},
            {TErrorKind.eErrKind_ErrUnConnectedWires, "Unconnected wires"},
            {TErrorKind.eErrKind_ErrUnConnectedObjsInNet, "Unconnected objects in net"},
            {TErrorKind.eErrKind_ErrNetNoDriver, "Nets with no driving source"},
            {TErrorKind.eErrKind_ErrNetInputFloat, "Nets containing floating input pins"},
            {TErrorKind.eErrKind_ErrNetClosenessPossibleConflict, "Nets with possible connection problems"},
            {TErrorKind.eErrKind_ErrNetMultipleObjs, "Nets containing multiple similar objects"},
            {TErrorKind.eErrKind_ErrNetMultipleNames, "Nets with multiple names"},
            {TErrorKind.eErrKind_BROnNetAddToNet, "Adding items from hidden net to net"},
            {TErrorKind.eErrKind_BROnNetAddToSheet, "Adding hidden net to sheet"},
            {TErrorKind.eErrKind_MultipleGlobalPowerObjectScope, "Global power-object scope changes"},
            {TErrorKind.eErrKind_Net_Param_IdMustNotBeNaN, "Net parameters with no name"},
            {TErrorKind.eErrKind_Net_Param_ValueMustNotBeNaN, "Net parameters with no value"},
            {TErrorKind.eErrKind_Bus_SectionIndexOrder, "Mismatched bus-section index ordering"},
            {TErrorKind.eErrKind_Bus_GenericFirstIndex, "Mismatched generics on bus (first index) "},
            {TErrorKind.eErrKind_Bus_GenericSecondIndex, "Mismatched generics on bus (second index) "},
            {TErrorKind.eErrKind_Bus_ElectricalType, "Mismatched electrical types on bus"},
            {TErrorKind.eErrKind_Bus_IndexOutOfRange, "Bus indices out of range"},
            {TErrorKind.eErrKind_Bus_SyntaxError, "Bus range syntax errors"},
            {TErrorKind.eErrKind_Bus_IllegalDefinition, "Illegal bus definitions"},
            {TErrorKind.eErrKind_Bus_RangeValueError, "Illegal bus range values"},
            {TErrorKind.eErrKind_Bus_Width, "Mismatched bus widths"},
            {TErrorKind.eErrKind_Bus_LabelOrder, "Mismatched bus label ordering"},
            {TErrorKind.eErrKind_Bus_Labeling, "Mixed generic and numeric bus labeling"},
            {TErrorKind.eErrKind_UnDesignatedPart, "Un-designated parts requiring annotation"},
            {TErrorKind.eErrKind_DuplicatePartDesignator, "Duplicate part designators"},
            {TErrorKind.eErrKind_DuplicateSheetSymbolName, "Duplicate sheet symbol names"},
            {TErrorKind.eErrKind_DuplicateNetNames, "Duplicate nets"},
            {TErrorKind.eErrKind_DuplicatePins, "Components with duplicate pins"},
            {TErrorKind.eErrKind_DuplicateSheetEntries, "Sheet symbol with duplicate entries"},
            {TErrorKind.eErrKind_DuplicatePortNames, "Sheets containing duplicate ports"},
            {TErrorKind.eErrKind_DuplicateSubParts, "Components containing duplicate sub-parts"},
            {TErrorKind.eErrKind_BadHiddenPinConnections, "Mismatched hidden pin connections"},
            {TErrorKind.eErrKind_MismatchedPinVisibility, "Mismatched pin visibility"},
            {TErrorKind.eErrKind_MultiValueParameters, "Same parameter containing different values"},
            {TErrorKind.eErrKind_MultiValueParameterKinds, "Same parameter containing different types"},
            {TErrorKind.eErrKind_MissingComponentModel, "Missing component models"},
            {TErrorKind.eErrKind_ModelsFoundInDifferentModelLocations, "Models found in different model locations"},
            {TErrorKind.eErrKind_MissingComponentModels, "Missing component models in model files"},
            {TErrorKind.eErrKind_DuplicateComponentModelName, "Duplicate component models"},
            {TErrorKind.eErrKind_MissingComponentModelParameters, "Missing component model parameters"},
            {TErrorKind.eErrKind_BadComponentModelParameters, "Errors in component model parameters"},
            {TErrorKind.eErrKind_DuplicateComponentImplementationPinsUsage,
                "Component implementation with duplicate pins usage"},
            {TErrorKind.eErrKind_MisconnectedComponentImplementationPins,
                "Component implementations with invalid pin mappings"},
            {TErrorKind.eErrKind_MissingComponentImplementationPins,
                "Component implementations with missing pins in sequence"},
            {TErrorKind.eErrKind_DuplicateComponentImplementations, "Components with duplicate implementations"},
            {TErrorKind.eErrKind_UnusedSubpartInComponent, "Unused sub-part in component"},
            {TErrorKind.eErrKind_ExtraPinInDisplayMode, "Extra pin found in component display mode"},
            {TErrorKind.eErrKind_MissingPinInDisplayMode, "Missing pin found in component display mode"},
            {TErrorKind.eErrKind_MisconnectedBusWireObject, "Mismatched bus/wire object on wire/bus"},
            {TErrorKind.eErrKind_FloatingNetLabel, "Floating net labels"},
            {TErrorKind.eErrKind_FloatingPowerObject, "Floating power objects"},
            {TErrorKind.eErrKind_OnePinNet, "Nets with only one pin"},
            {TErrorKind.eErrKind_NoOutput, "Signals with no load"},
            {TErrorKind.eErrKind_NoInput, "Signals with no driver"},
            {TErrorKind.eErrKind_MultipleOutputs, "Signals with multiple drivers"},
            {TErrorKind.eErrKind_AutomaticDesignatorToPhysicalPortDeviceReassignment,
                "Auto-assigned ports to device pins"},
            {TErrorKind.eErrKind_NoError, "No error"},
            {TErrorKind.eErrKind_MultipleTopDocuments, "Multiple top-level documents"},
            {TErrorKind.eErrKind_MultipleTargets, "Multiple configuration targets"},
            {TErrorKind.eErrKind_ConflictingConstraints, "Conflicting constraints"},
            {TErrorKind.eErrKind_MissingTarget, "Missing configuration target"},
            {TErrorKind.eErrKind_UniqueIdError, "Unique identifiers errors"},
            {TErrorKind.eErrKind_DiffPairMissingPositiveNet, "Missing positive net in differential pair"},
            {TErrorKind.eErrKind_DiffPairMissingNegativeNet, "Missing negative net in differential pair"},
            {TErrorKind.eErrKind_DiffPairDuplicateNet, "Same net used in multiple differential pairs"},
            {TErrorKind.eErrKind_DiffPairNotProperlyConnectedToDevice,
                "Differential pair unproperly connected to device"},
            {TErrorKind.eErrKind_DiffPairPolarityInversion,
                "Differential pair net connection polarity inversed"},
            {TErrorKind.eErrKind_DiffPairNetNotConnectToDiffPairPin,
                "Differential pair net unconnected to differential pair pin"},
            {TErrorKind.eErrKind_ConstraintHarnessConnectorWithoutConnector, "Constraint port without pin in configuration"},
            {TErrorKind.eErrKind_ConstraintBoardInstanceNotFound, "Constraint board not found in configuration"},
            { TErrorKind.eErrKind_ConnectorInstanceCreationFailure, "Constraint connector creation failed in configuration" },
            { TErrorKind.eErrKind_ConstraintConfigurationHasDuplicateBoardInstance, "Constraint configuration has duplicate board instance" },
            {TErrorKind.eErrKind_SheetSymbolMissingChildHdlEntityPort, "Missing child HDL entity for sheet symbol"},
            {TErrorKind.eErrKind_Obus_ForbiddenLink, "Forbidden OpenBus link"},
            {TErrorKind.eErrKind_Obus_IncorrectDataAddrWidth, "Mismatching address/data widths of OpenBus ports"},
            {TErrorKind.eErrKind_Harness_ConflictingDefinition,"Conflicting harness definition"},
            {TErrorKind.eErrKind_Harness_MissingHarnessType,"Missing harness type on harness"},
            {TErrorKind.eErrKind_Harness_UnknownHarnessType,"Unknown harness type"},
            {TErrorKind.eErrKind_Harness_ContainsBus,"Bus object on a harness"},
            {TErrorKind.eErrKind_Harness_ContainsHarness,"Harness object on a wire"},
            {TErrorKind.eErrKind_Bus_ContainsHarness,"Harness object on a bus"},
            {TErrorKind.eErrKind_Harness_ConnectorLabelSyntax,"Harness connector type syntax error"},
            {TErrorKind.eErrKind_Harness_MultipleHarnessType,"Multiple harness types on a harness"},
            {TErrorKind.eErrKind_Obus_CascadedInterconnect,"Cascaded interconnects in OpenBus document"},
            {TErrorKind.eErrKind_Obus_ArbiterLoop,"Arbiter loop in OpenBus document"},
            {TErrorKind.eErrKind_MissingExportedFunction, "Missing exported function in source file" },
            {TErrorKind.eErrKind_MissingExportedFunctions, "No exported functions in code symbol" },
            {TErrorKind.eErrKind_DuplicateCodeEntryNames, "Duplicate code entry names in code symbol" },
            {TErrorKind.eErrKind_ReservedCodeEntryName,"Reserved names used in code symbol" },
            {TErrorKind.eErrKind_IdentifierCaseMismatch, "Identifier case mismatch between code symbol and source file" },
            {TErrorKind.eErrKind_HdlIdentifierIllegalCharRenamed, "HDL identifier renamed" },
            {TErrorKind.eErrKind_AmbiguousDeviceSheetPathResolution, "Ambiguous device sheet path resolution" },
            { TErrorKind.eErrKind_SheetNamesClash , "Sheet names clash" },
            {TErrorKind.eErrKind_MissingModelEditor, "Missing model editor" },
            {TErrorKind.eErrKind_FsmEngine_DuplicateStates, "Sheets containing duplicate FSM states" },
            {TErrorKind.eErrKind_FsmEngine_NoInputTransitionToState, "No input transitions to FSM state" },
            {TErrorKind.eErrKind_FsmEngine_NoOutputTransitionFromState, "No output transitions from FSM state" },
            {TErrorKind.eErrKind_FsmEngine_MultipleTransitionBetweenStates, "Multiple transitions between FSM states" },
            {TErrorKind.eErrKind_FsmEngine_TransitionWithNoCondition, "FSM transition with empty condition" },
            {TErrorKind.eErrKind_FsmEngine_NoDefaultStateSpecified, "No default FSM state specified" },
            {TErrorKind.eErrKind_FsmEngine_UnreachableStates, "Unreachable FSM states" },
            {TErrorKind.eErrKind_FsmEngine_UnusedPorts, "Unused FSM port" },
            {TErrorKind.eErrKind_InapplicableComponentRevisionState, "Component revision has inapplicable state" },
            {TErrorKind.eErrKind_IncoherentProjectVariantLinkError, "Incorrect link in project variant" },
            {TErrorKind.eErrKind_OutOfDateComponentRevision, "Component revision is Out of Date" },
            {TErrorKind.eErrKind_ObsoleteComponentRevision, "Component revision is Obsolete" },
            {TErrorKind.eErrKind_DifferentNetNames, "Different Net Names" },
            {TErrorKind.eErrKind_EntryIsEmpty, "Entry Is Empty" },
            {TErrorKind.eErrKind_NoMatedPart, "No Mated Part" },
            {TErrorKind.eErrKind_NoNet, "No Net" },
            {TErrorKind.eErrKind_UnresolvedConflict, "Unresolved Conflict" },
            {TErrorKind.eErrKind_CircularDocumentDependency, "Circular Document Dependency" },
            {TErrorKind.eErrKind_UnsupportedId_MultiChannel_Alternate_Item, "Unsupported multi-channel alternate item" },
            {TErrorKind.eErrKind_CannotAddAlternateItem, "Fail to add alternate item" },
            {TErrorKind.eErrKind_ExternalNetNameAndSchematicNetNameAreNotMatched, "External and Schematic Net Names are Unsynchronized" },
            {TErrorKind.eErrKind_ComponentDeleted, "Component has been deleted" },
            {TErrorKind.eErrKind_GenericComponent, "Generic Component" },
            {TErrorKind.eErrKind_AcdObjectDirective, "Floating Directive Object" },
        };

        /// <summary>
        /// Held only for callers through SetBreakLongLines/GetBreakLongLines; nothing in this class
        /// reads it.
        /// </summary>
        private bool breakLongLines;
        /// <summary>
        /// Held only for callers through SetIsBOC/GetIsBOC.
        /// </summary>
        private bool isBoc;
        /// <summary>
        /// When true, GetParameter passes every value it finds through StrUtils.ProcessMBCSString,
        /// whatever its mbcs argument.
        /// </summary>
        private bool useMBCS;

        /// <summary>
        /// Supplies the Min and Max that Import_LineStyle uses to replace an out-of-range stored
        /// byte.
        /// </summary>
        private readonly EnumMinMaxHelper lineStyleEnumHelper = new EnumMinMaxHelper(typeof(TLineStyle));
        /// <summary>
        /// Supplies the Max that Import_PinElectrical checks before casting a stored byte.
        /// </summary>
        private readonly EnumMaxHelper pinElectricalEnumHelper =
            new EnumMaxHelper(typeof(TPinElectrical));

        public abstract int Position();
        public abstract void Seek(int argPosition);
        public abstract int Size();
        public abstract bool HasValue(string argName);
        public abstract TSerializerType GetSerializerType();

        /// <summary>
        /// Transport hook. Returns how many bytes were written. Callers assert it equals the
        /// requested size, except WriteBinary, which ignores the result.
        /// </summary>
        protected abstract int WriteData(byte[] buffer, long size, string name);
        protected abstract int WriteData(byte data, string name);
        /// <summary>
        /// Transport hook. Yields a buffer and returns how many bytes were read. The typed readers
        /// assert the count and then decode from offset 0, so the buffer must hold at least that
        /// many bytes.
        /// </summary>
        protected abstract int ReadData(out byte[] buffer, long size, string name);
        protected abstract int ReadData(out byte data, string name);

        /// <summary>
        /// Sets up an empty parameter table and starts with the font manager's input translator,
        /// which SetFontIdTranlator can replace later.
        /// </summary>
        public SchDataSerializer()
        {
            parameters = new Dictionary<string, string>(Capacity, new FastOrdinalIgnoreCaseComparer());
            parametersOrder = new List<string>();
            fontIdTranslator = SchDataFontManager.Instance.FontIdInTranslator;
        }

        /// <summary>
        /// Scratch stream reused by every ReadBinary call so each decompression does not allocate a
        /// new MemoryStream.
        /// </summary>
        private MemoryStream streamToDecompress;
        /// <summary>
        /// Subclasses implement stream selection and enumeration here. This class never calls these
        /// members itself.
        /// </summary>
        public abstract void StartStream(string argSection, string argName);
        public abstract bool StreamExists(string argSection, string argName);
        public abstract void EndStream();
        public abstract void FindCloseStream();
        public abstract bool FindFirstStream(string argName);
        public abstract bool FindNextStream();

        /// <summary>
        /// Every write primitive follows this pattern: hand bytes to WriteData and throw
        /// ApplicationException if fewer came back. The message reads "Reading/Writing" in both
        /// directions.
        /// </summary>
        protected virtual void WriteByte(byte data, string name)
        {
            Assert(WriteData(data, name) == sizeof(byte), "Error Reading/Writing");
        }
        /// <summary>
        /// Here the default-aware variant writes the byte unconditionally. Export_DisplayUnit and
        /// ReadByteWithDefault's counterpart use it.
        /// </summary>
        protected virtual void WriteByteWithDefault(byte data, string name)
        {
            WriteByte(data, name);
        }

        /// <summary>
        /// Writes nothing here, so ASCII-only byte fields are absent from the output unless a
        /// subclass overrides this.
        /// </summary>
        protected virtual void WriteByteAsciiOnly(byte data, string name)
        {
        }

        /// <summary>
        /// Convert.ToByte gives 1 for true and 0 for false, so a flag always occupies one byte.
        /// </summary>
        protected virtual void WriteBool(bool value, string name)
        {
            Assert(WriteData(Convert.ToByte(value), name) == sizeof(byte), "Error Reading/Writing");
        }

        /// <summary>
        /// Same encoding as WriteBool. It calls WriteData directly instead of going through
        /// WriteBool.
        /// </summary>
        protected virtual void WriteBoolWithDefault(bool value, string name)
        {
            Assert(WriteData(Convert.ToByte(value), name) == sizeof(byte), "Error Reading/Writing");
        }

        /// <summary>
        /// Two bytes in the machine's byte order from BitConverter. sizeof(ushort) equals
        /// sizeof(short), so the size passed matches the buffer.
        /// </summary>
        protected virtual void WriteShort(short value, string name)
        {
            Assert(WriteData(BitConverter.GetBytes(value), sizeof(ushort), name) == sizeof(ushort), "Error Reading/Writing");
        }

        /// <summary>
        /// Writes nothing here; ASCII-only short fields, such as the font id and coordinate parts,
        /// vanish from binary output.
        /// </summary>
        protected virtual void WriteShortAsciiOnly(short value, string name)
        {
        }

        /// <summary>
        /// Four bytes in machine byte order. Used for colours, long ints, coordinate fractions and
        /// the compressed length in WriteBinary.
        /// </summary>
        protected virtual void WriteInt(int value, string name)
        {
            Assert(WriteData(BitConverter.GetBytes(value), sizeof(int), name) == sizeof(int), "Error Reading/Writing");
        }

        /// <summary>
        /// Writes nothing here.
        /// </summary>
        protected virtual void WriteIntAsciiOnly(int value, string name)
        {
        }

        /// <summary>
        /// Four-byte IEEE single from BitConverter.
        /// </summary>
        protected virtual void WriteFloat(float value, string name)
        {
            Assert(WriteData(BitConverter.GetBytes(value), sizeof(float), name) == sizeof(float), "Error Reading/Writing");
        }

        /// <summary>
        /// Six-byte Pascal real produced by Real48. This is the format Export_Angle stores, so
        /// angles lose precision relative to a double.
        /// </summary>
        protected virtual void WritePascalReal(double value, string name)
        {
            Assert(WriteData(Real48.ToPascalBytes(value), 6, name) == 6, "Error Reading/Writing");
        }

        /// <summary>
        /// Eight-byte IEEE double from BitConverter.
        /// </summary>
        protected virtual void WriteDouble(double value, string name)
        {
            Assert(WriteData(BitConverter.GetBytes(value), sizeof(double), name) == sizeof(double), "Error Reading/Writing");
        }

        /// <summary>
        /// Layout: a short length under name_Len that does not count the terminator, then the ASCII
        /// bytes followed by one NUL. For "AB" the length is 2 and three bytes (41 42 00) follow.
        /// </summary>
        protected virtual void WriteText(string data, string name)
        {
            // Null and empty both become length 0 plus a single NUL byte, so ReadText reads one
            // byte and returns an empty string.
            if (string.IsNullOrEmpty(data))
            {
                short size = 0;
                var emptyByte = Convert.ToByte('\0');
                WriteShort(size, name + "_Len");
                Assert(WriteData(emptyByte, name) == sizeof(byte), "Error Reading/Writing");
                return;
            }

            // Encoding.ASCII turns each non-ASCII character into '?'. The NUL appended here is the
            // extra byte that ReadText expects.
            var bytes = Encoding.ASCII.GetBytes(data + '\0');
            // The stored length excludes the terminator. Convert.ToInt16 throws OverflowException
            // once the text reaches 32768 characters.
            WriteShort(Convert.ToInt16(bytes.Length - 1), name + "_Len");
            Assert(WriteData(bytes, bytes.Length, name) == bytes.Length, "Error Reading/Writing");
        }

        /// <summary>
        /// Layout: one length byte under name_Len, then the raw bytes with no terminator. This
        /// differs from WriteText, which uses a short length plus a NUL.
        /// </summary>
        protected virtual void WriteString(string data, string name)
        {
            // Null is stored exactly like an empty string, so a round trip gives back "" rather
            // than null.
            string safeString = data ?? string.Empty;

            // Encoding.Default depends on the runtime and system settings, so the byte count can
            // exceed the character count.
            byte[] bytes = Encoding.Default.GetBytes(safeString);
            // Convert.ToByte throws OverflowException when the encoded string is longer than 255
            // bytes, which caps every string field, including error-kind sets.
            WriteByte(Convert.ToByte(bytes.Length), name + "_Len");
            Assert(WriteData(bytes, bytes.Length, name) == bytes.Length, "Error Reading/Writing");
        }

        protected virtual void WriteStringAsciiOnly(string data, string name)
        {
        }

        /// <summary>
        /// Stores data zlib-compressed: an int under name_Len holding the compressed size, then the
        /// compressed bytes. ReadBinary reverses this.
        /// </summary>
        protected virtual void WriteBinary(Byte[] data, string name)
        {
            using (MemoryStream memoryStreamOutput = new MemoryStream())
            {
                using (MemoryStream memoryStreamInput = new MemoryStream(data))
                {
                    // The ZlibStream must be disposed before memoryStreamOutput.ToArray runs, so
                    // that the final zlib block and trailer are flushed into the output. ToArray
                    // still works on a closed MemoryStream.
                    using (Ionic.Zlib.ZlibStream compressedStream = new ZlibStream(memoryStreamOutput, CompressionMode.Compress))
                    {
                        memoryStreamInput.CopyTo(compressedStream);
                    }

                    // Despite the name, originalBytes holds the compressed output, and
                    // originalLength is its size, not the size of data.
                    var originalBytes = memoryStreamOutput.ToArray();
                    var originalLength = Convert.ToInt32(originalBytes.Length);
                    WriteInt(originalLength, name + "_Len");
                    WriteData(originalBytes.ToArray(), originalLength, name);
                }
            }
        }

        /// <summary>
        /// Any short read ends the whole import with ApplicationException. Only
        /// ReadStringWithDefault catches it.
        /// </summary>
        protected virtual void ReadByte(out byte data, string name)
        {
            Assert(ReadData(out data, name) == sizeof(byte), "Error Reading/Writing");
        }

        /// <summary>
        /// defaultValue is ignored here and the byte is read as usual. Import_DisplayUnit and
        /// Import_ReferenceZoneStyle pass their defaults through this method.
        /// </summary>
        protected virtual void ReadByteWithDefault(out byte data, string name, byte defaultValue)
        {
            ReadByte(out data, name);
        }

        /// <summary>
        /// Consumes nothing and yields 0.
        /// </summary>
        protected virtual void ReadByteAsciiOnly(out byte data, string name)
        {
            data = 0;
        }

        /// <summary>
        /// Convert.ToBoolean treats any nonzero byte as true, so only 0 reads back as false.
        /// </summary>
        protected virtual void ReadBool(out bool value, string name)
        {
            byte val;
            Assert(ReadData(out val, name) == sizeof(byte), "Error Reading/Writing");
            value = Convert.ToBoolean(val);
        }

        protected virtual void ReadBoolWithDefault(out bool value, string name, bool defaultValue)
        {
            ReadBool(out value, name);
        }

        /// <summary>
        /// Returns true on every path here, because a short read throws instead of returning. The
        /// false branch in Import_FontID therefore runs only for overrides that return false.
        /// </summary>
        protected virtual bool ReadShort(out short value, string name)
        {
            byte[] data;
            Assert(ReadData(out data,  sizeof(short), name) == sizeof(short), "Error Reading/Writing");
            value = BitConverter.ToInt16(data, 0);
            return true;
        }

        /// <summary>
        /// Consumes nothing and yields 0, so Import_ASCIIOnlyFontID and Import_ASCIIOnlyCoord start
        /// from zero here.
        /// </summary>
        protected virtual void ReadShortAsciiOnly(out short value, string name)
        {
            value = 0;
        }

        protected virtual void ReadInt(out int value, string name)
        {
            byte[] data;
            Assert(ReadData(out data, sizeof(int), name) == sizeof(int), "Error Reading/Writing");
            value = BitConverter.ToInt32(data, 0);
        }

        /// <summary>
        /// Import_Color reads through here, so a colour written from a uint by Convert.ToInt32
        /// comes back with the same bits.
        /// </summary>
        protected virtual void ReadUInt(out uint value, string name)
        {
            byte[] data;
            Assert(ReadData(out data, sizeof(uint), name) == sizeof(uint), "Error Reading/Writing");
            value = BitConverter.ToUInt32(data, 0);
        }

        /// <summary>
        /// Consumes nothing and yields 0.
        /// </summary>
        protected virtual void ReadIntAsciiOnly(out int value, string name)
        {
            value = 0;
        }

        protected virtual void ReadUIntAsciiOnly(out uint value, string name)
        {
            value = 0;
        }

        protected virtual void ReadFloat(out float value, string name)
        {
            byte[] data;
            Assert(ReadData(out data, sizeof(float), name) == sizeof(float), "Error Reading/Writing");
            value = BitConverter.ToSingle(data, 0);
        }

        /// <summary>
        /// Reads the six bytes WritePascalReal produces and expands them with Real48.
        /// </summary>
        protected virtual void ReadPascalReal(out double value, string name)
        {
            byte[] data;
            Assert(ReadData(out data, 6, name) == 6, "Error Reading/Writing");
            value = Real48.FromPascalBytes(data);
        }

        protected virtual void ReadDouble(out double value, string name)
        {
            byte[] data;
            Assert(ReadData(out data, sizeof(double), name) == sizeof(double), "Error Reading/Writing");
            value = BitConverter.ToDouble(data, 0);
        }

        /// <summary>
        /// Mirrors WriteText. Reads the short length, adds one for the NUL, reads that many bytes
        /// and decodes all but the last. A stored length of 2 reads 3 bytes and decodes 2.
        /// </summary>
        protected virtual void ReadText(out string data, string name)
        {
            short length;
            ReadShort(out length, name + "_Len");
            length = (short)(length + 1);
            byte[] bytes;
            Assert(ReadData(out bytes, length, name) == length, "Error Reading/Writing");
            data = Encoding.ASCII.GetString(bytes, 0, length - 1);
        }

        /// <summary>
        /// Mirrors WriteString. A length byte of 0 asks for zero bytes and yields an empty string.
        /// </summary>
        protected virtual void ReadString(out string data, string name)
        {
            byte length;
            ReadByte(out length, name + "_Len");
            byte[] bytes;
            Assert(ReadData(out bytes, length, name) == length, "Error Reading/Writing");
            data = Encoding.Default.GetString(bytes);
        }

        /// <summary>
        /// Yields null, not an empty string.
        /// </summary>
        protected virtual void ReadStringAsciiOnly(out string data, string name)
        {
            data = null;
        }

        /// <summary>
        /// Every exception from ReadString, including the ApplicationException from a short read,
        /// is swallowed and replaced by defaultValue.
        /// </summary>
        protected virtual void ReadStringWithDefault(out string data, string name, string defaultValue)
        {
            try
            {
                ReadString(out data, name);
            }
            catch
            {
                data = defaultValue;
            }
        }

        /// <summary>
        /// Mirrors WriteBinary. Reads the int under name_Len, reads that many compressed bytes and
        /// inflates them into the shared scratch stream. The result of ReadData is not asserted
        /// here.
        /// </summary>
        protected virtual void ReadBinary(out byte[] data, string name)
        {
            int originalLength;
            ReadInt(out originalLength, name + "_Len");
            byte[] originalBytes;
            ReadData(out originalBytes, originalLength, name);
            using (MemoryStream memoryStreamOutput = new MemoryStream(originalBytes))
            {
                MemoryStream memoryStreamDecompress = GetStreamToDecompress();
                using (Ionic.Zlib.ZlibStream compressedStream = new ZlibStream(memoryStreamOutput, CompressionMode.Decompress))
                {
                    compressedStream.CopyTo(memoryStreamDecompress);
                    // ToArray copies the scratch contents, so the returned array stays valid after
                    // the next ReadBinary resets and reuses the stream.
                    data = memoryStreamDecompress.ToArray();
                }
            }
        }

        /// <summary>
        /// Creates the scratch stream on first use. Afterwards it resets both Position and Length
        /// to 0, so leftover bytes from a longer earlier payload cannot appear in the next result.
        /// </summary>
        private MemoryStream GetStreamToDecompress()
        {
            if (streamToDecompress == null)
            {
                streamToDecompress = new MemoryStream();
            }
            else
            {
                streamToDecompress.Position = 0;
                streamToDecompress.SetLength(0);
            }

            return streamToDecompress;
        }

        /// <summary>
        /// Passed to GetFontIDInTranslator by both font-id imports to map stored ids to in-memory
        /// ids. Exports use the font manager's out-translator instead.
        /// </summary>
        private FontIdTranslator fontIdTranslator;

        public void SetFontIdTranlator(FontIdTranslator fontIdTranslator)
        {
            this.fontIdTranslator = fontIdTranslator;
        }

        /// <summary>
        /// Only stored by SetFileId and returned by GetFileId.
        /// </summary>
        private TObjectId fileId;

        public void SetFileId(TObjectId fileId)
        {
            this.fileId = fileId;
        }

        public FontIdTranslator GetFontIdTranlator()
        {
            return fontIdTranslator;
        }

        /// <summary>
        /// Splits argN by 1,000,000. The quotient is written as a short under argName, and the
        /// remainder as an int under argName_Frac1 only when nonzero. For 2,500,000 it writes 2 and
        /// 500,000. Division truncates toward zero, so −2,500,000 writes −2 and −500,000. The cast
        /// to short does not check range.
        /// </summary>
        public void ExportDistanceFromTop(int argN, string argName)
        {
            int num = 1000000;
            int num2 = argN / num;
            int num3 = argN - num2 * num;
            WriteShort((short)num2, argName);
            if (num3 != 0)
            {
                WriteInt(num3, argName + "_Frac1");
            }
        }

        public void Export_Text(string argN, string argName)
        {
            WriteText(argN, argName);
        }

        /// <summary>
        /// Font ids above the manager's font count fall back to 1 before translation. Only the
        /// upper bound is checked. In this class the final write is a no-op.
        /// </summary>
        public void Export_ASCIIOnlyFontID(int argN, string argName)
        {
            SchDataFontManager instance = SchDataFontManager.Instance;
            if (argN > instance.GetState_FontCount())
            {
                argN = 1;
            }

            int fontIDOutTranslator = instance.GetFontIDOutTranslator(argN);
            WriteShortAsciiOnly(Convert.ToInt16(fontIDOutTranslator), argName);
        }

        /// <summary>
        /// Same clamp and translation as the ASCII-only variant, but written as a binary short.
        /// Convert.ToInt16 throws if the translated id exceeds the short range.
        /// </summary>
        public void Export_FontID(int argN, string argName)
        {
            SchDataFontManager instance = SchDataFontManager.Instance;
            if (argN > instance.GetState_FontCount())
            {
                argN = 1;
            }

            int fontIDOutTranslator = instance.GetFontIDOutTranslator(argN);
            WriteShort(Convert.ToInt16(fontIDOutTranslator), argName);
        }

        public void Export_Angle(double argN, string argName)
        {
            WritePascalReal(argN, argName);
        }

        public void Export_ASCIIOnlyByte(byte argN, string argName)
        {
            WriteByteAsciiOnly(argN, argName);
        }

        /// <summary>
        /// Convert.ToInt32 throws OverflowException for colours above int.MaxValue. The write
        /// itself is a no-op here.
        /// </summary>
        public void Export_ASCIIOnlyColor(uint argN, string argName)
        {
            WriteIntAsciiOnly(Convert.ToInt32(argN), argName);
        }

        /// <summary>
        /// Same split as Export_Coord, sent to the ASCII-only writers, which write nothing in this
        /// class.
        /// </summary>
        public void Export_ASCIIOnlyCoord(int argN, string argName)
        {
            Int32 whole;
            Int32 frac;
            SchDataUtils.GetWholeAndFractionalPart_DXP2004SP2_To_DXP2004SP1(argN, out whole, out frac);
            WriteShortAsciiOnly(Convert.ToInt16(whole), argName);
            if (frac != 0)
            {
                WriteIntAsciiOnly(frac, argName + "_Frac");
            }
        }

        public void Export_ASCIIOnlyString(string argN, string argName)
        {
            WriteStringAsciiOnly(argN, argName);
        }

        public void Export_Boolean(bool argN, string argName)
        {
            WriteBool(argN, argName);
        }

        public void Export_Boolean_WithDefault(bool argN, string argName)
        {
            WriteBoolWithDefault(argN, argName);
        }

        public void Export_Byte(byte argN, string argName)
        {
            WriteByte(argN, argName);
        }

        public void Export_Color(uint argN, string argName)
        {
            WriteInt(Convert.ToInt32(argN), argName);
        }

        /// <summary>
        /// Each enum export below writes the enum as a single byte, keeping only the low 8 bits of
        /// its value. The matching Import_ casts the byte straight back, except LineStyle and
        /// PinElectrical, which check the range.
        /// </summary>
        public void Export_ConnectorKind(TConnectorKind argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_ConnectorState(TConnectorState argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        /// <summary>
        /// SchDataUtils splits the coordinate into a whole part written as a short and a fractional
        /// part written under argName_Frac only when nonzero. Import_Coord reads both and
        /// recombines them through the paired SchDataUtils method.
        /// </summary>
        public virtual void Export_Coord(int argN, string argName)
        {
            Int32 whole;
            Int32 frac;
            SchDataUtils.GetWholeAndFractionalPart_DXP2004SP2_To_DXP2004SP1(argN, out whole, out frac);
            // Convert.ToInt16 throws OverflowException if the whole part from SchDataUtils is
            // outside the short range.
            WriteShort(Convert.ToInt16(whole), argName);
            if (frac != 0)
            {
                WriteInt(frac, argName + "_Frac");
            }
        }

        public void Export_DisplayMode(byte argN, string argName)
        {
            WriteByte(argN, argName);
        }

        public void Export_DisplayUnit(TUnit argN, string argName)
        {
            // Goes through the default-aware byte writer, matching Import_DisplayUnit's use of
            // ReadByteWithDefault.
            WriteByteWithDefault((byte)argN, argName);
        }

        public void Export_Double(double argN, string argName)
        {
            WriteDouble(argN, argName);
        }

        public virtual void Export_DynamicString(string argN, string argName)
        {
            WriteString(argN, argName);
        }

        /// <summary>
        /// Stored as comma-joined display names, for example "Off-grid object,No error". Because it
        /// is written by WriteString, the joined text must encode to at most 255 bytes or
        /// Convert.ToByte throws.
        /// </summary>
        public void Export_ErrorKindSet([In] ref TErrorKindSet argN, string argName)
        {
            Export_String(StringFromErrorKidnSet(argN), argName);
        }

        public void Export_FileName(string argN, string argName)
        {
            Export_String(argN, argName);
        }

        public void Export_HorizontalAlign(THorizontalAlign argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_IeeeSymbol(TIeeeSymbol argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public virtual void Export_Instruction(byte argN, string argName)
        {
            WriteByte(argN, argName);
        }

        public virtual void Export_InstructionEx(int argN, string argName)
        {
            WriteInt(argN, argName);
        }

        public void Export_LeftRightSide(TLeftRightSide argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_LineShape(TLineShape argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_LineStyle(TLineStyle argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_LongInt(int argN, string argName)
        {
            WriteInt(argN, argName);
        }

        /// <summary>
        /// Writes the display name, not the ordinal. Values missing from NoERCSymbolStrings throw
        /// KeyNotFoundException.
        /// </summary>
        public void Export_NoERCSymbol(TNoERCSymbol argN, string argName)
        {
            WriteString(NoERCSymbolStrings[argN], argName);
        }

        public void Export_ParameterKind(TParameterType argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_ParameterReadOnlyState(TParameter_ReadOnlyState argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_ParameterSetStyle(TParameterSetStyle argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_PinElectrical(TPinElectrical argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_PortArrowStyle(TPortArrowStyle argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_PortIO(TPortIO argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_PowerObjectStyle(TPowerObjectStyle argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_ReferenceZoneStyle(TSheetReferenceZoneStyle argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_RotationBy90(TRotationBy90 argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_SheetDocumentBorderStyle(TSheetDocumentBorderStyle argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_SheetOrientation(TSheetOrientation argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        /// <summary>
        /// Convert.ToInt16 throws OverflowException outside −32768..32767, unlike the unchecked
        /// cast in ExportDistanceFromTop.
        /// </summary>
        public void Export_ShortInt(int argN, string argName)
        {
            WriteShort(Convert.ToInt16(argN), argName);
        }

        public void Export_Size(TSize argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_String(string argN, string argName)
        {
            WriteString(argN, argName);
        }

        public void Export_TextHorizontalAnchor(TTextHorzAnchor argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_TextJustification(TTextJustification argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_TextVerticalAnchor(TTextVertAnchor argN, string argName)
        {
            WriteByte((byte)argN, argName);
        }

        public void Export_Binary(byte[] argN, string argName)
        {
            WriteBinary(argN, argName);
        }

        /// <summary>
        /// Single-string export is unsupported here and always throws. Only overriding subclasses
        /// provide it.
        /// </summary>
        public virtual string ExportToSingleString()
        {
            throw new Exception("Export not supported");
        }

        public TObjectId GetFileId()
        {
            return fileId;
        }

        /// <summary>
        /// Reads the whole part, then the int under argName_Frac, and reads argName_Frac1 only when
        /// _Frac is 0. A nonzero _Frac wins and counts in units of 10: whole 2 with _Frac 50,000
        /// gives (200,000 + 50,000) × 10 = 2,500,000. Otherwise whole 2 with _Frac1 500,000 gives
        /// 2,000,000 + 500,000, matching what ExportDistanceFromTop writes for 2,500,000. With both
        /// zero the result is whole × 1,000,000.
        /// </summary>
        public void ImportDistanceFromTop(ref int argN, string argName)
        {
            short num;
            ReadShort(out num, argName);
            int num2;
            ReadInt(out num2, argName + "_Frac");
            int num3 = 0;
            if (num2 == 0)
            {
                ReadInt(out num3, argName + "_Frac1");
            }

            if (num2 != 0)
            {
                argN = ((num * 100000 + num2) * 10);
                return;
            }

            if (num3 != 0)
            {
                argN = ((num * 100000 * 10 + num3));
                return;
            }

            argN = num * 100000 * 10;
        }

        public void Import_Text(ref string argN, string argName)
        {
            ReadText(out argN, argName);
        }

        /// <summary>
        /// In this class the ASCII-only read yields 0, so the result is whatever the translator
        /// maps id 0 to.
        /// </summary>
        public void Import_ASCIIOnlyFontID(ref int argN, string argName)
        {
            short temp;
            ReadShortAsciiOnly(out temp, argName);
            SchDataFontManager instance = SchDataFontManager.Instance;
            argN = instance.GetFontIDInTranslator(temp, fontIdTranslator);
        }

        /// <summary>
        /// Returns whether a value was read. On a false result, argN keeps the caller's id but is
        /// still passed through the translator, so it ends up translated either way.
        /// </summary>
        public bool Import_FontID(ref int argN, string argName)
        {
            SchDataFontManager instance = SchDataFontManager.Instance;
            short temp;
            if (ReadShort(out temp, argName))
            {
                argN = instance.GetFontIDInTranslator(temp, fontIdTranslator);
                return true;
            }
            else
            {
                argN = instance.GetFontIDInTranslator(argN, fontIdTranslator);
                return false;
            }
        }

        public void Import_Angle(ref double argN, string argName)
        {
            ReadPascalReal(out argN, argName);
        }

        public void Import_ASCIIOnlyByte(ref byte argN, string argName)
        {
            ReadByteAsciiOnly(out argN, argName);
        }

        public void Import_ASCIIOnlyColor(ref uint argN, string argName)
        {
            ReadUIntAsciiOnly(out argN, argName);
        }

        /// <summary>
        /// Both parts come from ASCII-only readers, which yield 0 here, so the coordinate is
        /// rebuilt from (0, 0).
        /// </summary>
        public void Import_ASCIIOnlyCoord(ref int argN, string argName)
        {
            short temp;
            ReadShortAsciiOnly(out temp, argName);
            int temp2;
            ReadIntAsciiOnly(out temp2, argName + "_Frac");
            argN = SchDataUtils.GetCoord_DXP2004SP1_To_DXP2004SP2(temp, temp2);
        }

        public void Import_ASCIIOnlyString(ref string argN, string argName)
        {
            ReadStringAsciiOnly(out argN, argName);
        }

        public void Import_Boolean(ref bool argN, string argName)
        {
            ReadBool(out argN, argName);
        }

        public void Import_Boolean_WithDefault(ref bool argN, string argName, bool argDefault)
        {
            ReadBoolWithDefault(out argN, argName, argDefault);
        }

        public void Import_Byte(ref byte argN, string argName)
        {
            ReadByte(out argN, argName);
        }

        public void Import_Color(ref uint argN, string argName)
        {
            ReadUInt(out argN, argName);
        }

        public void Import_ConnectorKind(ref TConnectorKind argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TConnectorKind)argN2;
        }

        public void Import_ConnectorState(ref TConnectorState argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TConnectorState)argN2;
        }

        public void Import_DisplayMode(ref byte argN, string argName)
        {
            ReadByte(out argN, argName);
        }

        /// <summary>
        /// The default is converted to a byte for ReadByteWithDefault. The base reader ignores it
        /// and reads the stored byte.
        /// </summary>
        public void Import_DisplayUnit(ref TUnit argN, string argName, TUnit argDefault)
        {
            byte temp;
            ReadByteWithDefault(out temp, argName, (byte) argDefault);
            argN = (TUnit)temp;
        }

        public void Import_Double(ref double argN, string argName)
        {
            ReadDouble(out argN, argName);
        }

        public virtual void Import_DynamicString(ref string argN, string argName)
        {
            ReadString(out argN, argName);
        }

        /// <summary>
        /// A failed string read returns InvalidString, and the caller's default is copied in. A
        /// stored string equal to that sentinel text would take the same path.
        /// </summary>
        public void Import_ErrorKindSet_WithDefault(ref TErrorKindSet argN, string argName, [In] ref TErrorKindSet argDefault)
        {
            string temp;
            ReadStringWithDefault(out temp, argName, InvalidString);
            if (temp == InvalidString)
            {
                argN = argDefault;
                return;
            }

            argN = ErrorKidnSetFromString(temp);
        }

        public void Import_FileName(ref string argN, string argName)
        {
            Import_String(ref argN, argName);
        }

        /// <summary>
        /// Always reads both the whole part and the _Frac int, even though Export_Coord writes
        /// _Frac only when it is nonzero. How a missing field reads back is decided by ReadData in
        /// the subclass.
        /// </summary>
        public virtual void Import_Coord(ref int argN, string argName)
        {
            short temp;
            ReadShort(out temp, argName);
            int temp2;
            ReadInt(out temp2, argName + "_Frac");
            argN = SchDataUtils.GetCoord_DXP2004SP1_To_DXP2004SP2(temp, temp2);
        }

        /// <summary>
        /// argN is set to the default first. If argName is absent from the parameter table, the
        /// method returns without reading, so the result depends on what the subclass has loaded
        /// through SetParameter.
        /// </summary>
        public void Import_Coord_WithDefault(out int argN, string argName, int argDefault)
        {
            argN = argDefault;
            string temp;
            if (!GetParameter(argName, out temp))
            {
                return;
            }

            short temp2;
            ReadShort(out temp2, argName);
            int temp3;
            ReadInt(out temp3, argName + "_Frac");
            argN = SchDataUtils.GetCoord_DXP2004SP1_To_DXP2004SP2(temp2, temp3);
        }

        public void Import_HorizontalAlign(ref THorizontalAlign argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (THorizontalAlign)argN2;
        }

        public void Import_IeeeSymbol(ref TIeeeSymbol argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TIeeeSymbol)argN2;
        }

        public virtual void Import_Instruction(ref byte argN, string argName)
        {
            ReadByte(out argN, argName);
        }

        public virtual void Import_InstructionEx(ref int argN, string argName)
        {
            ReadInt(out argN, argName);
        }

        /// <summary>
        /// Base version reads nothing and reports −1.
        /// </summary>
        public virtual void Peek_Instruction(ref int argN, string argName)
        {
            argN = -1;
        }

        public void Import_LeftRightSide(ref TLeftRightSide argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TLeftRightSide)argN2;
        }

        public void Import_LineShape(ref TLineShape argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TLineShape)argN2;
        }

        /// <summary>
        /// Bytes are unsigned, so only the upper bound needs checking. Anything above the enum's
        /// maximum becomes its minimum instead of an undefined enum value.
        /// </summary>
        public void Import_LineStyle(ref TLineStyle argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            if (argN2 > lineStyleEnumHelper.Max)
            {
                argN = (TLineStyle)lineStyleEnumHelper.Min;
                return;
            }

            argN = (TLineStyle)argN2;
        }

        public void Import_LongInt(ref int argN, string argName)
        {
            ReadInt(out argN, argName);
        }

        /// <summary>
        /// Reverse lookup by exact, case-sensitive string. When nothing matches, FirstOrDefault
        /// returns a pair whose Value is null, and argN keeps its incoming value.
        /// </summary>
        public void Import_NoERCSymbol(ref TNoERCSymbol argN, string argName)
        {
            string temp;
            ReadString(out temp, argName);

            var keyValue = NoERCSymbolStrings.FirstOrDefault(f => f.Value == temp);
            if (!string.IsNullOrEmpty(keyValue.Value))
            {
                argN = keyValue.Key;
            }
        }

        public void Import_ParameterKind(ref TParameterType argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TParameterType)argN2;
        }

        public void Import_ParameterReadOnlyState(ref TParameter_ReadOnlyState argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TParameter_ReadOnlyState)argN2;
        }

        public void Import_ParameterSetStyle(ref TParameterSetStyle argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TParameterSetStyle)argN2;
        }

        /// <summary>
        /// A byte above the enum's maximum becomes eElectricIO instead of an undefined value.
        /// </summary>
        public void Import_PinElectrical(ref TPinElectrical argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            if (argN2 > pinElectricalEnumHelper.Max)
            {
                argN = TPinElectrical.eElectricIO;
                return;
            }

            argN = (TPinElectrical)argN2;
        }

        public void Import_PortArrowStyle(ref TPortArrowStyle argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TPortArrowStyle)argN2;
        }

        public void Import_PortIO(ref TPortIO argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TPortIO)argN2;
        }

        public void Import_PowerObjectStyle(ref TPowerObjectStyle argN, string argName)
        {
            byte temp;
            ReadByte(out temp, argName);
            argN = (TPowerObjectStyle)temp;
        }

        public void Import_ReferenceZoneStyle(ref TSheetReferenceZoneStyle argN, string argName, TSheetReferenceZoneStyle argDefault)
        {
            byte argN2;
            ReadByteWithDefault(out argN2, argName, (byte) argDefault);
            argN = (TSheetReferenceZoneStyle)argN2;
        }

        public void Import_RotationBy90(ref TRotationBy90 argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TRotationBy90)argN2;
        }

        public void Import_SheetDocumentBorderStyle(ref TSheetDocumentBorderStyle argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TSheetDocumentBorderStyle)argN2;
        }

        public void Import_SheetOrientation(ref TSheetOrientation argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TSheetOrientation)argN2;
        }

        /// <summary>
        /// The short is sign-extended into the int, so negative values written by Export_ShortInt
        /// survive the round trip.
        /// </summary>
        public void Import_ShortInt(ref int argN, string argName)
        {
            short temp;
            ReadShort(out temp, argName);
            argN = temp;
        }

        public void Import_Size(ref TSize argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TSize)argN2;
        }

        public void Import_String(ref string argN, string argName)
        {
            ReadString(out argN, argName);
        }

        /// <summary>
        /// Identical to Import_String here. Being virtual, it lets a subclass treat spaces
        /// differently.
        /// </summary>
        public virtual void Import_StringWithSpaces(ref string argN, string argName)
        {
            ReadString(out argN, argName);
        }

        /// <summary>
        /// A failed read yields argDefault, because ReadStringWithDefault catches every exception.
        /// </summary>
        public void Import_String_WithDefault(ref string argN, string argName, string argDefault)
        {
            ReadStringWithDefault(out argN, argName, argDefault);
        }

        public void Import_TextHorizontalAnchor(ref TTextHorzAnchor argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TTextHorzAnchor)argN2;
        }

        public void Import_TextJustification(ref TTextJustification argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TTextJustification)argN2;
        }

        public void Import_TextVerticalAnchor(ref TTextVertAnchor argN, string argName)
        {
            byte argN2;
            ReadByte(out argN2, argName);
            argN = (TTextVertAnchor)argN2;
        }

        public void Import_Binary(out byte[] argN, string argName)
        {
            ReadBinary(out argN, argName);
        }

        /// <summary>
        /// Unsupported here and always throws.
        /// </summary>
        public virtual void Import_FullLine(out string argData, string argName)
        {
            throw new Exception("Import full line not supported");
        }

        /// <summary>
        /// Nothing is buffered in this class, so there is nothing to flush.
        /// </summary>
        public virtual void Flush()
        {
        }

        /// <summary>
        /// Shared size check for every primitive. It throws ApplicationException, the only
        /// exception type ReadStringWithDefault expects to see from a short read, though it catches
        /// everything.
        /// </summary>
        protected void Assert(bool condition, string error = "Error Reading/Writing")
        {
            if (!condition)
            {
                throw new System.ApplicationException(error);
            }
        }

        /// <summary>
        /// Joins the display name of each kind in the order set.GetValues returns them. A kind
        /// without an entry throws KeyNotFoundException.
        /// </summary>
        protected string StringFromErrorKidnSet(TErrorKindSet set)
        {
            return string.Join(",", set.GetValues().Select(s => ErrorKindStrings[s]));
        }

        /// <summary>
        /// Tests every TErrorKind value in the order Enum.GetValues yields and keeps those whose
        /// display name occurs anywhere in data. Matching uses Contains over the whole text rather
        /// than splitting on the commas written by StringFromErrorKidnSet. Empty text yields an
        /// empty set.
        /// </summary>
        protected TErrorKindSet ErrorKidnSetFromString(string data)
        {
            List<TErrorKind> kinds = new List<TErrorKind>();
            foreach (TErrorKind value in Enum.GetValues(typeof(TErrorKind)))
            {
                var str = ErrorKindStrings[value];

                if (data.Contains(str))
                {
                    kinds.Add(value);
                }
            }

            return new TErrorKindSet(kinds.ToArray());
        }

        public void SetBreakLongLines(bool argValue)
        {
            breakLongLines = argValue;
        }

        public void SetIsBOC(bool argValue)
        {
            isBoc = argValue;
        }

        public void SetUseMBCS(bool argValue)
        {
            useMBCS = argValue;
        }

        public bool GetBreakLongLines()
        {
            return breakLongLines;
        }

        public bool GetIsBOC()
        {
            return isBoc;
        }

        public bool GetUseMBCS()
        {
            return useMBCS;
        }

        /// <summary>
        /// Looks up a parameter after trimming the name. When found, the value goes through
        /// StrUtils.ProcessMBCSString if mbcs is 1 or the useMBCS flag is set. With the default −1,
        /// only the flag decides. Returns false and leaves value null when the name is absent.
        /// </summary>
        protected bool GetParameter(string name, out string value, int mbcs = -1)
        {
            string safeName = NeedTrim(name) ? name.Trim() : name;
            if (!parameters.TryGetValue(safeName, out value))
            {
                return false;
            }

            if (mbcs == 1 || useMBCS)
            {
                value = StrUtils.ProcessMBCSString(value);
            }

            return true;
        }

        /// <summary>
        /// Cheap check that avoids allocating a trimmed copy in the common case. Only a leading or
        /// trailing space triggers it, but string.Trim then strips all surrounding whitespace, so
        /// "a\t" is not trimmed while " a\t" becomes "a". An empty name returns false.
        /// </summary>
        private bool NeedTrim(string name)
        {
            return name.Length > 0 && (name[0] == ' ' || name[name.Length - 1] == ' ');
        }

        /// <summary>
        /// Clears both collections together so the order list never refers to names missing from
        /// the dictionary.
        /// </summary>
        protected void ClearParameters()
        {
            parameters.Clear();
            parametersOrder.Clear();
        }

        /// <summary>
        /// The first value for a name wins. A later call with the same trimmed, comparer-equal name
        /// returns early and changes nothing. The value is escaped before storage, and the name is
        /// appended to the order list in the same step so both stay aligned.
        /// </summary>
        protected void SetParameter(string name, string value, bool keepUnchanged = false)
        {
            string safeName = NeedTrim(name) ? name.Trim() : name;
            if (parameters.ContainsKey(safeName))
            {
                return;
            }

            var safeValue = GetSafeParamValue(value, keepUnchanged);
            parametersOrder.Add(safeName);
            parameters.Add(safeName, safeValue);
        }

        /// <summary>
        /// Builds a ParamList over the ordered names and values and lets it produce the raw bytes.
        /// It differs from GetParamsAsList only in the third constructor argument.
        /// </summary>
        protected byte[] GetParamsAsBytes(bool doubleEscape, bool addNullTerminatedChar, bool deleteNewLineChars)
        {
            ParamList paramList = new ParamList(parametersOrder, parameters, false);
            return paramList.ToRawString(doubleEscape, addNullTerminatedChar, deleteNewLineChars);
        }

        protected ParamList GetParamsAsList()
        {
            return new ParamList(parametersOrder, parameters, true);
        }

        /// <summary>
        /// Escapes a value before storage. Each '|' becomes '¦', and each U+008E is doubled unless
        /// keepUnchanged is set. Null or empty values become string.Empty.
        /// </summary>
        protected string GetSafeParamValue(string value, bool keepUnchanged)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            string res = value;

            // Position in res used for edits. It advances once per source character and once per inserted character.
            int correction = 0;
            // Worked trace for "a|b" + U+008E + "c": position 1 gets '¦'. At i=3 a second U+008E
            // is inserted at 3, and correction steps to 4 and then 5. At i=4, correction is 5,
            // which is where 'c' now sits.
            for (int i = 0; i < value.Length; i++, correction++)
            {
                switch (value[i])
                {
                    // A replacement keeps the length, so correction moves in step with i.
                    case '|':
                        ReplaceChar(ref res, correction, '¦');
                        break;
                    // Inserting shifts the rest of res right by one. The extra increment keeps
                    // correction aligned with the next source character.
                    case '\u008E':
                        if (!keepUnchanged)
                        {
                            InsertChar(ref res, correction, '\u008E');
                            correction++;
                        }
                        break;
                }
            }

            return res;
        }

        /// <summary>
        /// Copies the whole string into a StringBuilder for a one-character edit. index must be
        /// within the string.
        /// </summary>
        protected void ReplaceChar(ref string str, int index, char newChar)
        {
            StringBuilder sb = new StringBuilder(str);
            sb[index] = newChar;
            str = sb.ToString();
        }

        /// <summary>
        /// Inserts before index. index may equal the length, which appends.
        /// </summary>
        protected void InsertChar(ref string str, int index, char newChar)
        {
            StringBuilder sb = new StringBuilder(str);
            sb.Insert(index, newChar);
            str = sb.ToString();
        }

        /// <summary>
        /// Does anything only when the runtime type implements IDisposable. In that case it
        /// suppresses finalization and then calls Dispose.
        /// </summary>
        public void DoFinalize()
        {
            if (this is IDisposable)
            {
                GC.SuppressFinalize(this);
                (this as IDisposable).Dispose();
            }
        }

        /// <summary>
        /// Goes to the parameter table rather than WriteData, so it produces no binary bytes.
        /// Because SetParameter keeps the first value, a second export under the same name is
        /// dropped.
        /// </summary>
        public virtual void Export_ASCIIOnlyDouble(double value, string name)
        {
            SetParameter(name, StrUtils.DelayToString(value));
        }

        /// <summary>
        /// Reads from the parameter table and parses with StrUtils.TryParseExponent. A missing name
        /// or unparsable text sets the value to 0 instead of keeping the caller's value.
        /// </summary>
        public virtual void Import_ASCIIOnlyDouble(ref double value, string name)
        {
            string text;
            double parsed;
            if (GetParameter(name, out text) && StrUtils.TryParseExponent(text, out parsed))
            {
                value = parsed;
                return;
            }

            value = 0d;
        }
    }
}
