/*
 * Holds a schematic object reference rather than an id. When executed, it hands that object to the
 * edit handler to be added or updated.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class UpdateObject : Command
    {
        private readonly SchematicObject schObject;

        public UpdateObject(SchematicObject schObject)
        {
            this.schObject = schObject;
        }

        public override void Execute(ModelEditHandler editHandler) {
            editHandler.AddOrUpdateObject(schObject);
        }
    }
}
