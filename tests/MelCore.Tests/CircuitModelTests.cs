using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.FileDebug;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using Xunit;

namespace MelCore.Tests
{
    [Collection("FileDebugSystem")]
    public class CircuitModelTests
    {
        private sealed class NetCheck : ICheckWithState<PendingChecksCollection<string>>
        {
            public bool Check(PendingChecksCollection<string> state) => true;
            public bool Check() => true;
            public void ClearCheck() { }
            public bool Attach(IErrorAndWarningObserver observer) => true;
        }

        [Fact]
        public void XjlinkBoardGetsTheConnectorPinsAndCountsAsExternalHardware()
        {
            var circuit = new NCCircuit();
            NCBoard board = circuit.AddBoard(new NCBoard("XJLINK", BoardType.XJLink2));

            Assert.Same(board, circuit.XJLinkBoard);
            Assert.True(board.IsExternalHardware);
            var pins = board.GetComponent("PINS").Pins;
            Assert.Equal(20, pins.Count);
            Assert.NotNull(pins["20"]);
        }

        [Fact]
        public void BomValueReadsMixedMegaNotation()
        {
            Assert.Equal(2200000m, new BomDetails("R1", "", "2M2K").ResistanceValue.Value);
        }

        [Fact]
        public void LogicValidityLimitsACoverOnlyOnThePinsItNames()
        {
            var board = new NCBoard("B1");
            NCPin limited = NCFactory.CreatePin(board, "U1", "1");
            NCPin free = NCFactory.CreatePin(board, "U1", "2");
            var provider = new BusTestCoverProvider("U1", "DATA", NcTestCoverage.Open | NcTestCoverage.Short);
            provider.LogicValidity[limited] = NcTestCoverage.Open | NcTestCoverage.Stuck0;

            Assert.Equal(NcTestCoverage.Open, provider.ValidCover(limited));
            Assert.Equal(NcTestCoverage.Open | NcTestCoverage.Short, provider.ValidCover(free));
        }

        [Fact]
        public void TruthTableKeepsItsValuesWhenAPinIsAddedAgain()
        {
            var table = new NCTruthTable("AND");
            table.Add("A");
            table.Add("Y");
            table.CreateTruthTableRow(TTPinVal.Lo, TTPinVal.Hi);

            table.Add("Y");

            Assert.Equal(2, table.NumPins);
            Assert.Equal(TTPinVal.Hi, table.GetTTValue(0, 1));
        }

        [Fact]
        public void CheckQueuedForTheNetBeingCheckedRunsToo()
        {
            var first = new NetCheck();
            var second = new NetCheck();
            var ran = new List<NetCheck>();
            var pending = new PendingChecksCollection<string>((net, check, state) =>
            {
                ran.Add((NetCheck)check);
                if (check == first)
                {
                    state.Add(net, second);
                }
            });
            pending.Add("TDI", first);

            pending.RunAllChecks();

            Assert.Equal(new[] { first, second }, ran);
        }

        [Fact]
        public void KeysReadByATestPlayBackInRecordedOrder()
        {
            using (var temp = new TempFolder())
            {
                var io = new BaseIoContext(temp.Path);
                FileDebugSystem.Initialise(io, FileDebugConfig.GetRecording("keys.dbg", false));
                FileDebugSystem.RecordAction(Playback.IsKeyAvailable, Recording.KeyAvailable, () => true);
                FileDebugSystem.RecordAction(Playback.GetKeypress, Recording.Keypress, () => 'q');
                FileDebugSystem.Finish();

                FileDebugSystem.Initialise(io, FileDebugConfig.GetPlayback("keys.dbg"));
                try
                {
                    Assert.True(FileDebugSystem.RecordAction(Playback.IsKeyAvailable, Recording.KeyAvailable, () => false));
                    Assert.Throws<FileDebugException>(() => FileDebugSystem.RecordAction(Playback.IsKeyAvailable, Recording.KeyAvailable, () => false));
                }
                finally
                {
                    FileDebugSystem.Finish();
                }
            }
        }
    }
}
