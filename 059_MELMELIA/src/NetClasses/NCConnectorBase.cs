/*
 * Abstract base for connectors that join exactly two pins in a fixed order, with slot 0 as From
 * and slot 1 as To. It exposes those pins and the nets they sit on, and subclasses override
 * Connect and Disconnect to register themselves on those nets. Every pin match uses reference
 * identity, and every net lookup reads pin.Net at the moment it is asked, so results follow the
 * pins' current nets.
 */
using System;
using System.Collections.Generic;

using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
    public abstract class NCConnectorBase : NCConnectionBase
    {
        /// <summary>
        /// Always two slots, both filled by the constructor; every member below indexes 0 and 1
        /// directly.
        /// </summary>
        protected NCPin[] m_pins = new NCPin[2];

        public IEnumerable<NCPin> Pins
        {
            get
            {
                yield return m_pins[0];
                yield return m_pins[1];
            }
        }

        /// <summary>
        /// Evaluated lazily on each enumeration; if both pins share one net, that net is yielded
        /// twice.
        /// </summary>
        public override IEnumerable<NCNet> Nets
        {
            get
            {
                yield return m_pins[0].Net;
                yield return m_pins[1].Net;
            }
        }

        public bool IsPddConnector
        {get;}

        protected NCConnectorBase(NCPin pin1, NCPin pin2, bool isPddConnector)
        {
            m_pins[0] = pin1;
            m_pins[1] = pin2;
            IsPddConnector = isPddConnector;
        }

        public bool Contains(NCPin pin)
        {
            // A different pin object that merely looks equal does not match.
            return ReferenceEquals(m_pins[0], pin) || ReferenceEquals(m_pins[1], pin);
        }
        public bool Contains(NCPin pin1, NCPin pin2)
        {
            // Order does not matter: a connector built as (a, b) matches both Contains(a, b) and
            // Contains(b, a).
            return ReferenceEquals(m_pins[0], pin1) && ReferenceEquals(m_pins[1], pin2)
                || ReferenceEquals(m_pins[0], pin2) && ReferenceEquals(m_pins[1], pin1);
        }

        public NCPin From
        {
            get { return m_pins[0]; }
        }
        public NCPin To
        {
            get { return m_pins[1]; }
        }
        public override NCNet FromNet
        {
            get { return m_pins[0].Net; }
        }
        public override NCNet ToNet
        {
            get { return m_pins[1].Net; }
        }
        public NCPin OtherPin(NCPin pin)
        {
            // Passing From returns To and passing To returns From; any other pin throws
            // ArgumentException carrying its DisplayName.
            if (ReferenceEquals(pin, m_pins[0]))
                return m_pins[1];
            else if (ReferenceEquals(pin, m_pins[1]))
                return m_pins[0];
            else
                throw new ArgumentException(string.Format("Specified pin is not in this connector: {0}", pin.DisplayName), nameof(pin));
        }

        public override bool IsOnBoard(NCBoard b)
        {
            // A connector whose pins sit on two boards counts as on both.
            return (ReferenceEquals(m_pins[0].Component.Board, b) || ReferenceEquals(m_pins[1].Component.Board, b));
        }

        public override string ToString()
        {
            return string.Format("{0} -> {1}", m_pins[0], m_pins[1]);
        }
    }
}
