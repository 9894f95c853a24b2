/*
 * Adapts an entry to ISdEntry on top of the parameter-aware adapter. The designator is read
 * directly. The comment, the pins and the mated entry are found through EntryHelper and
 * AdapterFactory, so each call works out its value again from the wrapped entry.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal abstract class EntryAdapter<TEntry> : ParametrizedObjectAdapter<TEntry>, ISdEntry
        where TEntry : BaseEntry
    {
        internal EntryAdapter(TEntry adaptedObject) : base(adaptedObject)
        {
        }

        public string GetDesignator()
        {
            return AdaptedObject.Designator;
        }

        public string GetComment()
        {
            // The second argument is passed as false, exactly as shown.
            return Melnotro.Designer.SystemDesign.LogicalObjects.Helpers.EntryHelper.GetPartsComments(AdaptedObject, false);
        }

        public ISdEntry GetMatedEntry()
        {
            return Melnotro.Designer.SystemDesign.LogicalObjects.Adapters.AdapterFactory.GetAdapter<ISdEntry>(AdaptedObject.MatedEntry);
        }

        public ISdPinList GetPins()
        {
            // Each call builds a new PinList. Null pins from the helper are dropped there.
            return new PinList(Melnotro.Designer.SystemDesign.LogicalObjects.Helpers.EntryHelper.GetPins(AdaptedObject));
        }
    }
}
