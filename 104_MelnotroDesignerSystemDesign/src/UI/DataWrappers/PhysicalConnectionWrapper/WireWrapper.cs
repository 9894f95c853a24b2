/*
 * Wraps a whole wire and exposes its physical connection as a Wire. All other behaviour comes from
 * the base connection wrapper.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using JetBrains.Annotations;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper
{
    public class WireWrapper : PhysicalConnectionWrapper
    {
        public Wire Wire => (Wire) PhysicalConnection;

        public WireWrapper(
            [NotNull] Wire wire,
            [NotNull] EntriesConnection entriesConnection,
            [NotNull] PhysicalConnectionWrapperEditor editor)
            : base(wire, entriesConnection, editor)
        {
        }
    }
}
