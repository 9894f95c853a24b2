/*
 * Models a multicore device as its own generated board in the circuit and returns a handle that
 * undoes the model. Build adds a uniquely named board with a footprint component for the device's
 * outer pins and one component per core, and joins core port pins to footprint pins of the same
 * number. It then wires TAP signals per chain and gives the device component a pin for every
 * footprint pin. Finally it maps device pins to core pins and connects the footprint to the
 * device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
    internal class McdBoardBuilder
    {
        private readonly NCCircuit m_circuit;
        private readonly MulticoreDevice m_device;

        public McdBoardBuilder(MulticoreDevice device)
        {
            // Both the board's circuit and the device's component must exist; an unresolved device
            // cannot be modelled.
            if (device.Board?.NCBoard?.Circuit == null || device.NCComponent == null)
                throw new InvalidOperationException("Can't build circuit for MCD that is unresolved");

            m_circuit = device.Board.NCBoard.Circuit;
            m_device = device;
        }

        public McdElements Build()
        {
            using (m_device.Board.Project.GetUpdater())
            {
                var boardName = MakeBoardName();

                var boardInformation = new MulticoreBoardInformation(m_device.NCComponent);
                var ncBoard = new NCBoard(boardName, BoardType.MCDBoard) { ExtraInformation = boardInformation };
                m_circuit.AddBoard(ncBoard);

                var footprint = new NCComponent("_FOOTPRINT_");
                ncBoard.AddComponent(footprint);

                CreateCores(ncBoard, footprint);

                CreateTapNets(footprint);

                var connectors = CreateBoardConnection(footprint, m_device.File.Chains);

                // The device component stays flagged UI_ONLY for as long as the generated board
                // exists.
                m_device.NCComponent.ComponentType |= NCCompType.UI_ONLY;

                // The undo clears the flag and core mappings, removes connectors and BSDL info,
                // then removes the whole board.
                return new McdElements(() =>
                {
                    m_device.NCComponent.ComponentType &= ~NCCompType.UI_ONLY;
                    m_device.NCComponent.MultiCoreMapping.Clear();
                    RemoveBoardConnection(m_device.NCComponent, connectors);
                    RemoveBoard(ncBoard);
                });
            }
        }

        private void RemoveBoard(NCBoard board)
        {
            board.Circuit.RemoveBoard(board);
        }

        private void CreateCores(NCBoard ncBoard, NCComponent footprint)
        {
            foreach (var core in m_device.Cores)
            {
                var ncComponent = ncBoard.AddComponent(new NCComponent(core.Name));
                core.Component = ncComponent;

                // Port pins are joined only for cores whose BSDL was parsed and that ask for port
                // connection; TAP pins are left for CreateTapNets, which wires them per chain.
                if (core.BsdlFileParsed && core.ConnectPorts)
                {
                    foreach (var corePin in ncComponent.Pins.Where(p => !p.Type.IsTap()))
                    {
                        var footprintPin = GetOrCreatePin(footprint, corePin.PinNum);
                        JoinPins(footprintPin, corePin);
                    }
                }
            }
        }

        private void CreateTapNets(NCComponent footprint)
        {
            foreach (var chain in m_device.File.Chains)
            {
                CreateTapNets(footprint, chain);
            }
        }

        private static void CreateTapNets(NCComponent footprint, McdChain chain)
        {
            var boardTdi = GetOrCreatePin(footprint, chain.Pins.Tdi);
            var boardTdo = GetOrCreatePin(footprint, chain.Pins.Tdo);
            var boardTck = GetOrCreatePin(footprint, chain.Pins.Tck);
            var boardTms = GetOrCreatePin(footprint, chain.Pins.Tms);
            // TRST is optional in a chain; without it no core TRST pin is joined.
            var boardTrst = chain.Pins.Trst == null ? null : GetOrCreatePin(footprint, chain.Pins.Trst);

            // TDI and TDO form a daisy chain: for cores X then Y, board TDI joins X.TDI, X.TDO
            // joins Y.TDI, and Y.TDO joins board TDO after the loop, while TCK, TMS and TRST join
            // every core that has them.
            var prevTdo = boardTdi;
            foreach (var core in chain.Cores)
            {
                var ncCore = core.Component;

                var coreTdi = GetCoreTapPin(ncCore, ncCore.Bsdl.PortTdi);
                // A core without a TDI or TDO pin ends the method, so later cores and the final
                // link to board TDO are not wired.
                if (coreTdi == null)
                    return;
                JoinPins(prevTdo, coreTdi);

                var coreTdo = GetCoreTapPin(ncCore, ncCore.Bsdl.PortTdo);
                if (coreTdo == null)
                    return;
                prevTdo = coreTdo;

                var coreTck = GetCoreTapPin(ncCore, ncCore.Bsdl.PortTck);
                if (coreTck != null)
                    JoinPins(boardTck, coreTck);

                var coreTms = GetCoreTapPin(ncCore, ncCore.Bsdl.PortTms);
                if (coreTms != null)
                    JoinPins(boardTms, coreTms);

                if (boardTrst != null)
                {
                    var coreTrst = GetCoreTapPin(ncCore, ncCore.Bsdl.PortTrst);
                    if (coreTrst != null)
                        JoinPins(boardTrst, coreTrst);
                }
            }

            JoinPins(prevTdo, boardTdo);
        }

        private List<NCConnector> CreateBoardConnection(NCComponent footprint, IEnumerable<McdChain> chains)
        {
            var baseCpt = m_device.NCComponent;

            // Every footprint pin gets a net here so the mapping loop below can read fpPin.Net.
            foreach (var fp in footprint.Pins.Where(p => p.Net == null))
            {
                fp.CreateDummyNet();
            }

            // The device component gains a BSDL-only pin for each footprint pin number it lacks,
            // giving every footprint pin a counterpart.
            foreach (var fp in footprint.Pins.Where(p => baseCpt.Pins[p.PinNum] == null))
            {
                baseCpt.AddPin(new BsdlOnlyPin(fp.PinNum));
            }

            foreach (var chain in chains)
            {
                var p1 = baseCpt[chain.Pins.Tdi];
                if (p1 != null)
                    p1.Type = NCPinType.TAP | NCPinType.In;

                var p2 = baseCpt[chain.Pins.Tdo];
                if (p2 != null)
                    p2.Type = NCPinType.TAP | NCPinType.Out;

                var p3 = baseCpt[chain.Pins.Tck];
                if (p3 != null)
                    p3.Type = NCPinType.TAP | NCPinType.Tck;

                var p4 = baseCpt[chain.Pins.Tms];
                if (p4 != null)
                    p4.Type = NCPinType.TAP | NCPinType.Tms;

                if (chain.Pins.Trst != null)
                {
                    var p5 = baseCpt[chain.Pins.Trst];
                    if (p5 != null)
                        p5.Type = NCPinType.TAP | NCPinType.Trst;
                }
            }

            // Create mappings
            var mapping = m_device.NCComponent.MultiCoreMapping;
            // Each device pin with a footprint pin of the same number maps to every other pin on
            // that footprint net, that is, the pins joined to it earlier.
            foreach (var basePin in baseCpt.Pins)
            {
                var fpPin = footprint.Pins[basePin.PinNum];
                if (fpPin == null)
                    continue;

                foreach (var pin in fpPin.Net.AllConnectedPins.Where(p => p.Component != footprint))
                {
                    mapping.Add(basePin, pin);
                }
            }

            // Build keeps the returned connectors so the undo can remove them.
            return NCConnector.ConnectDevices(footprint, m_device.NCComponent, true);
        }

        private void RemoveBoardConnection(NCComponent mainComponent, List<NCConnector> connectors)
        {
            foreach (var conn in connectors)
            {
                // A super-net that is missing or not an NCSuperNet yields null and is skipped.
                var superNet = conn.From.Net.SuperNet as NCSuperNet;
                superNet?.RemoveConnector(conn);

                mainComponent.RemoveDeviceConnection(conn);
            }

            mainComponent.ClearBSDLInfo();
        }

        /// <summary>
        /// Merges both pins into pin1's net. Equal nets, including both null, need nothing; if both
        /// exist, pin2's net is emptied into pin1's, removed from its board, and its constant
        /// providers are copied; if only one exists, the other pin joins it.
        /// </summary>
        private static void JoinPins(NCPin pin1, NCPin pin2)
        {
            if (pin1.Net == pin2.Net)
                return;

            if (pin1.Net != null && pin2.Net != null)
            {
                var net2 = pin2.Net;

                // The pins are copied to a list first because the loop below removes them from the
                // net being read.
                var net2Pins = net2.AllConnectedPins.ToList();

                foreach (var pin in net2Pins)
                {
                    net2.RemovePin(pin);
                }

                net2.Board.RemoveNet(net2.Name);

                foreach (var pin in net2Pins)
                {
                    pin1.Net.AddPin(pin);
                }

                foreach (var provider in net2.ConstantProviders)
                {
                    pin1.Net.AddConstantProvider(provider);
                }
            }
            else if (pin1.Net == null)
                pin2.Net.AddPin(pin1);
            else
                pin1.Net.AddPin(pin2);
        }

        private static NCPin GetCoreTapPin(NCComponent core, string pinNum)
        {
            // A core whose BSDL names no such port gets null, which callers treat as a missing
            // pin.
            return pinNum == null ? null : core[pinNum];
        }

        private static NCPin GetOrCreatePin(NCComponent cpt, string pinNum)
        {
            // Reuses an existing pin of that number, so repeated pin numbers share one footprint
            // pin.
            return cpt.Pins[pinNum] ?? cpt.AddPin(new NCPin(pinNum));
        }

        private string MakeBoardName()
        {
            var baseName = m_device.Board.Name + "_" + m_device.Reference;
            var boardName = baseName;

            var numTries = 0;
            // Appends a counter until the name is free: board B1 and device U5 try B1_U5, then
            // B1_U5_1, then B1_U5_2.
            while (m_circuit.GetBoardByName(boardName) != null)
            {
                boardName = $"{baseName}_{++numTries}";
            }

            return boardName;
        }
    }
}
