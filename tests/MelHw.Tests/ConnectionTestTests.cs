using System;
using System.Linq;
using JtagController;
using MELMELIA.ConnectionTest;
using MELMELIA.Hwif;
using MELMELIA.PinMap.Parser;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;
using Xunit;
using Xunit.Abstractions;

namespace MelHw.Tests
{
    public class ConnectionTestTests
    {
        private const string BoardPinMap = "MAPPING\n  TDI := 5;\n  TDO := 13;\n  TMS := 7;\n  TCK := 9;\nEND;\n";
        private readonly ITestOutputHelper m_log;

        public ConnectionTestTests(ITestOutputHelper log)
        {
            m_log = log;
        }

        private ConnTest RunConnTest(Action<SimulatedBoard> fault, out string output)
        {
            var board = TwoDeviceBoard.CreateSimulatedBoard();
            fault?.Invoke(board);
            var controller = new SimulatedController(4711, "Sim") { Board = board };
            ControllerBus.Plug(controller);
            try
            {
                var config = new HardwareConfig { PinMap = new PinmapParser(BoardPinMap).Parse() };
                using (var hwif = XJLink.Find(4711).GetHandle(config))
                using (var chain = JtagChainFactory.Create(TwoDeviceBoard.CreateNetlist(out var devices), hwif, devices))
                {
                    chain.InitialiseHardware();
                    chain.Reset();
                    var handler = new CapturingOutputHandler();
                    var test = new ConnTest(new ConnTestConfig(), chain, handler, false);
                    test.Run();
                    output = handler.ToString();
                    m_log.WriteLine(output);
                    foreach (var e in test.Errors)
                        m_log.WriteLine(new MELMELIA.ConnectionTest.CTTextFormatter(e, CTDebugLevel.All).OutputToString());
                    return test;
                }
            }
            finally
            {
                ControllerBus.Unplug(controller);
            }
        }

        private static string NetNames(CTErrorReport report) =>
            string.Join(",", report.Nets.Select(n => n.DisplayName).OrderBy(n => n));

        [Fact]
        public void GoodBoardPasses()
        {
            var test = RunConnTest(null, out var output);
            Assert.Empty(test.Errors);
            Assert.Equal(4, test.NetsTested);
            Assert.Contains("4 nets and 8 pins tested, 0 faults found.", output);
        }

        [Fact]
        public void OpenReceiverIsReportedOnItsNet()
        {
            // U2.3 is N1's only receiver; cut off, it reads the floating level (high) whatever U1.1 drives.
            var test = RunConnTest(b => b.OpenPin("U2.3"), out _);
            var error = Assert.Single(test.Errors);
            Assert.Equal("B1.N1", NetNames(error));
            Assert.Equal(CTErrorType.Stuck1, error.ErrorType);
        }

        [Fact]
        public void ShortBetweenTwoNetsIsReported()
        {
            var test = RunConnTest(b => b.Short("N1", "N2"), out _);
            var error = Assert.Single(test.Errors);
            Assert.Equal(CTErrorType.Short, error.ErrorType);
            Assert.Equal("B1.N1,B1.N2", NetNames(error));
            Assert.Contains("Short found between nets", error.Text);
        }

        [Fact]
        public void NetTiedToGroundIsStuckAtZero()
        {
            var test = RunConnTest(b => b.Tie("N3", false), out _);
            var error = Assert.Single(test.Errors);
            Assert.Equal(CTErrorType.Stuck0, error.ErrorType);
            Assert.Equal("B1.N3", NetNames(error));
        }

        [Fact]
        public void DiffSignalErrorIsADuplicateOfASameNetsEntryAfterAnotherPair()
        {
            var circuit = new RTCircuit(TwoDeviceBoard.CreateNetlist(out _));
            CTErrorInfo Closed(params string[] nets) => new CTErrorInfo { ErrorType = CTErrorType.DiffSignalClosed, ShortNets = nets.Select(n => (RTNetBase)circuit.GetNet("B1", n)).ToList() };
            var errors = new CTErrorList { Closed("N1", "N2"), Closed("N3", "N4") };

            Assert.True(new DiffSignalFaultAnalyser().IsDiffSignalErrorDuplicate(errors, Closed("N4", "N3")));
        }

        [Fact]
        public void SimulatedControllerHoldsNoLicence()
        {
            // The controller is also the licence dongle; the stand-in carries no auth codes, so the
            // hardware layer's licence check refuses every module.
            var controller = new SimulatedController(4713, "Sim") { Board = TwoDeviceBoard.CreateSimulatedBoard() };
            ControllerBus.Plug(controller);
            try
            {
                Assert.False(Licensing.CheckAuth(4713, AuthModule.XJRunner));
                Assert.Equal(LicenceResult.NoLicence, Licensing.Checkout(4713, AuthModule.XJEase));
            }
            finally
            {
                ControllerBus.Unplug(controller);
            }
        }
    }
}
