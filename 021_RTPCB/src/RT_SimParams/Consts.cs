/*
 * Defines three classes named Consts, one each in the RT_SimParams, Rt_SignalIntegrity and
 * RT_SchInteractive namespaces. They hold only public string constants: simulation model types,
 * file extensions, parameter names and Kind/SubKind labels; signal integrity server and parameter
 * names; and schematic interactive command IDs. There are no methods or state, so there is no call
 * order. A file that imports more than one of these namespaces must qualify or alias Consts, or
 * the bare name is ambiguous. Being const, each value is copied into callers at compile time, so
 * an edited value reaches code in other assemblies only after that code is rebuilt.
 */
using System;
using System.Linq;


#region Consts to be used in SimParams package
namespace RT_SimParams
{
  /// <summary>
  /// The class is not static, so it can be instantiated, but every member is const and is reached
  /// through the type name, as in RT_SimParams.Consts.cModelType_Sim.
  /// </summary>
  public class Consts
  {
    // Model types for standard 'SIM' models
    public const string cModelType_Sim = "SIM";

    // File extensions
    public const string cModelFileExtension = "mdl";
    /// <summary>
    /// The extensions are stored without a leading dot, so a full file name such as "amp.ckt" needs
    /// the dot added where the name is built.
    /// </summary>
    public const string cSubcircuitExtension = "ckt";
    public const string cLibraryExtension = "lb";

    // Standard generic editor kind
    public const string cDefaultEditorKind = "General";
    /// <summary>
    /// This pair holds the same text as cKindGeneral and cSubKindGenericEditor below, but they are
    /// separate constants, so editing one pair leaves the other unchanged.
    /// </summary>
    public const string cDefaultEditorSubKind = "Generic Editor";

    // Generic simulation component parameter name strings.
    public const string cCaption_IsComponentParameter = "Component parameter";
    /// <summary>
    /// These values are literal text, and the spacing differs between them: "Spice Prefix" and
    /// "Excluded Parts" contain spaces, while "ModelLocation" below does not.
    /// </summary>
    public const string cParameterName_Netlist = "Netlist";
    public const string cParameterName_Kind = "Kind";
    public const string cParameterName_SubKind = "SubKind";
    public const string cParameterName_SpicePrefix = "Spice Prefix";
    public const string cParameterName_ExcludedParts = "Excluded Parts";


    public const string cParameterName_Model = "Model";
    public const string cParameterName_Designator = "Designator";
    public const string cParameterName_ModelLocation = "ModelLocation";
    public const string cParameterName_Value = "Value";
    public const string cParameterName_Comment = "Comment";
    /// <summary>
    /// The field is named Set, but its text is "Set Position".
    /// </summary>
    public const string cParameterName_Set = "Set Position";

    // Specialised parameter names.
    // Generic passive parameters
    public const string cInitCond_DropDownText = "\rOFF\rON";
    /// <summary>
    /// The drop-down text just above begins with a carriage return and separates its choices with
    /// more of them, so splitting it on '\r' yields three entries: an empty one, OFF and ON. This
    /// name has the same text as cKindInitialCondition, although one names a parameter and the
    /// other a Kind.
    /// </summary>
    public const string cParameterName_InitialCondition = "Initial Condition";
    public const string cParameterName_InitialVoltage = "Initial Voltage";
    public const string cParameterName_InitialCurrent = "Initial Current";

    // Coupled inductors
    public const string cParameterName_Gain = "Gain";
    /// <summary>
    /// Two separate inductance names, A and B, sit beside the coupling factor and the gain above.
    /// </summary>
    public const string cParameterName_InductanceA = "Inductance A";
    public const string cParameterName_InductanceB = "Inductance B";
    public const string cParameterName_CouplingFactor = "Coupling Factor";

    // Uniform Distributed RC Line parameters
    public const string cParameterName_NumSegments = "No. Segments";

    // Lossy Transmission Line parameters
    public const string cParameterName_CharImp = "Char. Impedance";
    public const string cParameterName_TranDelay = "Transmission Delay";
    /// <summary>
    /// The lossy line is described by impedance, delay and normalised length, each with its own
    /// name.
    /// </summary>
    public const string cParameterName_NormLength = "Normalised Length";

