using System;
using System.Collections.Generic;
using System.IO;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Melnotro.BusinessLayer;
using MELMELIA.ProjectClasses;
using Xunit;

namespace MelnotroPlugin.Tests
{
    /// <summary>
    /// The DFT Assistant extension (162) in the host stand-in: its command and its chain check report.
    /// </summary>
    public class ChainCheckReportTests
    {
        [Fact]
        public void ChainCheck_ReportsEachResultUnderItsMelmeliaClass_AndARerunStartsFromAnEmptyReport()
        {
            var output = new StringWriter();
            DXP.GlobalVars.Client = new Melnotro.HostStandIn.HostClient(new Melnotro.HostStandIn.IniFile(null), output);
            string dir = Path.Combine(Path.GetTempPath(), "melnotro-chain-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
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
            finally
            {
                DXP.GlobalVars.Client = null;
                Directory.Delete(dir, true);
            }
        }
    }
}
