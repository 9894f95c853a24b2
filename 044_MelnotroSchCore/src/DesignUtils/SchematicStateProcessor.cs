/*
 * Changes a schematic's state and, on the move into Final from any other state, deletes its
 * graphical parts through a batched process action.
 */
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Interfaces.Design;
using Melnotro.Sch.Core.ProjectUtils;
using RT_Workspace;

namespace Melnotro.Sch.Core.DesignUtils
{
    public class SchematicStateProcessor
    {
        private readonly SchematicData schematic;
        public SchematicStateProcessor(SchematicData schematic)
        {
            this.schematic = schematic;
        }

        /// <summary>
        /// Remove graphical parts.
        /// </summary>
        public static void RemoveGraphicalPartsProcess(SchematicData schematic)
        {
            var action = new ProcessAction();
            action.DeleteObjects(schematic.GetCoreObjectsByType<Part>()
                .Where(part => part.GetComponentKind() == TComponentKind.TCK_Graphical)
                .Select(part => part.SchData));
            // The builder runs only when at least one graphical part was queued for deletion.
            if (action.HasChanges())
            {
                SchematicBuilder.Create(schematic, schematic.IdGenerator).ProcessObjectsSynchronized(action);
            }
        }

        public void ChangeStateAndProcess(SchematicDataState newState)
        {
            // Checking the old state keeps a repeated change to Final from running the removal
            // again; the state is assigned only after the cleanup.
            if (newState == SchematicDataState.Final && schematic.State != SchematicDataState.Final)
            {
                RemoveGraphicalPartsProcess(schematic);
            }

            schematic.State = newState;
        }
    }
}
