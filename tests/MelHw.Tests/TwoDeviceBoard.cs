using System.Collections.Generic;
using JtagController;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.NetClasses;

namespace MelHw.Tests
{
    /// <summary>
    /// Test data: a board with two boundary-scan devices, U1 (TDI end) and U2 (TDO end), each with
    /// two tristate outputs (pins 1, 2) and two inputs (pins 3, 4), wired crosswise:
    /// N1 = U1.1-U2.3, N2 = U1.2-U2.4, N3 = U2.1-U1.3, N4 = U2.2-U1.4. The same board exists as a
    /// netlist for the software and as a simulated board behind the simulated controller.
    /// </summary>
    internal static class TwoDeviceBoard
    {
        public static readonly string[][] Nets =
        {
            new[] { "N1", "U1.1", "U2.3" }, new[] { "N2", "U1.2", "U2.4" },
            new[] { "N3", "U2.1", "U1.3" }, new[] { "N4", "U2.2", "U1.4" },
        };

        /// <summary>Cells from the TDO end: output, its control, output, its control, input, input.</summary>
        public static SimulatedBoard CreateSimulatedBoard()
        {
            var board = new SimulatedBoard();
            foreach (var name in new[] { "U1", "U2" })
            {
                var device = new SimulatedDevice(name, 2, name == "U1" ? 0x1000A093u : 0x2000B093u, new[]
                {
                    new BoundaryCell(CellKind.Output3, "1", 1, true), new BoundaryCell(CellKind.Control),
                    new BoundaryCell(CellKind.Output3, "2", 3, true), new BoundaryCell(CellKind.Control),
                    new BoundaryCell(CellKind.Input, "3"), new BoundaryCell(CellKind.Input, "4"),
                });
                device.Opcodes["EXTEST"] = 0;
                device.Opcodes["SAMPLE"] = 1;
                device.Opcodes["IDCODE"] = 2;
                board.AddDevice(device);
            }
            foreach (var net in Nets)
                board.Connect(net[0], net[1], net[2]);
            return board;
        }

        public static NCCircuit CreateNetlist(out List<NCComponent> chain)
        {
            var circuit = new NCCircuit();
            var board = circuit.AddNewBoard("B1");
            chain = new List<NCComponent>();
            foreach (var name in new[] { "U1", "U2" })
            {
                var component = NCFactory.CreateComponent(board, name, FileLocation.Empty);
                component.ComponentType = NCCompType.JTAG;
                for (int p = 1; p <= 4; p++)
                    component.AddPin(new NCPin(p.ToString()));
                chain.Add(component);
            }
            foreach (var net in Nets)
            {
                var ncNet = NCFactory.GetNet(board, net[0]);
                foreach (var pin in new[] { net[1], net[2] })
                {
                    var parts = pin.Split('.');
                    ncNet.AddPin(board.GetComponent(parts[0]).Pins[parts[1]]);
                }
            }
            foreach (var component in chain)
                ApplyBsdl(component);
            return circuit;
        }

        private static void ApplyBsdl(NCComponent component)
        {
            var capture = new NCCellDatasource[10, 4];
            var builder = new ComponentBsdlInfo.Builder
            {
                Type = "TESTDEV",
                Filename = "testdev.bsd",
                InstructionLen = 2,
                IrCapture = new NCMaskedValue(new IntValue(1, 2), new IntValue(3, 2)),
                MaxFrequency = Frequency.FromMHz(10),
                BoundaryLength = 6,
            };
            builder.AddCellType(new NCCellType(NCCellTypeStatus.Custom, "BC_1", capture));
            foreach (var (name, opcode) in new[] { ("EXTEST", 0u), ("SAMPLE", 1u), ("IDCODE", 2u), ("BYPASS", 3u) })
                builder.Instructions.Add(new NCJtagInstruction(name) { Opcode = new IntValue(opcode, 2) });

            var cells = new NCCell[6];
            for (int i = 0; i < 6; i++)
            {
                bool output = i == 0 || i == 2;
                cells[i] = output ? new NCOutputCell { ControlCell = i + 1, DisableValue = true } : new NCCell();
                cells[i].Component = component;
                cells[i].Index = i;
                cells[i].CellTypeName = "BC_1";
                cells[i].Function = output ? NCCellFunction.Output3 : i < 4 ? NCCellFunction.Control : NCCellFunction.ObserveOnly;
                builder.AddCell(cells[i]);
            }

            for (int p = 1; p <= 4; p++)
            {
                var pin = component.Pins[p.ToString()];
                pin.Bsdl = new PinBsdlInfo.Builder { Name = "P" + p }.Build();
                if (p <= 2)
                {
                    pin.Type = NCPinType.Out;
                    pin.ScanCellO = (NCOutputCell)cells[(p - 1) * 2];
                    pin.ScanCellC = cells[(p - 1) * 2 + 1];
                    cells[(p - 1) * 2 + 1].AddControlledPin(pin.PinNum);
                }
                else
                {
                    pin.Type = NCPinType.In;
                    pin.ScanCellI = cells[p + 1];
                }
            }
            component.Bsdl = builder.Build();
        }
    }
}
