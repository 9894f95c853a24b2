/*
 * Models a device declared with a reference and a pin count, and builds it on a board as a
 * component whose every pin sits on its own new net. Resolve creates the component and its nets
 * and adds them to the board; Detach reverses this by first pulling each pin's net out of any
 * super net, then removing the nets and the component. Once resolved, the board name and the
 * descriptor come from the built component.
 */
using System;
using System.Linq;
using MELMELIA.Architecture;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.ExternalFile;
using MELMELIA.Drawing;
using MELMELIA.Errors;
using MELMELIA.Locale;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.ExternalHardware;

namespace MELMELIA.ProjectClasses
{
    public class ManualDevice : IPreambleItem, INote, IComparable
    {
        public string Reference { get; }

        public uint PinCount { get; }

        public string BoardName => ResolvedComponent == null ? "" : ResolvedComponent.Board.Name;

        public NCComponent ResolvedComponent { get; private set; }

        public FileLocation Location { get; set; }

        public bool Resolved { get; private set; }

        private string m_note = "";
        public string Note {
            get => m_note;
            set => m_note = Guard.AgainstNull(value, nameof(value));
        }

        public ManualDevice(string reference, uint pinCount)
        {
            if (pinCount < 1u)
            {
                throw new ArgumentException("ManualDevice must have pin count greater than zero.");
            }
            Reference = reference;
            PinCount = pinCount;
        }

        public bool Resolve(NCCircuit a, NCBoard board)
        {
            if (Resolved)
            {
                return true;
            }

            // If a component with this reference is already on the board, nothing is created, the
            // method returns false and Resolved stays false.
            if (board.Components.Any(c => c.Reference == Reference))
            {
                return false;
            }

            // Pins are numbered from 1. For reference "M1" with PinCount 3, this builds pins "1"
            // to "3", each alone on a new board net named "M1.1", "M1.2" or "M1.3".
            ResolvedComponent = new ManualComponent(Reference);
            for (int i = 0; i < PinCount; ++i)
            {
                NCPin pin = new NCPin((i + 1).ToString());
                NCNet net = new NCNet($"{Reference}.{i + 1}", false);
                net.AddPin(pin);
                ResolvedComponent.AddPin(pin);
                board.AddNet(net);
            }

            board.AddComponent(ResolvedComponent);
            Resolved = true;

            return true;
        }

        public bool Detach()
        {
            if (!Resolved)
            {
                return true;
            }
            NCBoard board = ResolvedComponent.Board;
            // First remove any connections to this component
            foreach (NCPin pin in ResolvedComponent.Pins)
            {
                // A net is its own super net when nothing joins it. Otherwise, connectors are
                // removed from the front one at a time, and the pin's super net is read again
                // after each removal for as long as it is an NCSuperNet.
                if (pin.Net.SuperNet != pin.Net)
                {
                    NCSuperNet superNet = pin.Net.SuperNet as NCSuperNet;
                    while (superNet != null)
                    {
                        superNet.RemoveConnector(superNet.Connectors.First() as NCConnector);
                        superNet = pin.Net.SuperNet as NCSuperNet;
                    }
                }
                // Each net is removed only after its connections are gone, and the component only
                // after all its nets.
                board.RemoveNet(pin.Net.Name);
            }
            board.RemoveComponent(Reference);
            Resolved = false;

            return true;
        }

        public override string ToString()
        {
            return string.Format("CREATE {0} {1}", Reference, PinCount);
        }

        public int CompareTo(object obj)
        {
            if (!(obj is ManualDevice ct))
            {
                throw new ArgumentException("object is not a ManualDevice");
            }
            // Orders by reference, then by pin count, so "M1" with 2 pins sorts before "M1" with
            // 4.
            if (Reference.CompareTo(ct.Reference) == 0)
            {
                return PinCount.CompareTo(ct.PinCount);
            }
            return Reference.CompareTo(ct.Reference);
        }

        /// <summary>
        /// Returns a new equivalent <see cref="DeviceDescriptor"/>.
        /// </summary>
        public DeviceDescriptor ToDescriptor() => Resolved
            ? ResolvedComponent.ToDescriptor()
            : new DeviceDescriptor(BoardName, Reference);
    }
}