    // Generic 2 node source parameters
    public const string cParameterName_InitialVoltage1 = "Initial Voltage 1";
    /// <summary>
    /// The "1" suffix tells these apart from the plain Initial Voltage and Initial Current names
    /// above and from the "2" pair below.
    /// </summary>
    public const string cParameterName_InitialCurrent1 = "Initial Current 1";

    // Voltage Supply parameters
    public const string cParameterName_InitialVoltage2 = "Initial Voltage 2";
    public const string cParameterName_InitialCurrent2 = "Initial Current 2";

    /// <summary>
    /// The DC and AC names carry no numeric suffix, unlike the initial-value names just above them.
    /// </summary>
    public const string cParameterName_DCMagnitude = "DC Magnitude";    
    public const string cParameterName_ACMagnitude = "AC Magnitude";
    public const string cParameterName_ACPhase = "AC Phase";

    // Sinewave parameters
    public const string cParameterName_Offset = "Offset";
    public const string cParameterName_Amplitude = "Amplitude";
    public const string cParameterName_Frequency = "Frequency";
    public const string cParameterName_Delay = "Delay";
    public const string cParameterName_DampingFactor = "Damping Factor";
    /// <summary>
    /// The field is named PhaseDelay, but its text is only "Phase", so any match on the text has to
    /// use "Phase".
    /// </summary>
    public const string cParameterName_PhaseDelay = "Phase";

    // Pulse parameters
    public const string cParameterName_InitialValue = "Initial Value";
    public const string cParameterName_PulsedValue = "Pulsed Value";
    /// <summary>
    /// The field is named DelayTime, but its text is "Time Delay". That differs from
    /// cParameterName_Delay ("Delay") and from the exponential "Rise Delay Time" and "Fall Delay
    /// Time" below.
    /// </summary>
    public const string cParameterName_DelayTime = "Time Delay";
    public const string cParameterName_RiseTime = "Rise Time";
    public const string cParameterName_FallTime = "Fall Time";
    public const string cParameterName_PulseWidth = "Pulse Width";
    public const string cParameterName_Period = "Period";

    // Exponential parameters
    public const string cParameterName_RiseDelay = "Rise Delay Time";
    public const string cParameterName_FallDelay = "Fall Delay Time";
    public const string cParameterName_RiseTimeConst = "Rise Time Constant";
    /// <summary>
    /// Each time constant is named separately for the rise and the fall, like the delay names
    /// above.
    /// </summary>
    public const string cParameterName_FallTimeConst = "Fall Time Constant";

    // Piecewise Linear
    public const string cParameterName_TimeValuePairs = "Time-Value Pairs";

    // Equation
    public const string cParameterName_Equation = "Equation";

    // Single-Frequency FM Source parameters
    public const string cParameterName_CarrierFreq = "Carrier Frequency";
    public const string cParameterName_ModIndex = "Modulation Index";
    /// <summary>
    /// The FM names use full words, so "Modulation Index" and "Signal Frequency" are the exact
    /// texts.
    /// </summary>
    public const string cParameterName_SignalFreq = "Signal Frequency";



    // Generic 3+ node transistor parameters
    public const string cParameterName_Area = "Area Factor";

    // BJT
    public const string cStartCond_DropDownText = "\rOFF";   
    /// <summary>
    /// The starting-condition drop-down text above holds a leading carriage return followed by OFF,
    /// so splitting it on '\r' yields two entries, the first of them empty.
    /// </summary>
    public const string cParameterName_StartCond = "Starting Condition";
    public const string cParameterName_InitialVBE = "Initial B-E Voltage";
    public const string cParameterName_InitialVCE = "Initial C-E Voltage";

