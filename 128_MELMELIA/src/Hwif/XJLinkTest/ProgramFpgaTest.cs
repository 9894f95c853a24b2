/*
 * Registers a named test item that adds no members to its base class.
 */
namespace MELMELIA.Hwif.XJLinkTest
{
    [XJLinkTestName("Program FPGA test")]
    class ProgramFpgaTest : XJLinkTestItem
    {
    }
}
