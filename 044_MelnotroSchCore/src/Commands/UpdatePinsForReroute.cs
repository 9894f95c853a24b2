/*
 * Deletes the junctions tied to a component's visible pins. Execute walks the component's pin data
 * and keeps pins of the current part or part 0 that match the current display mode. For each kept
 * pin that is not hidden and has no hidden net name, it finds the matching Pin object and deletes
 * every Junction whose PinId is that pin's id.
 */
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Editor;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Commands
{
    internal class UpdatePinsForReroute : Command
    {
        private readonly Layer2Id partId;

        public UpdatePinsForReroute(Layer2Id partId)
        {
            this.partId = partId;
        }

        public override void Execute(ModelEditHandler editHandler) {
            var component = editHandler.GetObject(partId);
            var componentData = (component as SchematicObject)?.SchData as ISchDataComponent;
            
            var pins = SchematicUtils.GetObjects<ISchDataPin>(componentData.Count(), componentData.GetAt).GetEnumerator();
            while (pins.MoveNext()) {
                if (pins.Current is ISchDataPin currentPin
                    && (currentPin.GetOwnerPartId() == componentData.GetCurrentPartID() ||
                        currentPin.GetOwnerPartId() == 0)
                    && (currentPin.GetOwnerPartDisplayMode() == componentData.GetDisplayMode())
                    && !(currentPin.GetIsHidden() && currentPin.GetHiddenNetName() == null)) {
                    if (currentPin.GetHiddenNetName() == null) {
                        // The Pin is matched on having this exact pin data. First throws if none
                        // matches, and the cast throws if the component is not a PartBase.
                        var pin = ((PartBase)component).GetPinsBase().OfType<Pin>().First(p => p.SchData == currentPin);
                        // The junctions are copied to a list first, so deleting them does not
                        // change the sequence being enumerated.
                        var junctions = editHandler.GetObjects<Junction>().Where(j => j.PinId == pin.Id).ToList();
                        foreach (var junction in junctions) {
                            editHandler.DeleteObject(junction);
                        }
                    }
                }
            }
        }
    }
}
