/*
 * Exposes a connection entry as ISdConnectionEntry and adds no members of its own. All behaviour
 * comes from the shared entry adapter.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal class ConnectionEntryAdapter : EntryAdapter<ConnectionEntry>, ISdConnectionEntry
    {
        internal ConnectionEntryAdapter(ConnectionEntry adaptedObject) : base(adaptedObject)
        {
        }
    }
}
