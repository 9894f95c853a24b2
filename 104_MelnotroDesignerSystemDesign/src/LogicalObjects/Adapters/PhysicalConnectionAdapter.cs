/*
 * Exposes a physical connection, such as a wire, as ISdPhysicalConnection. The designator and net
 * are read from the wrapped object. The two end entries come from an EntriesConnection that
 * PhysicalConnectionHelper looks up again on every access. Any missing link in that chain yields
 * null rather than an adapter.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal class PhysicalConnectionAdapter<T> : ParametrizedObjectAdapter<T>, ISdPhysicalConnection
        where T : PhysicalConnection
    {
        internal PhysicalConnectionAdapter(T adaptedObject) : base(adaptedObject)
        {
        }

        public string GetDesignator()
        {
            return AdaptedObject.Designator;
        }

        public ISdNet GetNet()
        {
            var net = AdaptedObject.Net;

            // A connection with no net returns null instead of asking the factory to adapt null.
            return net == null ? null : Melnotro.Designer.SystemDesign.LogicalObjects.Adapters.AdapterFactory.GetAdapter<ISdNet>(net);
        }

        private EntriesConnection EntriesConnection
        {
            // This property has no cache. GetEntry1 and GetEntry2 each trigger a fresh helper
            // lookup.
            get { return PhysicalConnectionHelper.GetEntriesConnection(AdaptedObject); }
        }

        public ISdEntry GetEntry1()
        {
            var connection = EntriesConnection;

            // Returns null either when the helper finds no entries connection or when that end has
            // no entry.
            if (connection == null) return null;

            var entry1 = connection.Entry1;

            if (entry1 == null) return null;

            return Melnotro.Designer.SystemDesign.LogicalObjects.Adapters.AdapterFactory.GetAdapter<ISdEntry>(entry1);
        }

        public ISdEntry GetEntry2()
        {
            var connection = EntriesConnection;

            // Same null handling as GetEntry1, applied to the second end.
            if (connection == null) return null;

            var entry2 = connection.Entry2;

            if (entry2 == null) return null;

            return Melnotro.Designer.SystemDesign.LogicalObjects.Adapters.AdapterFactory.GetAdapter<ISdEntry>(entry2);
        }
    }
}
