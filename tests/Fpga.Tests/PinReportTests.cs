using System;
using System.IO;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.PinReport;
using FPGA.PinMapper.Serialization;
using Melnotro.Csv;
using Rt_PinInfo.Interfaces;
using Xunit;

namespace Fpga.Tests
{
    /// <summary>
    /// Pin reports as the vendors' tools write them, read the way the pin mapper reads a chosen file.
    /// </summary>
    public class PinReportTests
    {
        private static PinTable Import(string csv)
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, csv);
            var reader = new CsvReader(file);
            CsvFileConsts.Init(reader);
            return PinTableFactory.CreatePinTable(reader.ToDataTable(), TPinReportFileKind.Undefined);
        }

        [Theory]
        [InlineData("Location,To,I/O Bank,I/O Standard\nPIN_A1,DATA0,3,2.5 V\nPIN_B2,CLK,3,2.5 V\n", TPinReportFileKind.Altera)]
        [InlineData("Pin Number,Signal Name,Site Type,IO Bank\nA1,DATA0,IO_L1P_T0_34,34\nB2,CLK,IO_L1N_T0_34,34\n", TPinReportFileKind.Xilinx)]
        [InlineData("Pin Number,Signal Name,Pin Name,IO Bank Number\nA1,DATA0,IO_L01P_0,0\nB2,CLK,IO_L01N_0,0\n", TPinReportFileKind.ISE)]
        [InlineData("# Melnotro Pin Report File\n\nPin Designator,Net Name,IO Bank\nA1,DATA0,1\nB2,CLK,1\n", TPinReportFileKind.Melnotro)]
        public void Import_RecognisesTheVendorFormatAndKeysRecordsByBoardPinName(string csv, TPinReportFileKind kind)
        {
            var table = Import(csv);

            Assert.Equal(kind, table.PinReportFileKind);
            Assert.Equal(2, table.RecordCount);
            // Quartus names its pins PIN_A1; the board pin is A1.
            Assert.Equal("DATA0", table.FindRecordByPinName("A1").ExternalNetName);
            Assert.Equal("CLK", table.FindRecordByPinName("B2").ExternalNetName);
        }

        [Fact]
        public void Import_RefusesAReportWhoseRowIsCutShort()
        {
            Assert.ThrowsAny<Exception>(() => Import("Pin Designator,Net Name,IO Bank\nA1,DATA0,1\nB2\n"));
        }

        [Fact]
        public void PinInfoDocument_ThatIsNoPinInfoArchiveIsRefusedWithTheLoadingMessage()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "{ \"version\": 1 }");

            var e = Assert.Throws<FPGA.PinMapper.Infrastructure.InformationMessageException>(() => new PinInfoDocumentSerializator().LoadDocument(file));

            Assert.Equal("Unable to load PinInfoDocument - data is invalid.", e.Message);
        }
    }
}
