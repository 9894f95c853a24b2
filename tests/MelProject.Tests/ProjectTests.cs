using System;
using System.IO;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.ProjectClasses.Runner;
using Xunit;

namespace MelProject.Tests
{
    public class ProjectTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "melproject-" + Guid.NewGuid().ToString("N"));
        private readonly string m_oldDir = Environment.CurrentDirectory;

        public ProjectTests()
        {
            Directory.CreateDirectory(m_dir);
            // A board of three parts: R1 and R2 are categorised below, U1 is left uncategorised.
            File.WriteAllText(Path.Combine(m_dir, "board.net"),
@"(export (version D)
  (components
    (comp (ref R1) (value 10k) (libsource (lib Device) (part R)))
    (comp (ref R2) (value 1k) (libsource (lib Device) (part R)))
    (comp (ref U1) (value 74HC00) (libsource (lib Logic) (part 74HC00))))
  (nets
    (net (code 1) (name VCC) (node (ref R1) (pin 1)) (node (ref U1) (pin 14)))
    (net (code 2) (name GND) (node (ref R1) (pin 2)) (node (ref U1) (pin 7)) (node (ref R2) (pin 2)))
    (net (code 3) (name SIG) (node (ref U1) (pin 1)) (node (ref R2) (pin 1)))))
".Replace("\r\n", "\n"));
            // The netlist format is identified from the project-relative name, which the
            // applications resolve against the project folder as their current directory.
            Environment.CurrentDirectory = m_dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_oldDir;
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void BuildsChecksSavesAndReloadsAProjectWithABoard()
        {
            var io = new BaseIoContext(m_dir);
            using (var project = new Project(io, "test.xjp"))
            {
                var netlist = new Netlist(io.CreateFile("board.net", MelmeliaFileType.Netlist));
                var board = new Board("Main", io, netlist);
                Assert.Null(board.AddIgnoredDevice(new IgnoredDevice("R1")));
                Assert.Null(board.AddUnfittedDevice(new UnfittedDevice("R2")));
                // R9 is not on the board: the project checks report it, and stop once it is removed.
                Assert.Null(board.AddIgnoredDevice(new IgnoredDevice("R9")));
                Assert.Null(project.AddBoard(board));
                project.DoChecks = true;

                Assert.Empty(board.ParseErrors);
                Assert.Equal(3, board.NCBoard.Components.Count());
                Assert.Equal(new[] { "Device Main.R9 not found in the netlist." }, project.ProjectTracker.Errors.Select(e => e.ToString()).ToArray());
                Assert.True(board.RemoveIgnoredDevice("R9"));
                Assert.Empty(project.ProjectTracker.Errors);
                Assert.Empty(project.ProjectTracker.Warnings);

                project.Write(m_dir);
            }

            // The circuit file names the board, whose own file holds the netlist and the devices.
            Assert.Contains("FILENAME := \"Board-Main.xje\";", File.ReadAllText(Path.Combine(m_dir, "test.xjp")));
            string boardText = File.ReadAllText(Path.Combine(m_dir, "Board-Main.xje"));
            Assert.Contains("NETLIST := \"board.net\", KiCad;", boardText);
            Assert.Matches(@"IGNORE LIST\s+R1;\s+END;", boardText);
            Assert.Matches(@"UNFITTED LIST\s+R2;\s+END;", boardText);

            // The project's settings file: saved and read back.
            var settings = new MelmeliaProject(Path.Combine(m_dir, "test.xjd")) { PreamblePath = "test.xjp", ProjectNotes = "R1 ignored, R2 unfitted" };
            settings.Write(settings.ProjectPath);
            var reloaded = MelmeliaProject.Read(settings.ProjectPath);
            // Read canonicalises the circuit file path, which stays relative to the project's folder.
            Assert.Equal("test.xjp", reloaded.PreamblePath);
            Assert.Equal("R1 ignored, R2 unfitted", reloaded.ProjectNotes);
        }

        [Fact]
        public void AnEditedConstantPinKeepsDrivingItsNet()
        {
            var io = new BaseIoContext(m_dir);
            using (var project = new Project(io, "test.xjp"))
            {
                var board = new Board("Main", io, new Netlist(io.CreateFile("board.net", MelmeliaFileType.Netlist)));
                Assert.Null(project.AddBoard(board));
                var pin = new ConstantPin(new ConstantPinRef("U1", "1"), DriveValue.High, true);
                Assert.Null(board.AddConstantPin(pin));
                NCNet sig = board.NCBoard.GetNet("SIG");
                Assert.Equal(DriveValue.High, sig.ConstantValue);

                // Another value, no value, then a value again: the net follows each edit.
                board.EditConstantPin(pin, DriveValue.Low, true);
                Assert.Equal(DriveValue.Low, sig.ConstantValue);
                board.EditConstantPin(pin, DriveValue.NotApplicable, true);
                Assert.False(sig.IsConstantNet);
                board.EditConstantPin(pin, DriveValue.High, true);
                Assert.Equal(DriveValue.High, sig.ConstantValue);
            }
        }

        [Fact]
        public void APinDisconnectStaysAppliedAndEnabledWhenTheBoardIsRevised()
        {
            var io = new BaseIoContext(m_dir);
            using (var project = new Project(io, "test.xjp"))
            {
                var board = new Board("Main", io, new Netlist(io.CreateFile("board.net", MelmeliaFileType.Netlist)));
                Assert.Null(project.AddBoard(board));
                board.AddDisconnect(new DisconnectPin(new PinRef("U1", "1")));
                Assert.Equal("U1.1", board.NCBoard.GetComponent("U1").Pins["1"].Net.Name);

                project.InvalidateRefsForRevision(new[] { "Main" });

                Assert.Equal("U1.1", board.NCBoard.GetComponent("U1").Pins["1"].Net.Name);
                project.Write(m_dir);
            }
            Assert.Matches(@"DISCONNECT U1\.1;", File.ReadAllText(Path.Combine(m_dir, "Board-Main.xje")));
        }

        [Fact]
        public void ALogicFileWithATruthTableIsRead()
        {
            File.WriteAllText(Path.Combine(m_dir, "gates.ldd"),
@"COMPAT_VERSION := 1;
TABLE
    NAME := ""INV""(""A"", ""Y"");
    0, H;
    1, L;
END;
".Replace("\r\n", "\n"));
            var ldd = new LDDFile(new BaseIoContext(m_dir).CreateFile("gates.ldd", MelmeliaFileType.Ldd));

            Assert.True(ldd.Parse(), ldd.ParseError.Value?.ToString());
            NCTruthTable inv = ldd.TruthTables[new LDDFileNamespace(), "INV"];
            Assert.Equal(new[] { "A", "Y" }, inv.Pins);
            Assert.Equal(2, inv.NumRows);
            Assert.Equal(TTPinVal.Zero, inv.GetTTValue(0, 0));
            Assert.Equal(TTPinVal.Low, inv.GetTTValue(1, 1));
        }

        [Fact]
        public void RemovingABoardDropsTheLogicFileOnlyItUsed()
        {
            var io = new BaseIoContext(m_dir);
            using (var project = new Project(io, "test.xjp"))
            {
                var board = new Board("Main", io, new Netlist(io.CreateFile("board.net", MelmeliaFileType.Netlist)));
                var ldd = new LDDFile(io.CreateFile("gates.ldd", MelmeliaFileType.Ldd));
                Assert.Null(board.AddLogicDevice(new LogicDevice("U1", ldd.File, ldd, new LDDFileNamespace(), "74HC00", "DIP14")));
                Assert.Null(project.AddBoard(board));
                Assert.True(project.LDDFiles.ContainsKey(ldd.Key));

                project.RemoveBoard(board, out _);

                Assert.False(project.LDDFiles.ContainsKey(ldd.Key));
            }
        }

        [Fact]
        public void ARejectedDefaultLeavesAVariablesDefaultAsItWas()
        {
            var variable = new Variable("Main.Mode", VariableType.String) { Default = new StringConfigValue("", "Main.Mode", "fast") };

            Assert.Throws<ArgumentException>(() => variable.Default = new StringConfigValue("", "Main.Other", "slow"));

            Assert.Equal("fast", Assert.IsType<StringConfigValue>(variable.Default).Value);
        }

        [Fact]
        public void TheCloneOfAResolvedFunctionalTestResolvesItsPinMembers()
        {
            var test = new FunctionalTest("Power", new FunctionallyTestedPin(new PinRef("U1", "1") { Resolved = true }));
            Assert.True(test.Resolve(null, null));

            var clone = test.Clone();
            clone.Resolve(null, null);

            Assert.True(clone.Members.Single().Resolved);
        }

        [Fact]
        public void DetachingALogicGatesCloneLeavesTheOriginalsError()
        {
            var gate = new LogicGate("NAND");
            gate.Resolve("74HC00", new MELMELIA.Collections.StringKeyCollection<NCTruthTable>().AsReadOnly());
            var tracker = new MELMELIA.Errors.Tracker(gate);

            gate.Clone().Detach();

            Assert.Single(tracker.Errors);
        }

        [Fact]
        public void AClonedTestListKeepsItsConditions()
        {
            var info = new TestListInfo();
            info.Conditions.Add(new ConditionInfo("Fast", "MODE == 1"));

            var condition = Assert.Single(info.Clone().Conditions);

            Assert.Equal(("Fast", "MODE == 1"), (condition.Name, (string)condition.Text));
        }

        [Fact]
        public void ReloadsACircuitTestThatSelectsBussesButNoDevices()
        {
            var function = new CircuitTestFunction("Flash", new RunnerTestFunctionProperties { SelectedBusses = new[] { new DeviceBusInfo("Main", "U1", "DATA") } });
            var tests = new TestList(new[] { new RunnerTestGroup("Program", function) }, Enumerable.Empty<RunnerCondition>());
            var settings = new MelmeliaProject(Path.Combine(m_dir, "test.xjd"));
            settings.RunnerInfo.TestListInfo = new TestListInfo(tests);
            settings.Write(settings.ProjectPath);

            var reloaded = new TestList(MelmeliaProject.Read(settings.ProjectPath).RunnerInfo.TestListInfo);

            var bus = Assert.Single(reloaded.Single().Functions.Single().SelectedBusses);
            Assert.Equal(("Main", "U1", "DATA"), (bus.Board, bus.Device, bus.Bus));
        }

        [Fact]
        public void ReloadsACircuitTestWhoseBusOverrideBothReadsAndWrites()
        {
            var busOverride = new BusAccessOverride(new DeviceRef("Main", "U1"), "DATA", 0,
                reader: new ExternalPinSource(new PinRef(new DeviceRef("Main", "R1"), "1")),
                writer: new ExternalPinSource(new PinRef(new DeviceRef("Main", "R2"), "1")));
            var function = new CircuitTestFunction("Flash", new RunnerTestFunctionProperties { PinAccessOverrides = new[] { busOverride } });
            var settings = new MelmeliaProject(Path.Combine(m_dir, "test.xjd"));
            settings.RunnerInfo.TestListInfo = new TestListInfo(new TestList(new[] { new RunnerTestGroup("Program", function) }, Enumerable.Empty<RunnerCondition>()));
            settings.Write(settings.ProjectPath);

            var reloaded = new TestList(MelmeliaProject.Read(settings.ProjectPath).RunnerInfo.TestListInfo);

            var reloadedOverride = Assert.Single(reloaded.Single().Functions.Single().PinAccessOverrides);
            Assert.Equal(("R1", "R2"), (reloadedOverride.Reader.Device?.Reference, reloadedOverride.Writer.Device?.Reference));
        }
    }
}