    // MOS transistor parameters
    public const string cParameterName_InitialVDS = "Initial D-S Voltage";
    /// <summary>
    /// The MOS initial-voltage names follow the BJT pattern "Initial X-Y Voltage", each with a
    /// hyphen between the two terminal letters.
    /// </summary>
    public const string cParameterName_InitialVGS = "Initial G-S Voltage";
    public const string cParameterName_InitialVBS = "Initial B-S Voltage";
    public const string cParameterName_DrainArea = "Drain Area";
    public const string cParameterName_SourceArea = "Source Area";
    public const string cParameterName_DrainPerimeter = "Drain Perimeter";
    public const string cParameterName_SourcePerimeter = "Source Perimeter";
    /// <summary>
    /// NRD and NRS are stored as the bare abbreviations, with the same text as the field suffix.
    /// </summary>
    public const string cParameterName_NRD = "NRD";
    public const string cParameterName_NRS = "NRS";
    public const string cParameterName_Temperature = "Temperature";
    public const string cParameterName_Length = "Length";
    public const string cParameterName_Width = "Width";



    // Primary 'Kind' strings
    public const string cKindGeneral = "General";
    /// <summary>
    /// The Kind labels are the first level of classification, and the SubKind groups below refine
    /// them. cKindGeneral has the same text as cDefaultEditorKind.
    /// </summary>
    public const string cKindTransistor = "Transistor";
    public const string cKindVoltageSource = "Voltage Source";
    public const string cKindCurrentSource = "Current Source";
    public const string cKindInitialCondition = "Initial Condition";
    public const string cKindTransmissionLine = "Transmission Line";
    public const string cKindSwitch = "Switch";



    // Primary 'SubKind' strings
    public const string cSubKindResistor = "Resistor";
    public const string cSubKindCapacitor = "Capacitor";
    public const string cSubKindCoupledInductors = "Coupled Inductors";
    public const string cSubKindDiode = "Diode";
    public const string cSubKindGenericEditor = "Generic Editor";
    public const string cSubKindInductor = "Inductor";
    public const string cSubKindPotentiometer = "Potentiometer";
    /// <summary>
    /// The semiconductor and variable variants put the qualifier in parentheses with no space
    /// before it, as in "Resistor(Variable)".
    /// </summary>
    public const string cSubKindSemiconductorCap = "Capacitor(Semiconductor)";
    public const string cSubKindSemiconductorRes = "Resistor(Semiconductor)";
    /// <summary>
    /// The text is "Spice Subcircuit", which differs from the field name.
    /// </summary>
    public const string cSubKindSubcircuit = "Spice Subcircuit";
    public const string cSubKindVariableRes = "Resistor(Variable)";



    // Secondary 'SubKind' strings
    public const string cSubKindBJT = "BJT";
    /// <summary>
    /// The secondary SubKinds sit alongside the primary ones in the same class, so a SubKind text
    /// can come from either group.
    /// </summary>
    public const string cSubKindJFET = "JFET";
    public const string cSubKindMESFET = "MESFET";
    public const string cSubKindMOSFET = "MOSFET";
    public const string cSubKindCurrentControlled = "Current-Controlled";
    public const string cSubKindDCSource = "DC Source";
    public const string cSubKindExponential = "Exponential";
    /// <summary>
    /// These two values are full phrases that differ from their field names: "Set Initial
    /// Condition" and "Initial Node Voltage Guess".
    /// </summary>
    public const string cSubKind_Ic = "Set Initial Condition";
    public const string cSubKind_NodeSet = "Initial Node Voltage Guess";
    public const string cSubKindLossless = "Lossless";
    public const string cSubKindLossy = "Lossy";
    public const string cSubKindPiecewiseLinear = "Piecewise Linear";
    public const string cSubKindPulse = "Pulse";
    public const string cSubKindSinusoidal = "Sinusoidal";
    public const string cSubKindSingleFM = "Single-Frequency FM";
    public const string cSubKindUniform = "Uniform Distributed RC";
    public const string cSubKindVoltageControlled = "Voltage-Controlled";
    /// <summary>
    /// This has the same text as cParameterName_Equation, even though one is a SubKind and the
    /// other is a parameter name.
    /// </summary>
    public const string cSubKindEquation = "Equation";
    
  }

}
#endregion





#region Consts to be used in SIGIN package
namespace Rt_SignalIntegrity
{
   /// <summary>
   /// The namespace is spelled Rt_SignalIntegrity with a lower-case t, unlike RT_SimParams. C#
   /// names are case-sensitive, so references must use exactly this spelling.
   /// </summary>
   public class Consts
  {

