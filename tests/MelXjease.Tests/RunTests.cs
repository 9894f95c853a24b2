using System;
using System.IO;
using System.Reflection;
using JtagController;
using MELMELIA.Hwif;
using MELMELIA.IO;
using MELMELIA.PinMap.Parser;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.Circuit;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Runtime.Isolation;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;
using Xunit;

namespace MelXjease.Tests
{
    public class RunTests : IDisposable
    {
        private const uint Serial = 4720;
        private const string BoardPinMap = "MAPPING\n  TDI := 5;\n  TDO := 13;\n  TMS := 7;\n  TCK := 9;\nEND;\n";
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "melxjease-" + Guid.NewGuid().ToString("N"));

        public RunTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        // Runs on the simulated controller, with a board's arguments set up as the runner sets them up.
        private void OnSimulatedBoard(string projectFile, Action<CircuitBaseArgs> run)
        {
            var controller = new SimulatedController(Serial, "Sim");
            ControllerBus.Plug(controller);
            try
            {
                var io = new BaseIoContext(m_dir);
                using (var project = new Project(io, projectFile))
                {
                    project.DoChecks = true;
                    var config = new HardwareConfig { PinMap = new PinmapParser(BoardPinMap).Parse() };
                    var circuit = new RTCircuit(project.NCCircuit);
                    using (var hwif = XJLink.Find(Serial).GetHandle(config))
                    {
                        run(new CircuitBaseArgs(new Lazy<RootIoContext>(() => io), circuit: circuit,
                            chainDesc: new RuntimeChainDescription(circuit, project.Chain), jtagConfig: new JtagConfiguration(true, true, false, false),
                            hardwareConfig: config, hardwareHandle: hwif, startupPinMap: config.PinMap));
                    }
                }
            }
            finally
            {
                ControllerBus.Unplug(controller);
            }
        }

        [Fact]
        public void ACompiledTestOnTheSimulatedControllerIsStoppedByTheLicenceCheck()
        {
            // The test reads the PIO pins, as the code generator emits a PIO read statement.
            var circuitClass = CompileTests.GeneratedCircuit("return Jtag.PioAccessReadWrite(new PioDriveValues(), true);");
            using (var compiled = CompileTests.Compile(m_dir, "pio.xjp", circuitClass))
            {
                OnSimulatedBoard("test.xjp", args =>
                {
                    var type = Assembly.LoadFrom(compiled.AssemblyPath).GetType("Generated.Circuit");
                    using (var target = (CircuitBase)Activator.CreateInstance(type, args))
                    {
                        var e = Assert.Throws<TargetInvocationException>(() => type.GetMethod("Sum").Invoke(target, null));
                        Assert.IsType<LicensingException>(e.InnerException);
                        Assert.Equal("You do not have a licence to run XJEase code.", e.InnerException.Message);
                    }
                });
            }
        }

        private class Board : CircuitBase
        {
            public Board(CircuitBaseArgs args) : base(args) { }
        }

        [Fact]
        public void AnSwdBlockRefusedInsideHoldoffLeavesNoSwdBlockOpen()
        {
            OnSimulatedBoard("swd.xjp", args =>
            {
                using (var board = new Board(args))
                {
                    board.JtagState.Chain.Holdoff(true);
                    Assert.Throws<XJEaseRuntimeException>(() => board.Swd.StartSwdBlock());
                    Assert.False(board.JtagState.InSwdBlock);
                }
            });
        }

        [Fact]
        public void ASetArgumentForAOneLetterDeviceIsNotAppliedToTheBoardGlobalOfThatName()
        {
            var io = new BaseIoContext(m_dir);
            using (var project = new Project(io, "set.xjp"))
            {
                var symbols = new SymbolTable(project);
                symbols.AddVariableDeclaration(VariableSymbolFactory.MakeInt("count", Visibility.Global));
                var overrides = new GlobalOverrides(new SymbolTableQuery(project, symbols, null, null));

                var e = Assert.Throws<XJEaseException>(() => overrides.SetOverriedesFromArgs(new[] { "U.count=0x10" }, project));
                Assert.Equal("Project does not contain device 'U'", e.Message);
            }
        }
    }
}
