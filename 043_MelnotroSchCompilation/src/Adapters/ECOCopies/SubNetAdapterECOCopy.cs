/*
 * ECO copy of a sub-net whose members come from an override IDMObjectsList instead of the wrapped
 * net. Item and pin lookups, counts and electrical-type counts all read that list, and pins are
 * picked out by the ePin object type. Validity for comparison is decided by NetAdapterUtils from
 * the override list, the inherited RemovedItems and the project.
 */
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Database;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.Compilation.AdaptersUtils;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters.ECOCopies
{
    public class SubNetAdapterECOCopy : SubNetAdapter, INetECOCopy
    {

        private readonly IDMObjectsList overrideItems;

        public SubNetAdapterECOCopy(Layer3Id id, SubNetAdapter subNet, IDMObjectsList overrideItems) : base(id, subNet)
        {
            this.overrideItems = overrideItems;
        }

        public override bool IsValidForComparision() => NetAdapterUtils.IsValidForComparision(this, overrideItems, RemovedItems, Project);

        public override INetItem DM_AllNetItems(int argIndex) => overrideItems.Get<NetItemAdapter>(argIndex);

        public override INetItem DM_Pins(int argIndex) => overrideItems.Get<NetItemAdapter>(argIndex, IDMObjectType.ePin);

        public override int DM_AllNetItemCount() => overrideItems.Count();

        public override int DM_PinCount() => overrideItems.Count(IDMObjectType.ePin);

        /// <summary>
        /// The count is derived as total minus pins, so 6 items of which 6 are pins gives 0.
        /// </summary>
        public override int DM_CountOfNonPinItems() => overrideItems.Count() - overrideItems.Count(IDMObjectType.ePin);

        public override int DM_CountOfElectricalType(TPinElectrical argElectric) => NetAdapterUtils.GetCountOfElectricalType(argElectric, overrideItems);
    }
}
