/*
 * ECO copy of a component that takes its pins from a supplied list instead of from the wrapped
 * component. Pin lookup by index and pin count read that list directly.
 */
using System.Collections.Generic;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters.ECOCopies
{
    public class ComponentAdapterECOCopy : ComponentAdapter
    {
        private readonly IReadOnlyList<NetItemPinAdapter> overridePins;

        public ComponentAdapterECOCopy(Layer3Id id, ComponentAdapter component, IReadOnlyList<NetItemPinAdapter> overridePins) : base(id, component)
        {
            this.overridePins = overridePins;
        }

        public override INetItem DM_Pins(int index) => overridePins[index];

        public override int DM_PinCount() => overridePins.Count;

        /// <summary>
        /// The all-pin count is worked out by PartAdapterUtils from this copy together with the
        /// override pins.
        /// </summary>
        public override int DM_AllPinCount() => PartAdapterUtils.GetAllPinCount(this, overridePins);
    }
}
