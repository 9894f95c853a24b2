/*
 * Snapshots an entry's offset and docked side. Apply writes both back onto an entry.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;

namespace Melnotro.Designer.SystemDesign.Services.Move
{
    public class EntryState
    {
        public EntryState(Vector offset, Dock dock)
        {
            Offset = offset;
            Dock = dock;
        }

        public Vector Offset { get; }
        public Dock Dock { get; }

        public void Apply(ModuleEntryDocumentItem entry)
        {
            entry.Offset = Offset;
            entry.DockedToModuleSide = Dock;

            // The visual is invalidated after both values are set, so the entry redraws with its
            // restored position.
            entry.InvalidateVisual();
        }
    }
}
