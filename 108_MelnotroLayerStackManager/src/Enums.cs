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
        Workspace
    }

    public enum LayerStackType
    {
        BoardLayerStack,
        BoardRegionLayerStack,
    }

    public enum StackupType
    {
        Standard,
        Printed,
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
    }

    public enum TransmissionCalculationType
    {
        Auto,
        Force,
    }

    public enum MaterialUsage
    {
        Common,
        Individual,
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
        Impedance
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
    }
}
