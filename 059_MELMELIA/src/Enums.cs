// Enums of the circuit model and common code, written from the members their callers use.
namespace MELMELIA.NetClasses
{
    /// <summary>The categories of a component, as flags (a JTAG test device is JTAG | Test); Invalid (0) is uncategorised.</summary>
    [System.Flags]
    public enum NCCompType
    {
        Invalid = 0,
        JTAG = 0x1,
        External = 0x2,
        Test = 0x4,
        Logic = 0x8,
        Connect = 0x10,
        ConnectPdd = 0x20,
        Ignore = 0x40,
        Unfitted = 0x80,
        Exclude = 0x100,
        MulticoreJtag = 0x200,
        FunctionallyTested = 0x400,
        UI_ONLY = 0x800,
        Emulation = 0x1000,
        MCDCorePin = 0x2000,
        Board = 0x4000,
        /// <summary>A test point (probe access only); it gets no connection-test cover of its own.</summary>
        Testpoint = 0x8000,
        /// <summary>A shunt (jumper) fitted in the circuit.</summary>
        ShuntInCircuit = 0x10000,
        /// <summary>A shunt (jumper) position left open.</summary>
        ShuntNotInCircuit = 0x20000,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("JTAG")] JTAGCOMPONENT = JTAG,
        [MELMELIA.Common.EnumString("JTAG")] UsesScanCells = JTAG,
        [MELMELIA.Common.EnumString("Logic")] LogicDevice = Logic,
        [MELMELIA.Common.EnumString("Invalid")] Uncategorised = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] None = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] Unknown = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] Unset = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] NCCOMPTYPE_UNCATEGORISED = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] Unspecified = Invalid,
        [MELMELIA.Common.EnumString("ConnectPdd")] ConnectPDD = ConnectPdd,
        [MELMELIA.Common.EnumString("ConnectPdd")] PDDFile = ConnectPdd,
        [MELMELIA.Common.EnumString("Exclude")] NCCOMPTYPE_EXCLUDE = Exclude,
        [MELMELIA.Common.EnumString("Logic")] LOGIC = Logic,
        [MELMELIA.Common.EnumString("MulticoreJtag")] McdPos = MulticoreJtag,
        [MELMELIA.Common.EnumString("JTAG")] BoundaryComponent = JTAG,
        [MELMELIA.Common.EnumString("Exclude")] CTYPE_EXCLUDED = Exclude,
        [MELMELIA.Common.EnumString("Ignore")] CTYPE_IGNORE = Ignore,
        [MELMELIA.Common.EnumString("Invalid")] CTYPE_UNSPECIFIED = Invalid,
        [MELMELIA.Common.EnumString("Test")] TestDevice = Test,
        [MELMELIA.Common.EnumString("Unfitted")] UnFitted = Unfitted,
        [MELMELIA.Common.EnumString("External")] ExternalControl = External,
        [MELMELIA.Common.EnumString("JTAG")] CT_BS_DESCRIBED = JTAG,
        [MELMELIA.Common.EnumString("Logic")] nctLogic = Logic,
        // Keys of the explorer's per-type views (055 ExplorerComponentModule); the Free names are
        // the same types, and a chain device is a JTAG test device
        [MELMELIA.Common.EnumString("Logic")] LogicNet = Logic,
        [MELMELIA.Common.EnumString("JTAG")] JtagNet = JTAG,
        [MELMELIA.Common.EnumString("JTAG")] FreeJtagNet = JTAG,
        [MELMELIA.Common.EnumString("MulticoreJtag")] MCDNet = MulticoreJtag,
        [MELMELIA.Common.EnumString("MulticoreJtag")] FreeMCDNet = MulticoreJtag,
        [MELMELIA.Common.EnumString("Connect")] PassiveNet = Connect,
        [MELMELIA.Common.EnumString("Test")] TestNet = Test,
        [MELMELIA.Common.EnumString("Test")] FreeTestNet = Test,
        ChainNet = JTAG | Test,
        FreeChainNet = ChainNet,
        FreeMCDTestNet = MulticoreJtag | Test,
    }

    public enum NCLogicBlockIOType
    {
        NotCalculated,
        BiDir,
        Input,
        Output,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("BiDir")] Bidirectional = BiDir,
    }

    public enum NetAccessibility
    {
        Unclassified,
        OnlyJTAG,
        Controllable,
        Partial,
        NoAccess,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("NoAccess")] Internal = NoAccess,
    }

    public enum NetCategory
    {
        Normal,
        NotConnected,
        Ground,
        Power,
        TerminationRef,
        TAP,
        Unclassified,
        PowerGround,
        Pullup,
        Pulldown,
        Pull,
        Floating,
        NoDrive,
        DrivenHigh,
        DrivenLow,
        Constant,
        Bus,
        Logic,
        /// <summary>A net that splits a JTAG chain: a chain route ends at it.</summary>
        ChainSplitter,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("Ground")] GROUND = Ground,
        [MELMELIA.Common.EnumString("Ground")] Gnd = Ground,
        [MELMELIA.Common.EnumString("Ground")] GroundNet = Ground,
        [MELMELIA.Common.EnumString("Ground")] Grounded = Ground,
        [MELMELIA.Common.EnumString("Ground")] NegOrGnd = Ground,
        [MELMELIA.Common.EnumString("Ground")] IMPORTED_GND_NET = Ground,
        [MELMELIA.Common.EnumString("Power")] POWER = Power,
        [MELMELIA.Common.EnumString("Power")] Powered = Power,
        [MELMELIA.Common.EnumString("Power")] PositiveSupplyNet = Power,
        [MELMELIA.Common.EnumString("Power")] Pos = Power,
        [MELMELIA.Common.EnumString("Power")] IMPORTED_PWR_NET = Power,
        [MELMELIA.Common.EnumString("TAP")] Tap = TAP,
        [MELMELIA.Common.EnumString("TAP")] TapNet = TAP,
        [MELMELIA.Common.EnumString("TAP")] JTAG_Tap = TAP,
        [MELMELIA.Common.EnumString("NotConnected")] NoConnect = NotConnected,
        [MELMELIA.Common.EnumString("NotConnected")] Disconnected = NotConnected,
        [MELMELIA.Common.EnumString("NotConnected")] Unused = NotConnected,
        [MELMELIA.Common.EnumString("Unclassified")] Unknown = Unclassified,
        [MELMELIA.Common.EnumString("Unclassified")] NotPredefined = Unclassified,
        [MELMELIA.Common.EnumString("Unclassified")] UNTESTED = Unclassified,
        [MELMELIA.Common.EnumString("Normal")] Signal = Normal,
        [MELMELIA.Common.EnumString("Normal")] SIGNAL = Normal,
        [MELMELIA.Common.EnumString("Normal")] SignalNet = Normal,
        [MELMELIA.Common.EnumString("Normal")] Net = Normal,
        [MELMELIA.Common.EnumString("PowerGround")] Power_Ground = PowerGround,
        [MELMELIA.Common.EnumString("Pullup")] PassivePullup = Pullup,
        [MELMELIA.Common.EnumString("Pulldown")] PassivePulldown = Pulldown,
        [MELMELIA.Common.EnumString("TerminationRef")] BiasTerminationVoltage = TerminationRef,
        [MELMELIA.Common.EnumString("TerminationRef")] TerminationVcc = TerminationRef,
        [MELMELIA.Common.EnumString("Power")] PowerNet = Power,
        [MELMELIA.Common.EnumString("Unclassified")] Uncategorised = Unclassified,
        // The net query's names for the supply rails a pull resistor pulls up to
        [MELMELIA.Common.EnumString("Power")] Power5V = Power,
        [MELMELIA.Common.EnumString("Power")] Power3V3 = Power,
    }

    /// <summary>Kinds of test coverage of a pin, as flags; All has every bit, so ANDing with it keeps a cover as it is.</summary>
    [System.Flags]
    public enum NcTestCoverage
    {
        None = 0,
        Untestable = 0x1,
        Jtag = 0x2,
        Power = 0x4,
        Functional = 0x8,
        Open = 0x10,
        Short = 0x20,
        Stuck1 = 0x40,
        Stuck0 = 0x80,
        Input = 0x100,
        Output = 0x200,
        Outputz = 0x400,
        Bidir = 0x800,
        Gnd = 0x1000,
        Pin = 0x2000,
        ControlQuiescence = 0x4000,
        Integrity = 0x8000,
        TestDevice = 0x10000,
        Net = 0x20000,
        PropagationHigh = 0x40000,
        PropagationLow = 0x80000,
        All = 0xFFFFF,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("Open")] Opens = Open,
        [MELMELIA.Common.EnumString("Open")] XJEaseOpen = Open,
        [MELMELIA.Common.EnumString("Short")] Shorts = Short,
        [MELMELIA.Common.EnumString("Short")] XJEaseShort = Short,
        [MELMELIA.Common.EnumString("Stuck1")] StuckHigh = Stuck1,
        [MELMELIA.Common.EnumString("Stuck1")] High = Stuck1,
        [MELMELIA.Common.EnumString("Stuck0")] StuckLow = Stuck0,
        [MELMELIA.Common.EnumString("Stuck0")] Low = Stuck0,
        Stuck = Stuck1 | Stuck0,
        Connection = Open | Short | Stuck1 | Stuck0,
        [MELMELIA.Common.EnumString("Untestable")] Unjtagable = Untestable,
        [MELMELIA.Common.EnumString("Jtag")] Btap = Jtag,
        FunctionalPowerPin = Functional | Power,
        [MELMELIA.Common.EnumString("None")] NoCover = None,
        [MELMELIA.Common.EnumString("None")] Untested = None,
    }

    /// <summary>Where test coverage comes from, as flags (a provider can be marked with several sources).</summary>
    [System.Flags]
    public enum CoverageSourceType
    {
        XJEaseTestMax = 0x1,
        XJEaseTest = 0x2,
        ConnectionTestMax = 0x4,
        ConnectionTest = 0x8,
        DotSix = 0x10,
        SinglePinOpensCover = 0x20,
        XJEaseFunctionalTest = 0x40,
        TargetFile = 0x80,
        NcSource = 0x100,
        Device = 0x200,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("ConnectionTestMax")] Max = ConnectionTestMax,
        [MELMELIA.Common.EnumString("ConnectionTestMax")] CommonLinkMax = ConnectionTestMax,
        [MELMELIA.Common.EnumString("SinglePinOpensCover")] StubNetsHeuristic = SinglePinOpensCover,
        ProvidesXJEaseTestOrMore = XJEaseTestMax | XJEaseTest,
    }

    public enum NCInstruction
    {
        None,
        EXTEST_PULSE,
        EXTEST,
        EXTEST_TRAIN,
        CLAMP,
        INTEST,
        BYPASS,
        IDCODE,
        SAMPLE,
        HIGHZ,
        CLAMP_HOLD,
        CLAMP_RELEASE,
        ECIDCODE,
        IC_RESET,
        TMP_STATUS,
        INIT_RUN,
        INIT_SETUP,
        INIT_SETUP_CLAMP,
        User,
        BypassFreeze,
        /// <summary>
        /// The runtime's preload step before EXTEST/CLAMP (boundary register selected, pins
        /// unchanged); it uses the device's PRELOAD or SAMPLE opcode (see InstructionCollection).
        /// </summary>
        HOLD,
        /// <summary>USERCODE: selects the device identification register for the user code.</summary>
        USERCODE,
        RUNBIST,
        /// <summary>An instruction named in the INSTRUCTION_PRIVATE attribute.</summary>
        PRIVATE,
        /// <summary>An instruction known only by its name (a design-specific or 1532 instruction).</summary>
        CLASSIFY,
        /// <summary>SAMPLE or EXTEST, where a description allows either.</summary>
        SAMPLE_OR_EXTEST,
        /// <summary>1149.1-2013 PSEUDO instructions and the other keywords of the instruction grammar.</summary>
        PSEUDO_C,
        PSEUDO_I,
        PSEUDO_H,
        IDLE,
        IC_GATE,
        SELTAP,
        PUBLIC,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("None")] Null = None,
        [MELMELIA.Common.EnumString("BYPASS")] Bypass = BYPASS,
        [MELMELIA.Common.EnumString("SAMPLE")] Sample = SAMPLE,
        [MELMELIA.Common.EnumString("SAMPLE")] Preload = SAMPLE,
        [MELMELIA.Common.EnumString("SAMPLE_OR_EXTEST")] SampleOrExtest = SAMPLE_OR_EXTEST,
        [MELMELIA.Common.EnumString("CLAMP")] Clamp = CLAMP,
        [MELMELIA.Common.EnumString("CLAMP")] ClampZ = CLAMP,
        [MELMELIA.Common.EnumString("CLAMP_HOLD")] ClampHold = CLAMP_HOLD,
        [MELMELIA.Common.EnumString("CLAMP_RELEASE")] ClampOneZ = CLAMP_RELEASE,
        [MELMELIA.Common.EnumString("HIGHZ")] HighZ = HIGHZ,
        [MELMELIA.Common.EnumString("HIGHZ")] Hightz = HIGHZ,
        [MELMELIA.Common.EnumString("IDCODE")] IdCode = IDCODE,
        [MELMELIA.Common.EnumString("USERCODE")] Usercode = USERCODE,
        [MELMELIA.Common.EnumString("USERCODE")] UserId = USERCODE,
        [MELMELIA.Common.EnumString("INTEST")] Intest = INTEST,
        [MELMELIA.Common.EnumString("RUNBIST")] Runbist = RUNBIST,
        [MELMELIA.Common.EnumString("INIT_SETUP")] Setup = INIT_SETUP,
        [MELMELIA.Common.EnumString("INIT_SETUP")] Init3Data = INIT_SETUP,
        [MELMELIA.Common.EnumString("INIT_SETUP_CLAMP")] Init4Data = INIT_SETUP_CLAMP,
        [MELMELIA.Common.EnumString("INIT_RUN")] LoadInit = INIT_RUN,
        [MELMELIA.Common.EnumString("TMP_STATUS")] TMPStatus = TMP_STATUS,
        [MELMELIA.Common.EnumString("ECIDCODE")] ECIDCode = ECIDCODE,
        [MELMELIA.Common.EnumString("IC_RESET")] RSelect = IC_RESET,
        [MELMELIA.Common.EnumString("PSEUDO_C")] PseudoC = PSEUDO_C,
        [MELMELIA.Common.EnumString("PSEUDO_I")] Pseudoi = PSEUDO_I,
        [MELMELIA.Common.EnumString("PSEUDO_H")] PseudoH = PSEUDO_H,
        [MELMELIA.Common.EnumString("IDLE")] Idle = IDLE,
        [MELMELIA.Common.EnumString("IC_GATE")] ICGate = IC_GATE,
        [MELMELIA.Common.EnumString("SELTAP")] Seltap = SELTAP,
        [MELMELIA.Common.EnumString("PUBLIC")] Public = PUBLIC,
        [MELMELIA.Common.EnumString("None")] Invalid = None,
        [MELMELIA.Common.EnumString("None")] Unknown = None,
        [MELMELIA.Common.EnumString("EXTEST")] Extest = EXTEST,
        [MELMELIA.Common.EnumString("EXTEST_PULSE")] Ac_Extest_Pulse = EXTEST_PULSE,
        [MELMELIA.Common.EnumString("EXTEST_TRAIN")] Ac_Extest_Train = EXTEST_TRAIN,
        [MELMELIA.Common.EnumString("SAMPLE")] PRELOAD = SAMPLE,
        [MELMELIA.Common.EnumString("SAMPLE")] SampleAndPreload = SAMPLE,
    }

    /// <summary>Data sources of a BSDL cell capture description, in the order of the cell checker's columns.</summary>
    public enum NCCellDatasource
    {
        NONE,
        PI,
        PO,
        CAP,
        UPD,
        ZERO,
        ONE,
        X,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("NONE")] UNSUPPORTED = NONE,
        [MELMELIA.Common.EnumString("PO")] CellOutput = PO,
        [MELMELIA.Common.EnumString("NONE")] None = NONE,
        [MELMELIA.Common.EnumString("NONE")] NULL = NONE,
        [MELMELIA.Common.EnumString("NONE")] Unknown = NONE,
        [MELMELIA.Common.EnumString("PI")] PrimaryInput = PI,
        [MELMELIA.Common.EnumString("PO")] PrimaryOutput = PO,
        [MELMELIA.Common.EnumString("CAP")] Capture = CAP,
        [MELMELIA.Common.EnumString("UPD")] Update = UPD,
        [MELMELIA.Common.EnumString("ZERO")] Zero = ZERO,
        [MELMELIA.Common.EnumString("ONE")] One = ONE,
        [MELMELIA.Common.EnumString("X")] HighZ = X,
    }

    /// <summary>BSDL cell contexts: the rows (10) of a cell capture description.</summary>
    public enum NCCellContext
    {
        INPUT,
        OUTPUT2,
        OUTPUT3,
        INTERNAL,
        CONTROL,
        CONTROLR,
        CLOCK,
        BIDIR_IN,
        BIDIR_OUT,
        OBSERVE_ONLY,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("INPUT")] Input = INPUT,
        [MELMELIA.Common.EnumString("BIDIR_IN")] BidirIn = BIDIR_IN,
        [MELMELIA.Common.EnumString("OUTPUT2")] Output2 = OUTPUT2,
        [MELMELIA.Common.EnumString("OUTPUT3")] Output3 = OUTPUT3,
        [MELMELIA.Common.EnumString("BIDIR_OUT")] BidirOut = BIDIR_OUT,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("BidirIn")] Receiver = BidirIn,
    }

    /// <summary>BSDL cell instructions: the columns (4) of a cell capture description.</summary>
    public enum NCCellInstr
    {
        EXTEST,
        SAMPLE,
        INTEST,
        RUNBIST,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("EXTEST")] Source = EXTEST,
    }

    /// <summary>Cell functions; those that are also contexts share the NCCellContext value (NCCellType casts them).</summary>
    public enum NCCellFunction
    {
        ObserveOnly = NCCellContext.OBSERVE_ONLY,
        Bidir = NCCellContext.BIDIR_IN,
        Output2 = NCCellContext.OUTPUT2,
        Output3 = NCCellContext.OUTPUT3,
        Control = NCCellContext.CONTROL,
        Input = NCCellContext.INPUT,
        Internal = NCCellContext.INTERNAL,
        ControlR = NCCellContext.CONTROLR,
        Clock = NCCellContext.CLOCK,

        // Functions that are not cell contexts (values from 16 up, clear of the contexts)
        /// <summary>An output of unspecified kind (from the description grammar).</summary>
        Output = 16,
        ClockEn,
        DifferentialIn,
        DifferentialOut,
        /// <summary>1149.6: observe cell of a dual (external) observe pair.</summary>
        ObserverExternalDual,
        /// <summary>1149.6: AC/DC selection cell.</summary>
        ACSelect,
        ACSelectX,
        /// <summary>Shown with a merged cell (the BC_6 bidirectional cell).</summary>
        BC_6,
        /// <summary>Cell-table names of the cells that may absorb a merged input cell.</summary>
        Capture,
        XOutput3,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("ObserveOnly")] Observe = ObserveOnly,
        [MELMELIA.Common.EnumString("Input")] input = Input,
        [MELMELIA.Common.EnumString("ControlR")] Controlr = ControlR,
        [MELMELIA.Common.EnumString("ControlR")] controlr = ControlR,
        [MELMELIA.Common.EnumString("Output3")] output3 = Output3,
        [MELMELIA.Common.EnumString("XOutput3")] xoutput3 = XOutput3,
        [MELMELIA.Common.EnumString("Capture")] capture = Capture,
    }

    public enum NCCellTypeStatus
    {
        Custom,
        Missing,
        Defined,
        Invalid,
        /// <summary>1149.6 AC cells whose output has no disable.</summary>
        CELL_WITH_NO_DISABLE,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("Missing")] Broken = Missing,
        [MELMELIA.Common.EnumString("Missing")] UNKNOWN = Missing,
    }

    public enum NCCellDisableResult
    {
        Pull0,
        Pull1,
        /// <summary>Z: high impedance.</summary>
        TRISTATE,
        Weak0,
        Weak1,
        /// <summary>KEEPER: the pin keeps its last value.</summary>
        RESISTIVE_KEEP,
        /// <summary>Disable results of the description grammar whose level comes from elsewhere.</summary>
        ZERO,
        ONE,
        RESISTIVE,
        WEAK,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("Pull0")] Pulldown = Pull0,
        [MELMELIA.Common.EnumString("Pull1")] Pullup = Pull1,
        [MELMELIA.Common.EnumString("ZERO")] driveToLogic0 = ZERO,
    }

    /// <summary>Where a net goes when nothing drives it.</summary>
    public enum FloatValue
    {
        None,
        Pulldown,
        Pullup,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("None")] NoFloat = None,
        [MELMELIA.Common.EnumString("None")] Nothing = None,
        [MELMELIA.Common.EnumString("None")] Undefined = None,
        [MELMELIA.Common.EnumString("None")] Highz = None,
        // The Melnotro plug-in's (162) name: a floating net has no pull.
        [MELMELIA.Common.EnumString("None")] Float = None,
        [MELMELIA.Common.EnumString("Pulldown")] Down = Pulldown,
        [MELMELIA.Common.EnumString("Pulldown")] PullDown = Pulldown,
        [MELMELIA.Common.EnumString("Pulldown")] Pull0 = Pulldown,
        [MELMELIA.Common.EnumString("Pulldown")] Logic0 = Pulldown,
        [MELMELIA.Common.EnumString("Pulldown")] Zero = Pulldown,
        [MELMELIA.Common.EnumString("Pulldown")] PulledLow = Pulldown,
        [MELMELIA.Common.EnumString("Pulldown")] Low = Pulldown,
        [MELMELIA.Common.EnumString("Pulldown")] Lowz = Pulldown,
        [MELMELIA.Common.EnumString("Pullup")] Up = Pullup,
        [MELMELIA.Common.EnumString("Pullup")] PullUp = Pullup,
        [MELMELIA.Common.EnumString("Pullup")] Pull1 = Pullup,
        [MELMELIA.Common.EnumString("Pullup")] Logic1 = Pullup,
        [MELMELIA.Common.EnumString("Pullup")] One = Pullup,
        [MELMELIA.Common.EnumString("Pullup")] PulledHigh = Pullup,
        [MELMELIA.Common.EnumString("Pullup")] High = Pullup,
        [MELMELIA.Common.EnumString("Pullup")] FloatHigh = Pullup,
        [MELMELIA.Common.EnumString("Pullup")] Float1 = Pullup,
        [MELMELIA.Common.EnumString("Pullup")] PositiveDrive = Pullup,
        [MELMELIA.Common.EnumString("Pulldown")] NegativeDrive = Pulldown,
    }

    public enum FloatSource
    {
        None,
        Internal,
        External,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("Internal")] FLOATSOURCE_DEVICE = Internal,
        [MELMELIA.Common.EnumString("External")] FromPull = External,
    }

    /// <summary>The kind of a board. External hardware types have the ExternalMask bit set and are numbered after it.</summary>
    public enum BoardType
    {
        Normal = 0,
        MulticoreDevice = 1,
        TestFixture = 2,
        Simple = 3,
        Hidden = 4,
        Library = 5,
        Composite = 6,
        Static = 7,
        Virtual = 8,
        Jtag = 9,
        SystemBoard = 10,
        Testplan = 11,
        FMUT = 12,
        Emulation = 13,
        Nano22Boundary = 14,
        Nano53Boundary = 15,
        InterBC = 16,
        OFFBOARD = 17,
        ExternalMask = 0x40000000,
        XJLink2 = 0x40000001,
        Spea_BedOfNails = 0x40000002,
        Spea_FlyingProbe = 0x40000003,
        Takaya_FlyingProbe = 0x40000004,
        Tester = 0x40000005,
        CicTester = 0x40000006,
        XJLINK2 = 0x40000007,
        XJLink2_Pins = 0x40000008,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("MulticoreDevice")] MultiCoreDevice = MulticoreDevice,
        [MELMELIA.Common.EnumString("MulticoreDevice")] Multicore = MulticoreDevice,
        [MELMELIA.Common.EnumString("MulticoreDevice")] MCDBoard = MulticoreDevice,
        [MELMELIA.Common.EnumString("MulticoreDevice")] McdBoard = MulticoreDevice,
        [MELMELIA.Common.EnumString("MulticoreDevice")] Mcd = MulticoreDevice,
        [MELMELIA.Common.EnumString("MulticoreDevice")] VirtualMulticore = MulticoreDevice,
        [MELMELIA.Common.EnumString("ExternalMask")] Any = ExternalMask,
        [MELMELIA.Common.EnumString("ExternalMask")] ExternalHardware = ExternalMask,
    }

    public enum SafeValue
    {
        Low,
        High,
        /// <summary>X: no safe value.</summary>
        Unknown,
        /// <summary>1149.6: the deasserted value of an AC/DC select cell.</summary>
        Deasserted,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("Low")] MakeZero = Low,
        [MELMELIA.Common.EnumString("High")] MakeOne = High,
        [MELMELIA.Common.EnumString("Low")] Zero = Low,
        [MELMELIA.Common.EnumString("Low")] zero = Low,
        [MELMELIA.Common.EnumString("High")] One = High,
        [MELMELIA.Common.EnumString("Unknown")] NotAvailable = Unknown,
        [MELMELIA.Common.EnumString("Unknown")] NotSpecified = Unknown,
        [MELMELIA.Common.EnumString("Unknown")] zX = Unknown,
    }

}

