/*
 * Enumerates the logical object kinds, from document and parameter through modules, entries,
 * connections, components, pins, nets and power ports to conflicts.
 */
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation
{
    public enum LogicalObjectKind
    {
        Document,
        Parameter,

        FunctionalBlock,

        Module,
        ModuleEntry,

        ConnectionEntry,
        EntriesConnection,
        ConnectionEntriesConnection,

        LogicalConnection,
        PhysicalConnection,

        Component,
        Pin,
        Net,
        PowerPort,

        Conflict
    }
}
