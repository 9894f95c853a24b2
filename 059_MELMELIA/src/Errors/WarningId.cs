/*
 * WarningId defines a fixed catalogue of warning kinds as static instances. Each one carries a
 * number, a name, a message format with numbered placeholders, the screens it relates to and an
 * IsCode flag. Code elsewhere picks an instance and supplies an argument array for its
 * placeholders. TranslateMessageArgs rewrites that array first for the entries that declare
 * optional arguments, and returns it untouched for the rest. The explicit int conversion yields
 * Number and ToString yields Name, so the same instance can be shown as a code or as a label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
    /// <summary>
    /// Sealed with an internal constructor, so no outside assembly can derive from it or create new
    /// instances, and the static members below make up the set callers see.
    /// </summary>
    public sealed class WarningId
    {
        /// <summary>
        /// None is a static readonly field, while every other entry is a get-only static property.
        /// It has number 0, an empty screen list and no optional arguments.
        /// </summary>
        public static readonly WarningId None = new WarningId(0, "", "", new ScreenId[] { }, false);
        /// <summary>
        /// The positional arguments are number, name, format, screens and IsCode. Numbers ascend
        /// with gaps (1, 3, 5, 6 and so on), so Number cannot serve as an index into this list.
        /// </summary>
        public static WarningId GroundNetConstant1 { get; } = new WarningId(1, "GroundNetConstant1", "Cannot set net '{0}' to be constant High - net is classified as a ground net", new ScreenId[] { ScreenId.ConstantPins, ScreenId.CategoriseDevices, ScreenId.PowerNets }, false);
        public static WarningId PowerNetConstant0 { get; } = new WarningId(3, "PowerNetConstant0", "Cannot set net '{0}' to be constant Low - net is classified as a power net", new ScreenId[] { ScreenId.ConstantPins, ScreenId.CategoriseDevices, ScreenId.PowerNets }, false);
        public static WarningId BufferNetConstantInput { get; } = new WarningId(5, "BufferNetConstantInput", "Setting net '{0}' as an input, but net contains buffer pin {1}.{2}", new ScreenId[] { ScreenId.ConstantPins }, false);
        public static WarningId ConstantNetInaccessible { get; } = new WarningId(6, "ConstantNetInaccessible", "Cannot drive net '{0}' to constant {1}: net cannot be driven from any JTAG devices", new ScreenId[] { ScreenId.ConstantPins, ScreenId.CategoriseDevices }, false);
        public static WarningId ConstantNetConflict { get; } = new WarningId(7, "ConstantNetConflict", "Multiple constant values specified for net {0} - will choose {1}", new ScreenId[] { ScreenId.ConstantPins }, false);
        public static WarningId ConstantPinMultipleValues { get; } = new WarningId(9, "ConstantPinMultipleValues", "Pin {0} is set to multiple constant values - it will be set to {1}", new ScreenId[] { ScreenId.ConstantPins }, false);
        /// <summary>
        /// An empty ScreenId array gives a Screens list with zero items rather than null.
        /// </summary>
        public static WarningId ConstantPinNotFound { get; } = new WarningId(10, "ConstantPinNotFound", "Pin {0} on bus {1} does not exist on {2}", new ScreenId[] { }, false);
        /// <summary>
        /// The format has no placeholders, so any arguments supplied for it have nothing to fill.
        /// </summary>
        public static WarningId CommonControlConflict { get; } = new WarningId(11, "CommonControlConflict", "Common control being set to conflicting values. Control cell applies to:", new ScreenId[] { }, false);
        public static WarningId InternalPullConflict { get; } = new WarningId(12, "InternalPullConflict", "Net {0} has pins with conflicting internal pull values. Pin {1} has value {2} whilst pin {3} has value {4}. Internal pulls will not be tested on this net.", new ScreenId[] { }, false);
        public static WarningId CoupledNetToPowerGround { get; } = new WarningId(13, "CoupledNetToPowerGround", "Coupling connector couples net to power or ground {0}: consider categorising the coupling as an Ignore device", new ScreenId[] { ScreenId.CategoriseDevices }, false);
        public static WarningId TerminatedToNonTermRefNet { get; } = new WarningId(14, "TerminatedToNonTermRefNet", "Bias termination connector {0} is not attached to a termination voltage net", new ScreenId[] { ScreenId.PowerNets }, false);
        public static WarningId UnbalancedTermination { get; } = new WarningId(15, "UnbalancedTermination", "Net {0} is terminated to termination reference net {1} but also grouped differentially (via pin {2}) with net {3}, which is not terminated to {4}", new ScreenId[] { ScreenId.PowerNets }, false);
        public static WarningId MultipleTermRefConnections { get; } = new WarningId(16, "MultipleTermRefConnections", "Net {0} is terminated more than once - the net is terminated to termination reference net(s): {1}", new ScreenId[] { ScreenId.PowerNets }, false);
        public static WarningId DefaultDeviceError { get; } = new WarningId(20, "DefaultDeviceError", "Unable to use {0} to drive {1}: {2}", new ScreenId[] { ScreenId.CategoriseDevices }, false);
        public static WarningId DefaultDeviceConflict { get; } = new WarningId(21, "DefaultDeviceConflict", "Driver Conflict: net {0} connects {1} and {2}, which have different JTAG devices set - {3} will be used.", new ScreenId[] { ScreenId.CategoriseDevices }, false);
        public static WarningId BufferPinsConflict { get; } = new WarningId(22, "BufferPinsConflict", "Conflict found on net {0}: pin {1} of {2} and pin {3} of {4} are both output-only pins", new ScreenId[] { }, false);
        public static WarningId DefaultDeviceInaccessible { get; } = new WarningId(23, "DefaultDeviceInaccessible", "{0} is not accessible from {1}: using {2} instead", new ScreenId[] { ScreenId.CategoriseDevices }, false);
        public static WarningId DefaultDeviceInaccessibleMultiple { get; } = new WarningId(24, "DefaultDeviceInaccessibleMultiple", "The following pins are not accessible from {0}: using {1} instead:", new ScreenId[] { ScreenId.CategoriseDevices }, false);
        /// <summary>
        /// This is the first entry here whose last argument is true, setting IsCode. The two pin
        /// entries below share the same five-placeholder shape.
        /// </summary>
        public static WarningId PinNotWriteable { get; } = new WarningId(25, "PinNotWriteable", "Cannot write to pin {0} (bit {1} of bus {2}) on {3}: {4}", new ScreenId[] { }, true);
        public static WarningId PinNotReadable { get; } = new WarningId(26, "PinNotReadable", "Cannot read pin {0} (bit {1} of bus {2}) on {3}: {4}", new ScreenId[] { }, true);
        public static WarningId JtagPinNotReadable { get; } = new WarningId(28, "JtagPinNotReadable", "Cannot read the {0} pin; it is not defined in the pinmap", new ScreenId[] { ScreenId.PinMapping }, true);
        public static WarningId DefaultDeviceIsDeprecated { get; } = new WarningId(29, "DefaultDeviceIsDeprecated", "The test device {0} is configured to use the JTAG device {1}, which is a deprecated feature", new ScreenId[] { ScreenId.CategoriseDevices }, false);
        public static WarningId SuggestPdd { get; } = new WarningId(30, "SuggestPdd", "Connecting two pins on ignored device {0}: use a PDD file instead", new ScreenId[] { ScreenId.Connections }, false);
        public static WarningId ConnectPinNotFound { get; } = new WarningId(31, "ConnectPinNotFound", "Unable to connect {0}.{1} and {2}.{3}: {4}", new ScreenId[] { ScreenId.Connections }, false);
        public static WarningId TmsNotConnected { get; } = new WarningId(32, "TmsNotConnected", "TMS pin {0} is not connected to the same net as TMS pin {1}", new ScreenId[] { ScreenId.JTAGChain }, false);
        public static WarningId TckNotConnected { get; } = new WarningId(33, "TckNotConnected", "TCK pin {0} is not connected to the same net as TCK pin {1}", new ScreenId[] { ScreenId.JTAGChain }, false);
        public static WarningId ConnectDevicesMismatch { get; } = new WarningId(34, "ConnectDevicesMismatch", "There was a mismatch in the pins on {0} and {1} while connecting them together", new ScreenId[] { ScreenId.Connections }, false);
        public static WarningId PullBetweenPowerNets { get; } = new WarningId(36, "PullBetweenPowerNets", "Pull Resistor {0} joins 2 Power nets: {1}, {2}", new ScreenId[] { ScreenId.CategoriseDevices }, false);
        public static WarningId PullBetweenGroundNets { get; } = new WarningId(37, "PullBetweenGroundNets", "Pull Resistor {0} joins 2 Ground nets: {1}, {2}", new ScreenId[] { ScreenId.CategoriseDevices }, false);
        public static WarningId PullBetweenPowerAndGround { get; } = new WarningId(38, "PullBetweenPowerAndGround", "Pull Resistor {0} joins Power net: {1} to Ground net {2}", new ScreenId[] { ScreenId.CategoriseDevices }, false);
        public static WarningId CompliancePinNotEnforced { get; } = new WarningId(39, "CompliancePinNotEnforced", "Pin {0} has a compliance value of {1}, but is not shorted or pulled to {2}", new ScreenId[] { }, false);
        public static WarningId TapNotConnectedToXjlink { get; } = new WarningId(40, "TapNotConnectedToXjlink", "{0} connection: {1} pin {2} is not connected to the {3} pin on the XJLink", new ScreenId[] { ScreenId.Connections }, false);
        public static WarningId XJLinkNotConnectedToGround { get; } = new WarningId(41, "XJLinkNotConnectedToGround", "{0} connection: There doesn't appear to be a connection from a ground pin on the XJLink to a ground net on the board. This could cause hardware to become damaged.", new ScreenId[] { ScreenId.Connections }, false);
        public static WarningId JtagDeviceNotInChain { get; } = new WarningId(42, "JtagDeviceNotInChain", "JTAG device {0} is not part of any JTAG chain", new ScreenId[] { ScreenId.JTAGChain }, false);
        /// <summary>
        /// A format of just {0} means the whole message text arrives as the single argument.
        /// BsdlDesignWarning and BsdlGeneral are built the same way.
        /// </summary>
        public static WarningId PreambleDeprecated { get; } = new WarningId(49, "PreambleDeprecated", "{0}", new ScreenId[] { }, false);
        public static WarningId XJEaseDeprecated { get; } = new WarningId(50, "XJEaseDeprecated", "{0}", new ScreenId[] { }, true);
        public static WarningId IntegerOverflow { get; } = new WarningId(51, "IntegerOverflow", "Possible overflow in assignment", new ScreenId[] { }, true);
        public static WarningId DifferingWidths { get; } = new WarningId(52, "DifferingWidths", "Differing widths in SET assignment", new ScreenId[] { }, true);
        public static WarningId GlobalInDeviceFile { get; } = new WarningId(53, "GlobalInDeviceFile", "Globals in device files are not supported", new ScreenId[] { }, true);
        public static WarningId InvalidFormatString { get; } = new WarningId(54, "InvalidFormatString", "Format string was invalid: {0}", new ScreenId[] { }, true);
        public static WarningId SvfStaplResetInTrst { get; } = new WarningId(55, "SvfStaplResetInTrst", "The SVF_RESET and STAPL_RESET flags are ignored when inside a test reset sequence", new ScreenId[] { }, true);
        public static WarningId ConstFunction { get; } = new WarningId(56, "ConstFunction", "CONST is not valid on a function declaration and will be ignored", new ScreenId[] { }, true);
        public static WarningId InvalidPinNameOnJtagDevice { get; } = new WarningId(57, "InvalidPinNameOnJtagDevice", "Invalid pin name {0} on component {1} ({2})", new ScreenId[] { }, true);
        public static WarningId ZeroWidthInteger { get; } = new WarningId(58, "ZeroWidthInteger", "Integer variable declared with zero width", new ScreenId[] { }, true);
        public static WarningId NonConstantAssignmentExpression { get; } = new WarningId(61, "NonConstantAssignmentExpression", "Assignment expression uses a non-constant variable, {0}", new ScreenId[] { }, true);
        public static WarningId LogicPinNotFound { get; } = new WarningId(70, "LogicPinNotFound", "{0} {1} in gate with pins {2} on Logic Device {3} not found in the netlist - logic gate has not been created", new ScreenId[] { ScreenId.LogicFiles }, false);
        public static WarningId LogicGateNotFound { get; } = new WarningId(71, "LogicGateNotFound", "Logic gate on {0} (pins {1}) specified in file  has none of its pins present in the netlist", new ScreenId[] { ScreenId.LogicFiles }, false);
        public static WarningId BsdlDesignWarning { get; } = new WarningId(80, "BsdlDesignWarning", "{0}", new ScreenId[] { }, true);
        public static WarningId NoDefaultFootprint { get; } = new WarningId(81, "NoDefaultFootprint", "The BSDL file does not specify a default footprint to use and no footprint has been specified: defaulting to the first footprint in the BSDL file: {0}", new ScreenId[] { }, true);
        public static WarningId DefaultFootprintNotFound { get; } = new WarningId(82, "DefaultFootprintNotFound", "The default footprint specified in the BSDL file was not found: using {0} instead", new ScreenId[] { }, true);
        public static WarningId BsdlUnreferencedPins { get; } = new WarningId(83, "BsdlUnreferencedPins", "The BSDL file for component {0} contained {1} extra pins not referenced in the netlist. This may indicate a problem with the BSDL file. Please refer to \"BSDL Files\" in the \"Project Setup\" section of the troubleshooting guide for more details.", new ScreenId[] { }, true);
        public static WarningId BsdlGeneral { get; } = new WarningId(85, "BsdlGeneral", "{0}", new ScreenId[] { }, true);
        public static WarningId MixedPinTypeOnDevice { get; } = new WarningId(86, "MixedPinTypeOnDevice", "{0} contains both numeric and alphanumeric pin names: the device will be treated as a {1} device, and pins of any other type will be ignored", new ScreenId[] { }, true);
        /// <summary>
        /// The optional-argument array has six slots, one for each placeholder {0} to {5}. Only
        /// slot 1 is set, and {1} sits directly after "signal" with no space before it. That slot's
        /// OptionalErrorArgument is built from the strings " on chain '" and "'", and the null
        /// slots pass their arguments through unchanged.
        /// </summary>
        public static WarningId TdiNotTerminatedCorrectly { get; } = new WarningId(90, "TdiNotTerminatedCorrectly", "{0} signal{1} pulled to power by {2} with value of {3}. Recommended value is between {4} and {5}.", new ScreenId[] { }, false, new OptionalErrorArgument[] { null, new OptionalErrorArgument(" on chain '", "'"), null, null, null, null });
        /// <summary>
        /// This entry has seven placeholders, {0} to {6}, so its array has seven slots. Only slot 1
        /// holds an OptionalErrorArgument, matching the {1} that follows "signal" with no space.
        /// </summary>
        public static WarningId TmsNotTerminatedCorrectly { get; } = new WarningId(91, "TmsNotTerminatedCorrectly", "{0} signal{1} pulled to {2} by {3} with value of {4}. Recommended value is between {5} and {6}.", new ScreenId[] { }, false, new OptionalErrorArgument[] { null, new OptionalErrorArgument(" on chain '", "'"), null, null, null, null, null });
        /// <summary>
        /// Here the optional slot is 0, because the chain placeholder {0} comes right after "TDO
        /// signal". The other five slots pass through unchanged.
        /// </summary>
        public static WarningId TdoSeriesResistorWrongValue { get; } = new WarningId(92, "TdoSeriesResistorWrongValue", "TDO signal{0} has series resistor {1} with value of {2} to TDO pin of device {3}. Recommended value is between {4} and {5}.", new ScreenId[] { }, false, new OptionalErrorArgument[] { new OptionalErrorArgument(" on chain '", "'"), null, null, null, null, null });
        /// <summary>
        /// This entry has six placeholders but no optional-argument array, so TranslateMessageArgs
        /// returns its arguments as given and does not check how many there are.
        /// </summary>
        public static WarningId TckTerminationResistorOnlyWrongValue { get; } = new WarningId(93, "TckTerminationResistorOnlyWrongValue", "TCK signal on net {0} has one or more resistors to ground with a total value of {1}. Recommendation is either a resistor to ground with a value between {2} and {3} or a {4} resistor in series with a {5} capacitor to ground.", new ScreenId[] { }, false);
        public static WarningId TckTerminationResistorWithCapWrongValue { get; } = new WarningId(94, "TckTerminationResistorWithCapWrongValue", "TCK signal on net {0} has resistor {1} with value of {2}. Recommended value is a {3} resistor in series with a capacitor to ground.", new ScreenId[] { }, false);
        public static WarningId TckTerminationCapacitorWrongValue { get; } = new WarningId(95, "TckTerminationCapacitorWrongValue", "TCK signal on net {0} has capacitor {1} to ground with value of {2}. Recommended value is {3}.", new ScreenId[] { }, false);
        /// <summary>
        /// The optional slot is 2, since {2} directly follows {1} in the format.
        /// TmsTerminationUnknownValue below uses the same five-slot layout.
        /// </summary>
        public static WarningId TdiTerminationUnknownValue { get; } = new WarningId(97, "TdiTerminationUnknownValue", "Unable to determine the value of pull resistor {0} on {1}{2}. Check it is between the recommended values of {3} and {4}.", new ScreenId[] { }, false, new OptionalErrorArgument[] { null, null, new OptionalErrorArgument(" on chain '", "'"), null, null });
        public static WarningId TmsTerminationUnknownValue { get; } = new WarningId(98, "TmsTerminationUnknownValue", "Unable to determine the value of pull resistor {0} on {1}{2}. Check it is between the recommended values of {3} and {4}.", new ScreenId[] { }, false, new OptionalErrorArgument[] { null, null, new OptionalErrorArgument(" on chain '", "'"), null, null });
        /// <summary>
        /// The array has four slots for {0} to {3}, and slot 1 is optional because {1} directly
        /// follows {0}.
        /// </summary>
        public static WarningId TdoSeriesResistorUnknownValue { get; } = new WarningId(99, "TdoSeriesResistorUnknownValue", "Unable to determine the value of TDO series resistor {0}{1}. Check it is between the recommended values of {2} and {3}.", new ScreenId[] { }, false, new OptionalErrorArgument[] { null, new OptionalErrorArgument(" on chain '", "'"), null, null });
        public static WarningId TckFrequencyTooHigh { get; } = new WarningId(100, "TckFrequencyTooHigh", "The TCK frequency specified is greater than the recommended frequency of at least one component", new ScreenId[] { ScreenId.JTAGChain }, false);
        public static WarningId TckFrequencyErrorInTrst { get; } = new WarningId(101, "TckFrequencyErrorInTrst", "Error ignored while setting TCK frequency in the test reset sequence", new ScreenId[] { }, false);
        public static WarningId TestPointParseFailed { get; } = new WarningId(102, "TestPointParseFailed", "Test point not parsed - invalid value in {0} column", new ScreenId[] { }, false);
        public static WarningId IctPowerNetConflict { get; } = new WarningId(103, "IctPowerNetConflict", "Net {0} defined as {1} in {2} has been categorised as {3}", new ScreenId[] { ScreenId.Boards, ScreenId.PowerNets }, false);
        public static WarningId IctDeviceTypeConflict { get; } = new WarningId(104, "IctDeviceTypeConflict", "{0} is marked as {1} in {2} but is categorised as {3} in the project", new ScreenId[] { ScreenId.Boards, ScreenId.CategoriseDevices }, false);
        public static WarningId PossibleVoltageDomainMiscategorisation { get; } = new WarningId(105, "PossibleVoltageDomainMiscategorisation", "All voltage domains in {0} are the same. Please check that this is the correct voltage domain for all test points accessed through the external hardware.", new ScreenId[] { ScreenId.Boards }, false);
        public static WarningId IctTestPointTypeNotSupported { get; } = new WarningId(107, "IctTestPointTypeNotSupported", "{0} contains {1} test points which are not supported. {2}", new ScreenId[] { ScreenId.Boards }, false);
        public static WarningId IctTestPointPriorityDuplicateEntry { get; } = new WarningId(108, "IctTestPointPriorityDuplicateEntry", "{0} contains multiple definitions of the test point priority of pad shape {1}", new ScreenId[] { ScreenId.Boards }, false);
        public static WarningId UnableToDriveDefault { get; } = new WarningId(109, "UnableToDriveDefault", "Unable to drive default value of {0} for {1} on net {2}", new ScreenId[] { }, true);
        public static WarningId UnableToDisableForDefault { get; } = new WarningId(110, "UnableToDisableForDefault", "Unable to set {0} on net {1} as Input as drivers cannot be disabled", new ScreenId[] { }, true);
        public static WarningId UnableToDriveDefaultInProfile { get; } = new WarningId(111, "UnableToDriveDefaultInProfile", "Unable to drive default value of {0} for {1} on net {2}. This value has still been added to the safe bitstream and will be applied if possible following active profile or subchain changes.", new ScreenId[] { }, true);
        public static WarningId UnableToDisableForDefaultInProfile { get; } = new WarningId(112, "UnableToDisableForDefaultInProfile", "Unable to set {0} on net {1} as Input as drivers cannot be disabled. This value has still been added to the safe bitstream and will be applied if possible following active profile or subchain changes.", new ScreenId[] { }, true);
        public static WarningId SetDefaultOverrideNotSupported { get; } = new WarningId(113, "SetDefaultOverrideNotSupported", "SET_DEFAULT_OVERRIDE is not supported for XJAnalyser of Debug Connection Test. Any overrides set during the TRST reset sequence or board initialisation function will not persist past the scope of the executing function.", new ScreenId[] { }, false);
        public static WarningId MissingCircuitTestDeviceTags { get; } = new WarningId(130, "MissingCircuitTestDeviceTags", "There are no devices tagged for the circuit function test {0}. The Test Coverage Summary report will not report any coverage from this test.", new ScreenId[] { ScreenId.CircuitCodeFiles }, true);
        public static WarningId UnresolvedDeviceTagsOnCircuitTestFunction { get; } = new WarningId(131, "UnresolvedDeviceTagsOnCircuitTestFunction", "The tagged device {0} for test function {1} could not be resolved. No test coverage will be reported for the device from this test.", new ScreenId[] { ScreenId.CircuitCodeFiles }, true);
        public static WarningId TestDeviceWithNoFunctionsInTestList { get; } = new WarningId(140, "TestDeviceWithNoFunctionsInTestList", "{0} is categorised as Test but does not appear in test list", new ScreenId[] { }, false);
        public static WarningId InvalidDocTagValue { get; } = new WarningId(160, "InvalidDocTagValue", "The value \"{0}\" specified for tag {1} is invalid. {2}", new ScreenId[] { }, true);
        public static WarningId UnrecognisedDocTag { get; } = new WarningId(161, "UnrecognisedDocTag", "The tag {0} is not a recognised XJEaseDoc tag.", new ScreenId[] { }, true);
        public static WarningId InvalidDocTagContext { get; } = new WarningId(162, "InvalidDocTagContext", "The tag {0} cannot be used in this context. {1}", new ScreenId[] { }, true);
        public static WarningId TooFewDocTagArguments { get; } = new WarningId(163, "TooFewDocTagArguments", "The tag {0} requires at least {1} argument(s).", new ScreenId[] { }, true);
        public static WarningId TooManyDocTagArguments { get; } = new WarningId(164, "TooManyDocTagArguments", "The tag {0} requires at most {1} argument(s).", new ScreenId[] { }, true);
        public static WarningId TooFewDocTagInstances { get; } = new WarningId(165, "TooFewDocTagInstances", "In this context the tag {0} must be specified at least {1} time(s).", new ScreenId[] { }, true);
        public static WarningId TooManyDocTagInstances { get; } = new WarningId(166, "TooManyDocTagInstances", "In this context the tag {0} may only be specified at most {1} time(s).", new ScreenId[] { }, true);
        public static WarningId TdiIndirectlyDrivenByProfile { get; } = new WarningId(200, "TdiIndirectlyDrivenByProfile", "{0} indirectly driven by profile {1}", new ScreenId[] { }, false);
        /// <summary>
        /// TooManyWarnings has the highest number shown, 999, and no placeholders.
        /// </summary>
        public static WarningId TooManyWarnings { get; } = new WarningId(999, "TooManyWarnings", "Too many warnings to display. Clear some warnings to see more.", new ScreenId[] { }, false);

        /// <summary>
        /// This is null for most entries. When it is set, it holds one slot per message argument,
        /// and a null slot means that argument is used as given.
        /// </summary>
        private readonly OptionalErrorArgument[] m_optionalArgs;

        /// <summary>
        /// Number is the value the explicit int conversion returns.
        /// </summary>
        public int Number { get; }
        /// <summary>
        /// Name is the value ToString returns.
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// MessageFormat holds numbered placeholders, and the argument array supplied with this
        /// warning fills them by position.
        /// </summary>
        public string MessageFormat { get; }
        /// <summary>
        /// These are the screens given at construction. The list may be empty, as it is for many
        /// entries.
        /// </summary>
        public IReadOnlyList<ScreenId> Screens { get; }
        /// <summary>
        /// IsCode is set only through the constructor's fifth argument. It is true for the pin,
        /// XJEase, BSDL and doc-tag entries among others.
        /// </summary>
        public bool IsCode { get; }

        /// <summary>
        /// This constructor only stores its arguments. It does not check that the format's
        /// placeholder count matches optionalArgs or that screens is non-null, and optionalArgs
        /// defaults to null.
        /// </summary>
        internal WarningId(int id, string name, string msgFormat, IReadOnlyList<ScreenId> screens, bool isCode, OptionalErrorArgument[] optionalArgs = null)
        {
            Number = id;
            Name = name;
            MessageFormat = msgFormat;
            Screens = screens;
            IsCode = isCode;
            m_optionalArgs = optionalArgs;
        }

        /// <summary>
        /// Passes args through or applies each slot's OptionalErrorArgument. Example: for
        /// TdoSeriesResistorWrongValue with six args ("chainA", "R1", "22", "U3", "10", "50"), the
        /// result is a new six-element array whose element 0 is m_optionalArgs[0].Apply("chainA")
        /// and whose other five elements are copied. Passing five args instead throws
        /// ArgumentException. If this warning has optional arguments and args is null, reading
        /// args.Length throws NullReferenceException.
        /// </summary>
        internal object[] TranslateMessageArgs(object[] args)
        {
            // This returns the caller's own array instance, not a copy, so changes to the result
            // are visible through the caller's reference.
            if (m_optionalArgs == null)
                return args;

            // The length check runs before any slot is read, so a short or long array cannot index
            // past m_optionalArgs or leave slots unmapped. The exception message reports both
            // counts.
            if (args.Length != m_optionalArgs.Length)
                throw new ArgumentException($"Unexpected number of message args: got {args.Length}, expected {m_optionalArgs.Length}", nameof(args));

            // Writing into a fresh array leaves the caller's argument array unchanged when
            // translation happens.
            object[] ret = new object[args.Length];
            // A null slot copies the argument itself, including a null argument. A non-null slot
            // replaces it with whatever Apply returns for that argument.
            for (int i = 0; i < args.Length; i++)
                ret[i] = m_optionalArgs[i] == null ? args[i] : m_optionalArgs[i].Apply(args[i]);
            return ret;
        }

        /// <summary>
        /// The conversion is explicit, so a WarningId never silently becomes an int in arithmetic
        /// or comparisons. Converting a null reference throws NullReferenceException when Number is
        /// read.
        /// </summary>
        public static explicit operator int(WarningId warning)
        {
            return warning.Number;
        }

        /// <summary>
        /// ToString returns Name, so string interpolation or concatenation of a WarningId shows its
        /// name rather than its number or message.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
