/*
 * Adds one harness entry to the harness connector found by id and passes the changed connector
 * back to AddOrUpdateObject. If the id is missing or is not a HarnessConnector, Execute changes
 * nothing.
 */
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Commands
{
    public class AddHarnessEntry: Command
    {
        private readonly HarnessEntry harnessEntry;
        private readonly Layer2Id harnessConnectorId;

        public AddHarnessEntry(HarnessEntry harnessEntry, Layer2Id harnessConnectorId)
        {
            this.harnessEntry = harnessEntry;
            this.harnessConnectorId = harnessConnectorId;
        }
        public override void Execute(ModelEditHandler editHandler)
        {
            if (editHandler.GetObject(harnessConnectorId) is HarnessConnector harnessConnector)
            {
                // The connector is changed in place first and only then handed to the edit
                // handler.
                harnessConnector.AddHarnessEntry(harnessEntry);
                editHandler.AddOrUpdateObject(harnessConnector);
            }
        }
    }
}
