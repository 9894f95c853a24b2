/*
 * Declares the ordered set of BSDL description items that an order checker works with.
 * AttributeOrder runs from the Start marker to the Finish marker, and each item in between carries
 * a readable description, a boolean flag and, for most items, the specification version that
 * introduced it. An IOrderChecker receives one item at a time, together with a multiplicity flag
 * and a source line number.
 */
using MELMELIA.Common.ValtaTec;
using MELMELIA.NetClasses;



namespace MELMELIA.Bsdl
{
    /// <summary>
    /// Member values equal the year of the standard revision, so comparing the numbers orders
    /// revisions by date. Unknown is 0 and compares below every revision.
    /// </summary>
    enum ConformanceVersion
    {
        Unknown = 0,
        STD_1149_1_1990 = 1990,
        STD_1149_1_1993 = 1993,
        STD_1149_1_2001 = 2001
    }
    /// <summary>
    /// Members take consecutive integer values, with Start at 0 and Finish the largest. Two items
    /// can therefore be compared by their numeric position in this list.
    /// </summary>
    enum AttributeOrder
    {
        /// <summary>
        /// Start is the only member without a description attribute.
        /// </summary>
        Start,
        [AttrOrderDescription("COMPONENT_CONFORMANCE attribute", true, SpecVersion.BSDL_1149_1994)] ComponentConformance,
        [AttrOrderDescription("COMPONENT_CONFORMANCE_ADAPTER attribute", true, SpecVersion.BSDL_1149_7_2009)] ComponentConformanceAdapter,
        [AttrOrderDescription("COMPONENT_CONFORMANCE_STL attribute", true, SpecVersion.BSDL_1149_7_2009)] ComponentConformanceStl,
        [AttrOrderDescription("PIN_MAP attribute", true, SpecVersion.BSDL_1149_1990)] PinMap,
        [AttrOrderDescription("pinmapping constant", true, SpecVersion.BSDL_1149_1990)] PinMapString,
        [AttrOrderDescription("PORT_GROUPING attribute", false, SpecVersion.BSDL_1149_1994)] PortGrouping,
        [AttrOrderDescription("TAP_CLASS attribute", true, SpecVersion.BSDL_1149_7_2009)] TapClass,
        [AttrOrderDescription("scan port identification statement", true, SpecVersion.BSDL_1149_1990)] ScanPorts,
        [AttrOrderDescription("COMPLIANCE_PATTERNS attribute", false, SpecVersion.BSDL_1149_1994)] CompliancePatterns,
        [AttrOrderDescription("COMPLIANCE_PATTERNS_STL attribute", false, SpecVersion.BSDL_1149_7_2009)] CompliancePatternsStl,
        [AttrOrderDescription("INSTRUCTION_LENGTH attribute", true, SpecVersion.BSDL_1149_1990)] InstructionLength,
        [AttrOrderDescription("INSTRUCTION_OPCODE attribute", true, SpecVersion.BSDL_1149_1990)] InstructionOpcode,
        [AttrOrderDescription("INSTRUCTION_CAPTURE attribute", true, SpecVersion.BSDL_1149_1990)] InstructionCapture,
        [AttrOrderDescription("INSTRUCTION_PRIVATE attribute", false, SpecVersion.BSDL_1149_1990)] InstructionPrivate,
        [AttrOrderDescription("IDCODE_REGISTER attribute", false, SpecVersion.BSDL_1149_1990)] IdcodeRegister,
        /// <summary>
        /// Uses the same IDCODE_REGISTER description text as IdcodeRegister but has the flag set
        /// and a later specification version. The two can only be told apart by member, not by
        /// text.
        /// </summary>
        [AttrOrderDescription("IDCODE_REGISTER attribute", true, SpecVersion.BSDL_1149_7_2009)] IdcodeRegisterDot7,
        [AttrOrderDescription("USERCODE_REGISTER attribute", false, SpecVersion.BSDL_1149_1990)] UsercodeRegister,
        [AttrOrderDescription("REGISTER_ACCESS attribute", false, SpecVersion.BSDL_1149_1990)] RegisterAccess,
        [AttrOrderDescription("BOUNDARY_LENGTH attribute", true, SpecVersion.BSDL_1149_1990)] BoundaryLength,
        [AttrOrderDescription("BOUNDARY_REGISTER attribute", true, SpecVersion.BSDL_1149_1990)] BoundaryRegister,
        [AttrOrderDescription("RUNBIST_EXECUTION attribute", false, SpecVersion.BSDL_1149_1994)] Runbist,
        [AttrOrderDescription("INTEST_EXECUTION attribute", false, SpecVersion.BSDL_1149_1994)] Intest,
        [AttrOrderDescription("CNFG0_REGISTER attribute", false, SpecVersion.BSDL_1149_7_2009)] ConfigRegister0,
        [AttrOrderDescription("CNFG1_REGISTER attribute", false, SpecVersion.BSDL_1149_7_2009)] ConfigRegister1,
        [AttrOrderDescription("CNFG2_REGISTER attribute", false, SpecVersion.BSDL_1149_7_2009)] ConfigRegister2,
        [AttrOrderDescription("CNFG3_REGISTER attribute", false, SpecVersion.BSDL_1149_7_2009)] ConfigRegister3,
        [AttrOrderDescription("BSDL extension attribute", false, SpecVersion.BSDL_1149_1994)] BsdlExtension,
        [AttrOrderDescription("1149.6 AIO_COMPONENT_CONFORMANCE attribute", false, SpecVersion.BSDL_1149_6_2003)] Dot6ComponentConformance,
        [AttrOrderDescription("1149.6 AIO_EXTEST_PULSE_EXECUTION attribute", false, SpecVersion.BSDL_1149_6_2003)] Dot6ExtestPulse,
        [AttrOrderDescription("1149.6 AIO_EXTEST_TRAIN_EXECUTION attribute", false, SpecVersion.BSDL_1149_6_2003)] Dot6ExtestTrain,
        [AttrOrderDescription("1149.6 AIO_PIN_BEHAVIOR attribute", false, SpecVersion.BSDL_1149_6_2003)] Dot6PinBehaviour,
        /// <summary>
        /// DesignWarning and Finish pass no specification version to the attribute; Finish also has
        /// an empty description.
        /// </summary>
        [AttrOrderDescription("DESIGN_WARNING attribute", false)] DesignWarning,
        [AttrOrderDescription("", false)] Finish
    }

    interface IOrderChecker
    {
        /// <summary>
        /// Takes the item just met, a multiplicity flag and its source line. What counts as out of
        /// order is decided by the implementer.
        /// </summary>
        void Check(AttributeOrder item, bool multiple, int lineNo);
    }
}
