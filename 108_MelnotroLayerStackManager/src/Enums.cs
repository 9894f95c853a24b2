namespace Melnotro.LayerStackManager
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// KeyValueList is a third serialisation option beside Xml and Json.
    /// </summary>
    public enum StackupDocumentSerializationFormat
    {
        Xml,
        Json,
        KeyValueList
    }

    /// <summary>
    /// Holds the same members as LayerStackSource, kept as a separate type.
    /// </summary>
    public enum SubStackSource
    {
        Design,
        Template,
        Workspace,

        // Other names the callers use for the same values.
        Local = Design,
        PcbStandardStack = Template,
        UserDefined = Design,
    }

    public enum LayerStackType
    {
        BoardLayerStack,
        BoardRegionLayerStack,

        // Other names the callers use for the same values.
        Design = BoardLayerStack,
        MainBoard = BoardLayerStack,
        Board = BoardLayerStack,
        Regular = BoardLayerStack,
        Component = BoardRegionLayerStack,
    }

    public enum StackupType
    {
        Standard,
        Printed,

        // Other names the callers use for the same values.
        Regular = Standard,
        Normal = Standard,
        PCB = Standard,
        PrintedElectronics = Printed,
        PE = Printed,
        Flex = Printed,
        HybridLaminate = Printed,
        IC = Printed,
        Core = Standard,
        ElectroPlating = Printed,

        // Stackups in the reverse (mirrored) layer order, and the host's own system stackup.
        Reverse,
        Mirrored = Reverse,
        System,
    }

    /// <summary>
    /// The Description texts are the display names, so keep them when renaming members.
    /// </summary>
    public enum RoughnessModelType
    {
        [Description("Flat Conductors")]
        NoRoughness,
        [Description("Modified Hammerstad")]
        MHammerstad,
        [Description("Huray Snowball")]
        HuraySnowball,
        [Description("Modified Groiss")]
        MGroiss,
        [Description("Hemispherical")]
        Hemispherical,
        [Description("Huray-Bracken")]
        HurayBracken,

        // The module's names: no roughness, and the roughness of grounded planes (board import).
        None = NoRoughness,
        GroundedPlanesRoughness = HurayBracken + 1,
    }

    public enum TransmissionCalculationType
    {
        Auto,
        Force,

        // Other names the callers use for the same values.
        ForwardCalculation = Force,
        ConfigurationWithSketch = Force,

        // Occasions the UI and module open an editor scope for (recalculated as Auto).
        LayerProperties,
        Standard,
        Impedance,
        OnSave,
    }

    public enum MaterialUsage
    {
        Common,
        Individual,
        // Values the board (rigid-flex) views and module use.
        Unspecified,
        ConstructionAndReference,
    }

    public enum ImpedanceProfileType
    {
        [Description("Single")]
        Single,
        [Description("Differential")]
        Differential,
        [Description("Single-Coplanar")]
        SingleCoplanar,
        [Description("Differential-Coplanar")]
        DifferentialCoplanar,

        // Other names the callers use for the same values.
        Simple = Single,
        SingleEnded = Single,
        SingleOnlyZo = Single,
        Diff = Differential,
        ZoZdifStandard = Differential,
        Coplanar = SingleCoplanar,
        CoplanarDiff = DifferentialCoplanar,
        Differential_Plus_Plane = DifferentialCoplanar,
        DifferentialBroadside = DifferentialCoplanar,
    }

    public enum TLCalculationMode
    {
        [Description("Manual")]
        Manual,
        [Description("Trace width")]
        TraceWidth,
        /// <summary>
        /// TraceClearance is shown as "Trace gap", which matches the TraceGap field.
        /// </summary>
        [Description("Trace gap")]
        TraceClearance,
        [Description("Impedance")]
        Impedance,

        // Other names the callers use for the same values.
        None = Manual,
        MaterialTable = Manual,
        Forward = Impedance,
        ForwardToValue = Impedance,
        CalculatorValue = Impedance,
        Both = Impedance,
        CalcMode3Point = Impedance,
        CalcMode4Point = Impedance,
        Reverse_TraceWidth = TraceWidth,
        CalcWidthToZ = TraceWidth,
        SpacingBased = TraceWidth,
        FromImpedanceAndGap = TraceWidth,
        Electric = TraceWidth,
        Reverse_TraceToTraceGap = TraceClearance,
        CalcGapToZdif = TraceClearance,
        WidthBased = TraceClearance,
        // Solving the trace width of a differential pair at a fixed gap: a mode of its own (the
        // UI switches between it and FromImpedanceAndWidth / FromImpedanceAndGap).
        FromImpedanceAndTraceWidth = Impedance + 1,
        FromImpedanceAndWidth = TraceClearance,
        Geometric = TraceClearance,
        // The module's names: the board import's and stack-up files' defaults, and the
        // propagation-delay-driven mode of its properties panel.
        Automatic = Impedance,
        Ccspc2 = Impedance,
        Subclass = Manual,
        Propagation = FromImpedanceAndTraceWidth + 1,
    }

    /// <summary>
    /// Display and Description carry the same label, so change both together.
    /// </summary>
    public enum ViaSpanType
    {
        [Description("Thru")]
        [Display(Name = "Thru")]
        ThruVia,
        [Description("Blind")]
        [Display(Name = "Blind")]
        BlindVia,
        [Description("Buried")]
        [Display(Name = "Buried")]
        BuriedVia,
        [Description("μVia")]
        [Display(Name = "μVia")]
        StackedMicroVia,
        [Description("SkipVia")]
        [Display(Name = "SkipVia")]
        SkipMicroVia,

        // Other names the callers use for the same values.
        Thru = ThruVia,
        Through = ThruVia,
        ThroughVia = ThruVia,
        ThruHole = ThruVia,
        Blind = BlindVia,
        Buried = BuriedVia,
        Micro = StackedMicroVia,
        MicroVia = StackedMicroVia,
        SkipVia = SkipMicroVia,
        UBuryVia = SkipMicroVia,
        // The module's names (board import, stack-up files).
        StandardVia = ThruVia,
        FullStack = ThruVia,
        OutsideLayers = BlindVia,
        InsideLayers = BuriedVia,
        MicroViaStacked = StackedMicroVia,
        MicroViaStaggered = SkipMicroVia,
        // Kinds the board export tells apart from the above, and no type at all.
        BlindSingleProcessed = SkipMicroVia + 1,
        BlindMicro,
        None,
    }
}
