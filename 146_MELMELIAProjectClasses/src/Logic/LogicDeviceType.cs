/*
 * Models one logic device type: a key, a description, alternate names, a version and a list of
 * pinouts. Each pinout covers one or more footprints, or the default footprint when it has none.
 * AddPinOut and AddFootPrint reject a footprint already used by any pinout of the type, and
 * AddPinOut and SetForDefaultFootPrint allow at most one footprint-less pinout. Observers given to
 * Attach are passed to the existing pinouts and kept in m_observers, so later AddPinOut calls
 * attach them too. CheckAll resolves every pinout's gates against the project's truth tables under
 * this type's Key, and ClearAll detaches them again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses.Logic
{
    public class LogicDeviceType : IHasKey, ICloneable, IErrorAndWarningObservable
    {
        public string Key { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Reports MultiDeviceLogic as soon as any pinout has a gate that spans other devices, and
        /// Initial otherwise, including when there are no pinouts.
        /// </summary>
        public LddCompatVersion FileCompatVersion
        {
            get
            {
                foreach (LogicPinOut logicPinOut in PinOuts)
                {
                    if (logicPinOut.IsMultiDeviceLogic)
                    {
                        return LddCompatVersion.MultiDeviceLogic;
                    }
                }
                return LddCompatVersion.Initial;
            }
        }
        /// <summary>
        /// Public mutable list; DeepEquals sorts it in place.
        /// </summary>
        public List<string> AlternateNames = new List<string>();
        /// <summary>
        /// Read-only view over m_pinOuts; changes go through AddPinOut, RemovePinOut and the other
        /// methods here.
        /// </summary>
        public ReadOnlyCollection<LogicPinOut> PinOuts => m_pinOuts.AsReadOnly();
        public int Version { get; set; }
        public LDDFileNamespace Namespace { get; }

        public bool IsMultiDeviceLogic { get => m_pinOuts.Any(p => p.IsMultiDeviceLogic); }

        /// <summary>
        /// Flattens the descriptions from every multi-device pinout; each entry is one gate's nodes
        /// joined by ", ".
        /// </summary>
        public IEnumerable<string> MultiDeviceLogicGates
        {
            get
            {
                return m_pinOuts
                .Where(p => p.IsMultiDeviceLogic)
                .SelectMany(lg => lg.MulitDeviceLogicGates);
            }
        }

        /// <summary>
        /// Version starts at 1, and the namespace cannot be changed after it is set here.
        /// </summary>
        public LogicDeviceType(LDDFileNamespace ns, string key)
        {
            Key = key;
            Version = 1;
            Namespace = ns;
        }

        public void AddPinOut(LogicPinOut po)
        {
            if (po == null)
            {
                throw new ArgumentNullException();
            }
            // Footprint equality ignores case, so adding a pinout with "dip24" fails if another
            // pinout already has "DIP24".
            foreach (LogicFootPrint footPrint in po.FootPrints)
            {
                if (m_pinOuts.SelectMany(p => p.FootPrints, (p, fp) => fp).Any(fp => fp.Equals(footPrint)))
                {
                    throw new ArgumentException("Footprint already exists in LogicDeviceType");
                }
            }
            // A pinout with no footprints stands for the default footprint, and a second one is
            // rejected.
            if (po.FootPrints.Count == 0)
            {
                if (m_pinOuts.Select(p => p).Any(p => p.FootPrints.Count == 0))
                {
                    throw new ArgumentException("Footprint already exists in LogicDeviceType");
                }
            }

            m_pinOuts.Add(po);
            // Observers already attached to this type are attached to the new pinout, so its gate
            // errors reach them.
            m_observers.AttachAllTo(po);
        }

        public bool RemovePinOut(LogicPinOut po)
        {
            if (po == null)
            {
                throw new ArgumentNullException();
            }
            // Returns false if po is not in the list; nothing is detached from the removed pinout.
            return m_pinOuts.Remove(po);
        }

        public void ClearPinOuts()
        {
            m_pinOuts.Clear();
        }

        public LogicPinOut FindPinOut(string footPrint)
        {
            if (footPrint == null)
            {
                throw new ArgumentNullException();
            }
            // An empty string finds the default pinout, the one with no footprints. Any other name
            // is wrapped in a LogicFootPrint and looked up in each pinout's footprint collection.
            // Returns null when nothing matches.
            switch (footPrint)
            {
                case "":
                    return m_pinOuts.Find(p => p.FootPrints.Count == 0);
                default:
                    LogicFootPrint footPrintToFind = new LogicFootPrint(footPrint);
                    return m_pinOuts.Find(p => p.FootPrints.Contains(footPrintToFind));
            }
        }

        public void SetForDefaultFootPrint(LogicPinOut po)
        {
            if (po == null)
            {
                throw new ArgumentNullException();
            }
            if (m_pinOuts.Find(lpo => lpo == po) == null)
            {
                throw new ArgumentException("po not found in PinOut collection");
            }
            // po is taken out first so its own empty footprint set does not count as an existing
            // default. Whether this succeeds or throws, po ends up at the end of the list.
            m_pinOuts.Remove(po);
            if (m_pinOuts.Any(lpo => lpo.FootPrints.Count == 0))
            {
                m_pinOuts.Add(po);
                throw new ArgumentException("PinOut already exists in the collection with no footprints");
            }
            po.SetForDefaultFootPrint();
            m_pinOuts.Add(po);
        }

        public void AddFootPrint(LogicPinOut po, string footPrintName)
        {
            Guard.AgainstNull(po, nameof(po));
            Guard.AgainstNull(footPrintName, nameof(footPrintName));
            LogicFootPrint footPrint = new LogicFootPrint(footPrintName);
            // The check spans every pinout of the type, po included, so a name already on po is
            // rejected here as well.
            if (m_pinOuts.SelectMany(p => p.FootPrints).Any(fp => fp.Equals(footPrint)))
            {
                throw new ArgumentException("Footprint already exists in LogicDeviceType");
            }
            po.AddFootPrint(footPrint);
        }

        public void RemoveFootPrint(LogicPinOut po, string footPrint)
        {
            Guard.AgainstNull(po, nameof(po));
            Guard.AgainstNull(footPrint, nameof(footPrint));
            po.RemoveFootPrint(footPrint);
        }

        public void ClearFootPrints(LogicPinOut po)
        {
            if (po == null)
            {
                throw new ArgumentNullException();
            }
            po.ClearFootPrints();
        }

        /// <summary>
        /// Each pinout resolves its gates with this type's Key, which then appears in any
        /// missing-table or node-count error message.
        /// </summary>
        internal void CheckAll(ReadOnlyStringKeyCollection<NetClasses.NCTruthTable> truthTables)
        {
            foreach (var pinOut in m_pinOuts)
            {
                pinOut.Resolve(Key, truthTables);
            }
        }

        internal void ClearAll()
        {
            foreach (var pinOut in m_pinOuts)
            {
                pinOut.Detach();
            }
        }

        /// <summary>
        /// Unlike Equals, this compares content: key, version, description, alternate names as an
        /// unordered list, and the pinouts.
        /// </summary>
        public bool DeepEquals(LogicDeviceType other)
        {
            if (other == null)
            {
                return false;
            }

            if (Key != other.Key || Version != other.Version || Description != other.Description)
            {
                return false;
            }

            if (AlternateNames.Count != other.AlternateNames.Count)
            {
                return false;
            }
            // Sorting makes the comparison ignore order, but it rewrites the stored order of both
            // lists.
            AlternateNames.Sort();
            other.AlternateNames.Sort();
            if (!AlternateNames.SequenceEqual(other.AlternateNames))
            {
                return false;
            }

            if (PinOuts.Count != other.PinOuts.Count)
            {
                return false;
            }

            // Every pinout here must have a deep-equal match in other. Combined with the equal
            // counts, this checks containment in one direction.
            foreach (var po in PinOuts)
            {
                if (!other.PinOuts.Any(p => p.DeepEquals(po)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Identity is the Key alone, compared case-sensitively, so two types with the same key but
        /// different pinouts are Equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            LogicDeviceType ldt = obj as LogicDeviceType;
            if (ldt == null)
            {
                return false;
            }

            return Key == ldt.Key;
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        /// <summary>
        /// Cloned pinouts are added through AddPinOut, so the footprint rules run again; the clone
        /// starts with no observers.
        /// </summary>
        public LogicDeviceType Clone()
        {
            LogicDeviceType clone = new LogicDeviceType(Namespace, Key)
            {
                Description = Description,
                AlternateNames = new List<string>(AlternateNames),
                Version = Version
            };
            foreach (var pinOut in PinOuts)
            {
                clone.AddPinOut(pinOut.Clone());
            }
            return clone;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Existing pinouts are attached whatever m_observers.Add returns, and that result is what
        /// the method returns.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            foreach (var p in m_pinOuts)
            {
                p.Attach(observer);
            }
            return m_observers.Add(observer);
        }

        ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
        List<LogicPinOut> m_pinOuts = new List<LogicPinOut>();
    }
}
