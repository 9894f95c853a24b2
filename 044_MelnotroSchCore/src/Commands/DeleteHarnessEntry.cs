/*
 * Removes a harness entry from its owning harness connector. The entry is looked up by id, and its
 * OwnerObject must be a HarnessConnector. PinBaseDisconnect then undoes the entry's connections,
 * and finally the connector drops the entry.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class DeleteHarnessEntry : Command
    {
        private readonly Layer2Id harnessEntryId;

        public DeleteHarnessEntry(Layer2Id harnessEntryId)
        {
            this.harnessEntryId = harnessEntryId;
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            // The null-conditional handles a missing id: the lookup yields null and the command
            // does nothing.
            var harnessConnector = editHandler.GetObject(harnessEntryId)?.OwnerObject as HarnessConnector;
            if (harnessConnector != null)
            {
                var disconnectEntry = new Connectivity.PinBaseDisconnect(harnessEntryId);
                disconnectEntry.Execute(editHandler);
                harnessConnector.RemoveHarnessEntry(harnessEntryId);
            }
        }
    }
}
