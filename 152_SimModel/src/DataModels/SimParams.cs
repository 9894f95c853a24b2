/*
 * Collects the string constants that name model types, file extensions, editor kinds, schematic
 * parameters, and design-item kinds and subkinds, so code elsewhere compares against one shared
 * spelling. Every member is a const, which the compiler copies into each caller, so a changed
 * value only takes effect in assemblies rebuilt against it. The lookups in SimImplementationFile
 * and ImplementationData ignore case but not spacing or punctuation, so a value such as "Spice
 * Prefix" must match a stored name exactly apart from case.
 */
using System;

namespace SimModel.DataModels
{
    /// <summary>
    /// Holds various strings used for selecting etc. The idea is to be able to access these
    /// in one place and not necessarily in any order. I.e. The location of these strings in
    /// a component library schematic can vary.
    /// </summary>
    public class SimParams
    {
        /// <summary>
        /// ImplementationData.LoadModelFile passes this to ModelFile as the model type used when
        /// searching the component library.
        /// </summary>
        public const string ModelTypeSim = "SIM";

        /// <summary>
        /// ModelFile tries these in order, mdl then ckt then lb, and stops at the first extension
        /// whose resolved path exists. The values carry no leading dot.
        /// </summary>
        public const string ModelFileExtension = "mdl";
        public const string SubcircuitExtension = "ckt";
        public const string LibraryExtension = "lb";

        /// <summary>
        /// These have the same text as KindGeneral and SubKindGenericEditor below. They are
        /// separate constants, so editing one pair does not change the other.
        /// </summary>
        public const string DefaultEditorKind = "General";
        public const string DefaultEditorSubKind = "Generic Editor";

        // parameter types
        public const string CaptionIsComponentParameter = "Component parameter";

        // parameter names
        public const string ParameterNameNetlist = "Netlist";
        /// <summary>
        /// Backing names for the Kind, SubKind, SpicePrefix, NetList, ExcludedParts and Syntax
        /// properties of SimImplementationFile.
        /// </summary>
        public const string ParameterNameKind = "Kind";
        public const string ParameterNameSubKind = "SubKind";
        public const string ParameterNameSpicePrefix = "Spice Prefix";
        public const string ParameterNameExcludedParts = "Excluded Parts";
        public const string ParameterNameSyntax = "Syntax";
        // readonly parameters
        public const string ParameterNameCacheLocation = "SimulationCacheLocation";
        public const string ParameterNameModel = "Model";
        public const string ParameterNameDesignator = "Designator";
        public const string ParameterNameModelLocation = "ModelLocation";
        /// <summary>
        /// Same text as the key that ImplementationFile.ReadParameterSections expects on a
        /// parameter section's second line, although that code uses its own literal.
        /// </summary>
        public const string ParameterNameValue = "Value";
        public const string ParameterNameComment = "Comment";

        // parameter names for specific things with support subkinds
        public const string ParameterNameSet = "Set Position";

        /// <summary>
        /// Entries are separated by carriage returns and the string starts with one, so splitting
        /// on '\r' gives an empty first entry, then OFF, then ON.
        /// </summary>
        public const string InitCondDropDownText = "\rOFF\rON";
        public const string ParameterNameInitialCondition = "Initial Condition";
        public const string ParameterNameInitialVoltage = "Initial Voltage";
        public const string ParameterNameInitialCurrent = "Initial Current";

        /// <summary>
        /// Each value is the exact parameter name text, spaces and punctuation included, as in "No.
        /// Segments" and "Char. Impedance".
        /// </summary>
        public const string ParameterNameGain = "Gain";
        public const string ParameterNameInductanceA = "Inductance A";
        public const string ParameterNameInductanceB = "Inductance B";
        public const string ParameterNameCouplingFactor = "Coupling Factor";
        public const string ParameterNameNumSegments = "No. Segments";
        public const string ParameterNameCharImp = "Char. Impedance";
        public const string ParameterNameTranDelay = "Transmission Delay";
        public const string ParameterNameNormLength = "Normalised Length";

        /// <summary>
        /// These differ from "Initial Voltage" and "Initial Current" only by the trailing digit, so
        /// a match on one name never finds the other.
        /// </summary>
        public const string ParameterNameInitialVoltage1 = "Initial Voltage 1";
        public const string ParameterNameInitialCurrent1 = "Initial Current 1";
        public const string ParameterNameInitialVoltage2 = "Initial Voltage 2";
        public const string ParameterNameInitialCurrent2 = "Initial Current 2";

        public const string ParameterNameDCMagnitude = "DC Magnitude";
        public const string ParameterNameACMagnitude = "AC Magnitude";
        public const string ParameterNameACPhase = "AC Phase";

        public const string ParameterNameOffset = "Offset";
        public const string ParameterNameAmplitude = "Amplitude";
        public const string ParameterNameFrequency = "Frequency";
        public const string ParameterNameDelay = "Delay";
        public const string ParameterNameDampingFactor = "Damping Factor";
        /// <summary>
        /// The value is "Phase", and lookups use the value, not the constant's name.
        /// </summary>
        public const string ParameterNamePhaseDelay = "Phase";