    //Signal Integrity Server
    public const string cSignalIntegrityServerName = "SignalIntegrity";
    /// <summary>
    /// The signal integrity parameter names are upper-case, and several carry an SI_ prefix, unlike
    /// the mixed-case simulation names.
    /// </summary>
    public const string cSIValueParamName = "VALUE";
    public const string cSITypeParamName = "TYPE";
    public const string cSITechParamName = "TECH";
    public const string cSIMappingParamName = "MAPPING";
    public const string cSIModelParamName = "SI_MODEL";
    public const string cSIInputModelParamName = "SI_INPUT_MODEL";
    public const string cSIOutputModelParamName = "SI_OUTPUT_MODEL";
    /// <summary>
    /// The IBIS type name is separate from the input and output model names above it.
    /// </summary>
    public const string cSIIBISTypeParamName = "SI_IBIS_TYPE";

    // File extensions
    public const string cIbisModelFileExtension = "ibis";

    /// <summary>
    /// The field is named as a prefix rather than a complete parameter name, and its text
    /// "PinModel" has no trailing space or separator.
    /// </summary>
    public const string cPinModelParameterPrefix = "PinModel";

    
  }
}
#endregion








#region Consts to be used in RT_Interactive package
namespace RT_SchInteractive
{
  public class Consts
  {
    // Interactive Commands IDs ----------------

    // Component placement and edit interactive commands
    public const string cInteractiveEnlarge = "@PLSCH:InteractiveEnlarge";
    public const string cInteractiveShrink = "@PLSCH:InteractiveShrink";
    public const string cInteractiveHelp = "@PLSCH:InteractiveHelp";
    public const string cInteractiveXFlip = "@PLSCH:InteractiveXFlip";
    public const string cInteractiveYFlip = "@PLSCH:InteractiveYFlip";
    public const string cInteractiveRotate = "@PLSCH:InteractiveRotate";
    public const string cInteractiveRotateCW = "@PLSCH:InteractiveRotateCW";
    /// <summary>
    /// The last ID in this group names an edit made through a dialog, as opposed to the direct
    /// transforms above it.
    /// </summary>
    public const string cInteractiveEditWithDialog = "@PLSCH:InteractiveEditWithDialog";

    // Annotation interactive commands
    public const string cInteractiveChangeLineMode = "@PLSCH:InteractiveChangeLineMode";
    /// <summary>
    /// The Group and WhenDrag variants are IDs distinct from the plain line-mode command, so each
    /// must be handled on its own.
    /// </summary>
    public const string cInteractiveChangeLineModeGroup = "@PLSCH:InteractiveChangeLineModeGroup";
    public const string cInteractiveChangeLineModeWhenDrag = "@PLSCH:InteractiveChangeLineModeWhenDrag";

    // Net Label interactive commands
    public const string cInteractiveToggleNetLabelPosition = "@PLSCH:InteractiveToggleNetLabelPosition";
    public const string cInteractiveToggleNetLabelName = "@PLSCH:InteractiveToggleNetLabelName";
    public const string cInteractiveToggleShowNetLabel = "@PLSCH:InteractiveToggleShowNetLabel";

    // Place Wire / Bus interactive commands
    public const string cInteractiveIntelligentBus = "@PLSCH:InteractiveIntelligentBus";
    /// <summary>
    /// The bus, wire and auto IDs differ only in their final word.
    /// </summary>
    public const string cInteractiveIntelligentWire = "@PLSCH:InteractiveIntelligentWire";
    public const string cInteractiveIntelligentAuto = "@PLSCH:InteractiveIntelligentAuto";

    // Increment/Decrement port wire number
    public const string cInteractiveIncrementPortNumber = "@PLSCH:InteractiveIncrementPortNumber";
    /// <summary>
    /// The increment and decrement IDs come as a pair and differ only in their first word.
    /// </summary>
    public const string cInteractiveDecrementPortNumber = "@PLSCH:InteractiveDecrementPortNumber";

