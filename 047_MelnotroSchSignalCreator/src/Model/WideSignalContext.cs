/*
 * Context for a wide signal that reports type eWide and carries the width, offset, bus kind and
 * prefix given at construction. It collects the ids of its sub-signals in first-added order,
 * without duplicates.
 */
using System.Collections.Generic;
using Rt_Util;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class WideSignalContext : SignalContext
    {
        public int Width { get; }
        public int Offset { get; }
        public TBusKind Kind { get; }
        public string Prefix { get; }
        public IReadOnlyList<Layer3Id> SubSignalsIds => subSignalsIds;
        
        private readonly List<Layer3Id> subSignalsIds = new List<Layer3Id>();

        public WideSignalContext(int width, int offset, TBusKind kind, string prefix)
        {
            Width = width;
            Offset = offset;
            Kind = kind;
            Prefix = prefix;
        }

        public override SignalType GetSignalType() => SignalType.eWide;

        /// <summary>
        /// Contains is a linear scan, so adding n ids costs O(n²); an id already present is
        /// ignored.
        /// </summary>
        public void AddSubSignalId(Layer3Id newSubSignalId)
        {
            if(!subSignalsIds.Contains(newSubSignalId))
            {
                subSignalsIds.Add(newSubSignalId);
            }
        }

        public void AddSubSignalsIds(IEnumerable<Layer3Id> newSubSignalsIds)
        {
            foreach(var newSubSignalId in newSubSignalsIds)
            {
                AddSubSignalId(newSubSignalId);
            }
        }
    }
}
