/*
 * Copies schematic data from a graphical object into the matching core object. An EntryContainer
 * is updated from a rectangular entry container, and a BasicEntry from a basic entry. Any other
 * pairing, or a missing id, does nothing.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using RT_SchDataModel;
using SCHInterfaces;

namespace Melnotro.Sch.Core.Commands
{
    public class ForwardSchDataToEntryContainer: Command
    {
        private readonly Layer2Id guid;
        private readonly ISchDataContainer schDataObject;

        public ForwardSchDataToEntryContainer(Layer2Id guid, IGraphicalObject graphicalObject)
        {
            this.guid = guid;
            // The container is fetched once, at construction. Execute therefore uses the data
            // captured here, not a fresh read from the graphical object.
            schDataObject = graphicalObject.GetSchDataContainer();
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            var coreObject = editHandler.GetObject(guid);
            // Both sides must match: an EntryContainer paired with a non-rectangular container
            // falls through to the BasicEntry check.
            if (coreObject is EntryContainer container && schDataObject is ISchDataRectangularEntryContainer rectangularContainer)
            {
                container.UpdateFromSchData(rectangularContainer);
            }
            else if (coreObject is BasicEntry entry && schDataObject is ISchDataBasicEntry basicEntry)
            {
                entry.UpdateFromSchData(basicEntry);
            }
        }
    }
}
