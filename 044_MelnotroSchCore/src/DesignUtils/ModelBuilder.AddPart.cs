using System.Collections.Generic;
using Melnotro.Sch.Core.Commands;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.DesignUtils
{
    public partial class ModelBuilder
    {
        /// <summary>
        /// Adds a component as a part with the pins of its shown part (and those shared by all
        /// parts, owner part id 0) in its shown display mode.
        /// </summary>
        public void AddPart(ISchDataComponent componentData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<Part>(id);

            if (componentData != null)
            {
                var showHiddenPins = componentData.GetShowHiddenPins();
                var partPins = new List<Pin>();
                foreach (var pinData in SchematicUtils.GetObjects<ISchDataPin>(componentData.Count(), componentData.GetAt))
                {
                    if ((pinData.GetOwnerPartId() == componentData.GetCurrentPartID() || pinData.GetOwnerPartId() == 0)
                        && pinData.GetOwnerPartDisplayMode() == componentData.GetDisplayMode())
                    {
                        partPins.Add(CreatePin(UniqueIdConsistencyStrategy.MapId(idGenerator, pinData), showHiddenPins, pinData));
                    }
                }

                var part = new Part(id, componentData, partPins) { Location = componentData.GetLocation().ToPoint() };
                Execute(CommandsFactory.Instance.GetAddCommand(part));
            }
        }
    }
}
