/*
 * Turns a schematic net into a named designer net. On construction it splits the net's
 * component-pin connections into real pins (owner has a reference and the pin has a number) and
 * ports (the rest). It then picks a name from those ports, or falls back to the net label,
 * prefixed with the block reference. The ports also decide the power and ground flags and list the
 * sheet-symbol names under which the importer records renames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lordalia.DB;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;


namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses
{
    internal class LordaliaNet : DesignerNetBase
    {
        private readonly IZDG_SchNet m_net;
        private readonly IZDG_SchNetSegment m_firstSegment;
        private readonly List<IDesignerPin> m_pins; // The pins that the net is physically connected to.
        /// <summary>
        /// Connections whose component lacks a reference or whose pin lacks a number, such as
        /// power, ground and connector symbols.
        /// </summary>
        private readonly List<LordaliaPort> m_ports;

        // Create a net from a Lordalia net object.
        public LordaliaNet(IZDG_SchNet net, string blockRef)
        {
            m_pins = new List<IDesignerPin>();
            m_ports = new List<LordaliaPort>();

            // A net needs a label and at least one segment, because the first segment supplies
            // colour and line width.
            if (net == null || string.IsNullOrEmpty(net.NetLabel) || net.SegmentCount < 1)
                throw new ArgumentException("Cannot create a net from this object.", nameof(net));
            m_net = net;
            m_firstSegment = m_net.Segments[0] as IZDG_SchNetSegment;

            // Must run before naming, since GetNameFromNetPort reads the ports it fills.
            FillInPins();

            // Without a naming port, block "U1" and label "CLK" give "U1_CLK"; at top level, with
            // an empty block reference, the name is just "CLK".
            Name = GetNameFromNetPort(blockRef) ?? Combine(blockRef, net.NetLabel);
        }

        public string Id => m_net.IdString.Split('.').Last();
        public string SheetId => m_net.GetSheetId();
        public int Colour => m_firstSegment.Color;
        public int LineWidth => m_firstSegment.LineWidth;
        /// <summary>
        /// A ground port outranks a power port, so a net with both is ground only; the name-based
        /// checks apply only when no port of the opposite kind is present.
        /// </summary>
        public override bool IsPowerNet => !HasGroundPort && (HasPowerPort || base.IsPowerName());
        public override bool IsGroundNet => HasGroundPort || (!HasPowerPort && base.IsGroundName());

        // IDesignerNet implementation.
        public override IEnumerable<string> LineIds => throw new NotSupportedException("LineIds not supported for LordaliaNet.");

        public override IEnumerable<IDesignerPin> Pins => m_pins;

        /// <summary>
        /// Block reference "B1" and pin label "DATA" give "B1_DATA", the key the importer maps to
        /// this net's name.
        /// </summary>
        public IEnumerable<string> ConnectedSheetSymbolNets => m_ports.Where(p => p.IsValidSheetSymbol).Select(s => Combine(s.Reference, s.PinLabel));

        // Other public methods.
        public void Rename(string rename)
        {
            // The importer calls this so that a child-sheet net takes the name already recorded
            // for its sheet-symbol pin.
            Name = rename;
        }

        // Helper methods.
        private void FillInPins()
        {
            // Clearing makes a repeated fill start fresh instead of duplicating entries.
            m_pins.Clear();
            m_ports.Clear();

            foreach (var cnxn in m_net.Connections.OfType<IZDG_SchComponentPin>())
            {
                // Pins whose owner is not a component are skipped entirely.
                if (!(cnxn.Owner is IZDG_SchComponent cmp))
                    continue;

                if (HasReferenceAndPinNumber(cmp, cnxn))
                    m_pins.Add(new LordaliaPin(cnxn));
                else
                    m_ports.Add(new LordaliaPort(cnxn));
            }
        }

        private bool HasReferenceAndPinNumber(IZDG_SchComponent cmp, IZDG_SchComponentPin cnxn)
        {
            return !(string.IsNullOrEmpty(cmp["reference"])) && !(string.IsNullOrEmpty(cnxn["pinNumber"]));
        }

        private bool HasPowerPort => m_ports.Any(p => p.IsPower);

        private bool HasGroundPort => m_ports.Any(p => p.IsGround);

        private bool HasHierarchyConnector => m_ports.Any(p => p.IsHierarchyConnector);

        private bool HasSheetConnector => m_ports.Any(p => p.IsSheetConnector);

        private bool HasGlobalConnector => m_ports.Any(p => p.IsGlobalConnector);

        private string GetNameFromNetPort(string blockRef)
        {
            // The priority is ground, power, global, hierarchy connector, then sheet connector;
            // the first matching port's name wins.
            if (HasGroundPort)
                return m_ports.First(p => p.IsGround).PortName;

            if (HasPowerPort)
                return m_ports.First(p => p.IsPower).PortName;

            if (HasGlobalConnector)
                return m_ports.First(p => p.IsGlobalConnector).PortName;

            // Hierarchy and sheet connector names are local to a block, so they get the block
            // prefix; global, power and ground names stay unprefixed.
            if (HasHierarchyConnector)
            {
                var trueName = m_ports.First(p => p.IsHierarchyConnector).PortName;
                return Combine(blockRef, trueName);
            }

            if (HasSheetConnector)
            {
                var trueName = m_ports.First(p => p.IsSheetConnector).PortName;
                return Combine(blockRef, trueName);
            }

            // Null tells the constructor to fall back to the net label.
            return null;
        }

        private string Combine(string blockReference, string localNetName)
        {
            if (string.IsNullOrEmpty(blockReference))
                return localNetName;
            return $"{blockReference}_{localNetName}";
        }
    }
}
