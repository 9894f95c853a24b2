/*
 * Builds a component from a system design module entry, whose source id is formed by merging the
 * entry's path and id.
 */
using System;
using Rt_SystemDesign.Interfaces;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.External.Sd;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Sd
{
    internal static class ComponentCreator
    {
        internal static Component CreateComponent(ISdModuleEntry sd_ModuleEntry, Func<int> getId = null)
        {
            if (getId == null) getId = () => 0;


            Component component = new Component(getId());
            component.Designator = sd_ModuleEntry.GetDesignator();
            component.Comment = sd_ModuleEntry.GetComment();

            var id = LogicalObjectHelper.MergePaths(sd_ModuleEntry.GetPath(), sd_ModuleEntry.GetId());
            component.SetSourceId(id, getId);

            foreach (var sd_Pin in sd_ModuleEntry.Pins())
            {
                // The merged id is given to each pin as its parent source id. Pins are added
                // without the CanAddPin check used by the other component creators.
                var pin = PinCreator.CreatePin(sd_Pin, id, getId);
                component.AddItem(pin);
            }

            return component;
        }
    }
}
