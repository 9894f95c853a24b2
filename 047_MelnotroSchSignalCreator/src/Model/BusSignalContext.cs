/*
 * Bus-kind wide signal context that also gathers the ids of wide signals, in the order they are
 * added. Duplicates are not filtered, and callers read them through the read-only WideSignalsIds
 * view.
 */
using System.Collections.Generic;
using Rt_Util;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class BusSignalContext : WideSignalContext
    {
        public IReadOnlyList<Layer3Id> WideSignalsIds => wideSignalsIds;
        private readonly List<Layer3Id> wideSignalsIds = new();

        public BusSignalContext(int width, int offset, TBusKind kind, string prefix)
            :base(width, offset, kind, prefix)
        {
        }

        public override SignalType GetSignalType() => SignalType.eBus;

        public void AddWideSignalId(Layer3Id newWideSignalId)
        {
            wideSignalsIds.Add(newWideSignalId);
        }
        
        public void AddWideSignalsIds(IEnumerable<Layer3Id> newWideSignalsIds)
        {
            wideSignalsIds.AddRange(newWideSignalsIds);
        }
    }
}
