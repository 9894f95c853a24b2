using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.TestCoverage;
using Xunit;

namespace MelHw.Tests
{
    /// <summary>Test coverage analysis (153) of the two-device design of <see cref="TwoDeviceBoard"/>.</summary>
    public class CoverageTests
    {
        /// <summary>Test double: no named profiles; every JTAG device is in, except one left out on request.</summary>
        private sealed class JtagDevicesProfile : IQueryJtagProfile
        {
            public string LeftOut;
            public IEnumerable<string> AllProfiles => Enumerable.Empty<string>();
            public bool UsesAllExternalHardware(string profileName) => true;
            public bool IsExternalDeviceInProfile(NCComponent component, string profileName) => component.Board.IsExternalHardware;
            public bool IsJtagDeviceInProfile(NCComponent component, string profileName) =>
                component.IsJtagComponent && (LeftOut == null || !component.DisplayName.EndsWith(LeftOut));
        }

        private static NCCircuit Analyse(System.Action<NCBoard> change = null, string leftOut = null)
        {
            var circuit = TwoDeviceBoard.CreateNetlist(out _);
            change?.Invoke(circuit.Boards.First());
            var groups = new List<IConnectionTestCoverGroup> { new ConnectionTestCoverGroup() };
            var parameters = new TestCoverageAnalysisParams(new ConnTestConfig(), Enumerable.Empty<ExternalBoard>());
            new TestCoverageAnalyser(circuit, new JtagDevicesProfile { LeftOut = leftOut }, groups, parameters).AnalyseTestCoverage();
            return circuit;
        }

        private static NCPin Pin(NCCircuit circuit, string component, string pin) =>
            circuit.Boards.First().Components.First(c => c.DisplayName.EndsWith(component)).Pins[pin];

        private static IEnumerable<NCPin> DevicePins(NCCircuit circuit) =>
            new[] { "U1", "U2" }.SelectMany(c => Enumerable.Range(1, 4).Select(p => Pin(circuit, c, p.ToString())));

        [Fact]
        public void JtagToJtagNetsAreFullyCovered()
        {
            var circuit = Analyse();
            Assert.All(DevicePins(circuit), pin => Assert.Equal(NcTestCoverage.Connection, pin.TestCoverage & NcTestCoverage.Connection));

            var (coverage, incomplete) = new TestCoverageCollator(circuit).CollateCoverageInfo();
            var total = coverage.GetTotalCircuitStats();
            Assert.Empty(incomplete);
            Assert.Equal(8, total.TotalPins);
            Assert.Equal(new[] { 8, 8, 8, 8 }, new[] { total.Shorts, total.Opens, total.StuckH, total.StuckL });
        }

        [Fact]
        public void UncategorisedDeviceOnANetTakesAwayItsCover()
        {
            // R1 (no category) sits between N1 and a net of its own: what it does to N1 is unknown.
            var circuit = Analyse(board =>
            {
                var r1 = NCFactory.CreateComponent(board, "R1", FileLocation.Empty);
                r1.AddPin(new NCPin("1"));
                r1.AddPin(new NCPin("2"));
                NCFactory.GetNet(board, "N5").AddPin(r1.Pins["2"]);
                NCFactory.GetNet(board, "N1").AddPin(r1.Pins["1"]);
            });
            Assert.Equal(NcTestCoverage.None, Pin(circuit, "U1", "1").TestCoverage);
            Assert.Equal(NcTestCoverage.None, Pin(circuit, "U2", "3").TestCoverage);
            Assert.Equal(NcTestCoverage.Untestable, Pin(circuit, "R1", "2").TestCoverage);
            Assert.Equal(NcTestCoverage.Connection, Pin(circuit, "U1", "2").TestCoverage & NcTestCoverage.Connection);
        }

        [Fact]
        public void DeviceLeftOutOfTheProfileLeavesItsNetsUncovered()
        {
            // Without U2 every net has a driver or a receiver on U1 only.
            var circuit = Analyse(leftOut: "U2");
            Assert.All(DevicePins(circuit), pin => Assert.Equal(NcTestCoverage.None, pin.TestCoverage & NcTestCoverage.Connection));
        }
    }
}
