/*
 * Defines three byte-sized enums whose members take implicit values from 0 upward in declaration
 * order, so inserting a member renumbers every later one.
 */
namespace Rt_PortalObjectsInterfaces
{
    public enum TAssemblyBatchStatus : byte
    {
        eAssemblyBatch_Unknown,
        eAssemblyBatch_Open,
        eAssemblyBatch_Closed
    }

    public enum TBoardIdentificationMethod : byte
    {
        eIdBy_Unknown,
        eIdBy_OneWire,
        eIdBy_Barcode,
        eIdBy_FTDI_EEPROM,
        eIdBy_UNIO_EEPROM
    }
    /// <summary>
    /// No member is named Unknown here, so default(TTestElementKind), value 0, is
    /// eTestElement_Download.
    /// </summary>
    public enum TTestElementKind : byte
    {
        eTestElement_Download,
        eTestElement_ManualTest,
        eTestElement_OneWireProg,
        eTestElement_BoardRegistration,
        eTestElement_TestInitiation,
        eTestElement_RecordTestResults,
        eTestElement_RunTestScript
    }
}
