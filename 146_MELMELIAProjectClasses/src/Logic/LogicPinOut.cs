/*
 * Holds the logic gates, footprints, and power and ground pin names for one pinout of a logic
 * device type. Gates are stored in a keyed collection and footprints in a caseless keyed
 * collection; an empty footprint collection marks the default pinout. The footprint mutators are
 * internal, and LogicDeviceType.AddFootPrint checks uniqueness across all pinouts before calling
 * them. Observers given to Attach go to the existing gates and are stored for gates added later.
 * Resolve and Detach pass through to every gate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses.Logic
{
    /// <summary>
    /// Represents the logic controlling the pins on a given device.
    /// </summary>
    public class LogicPinOut : IErrorAndWarningObservable
    {
        public ReadOnlyStringKeyCollection<LogicGate> LogicGates => m_logicGates.AsReadOnly();
        public ReadOnlyStringKeyCollection<LogicFootPrint> FootPrints => m_footPrints.AsReadOnly();
        public ReadOnlyCollection<string> GroundPins => m_groundPins.AsReadOnly();
        public ReadOnlyCollection<string> PowerPins => m_powerPins.AsReadOnly();

        /// <summary>
        /// True as soon as one gate spans other devices.
        /// </summary>
        public bool IsMultiDeviceLogic { get => m_logicGates.Any(g => g.IsMultiDeviceLogic); }

        /// <summary>
        /// One entry per multi-device gate, made of its nodes joined with ", ", for example "A, B,
        /// Y".
        /// </summary>
        public IEnumerable<string> MulitDeviceLogicGates
        {
            get
            {
                return m_logicGates
                .Where(lg => lg.IsMultiDeviceLogic)
                .Select(lg => lg.Nodes.StringJoin(", "));
            }
        }

        /// <summary>
        /// A pinout with no footprints reports the single name "Default" instead of an empty array.
        /// </summary>
        public string[] FootPrintNames
        {
            get
            {
                if (m_footPrints.Count == 0)
                {
                    return new[] { LogicFootPrint.EMPTY_FOOTPRINT_NAME };
                }
                return m_footPrints.Select(fp => fp.ToString()).ToArray();
            }
        }

        ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
        List<string> m_powerPins = new List<string>();
        List<string> m_groundPins = new List<string>();
        /// <summary>
        /// RemoveLogicGate removes entries by LogicGate.Key, which combines the truth table key and
        /// the nodes.
        /// </summary>
        StringKeyCollection<LogicGate> m_logicGates = new StringKeyCollection<LogicGate>();
        CaselessStringKeyCollection<LogicFootPrint> m_footPrints = new CaselessStringKeyCollection<LogicFootPrint>();

        public LogicPinOut()
        {
        }

        /// <summary>
        /// Each name goes through AddFootPrint, so a null or empty name, or one already in the
        /// collection, throws.
        /// </summary>
        public LogicPinOut(IEnumerable<string> footPrints)
        {
            foreach (string footPrint in footPrints)
            {
                AddFootPrint(footPrint);
            }
        }

        public LogicPinOut(params string[] footPrints):this(footPrints.ToList())
        {
        }

        public void AddLogicGate(LogicGate lg)
        {
            if (lg == null)
            {
                throw new ArgumentNullException();
            }

            // Current observers are attached before the gate is stored, so errors from its later
            // Resolve calls reach them.
            m_observers.AttachAllTo(lg);
            m_logicGates.Add(lg);
        }

        public bool RemoveLogicGate(LogicGate lg)
        {
            if (lg == null)
            {
                throw new ArgumentNullException();
            }
            // Removal uses the gate's current Key, so it removes whichever stored gate has that
            // truth table and those nodes.
            return m_logicGates.RemoveKey(lg.Key);
        }

        public void ClearLogicGates()
        {
            m_logicGates.Clear();
        }

        /// <summary>
        /// Clearing every footprint is what makes this the default pinout;
        /// LogicDeviceType.SetForDefaultFootPrint first checks that no other default exists.
        /// </summary>
        internal void SetForDefaultFootPrint()
        {
            m_footPrints.Clear();
        }
        internal void AddFootPrint(string footPrint)
        {
            Guard.AgainstNullOrEmptyString(footPrint, nameof(footPrint));
            AddFootPrint(new LogicFootPrint(footPrint));
        }

        /// <summary>
        /// Only null is rejected here, while the string overload also rejects empty names.
        /// </summary>
        internal void AddFootPrint(LogicFootPrint footPrint)
        {
            Guard.AgainstNull(footPrint, nameof(footPrint));
            if (m_footPrints.Contains(footPrint))
            {
                throw new ArgumentException("Footprint already exists in LogicDeviceType");
            }
            m_footPrints.Add(footPrint);
        }

        internal void RemoveFootPrint(string footPrint)
        {
            // Removing the last footprint leaves the pinout with none, which LogicDeviceType
            // treats as the default.
            m_footPrints.RemoveKey(footPrint);
        }

        internal void ClearFootPrints()
        {
            m_footPrints.Clear();
        }

        public void AddPowerPin(string pin)
        {
            Guard.AgainstNullOrEmptyString(pin, nameof(pin));
            // A repeated pin is ignored rather than rejected, and the check is case-sensitive.
            if (!m_powerPins.Contains(pin))
            {
                m_powerPins.Add(pin);
            }
        }

        public void RemovePowerPin(string pin)
        {
            Guard.AgainstNullOrEmptyString(pin, nameof(pin));
            m_powerPins.Remove(pin);
        }

        public void ClearPowerPins()
        {
            m_powerPins.Clear();
        }

        public void AddGroundPin(string pin)
        {
            Guard.AgainstNullOrEmptyString(pin, nameof(pin));
            // A repeated pin is ignored rather than rejected, and the check is case-sensitive.
            if (!m_groundPins.Contains(pin))
            {
                m_groundPins.Add(pin);
            }
        }

        public void RemoveGroundPin(string pin)
        {
            Guard.AgainstNullOrEmptyString(pin, nameof(pin));
            m_groundPins.Remove(pin);
        }

        public void ClearGroundPins()
        {
            m_groundPins.Clear();
        }

        /// <summary>
        /// The key is the owning device type's Key, which each gate puts into its error messages.
        /// </summary>
        internal void Resolve(string key, ReadOnlyStringKeyCollection<NCTruthTable> truthTables)
        {
            foreach (var l in m_logicGates)
            {
                l.Resolve(key, truthTables);
            }
        }

        internal void Detach()
        {
            foreach (var l in m_logicGates)
            {
                l.Detach();
            }
        }


        public bool DeepEquals(object obj)
        {
            var lpo = obj as LogicPinOut;
            if (lpo == null)
            {
                return false;
            }

            int count = m_logicGates.Count;
            if (count != lpo.m_logicGates.Count)
            {
                return false;
            }

            // Union drops gates that are Equal across the two sides, so with equal counts n, a
            // union of n means both pinouts hold the same gates. For example, AND.A,B against
            // OR.A,B gives a union of 2 against a count of 1, so the result is false.
            var union = m_logicGates.Union(lpo.m_logicGates);
            if (union.Count() != count)
            {
                return false;
            }

            if (!FootPrintsEqual(this, lpo))
            {
                return false;
            }

            // Sorting makes the pin comparison ignore order, but it changes the stored order in
            // both pinouts.
            m_powerPins.Sort();
            lpo.m_powerPins.Sort();
            if (!m_powerPins.SequenceEqual(lpo.m_powerPins))
            {
                return false;
            }

            m_groundPins.Sort();
            lpo.m_groundPins.Sort();
            if (!m_groundPins.SequenceEqual(lpo.m_groundPins))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the footprints are compared, not the gates or pins; DeepEquals compares the rest.
        /// </summary>
        public override bool Equals(object obj)
        {
            var lpo = obj as LogicPinOut;
            if (lpo == null)
            {
                return false;
            }

            return FootPrintsEqual(this, lpo);
        }

        internal static bool FootPrintsEqual(LogicPinOut a, LogicPinOut b)
        {
            return a.FootPrints.IsSameSet(b.FootPrints);
        }

        /// <summary>
        /// Footprints are hashed without regard to stored order, matching equality.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR makes the result independent of order, and a pinout with no footprints hashes to
            // 0.
            int hashCode = 0;
            foreach (LogicFootPrint fp in FootPrints)
            {
                hashCode ^= fp.GetHashCode();
            }
            return hashCode;
        }

        /// <summary>
        /// Observers are not copied; gates are cloned with their own error containers.
        /// </summary>
        public LogicPinOut Clone()
        {
            LogicPinOut clone = new LogicPinOut();
            clone.m_powerPins.AddRange(PowerPins);
            clone.m_groundPins.AddRange(GroundPins);
            clone.m_logicGates.AddRange(m_logicGates.Select(g => g.Clone()));
            clone.m_footPrints.AddRange(m_footPrints.Select(f => f.Clone()));
            return clone;
        }

        /// <summary>
        /// Existing gates are attached whatever m_observers.Add returns, and that result is what
        /// the method returns.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            foreach (var g in m_logicGates)
            {
                g.Attach(observer);
            }
            return m_observers.Add(observer);
        }
    }
}
