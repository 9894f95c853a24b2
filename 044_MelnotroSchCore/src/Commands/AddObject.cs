/*
 * Executing passes the schematic object stored at construction to AddOrUpdateObject. The same
 * instance is passed each time Execute runs.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Newtonsoft.Json;

namespace Melnotro.Sch.Core.Commands
{
    public class AddObject : Command
    {
        private readonly SchematicObject schObject;

        public AddObject(SchematicObject schObject) : base()
        {
            this.schObject = schObject;
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            editHandler.AddOrUpdateObject(schObject);
        }
    }
}
