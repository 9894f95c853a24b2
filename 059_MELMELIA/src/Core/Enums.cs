// Enums of the circuit model and common code, written from the members their callers use.
namespace MELMELIA.NetClasses
{
    public enum NCCompType
    {
        JTAG,
        External,
        Test,
        Logic,
        Connect,
        ConnectPdd,
        Ignore,
        Unfitted,
        Exclude,
        Invalid,
        MulticoreJtag,
        Uncategorised,
    }

    public enum NCLogicBlockIOType
    {
        NotCalculated,
        BiDir,
        Input,
        Output,
    }

    public enum NetAccessibility
    {
        Unclassified,
        OnlyJTAG,
        Controllable,
        Partial,
        NoAccess,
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
    }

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
        All = 0x100,
    }

    public enum CoverageSourceType
    {
        XJEaseTestMax,
        XJEaseTest,
        ConnectionTestMax,
        ConnectionTest,
        DotSix,
        SinglePinOpensCover,
    }

    public enum NCInstruction
    {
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
    }

    public enum NCCellDatasource
    {
        PO,
        X,
        PI,
        UNSUPPORTED,
    }

    public enum NCCellContext
    {
        Input,
        BidirIn,
        Output2,
        Output3,
        BidirOut,
    }

    public enum NCCellInstr
    {
        INTEST,
        EXTEST,
    }

    public enum NCCellFunction
    {
        ObserveOnly,
        Bidir,
        Output2,
        Output3,
    }

    public enum NCCellTypeStatus
    {
        Custom,
        Missing,
    }

    public enum NCCellDisableResult
    {
        Pull0,
        Pull1,
    }

    public enum FloatValue
    {
        Pulldown,
        Pullup,
        None,
    }

    public enum FloatSource
    {
        Internal,
        None,
        External,
    }

    public enum BoardType
    {
        MulticoreDevice,
        Normal,
        ExternalMask,
        TestFixture,
        XJLink2,
        Simple,
    }

    public enum SafeValue
    {
        Low,
        High,
    }

}

namespace MELMELIA.Common
{
    public enum TTPinVal
    {
        X,
        Hi_Z,
        Hi,
        One,
        Lo,
        Zero,
    }

    public enum TTOutputType
    {
        DrivingOutput,
        InputOrZ,
        Input,
    }

    public enum TTBuiltInGateType
    {
        And,
        Or,
        Nand,
        Nor,
    }

    public enum DriveValue
    {
        Invalid,
        High,
        Low,
        Input,
    }

    public enum ConstProviderPriority
    {
        ComplianceConst,
        None,
        TRSTConst,
        ExcludedOrUncategorised,
    }

    public enum RangeComparison
    {
        WithinRange,
        MissingValue,
        BelowThreshold,
        AboveThreshold,
    }

    public enum ResultState
    {
        Success,
        Failure,
        Cancelled,
    }

    public enum BomDataType
    {
        Value,
        Description,
        None,
        Reference,
        Footprint,
        PartNumber,
        Unfitted,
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
    }

    [System.Flags]
    public enum WaveformScanEvents
    {
        None = 0,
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
    }

}

