using System;
using System.Collections.Generic;
using MELMELIA.Reflection;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>
    /// How an attribute takes part in the order check: its name for messages, whether a file must
    /// have it, whether it may repeat, and the standard that defines it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class AttrOrderDescriptionAttribute : Attribute
    {
        public AttrOrderDescriptionAttribute(string description, bool required, SpecVersion spec)
        {
            Description = description;
            Required = required;
            Spec = spec;
        }

        public string Description { get; }
        public bool Required { get; }
        public SpecVersion Spec { get; }
        public bool MultipleAllowed { get; set; }
        /// <summary>Left out of 1149.7 files although its standard would allow it.</summary>
        public bool ExcludeFromDot7 { get; set; }

        /// <summary>Defined by 1149.1-2001 or an earlier edition.</summary>
        public bool Is2001 => Spec == SpecVersion.Std_1149_1_1990 || Spec == SpecVersion.Std_1149_1_1994 || Spec == SpecVersion.Std_1149_1_2001;
        public bool IsDot6 => Spec == SpecVersion.Std_1149_6_2003;
        public bool IsDot7 => Spec == SpecVersion.Std_1149_7_2009;
    }

    /// <summary>
    /// The attributes of a BSDL description, declared in the order a file must give them (the
    /// order checkers keep the members of each edition, in this order).
    /// </summary>
    internal enum AttributeOrder
    {
        [AttrOrderDescription("start of the description", false, SpecVersion.Std_1149_1_1990)] Start,
        [AttrOrderDescription("COMPONENT_CONFORMANCE attribute", true, SpecVersion.Std_1149_1_1994)] ComponentConformance,
        [AttrOrderDescription("COMPONENT_CONFORMANCE_ADAPTER attribute", true, SpecVersion.Std_1149_7_2009)] ComponentConformanceAdapter,
        [AttrOrderDescription("COMPONENT_CONFORMANCE_STL attribute", true, SpecVersion.Std_1149_7_2009)] ComponentConformanceStl,
        [AttrOrderDescription("PIN_MAP attribute", true, SpecVersion.Std_1149_1_1990)] PinMap,
        [AttrOrderDescription("pin mapping constant", true, SpecVersion.Std_1149_1_1990, MultipleAllowed = true)] PinMapString,
        [AttrOrderDescription("PORT_GROUPING attribute", false, SpecVersion.Std_1149_1_1994)] PortGrouping,
        [AttrOrderDescription("TAP_CLASS attribute", true, SpecVersion.Std_1149_7_2009)] TapClass,
        [AttrOrderDescription("scan port identification statement", true, SpecVersion.Std_1149_1_1990, MultipleAllowed = true)] ScanPorts,
        [AttrOrderDescription("COMPLIANCE_PATTERNS attribute", false, SpecVersion.Std_1149_1_1994)] CompliancePatterns,
        [AttrOrderDescription("COMPLIANCE_PATTERNS_STL attribute", false, SpecVersion.Std_1149_7_2009)] CompliancePatternsStl,
        [AttrOrderDescription("INSTRUCTION_LENGTH attribute", true, SpecVersion.Std_1149_1_1990)] InstructionLength,
        [AttrOrderDescription("INSTRUCTION_OPCODE attribute", true, SpecVersion.Std_1149_1_1990)] InstructionOpcode,
        [AttrOrderDescription("INSTRUCTION_CAPTURE attribute", true, SpecVersion.Std_1149_1_1990)] InstructionCapture,
        [AttrOrderDescription("INSTRUCTION_PRIVATE attribute", false, SpecVersion.Std_1149_1_1990)] InstructionPrivate,
        [AttrOrderDescription("IDCODE_REGISTER attribute", false, SpecVersion.Std_1149_1_1990, ExcludeFromDot7 = true)] IdcodeRegister,
        [AttrOrderDescription("IDCODE_REGISTER attribute", true, SpecVersion.Std_1149_7_2009)] IdcodeRegisterDot7,
        [AttrOrderDescription("USERCODE_REGISTER attribute", false, SpecVersion.Std_1149_1_1990)] UsercodeRegister,
        [AttrOrderDescription("REGISTER_ACCESS attribute", false, SpecVersion.Std_1149_1_1990)] RegisterAccess,
        [AttrOrderDescription("BOUNDARY_LENGTH attribute", true, SpecVersion.Std_1149_1_1990)] BoundaryLength,
        [AttrOrderDescription("BOUNDARY_REGISTER attribute", true, SpecVersion.Std_1149_1_1990)] BoundaryRegister,
        [AttrOrderDescription("ASSEMBLED_BOUNDARY_LENGTH attribute", true, SpecVersion.Std_1149_1_2013)] AssembledBoundaryLength,
        [AttrOrderDescription("BOUNDARY_SEGMENT attribute", true, SpecVersion.Std_1149_1_2013, MultipleAllowed = true)] BoundarySegment,
        [AttrOrderDescription("RUNBIST_EXECUTION attribute", false, SpecVersion.Std_1149_1_1994)] Runbist,
        [AttrOrderDescription("INTEST_EXECUTION attribute", false, SpecVersion.Std_1149_1_1994)] Intest,
        [AttrOrderDescription("SYSCLOCK_REQUIREMENTS attribute", false, SpecVersion.Std_1149_1_2013)] SysClockRequirements,
        [AttrOrderDescription("CNFG0_REGISTER attribute", false, SpecVersion.Std_1149_7_2009)] ConfigRegister0,
        [AttrOrderDescription("CNFG1_REGISTER attribute", false, SpecVersion.Std_1149_7_2009)] ConfigRegister1,
        [AttrOrderDescription("CNFG2_REGISTER attribute", false, SpecVersion.Std_1149_7_2009)] ConfigRegister2,
        [AttrOrderDescription("CNFG3_REGISTER attribute", false, SpecVersion.Std_1149_7_2009)] ConfigRegister3,
        [AttrOrderDescription("REGISTER_MNEMONICS attribute", false, SpecVersion.Std_1149_1_2013)] RegisterMnemonics,
        [AttrOrderDescription("REGISTER_FIELDS attribute", false, SpecVersion.Std_1149_1_2013)] RegisterFields,
        [AttrOrderDescription("REGISTER_ASSEMBLY attribute", false, SpecVersion.Std_1149_1_2013)] RegisterAssembly,
        [AttrOrderDescription("REGISTER_CONSTRAINTS attribute", false, SpecVersion.Std_1149_1_2013)] RegisterConstraints,
        [AttrOrderDescription("REGISTER_ASSOCIATION attribute", false, SpecVersion.Std_1149_1_2013)] RegisterAssociation,
        [AttrOrderDescription("POWER_PORT_ASSOCIATION attribute", false, SpecVersion.Std_1149_1_2013)] PowerPortAssociation,
        [AttrOrderDescription("IC_GATE_REGISTER attribute", false, SpecVersion.Std_1149_1_2013)] IcGateRegister,
        [AttrOrderDescription("QUERY_INFORMATION attribute", false, SpecVersion.Std_1149_1_2013)] QueryInformation,
        [AttrOrderDescription("BSDL extension attribute", false, SpecVersion.Std_1149_1_1994, MultipleAllowed = true)] BsdlExtension,
        [AttrOrderDescription("1149.6 AIO_COMPONENT_CONFORMANCE attribute", false, SpecVersion.Std_1149_6_2003)] Dot6ComponentConformance,
        [AttrOrderDescription("1149.6 AIO_EXTEST_PULSE_EXECUTION attribute", false, SpecVersion.Std_1149_6_2003)] Dot6ExtestPulse,
        [AttrOrderDescription("1149.6 AIO_EXTEST_TRAIN_EXECUTION attribute", false, SpecVersion.Std_1149_6_2003)] Dot6ExtestTrain,
        [AttrOrderDescription("1149.6 AIO_PIN_BEHAVIOR attribute", false, SpecVersion.Std_1149_6_2003, MultipleAllowed = true)] Dot6PinBehaviour,
        [AttrOrderDescription("1149.6 AIO_CHAIN_SERIAL_PATH attribute", false, SpecVersion.Std_1149_6_2003)] Dot6ChainSerialPath,
        [AttrOrderDescription("DESIGN_WARNING attribute", false, SpecVersion.Std_1149_1_1990)] DesignWarning,
        [AttrOrderDescription("end of the description", false, SpecVersion.Std_1149_1_1990)] Finish,
    }

    internal static class AttributeOrderExtensions
    {
        public static AttrOrderDescriptionAttribute GetDetails(this AttributeOrder attr) => attr.GetAttribute<AttrOrderDescriptionAttribute>();

        public static string Description(this AttributeOrder attr) => attr.GetDetails().Description;
    }

    /// <summary>Checks that the attributes of a description come in the order the standard gives.</summary>
    internal interface IOrderChecker
    {
        /// <summary>Reports an attribute met at a line; Finish reports the required attributes still missing.</summary>
        void Check(AttributeOrder attr, int lineNo);
    }

    /// <summary>The attribute order of one edition of the standard.</summary>
    internal interface IOrderProvider
    {
        bool IsSupported(AttributeOrder attr);
        bool IsValid(AttributeOrder prevAttr, AttributeOrder nextAttr);
        string GetSpecRef(AttributeOrder attr);
        IEnumerable<AttributeOrder> MissingRequiredAttributes { get; }
    }
}