namespace MELMELIA.Common
{
    /// <summary>A truth-table value: One, Zero and Hi_Z are values the block outputs; Hi, Lo and X are values it reads (X: any).</summary>
    public enum TTPinVal
    {
        X,
        Hi_Z,
        Hi,
        One,
        Lo,
        Zero,
        Link,
        OutputMatchAcInput,
        OptionalDrive,
        ProductDrive,
        NotProductDrive,
        BackwardsSignal,
        CompatibleOutput,
        DrivingOutput,
        NoConnect,
        TT_NOT0,
        TT_NOT1,
        Missing,
        RELEASE,
        Output,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("One")] OutputHigh = One,
        [MELMELIA.Common.EnumString("One")] DriveHigh = One,
        [MELMELIA.Common.EnumString("One")] DDriveHigh = One,
        [MELMELIA.Common.EnumString("One")] ActiveOutput1 = One,
        [MELMELIA.Common.EnumString("One")] ONE = One,
        [MELMELIA.Common.EnumString("One")] TTV_EXPECTVAL_1 = One,
        [MELMELIA.Common.EnumString("One")] STUCK_HIGH = One,
        [MELMELIA.Common.EnumString("One")] CurrentHigh = One,
        [MELMELIA.Common.EnumString("One")] ConstHigh = One,
        [MELMELIA.Common.EnumString("One")] ActiveHigh = One,
        [MELMELIA.Common.EnumString("One")] Float1 = One,
        [MELMELIA.Common.EnumString("One")] U = One,
        [MELMELIA.Common.EnumString("Zero")] OutputLow = Zero,
        [MELMELIA.Common.EnumString("Zero")] DDriveLow = Zero,
        [MELMELIA.Common.EnumString("Zero")] ActiveOutput0 = Zero,
        [MELMELIA.Common.EnumString("Zero")] ZERO = Zero,
        [MELMELIA.Common.EnumString("Zero")] TTV_EXPECTVAL_0 = Zero,
        [MELMELIA.Common.EnumString("Zero")] STUCK_LOW = Zero,
        [MELMELIA.Common.EnumString("Zero")] Float0 = Zero,
        [MELMELIA.Common.EnumString("Zero")] D = Zero,
        [MELMELIA.Common.EnumString("Hi_Z")] OutputZ = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] OutputHighImp = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] HighImpedance = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] HighZ = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] Hiz = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] Z = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] TT_Z = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] ONE_Z = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] TTV_EXPECTVAL_Z = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] OutputFloating = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] Passive = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] NoDrive = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] Undriven = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] UZ = Hi_Z,
        [MELMELIA.Common.EnumString("Hi_Z")] DZ = Hi_Z,
        [MELMELIA.Common.EnumString("Hi")] InputHigh = Hi,
        [MELMELIA.Common.EnumString("Hi")] ActiveInput1 = Hi,
        [MELMELIA.Common.EnumString("Hi")] High = Hi,
        [MELMELIA.Common.EnumString("Hi")] HIGH = Hi,
        [MELMELIA.Common.EnumString("Hi")] H = Hi,
        [MELMELIA.Common.EnumString("Hi")] Logic1 = Hi,
        [MELMELIA.Common.EnumString("Hi")] LogicOne = Hi,
        [MELMELIA.Common.EnumString("Hi")] LogicHigh = Hi,
        [MELMELIA.Common.EnumString("Hi")] TTV_1 = Hi,
        [MELMELIA.Common.EnumString("Hi")] TT_1 = Hi,
        [MELMELIA.Common.EnumString("Lo")] ActiveInput0 = Lo,
        [MELMELIA.Common.EnumString("Lo")] Low = Lo,
        [MELMELIA.Common.EnumString("Lo")] LOW = Lo,
        [MELMELIA.Common.EnumString("Lo")] L = Lo,
        [MELMELIA.Common.EnumString("Lo")] Logic0 = Lo,
        [MELMELIA.Common.EnumString("Lo")] LogicZero = Lo,
        [MELMELIA.Common.EnumString("Lo")] LogicLow = Lo,
        [MELMELIA.Common.EnumString("Lo")] TTV_0 = Lo,
        [MELMELIA.Common.EnumString("Lo")] TT_0 = Lo,
        [MELMELIA.Common.EnumString("X")] DontCare = X,
        [MELMELIA.Common.EnumString("X")] WildCard = X,
        [MELMELIA.Common.EnumString("X")] TT_X = X,
        [MELMELIA.Common.EnumString("X")] Unknown = X,
    }

    public enum TTOutputType
    {
        DrivingOutput,
        InputOrZ,
        Input,
        BiDirectional,
        Any,
        InputOnly,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("DrivingOutput")] Drive = DrivingOutput,
        [MELMELIA.Common.EnumString("DrivingOutput")] Output = DrivingOutput,
        [MELMELIA.Common.EnumString("DrivingOutput")] OutputOnly = DrivingOutput,
        [MELMELIA.Common.EnumString("DrivingOutput")] Enabled = DrivingOutput,
        [MELMELIA.Common.EnumString("DrivingOutput")] IsNotHiZ = DrivingOutput,
        [MELMELIA.Common.EnumString("InputOrZ")] HighImpedance = InputOrZ,
        [MELMELIA.Common.EnumString("InputOrZ")] IsHiZ = InputOrZ,
        [MELMELIA.Common.EnumString("InputOrZ")] Floating = InputOrZ,
        [MELMELIA.Common.EnumString("Input")] ReadSignal = Input,
    }

    public enum TTBuiltInGateType
    {
        And,
        Or,
        Nand,
        Nor,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("And")] AND = And,
        [MELMELIA.Common.EnumString("Or")] OR = Or,
        [MELMELIA.Common.EnumString("Nand")] NAND = Nand,
        [MELMELIA.Common.EnumString("Nor")] NOR = Nor,
    }

    /// <summary>A constant value of a net or pin: driven High or Low, Input (not driven: high impedance), or Invalid (no constant).</summary>
    public enum DriveValue
    {
        Invalid,
        High,
        Low,
        Input,
        DontCare,
        Bidir,
        // The application framework's (055) name for Bidir.
        Bidirectional = Bidir,
        UseFloatSetting,
        Resistive,
        NoneOrBoth,
        Pull0,
        Pull1,
        Free,
        Disable,
        Normal,
        /// <summary>A constant that logic sets to a value not known beforehand.</summary>
        Logic_UNK,
        /// <summary>No fixed level: driven to the opposite of its initial value (BSDL compliance patterns).</summary>
        driveToOppositeInitialValue,
        /// <summary>Not driven because the net belongs to an excluded device.</summary>
        Excluded,

        // Names other parts use for the values above
        // The Melnotro plug-in's (162) name for a pin without a compliance value (see NCPin.IsComplianceConst).
        [MELMELIA.Common.EnumString("Invalid")] ComponentDefault = Invalid,
        [MELMELIA.Common.EnumString("High")] One = High,
        [MELMELIA.Common.EnumString("High")] Drive1 = High,
        [MELMELIA.Common.EnumString("High")] VALUE1 = High,
        [MELMELIA.Common.EnumString("Input")] Hi = Input,
        [MELMELIA.Common.EnumString("High")] H = High,
        [MELMELIA.Common.EnumString("High")] LogicHigh = High,
        [MELMELIA.Common.EnumString("High")] DriveHigh = High,
        [MELMELIA.Common.EnumString("High")] OutputHigh = High,
        [MELMELIA.Common.EnumString("High")] Digi1 = High,
        [MELMELIA.Common.EnumString("High")] UP = High,
        [MELMELIA.Common.EnumString("High")] Vhigh = High,
        [MELMELIA.Common.EnumString("Low")] Zero = Low,
        [MELMELIA.Common.EnumString("Low")] Drive0 = Low,
        [MELMELIA.Common.EnumString("Low")] VALUE0 = Low,
        [MELMELIA.Common.EnumString("Low")] L = Low,
        [MELMELIA.Common.EnumString("Low")] LogicLow = Low,
        [MELMELIA.Common.EnumString("Low")] DriveLow = Low,
        [MELMELIA.Common.EnumString("Low")] OutputLow = Low,
        [MELMELIA.Common.EnumString("Low")] Digi0 = Low,
        [MELMELIA.Common.EnumString("Low")] DN = Low,
        [MELMELIA.Common.EnumString("Low")] Vlow = Low,
        [MELMELIA.Common.EnumString("Input")] Z = Input,
        [MELMELIA.Common.EnumString("Input")] HiZ = Input,
        [MELMELIA.Common.EnumString("Input")] Hiz = Input,
        [MELMELIA.Common.EnumString("Input")] HighImpedance = Input,
        [MELMELIA.Common.EnumString("Input")] DriveHighZ = Input,
        [MELMELIA.Common.EnumString("Input")] IN = Input,
        [MELMELIA.Common.EnumString("Input")] I = Input,
        [MELMELIA.Common.EnumString("Invalid")] dv_tristate = Invalid,
        [MELMELIA.Common.EnumString("Input")] NoDrive = Input,
        [MELMELIA.Common.EnumString("Input")] Undriven = Input,
        [MELMELIA.Common.EnumString("Input")] LOWZ = Input,
        [MELMELIA.Common.EnumString("Input")] Off = Input,
        [MELMELIA.Common.EnumString("Invalid")] None = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] NONE = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] Undefined = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] NotSet = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] NoConstant = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] Unknown = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] Void = Invalid,
        [MELMELIA.Common.EnumString("Invalid")] NotApplicable = Invalid,
        [MELMELIA.Common.EnumString("DontCare")] X = DontCare,
        [MELMELIA.Common.EnumString("Disable")] DISABLE = Disable,
        [MELMELIA.Common.EnumString("Disable")] dv_disabled = Disable,
        [MELMELIA.Common.EnumString("Low")] Logic_ZERO = Low,
        [MELMELIA.Common.EnumString("High")] one = High,
        [MELMELIA.Common.EnumString("Low")] zero = Low,
        // The application framework's (055) constant pin states: either level, low, high.
        [MELMELIA.Common.EnumString("DontCare")] ZERO_1 = DontCare,
        [MELMELIA.Common.EnumString("Low")] ZERO = Low,
        [MELMELIA.Common.EnumString("High")] ONE = High,
        // Constant pins being edited together that have differing states.
        [MELMELIA.Common.EnumString("NoneOrBoth")] MultipleValues = NoneOrBoth,
    }

    /// <summary>How strongly a constant is set on a net, lowest first: a higher priority replaces a lower one.</summary>
    public enum ConstProviderPriority
    {
        None = 0,
        NetDontCare = 1,
        ttk = 2,
        SetDefaultXJEase = 3,
        ExcludedOrUncategorised = 4,
        TRSTConst = 5,
        FromConstantPinSetting = 6,
        ComplianceConst = 7,
        Limits = 8,
        HighPriority = 9,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("NetDontCare")] DefaultForNet = NetDontCare,
        [MELMELIA.Common.EnumString("NetDontCare")] NCNetDefaultState = NetDontCare,
        [MELMELIA.Common.EnumString("ExcludedOrUncategorised")] Exclusion = ExcludedOrUncategorised,
        [MELMELIA.Common.EnumString("TRSTConst")] TRSTNetCategory = TRSTConst,
        [MELMELIA.Common.EnumString("TRSTConst")] TrstSequence = TRSTConst,
        [MELMELIA.Common.EnumString("HighPriority")] Higher = HighPriority,
        [MELMELIA.Common.EnumString("TRSTConst")] ChainTrst = TRSTConst,
        [MELMELIA.Common.EnumString("ExcludedOrUncategorised")] OutputEnableSafeVals = ExcludedOrUncategorised,
        [MELMELIA.Common.EnumString("TRSTConst")] ClockOrReset = TRSTConst,
        [MELMELIA.Common.EnumString("SetDefaultXJEase")] DefaultOutput = SetDefaultXJEase,
        [MELMELIA.Common.EnumString("ComplianceConst")] Board = ComplianceConst,
        // The net query's name for the priority of an excluded device's constant
        [MELMELIA.Common.EnumString("ExcludedOrUncategorised")] Explicit = ExcludedOrUncategorised,
    }

    public enum RangeComparison
    {
        WithinRange,
        MissingValue,
        BelowThreshold,
        AboveThreshold,

        // The device queries' names for the values above
        TooHigh = AboveThreshold,
        TooLow = BelowThreshold,
    }

    public enum ResultState
    {
        Success,
        Failure,
        Cancelled,
    }

    /// <summary>The kinds of BOM field; each predefined field is named by its output format.</summary>
    public enum BomDataType
    {
        [OutputFormat("Value")] Value,
        [OutputFormat("Description")] Description,
        [OutputFormat("None")] None,
        [OutputFormat("Reference")] Reference,
        [OutputFormat("Footprint")] Footprint,
        [OutputFormat("Part Number")] PartNumber,
        [OutputFormat("Unfitted")] Unfitted,
    }

    public enum EncodingBom
    {
        None,
        UTF8,
        UTF32BigEndian,
        UTF32LittleEndian,
        UTF16BigEndian,
        UTF16LittleEndian,
    }

    public enum PopupWindowType
    {
        None,
        MessageBox,
        FileDialog,
        ColourDialog,

        // Names the controls use for message boxes of their own kinds
        MelmeLiaAlertBox = MessageBox,
        Error = MessageBox,
        Info = MessageBox,
        Dialog = MessageBox,
        Modal = MessageBox,
        HelpContent = MessageBox,
        Default = MessageBox,
        // The developer common's (066) names: message boxes modal to the system or to the application.
        System = MessageBox,
        Application = MessageBox,
        // The apps common's (055) name for a dialog box
        DIALOG_BOX = MessageBox,
        // The apps common's (055) names for a box modal to the application and one modal to its window
        ModalGlobal = MessageBox,
        ModalLocal = MessageBox,
        // The test output's name for a message box that holds up the process that asked for it
        CallingProcessBlocked = MessageBox,
        // The layout viewer's (129) names for a warning box and a form of its own
        Warning = MessageBox,
        Form = Dialog,
    }

    /// <summary>Events marked on the waveform of the JTAG scans, as flags.</summary>
    [System.Flags]
    public enum WaveformScanEvents
    {
        None = 0,
        FirstEvent = 0x1,
        Reset = 0x2,
        Init = 0x4,
        Conntest = 0x8,
        Svf = 0x10,
        Stapl = 0x20,
        Swd = 0x40,
        Sleep = 0x80,
        NanoSleep = 0x100,
        ExternalSafe = 0x200,
        MODULE_SCAN = 0x400,
    }

    public enum ScreenId
    {
        ConstantPins,
        CategoriseDevices,
        PowerNets,
        PinMapping,
        Connections,
        JTAGChain,
        LogicFiles,
        Boards,
        CircuitCodeFiles,
        CPLD,
        Board,
        BoardConnections,
        BoardConnectionsEditor,
        BoundaryScan,
        Cell,
        Chain,
        ChainMapping,
        ChainPinSelection,
        ChainProfileSelection,
        CircuitRunner,
        Configure,
        Constant,
        External,
        ExternalHardware,
        FabricEditor,
        FunctionalTest,
        JtagChainSetup,
        Layout,
        MBrBoard,
        MBrBuildConfig,
        Netlist,
        PostFunctionConfiguration,
        ProfileEditor,
        ReaderJtagPins,
        RuntimeWindow,
        SelectTapGroups,
        Subchains,
        TestFunctions,
        TestTab,
        VariationProperties,
        VariationsList,
        WorkspaceSettings,
        /// <summary>The debug connection test screen.</summary>
        Debug,

        // Names other parts use for the values above
        [MELMELIA.Common.EnumString("PinMapping")] PinMap = PinMapping,
        [MELMELIA.Common.EnumString("LogicFiles")] LOGIC = LogicFiles,
        [MELMELIA.Common.EnumString("LogicFiles")] Logic = LogicFiles,
        [MELMELIA.Common.EnumString("Netlist")] NetListScreen = Netlist,
        [MELMELIA.Common.EnumString("PinMapping")] PinMapping2 = PinMapping,
        [MELMELIA.Common.EnumString("ConstantPins")] Constant_Pins = ConstantPins,
        [MELMELIA.Common.EnumString("ExternalHardware")] External_HW = ExternalHardware,
        [MELMELIA.Common.EnumString("Debug")] DebugCoverage = Debug,
    }

}

