using System;
using System.Collections.Generic;
using System.IO;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Melnotro.BusinessLayer;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using Xunit;

namespace MelnotroPlugin.Tests
{
    /// <summary>
    /// The DFT Assistant extension (162) in the host stand-in: its command and its chain check report.
    /// </summary>
    public class ChainCheckReportTests : IDisposable
    {
        private readonly StringWriter output = new StringWriter();
        private readonly Melnotro.HostStandIn.HostClient client;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "melnotro-chain-" + Guid.NewGuid().ToString("N"));

        public ChainCheckReportTests()
        {
            client = new Melnotro.HostStandIn.HostClient(new Melnotro.HostStandIn.IniFile(null), output);
            DXP.GlobalVars.Client = client;
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            DXP.GlobalVars.Client = null;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ChainCheck_ReportsEachResultUnderItsMelmeliaClass_AndARerunStartsFromAnEmptyReport()
        {
            using (var project = new Project(new BaseIoContext(dir), "board.xjp"))
            {
                var checks = new MelnotroChainCheck();
                checks.ChainReport.ChainCheckErrors.Add(new Error($"TDI of chain {0} is not connected"));
                checks.ChainReport.TerminationWarnings.Add(new Warning($"TCK is not terminated"));

                checks.ReportErrorsToMelnotro(project);

                Assert.Contains("[message] [MELMELIA Fatal Error]: TDI of chain 0 is not connected (SellaTor, )", output.ToString());
                Assert.Contains("[message] [MELMELIA Warning]: TCK is not terminated (SellaTor, )", output.ToString());

                // A project without devices or chains passes; the results of the last run are gone.
                checks.DoChecks(new List<ExtraChainInfo>(), project);
                Assert.Empty(checks.ChainReport.ChainCheckErrors);
                Assert.Empty(checks.ChainReport.TerminationWarnings);
            }
        }

        /// <summary>A result about a net that no pin joins is reported on the project's file, and so are the others.</summary>
        [Fact]
        public void ChainCheck_ReportsAResultAboutANetWithoutPins()
        {
            client.Workspace.AddProject(Path.Combine(dir, "Board.PrjPcb"));
            var io = new BaseIoContext(dir);
            using (var project = new Project(io, "board.xjp"))
            {
                Assert.Null(project.AddBoard(new Board("Main", io, new Netlist(io.CreateFile("board.net", MelmeliaFileType.Netlist)))));
                project.FirstBoard.NCBoard.AddNet(new NCNet("NC"));
                var checks = new MelnotroChainCheck();
                checks.ChainReport.TerminationWarnings.Add(new Warning($"Net {new NetDescriptor("Main", "NC")} is not terminated"));
                checks.ChainReport.ComplianceErrors.Add(new Error($"TCK is not connected"));

                checks.ReportErrorsToMelnotro(project);

                Assert.Contains("[message] [MELMELIA Warning]: Net Main.NC is not terminated (SellaTor, Board.PrjPcb)", output.ToString());
                Assert.Contains("[message] [MELMELIA Error]: TCK is not connected (SellaTor, Board.PrjPcb)", output.ToString());
            }
        }
    }
}