    // Remove multi-vertex wire/line/bus interactive command
    public const string cInteractiveRemoveVertex = "@PLSCH:InteractiveRemoveVertex";

    // Zoom
    public const string cInteractiveZoomIn = "@PLSCH:InteractiveZoomIn";
    public const string cInteractiveZoomOut = "@PLSCH:InteractiveZoomOut";
    /// <summary>
    /// Redraw is grouped with the zoom commands, but its ID text has no zoom wording.
    /// </summary>
    public const string cInteractiveRedraw = "@PLSCH:InteractiveRedraw";

    // Copy attributes for component/annotation interactive commands
    public const string cInteractiveCopyFrom = "@PLSCH:InteractiveCopyFromObject";

    // Component/Annotation arrow/zoompan keys
    public const string cInteractiveZoomPan = "@PLSCH:InteractiveZoomPan";

    // Multi-Vertex wire/line/bus insert interactive command
    public const string cInteractiveInsertVertex = "@PLSCH:InteractiveInsertVertex";

    // Arrow keys
    public const string cInteractiveMoveLeft = "@PLSCH:InteractiveMoveLeft";
    /// <summary>
    /// The Fast variants are IDs distinct from the plain moves, built by appending "Fast" to the
    /// plain ID.
    /// </summary>
    public const string cInteractiveMoveRight = "@PLSCH:InteractiveMoveRight";
    public const string cInteractiveMoveUp = "@PLSCH:InteractiveMoveUp";
    public const string cInteractiveMoveDown = "@PLSCH:InteractiveMoveDown";
    public const string cInteractiveMoveLeftFast = "@PLSCH:InteractiveMoveLeftFast";
    public const string cInteractiveMoveRightFast = "@PLSCH:InteractiveMoveRightFast";
    public const string cInteractiveMoveUpFast = "@PLSCH:InteractiveMoveUpFast";
    public const string cInteractiveMoveDownFast = "@PLSCH:InteractiveMoveDownFast";

    // User commands
    public const string cInteractiveFinish = "@PLSCH:InteractiveFinish";
    /// <summary>
    /// FinishMultiLine is a separate ID from Finish, so code that checks only cInteractiveFinish
    /// will not match it.
    /// </summary>
    public const string cInteractiveFinishMultiLine = "@PLSCH:InteractiveFinishMultiLine";
    public const string cInteractiveAbort = "@PLSCH:InteractiveAbort";
    public const string cInteractivePause = "@PLSCH:InteractivePause";
    public const string cInteractiveResume = "@PLSCH:InteractiveResume";

    // Port/Sheet Entry interactive commands
    public const string cInteractiveReverseSheetEntry = "@PLSCH:InteractiveReverseSheetEntry";
    /// <summary>
    /// The sheet entry commands include two toggles and the reverse and swap commands just above.
    /// </summary>
    public const string cInteractiveSwapSheetEntrySide = "@PLSCH:InteractiveSwapSheetEntrySide";
    public const string cInteractiveToggleIOTypeInEntryContainer = "@PLSCH:InteractiveToggleIOTypeInEntryContainer";
    public const string cInteractiveToggleSheetEntryIO = "@PLSCH:InteractiveToggleSheetEntryIO";

    // pop-up menu
    public const string cInteractivePopupmenu = "@PLSCH:InteractivePopupMenu";

    // used in DragDrop to avoid possible interference from 
    // similar commands in either mouse selection or keyboard placement modes
    public const string cInteractiveDragDropXFlip = "@PLSCH:InteractiveXFlip";
    /// <summary>
    /// Each drag-drop value is the same text as the matching command ID declared earlier in this
    /// class. Code comparing against either constant therefore matches the same command string.
    /// </summary>
    public const string cInteractiveDragDropYFlip = "@PLSCH:InteractiveYFlip";
    public const string cInteractiveDragDropRotate = "@PLSCH:InteractiveRotate";
    public const string cInteractiveDragDropRotateCW = "@PLSCH:InteractiveRotateCW";
    public const string cInteractiveDragDropEditWithDialog = "@PLSCH:InteractiveEditWithDialog";
  }
}

#endregion