        public const string ParameterNameInitialValue = "Initial Value";
        public const string ParameterNamePulsedValue = "Pulsed Value";
        /// <summary>
        /// The value "Time Delay" is distinct from "Delay" and "Rise Delay Time", so each names a
        /// different parameter.
        /// </summary>
        public const string ParameterNameDelayTime = "Time Delay";
        public const string ParameterNameRiseTime = "Rise Time";
        public const string ParameterNameFallTime = "Fall Time";
        public const string ParameterNamePulseWidth = "Pulse Width";
        public const string ParameterNamePeriod = "Period";

        public const string ParameterNameRiseDelay = "Rise Delay Time";
        public const string ParameterNameFallDelay = "Fall Delay Time";
        public const string ParameterNameRiseTimeConst = "Rise Time Constant";
        public const string ParameterNameFallTimeConst = "Fall Time Constant";

        /// <summary>
        /// Stored as the single name "Time-Value Pairs", with a hyphen.
        /// </summary>
        public const string ParameterNameTimeValuePairs = "Time-Value Pairs";

        public const string ParameterNameEquation = "Equation";

        public const string ParameterNameCarrierFreq = "Carrier Frequency";
        public const string ParameterNameModIndex = "Modulation Index";
        public const string ParameterNameSignalFreq = "Signal Frequency";

        public const string ParameterNameArea = "Area Factor";

        /// <summary>
        /// Same layout as InitCondDropDownText, but with a single OFF entry after the empty one.
        /// </summary>
        public const string StartCondDropDownText = "\rOFF";
        public const string ParameterNameStartCond = "Starting Condition";
        public const string ParameterNameInitialVBE = "Initial B-E Voltage";
        public const string ParameterNameInitialVCE = "Initial C-E Voltage";
        public const string ParameterNameInitialVDS = "Initial D-S Voltage";
        public const string ParameterNameInitialVGS = "Initial G-S Voltage";
        public const string ParameterNameInitialVBS = "Initial B-S Voltage";
        public const string ParameterNameDrainArea = "Drain Area";
        public const string ParameterNameSourceArea = "Source Area";
        public const string ParameterNameDrainPerimeter = "Drain Perimeter";
        public const string ParameterNameSourcePerimeter = "Source Perimeter";
        /// <summary>
        /// Upper-case here. Lookups that ignore case still match stored names written in any case.
        /// </summary>
        public const string ParameterNameNRD = "NRD";
        public const string ParameterNameNRS = "NRS";
        public const string ParameterNameTemperature = "Temperature";

        public const string ParameterNameLength = "Length";
        public const string ParameterNameWidth = "Width";

        // DesignItem constants
        public const string KindGeneral = "General";
        /// <summary>
        /// KindInitialCondition has the same text as ParameterNameInitialCondition, so a string
        /// alone does not tell a kind from a parameter name.
        /// </summary>
        public const string KindTransistor = "Transistor";
        public const string KindVoltageSource = "Voltage Source";
        public const string KindCurrentSource = "Current Source";
        public const string KindInitialCondition = "Initial Condition";
        public const string KindTransmissionLine = "Transmission Line";
        public const string KindSwitch = "Switch";

        /// <summary>
        /// Several subkind values contain parentheses with no space before them, such as
        /// "Resistor(Variable)", and must be matched in that exact form.
        /// </summary>
        public const string SubKindResistor = "Resistor";
        public const string SubKindCapacitor = "Capacitor";
        public const string SubKindCoupledInductors = "Coupled Inductors";
        public const string SubKindDiode = "Diode";
        public const string SubKindGenericEditor = "Generic Editor";
        public const string SubKindInductor = "Inductor";
        public const string SubKindPotentiometer = "Potentiometer";
        public const string SubKindSemiconductorCap = "Capacitor(Semiconductor)";
        public const string SubKindSemiconductorRes = "Resistor(Semiconductor)";
        public const string SubKindSubcircuit = "Spice Subcircuit";
        public const string SubKindVariableRes = "Resistor(Variable)";

        public const string SubKindBJT = "BJT";
        public const string SubKindJFET = "JFET";
        public const string SubKindMESFET = "MESFET";
        public const string SubKindMOSFET = "MOSFET";

        /// <summary>
        /// Hyphenated values such as "Current-Controlled" differ from forms spelled with a space,
        /// since no lookup normalises separators.
        /// </summary>
        public const string SubKindCurrentControlled = "Current-Controlled";
        public const string SubKindDCSource = "DC Source";
        public const string SubKindExponential = "Exponential";
        public const string SubKindIc = "Set Initial Condition";
        public const string SubKindNodeSet = "Initial Node Voltage Guess";
        public const string SubKindLossless = "Lossless";
        public const string SubKindLossy = "Lossy";
        public const string SubKindPiecewiseLinear = "Piecewise Linear";
        public const string SubKindPulse = "Pulse";
        public const string SubKindSinusoidal = "Sinusoidal";
        public const string SubKindSingleFM = "Single-Frequency FM";
        public const string SubKindUniform = "Uniform Distributed RC";
        public const string SubKindVoltageControlled = "Voltage-Controlled";
        /// <summary>
        /// Shares its text "Equation" with ParameterNameEquation.
        /// </summary>
        public const string SubKindEquation = "Equation";
    }
}
