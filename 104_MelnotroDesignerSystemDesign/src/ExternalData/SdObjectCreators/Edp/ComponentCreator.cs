/*
 * Builds a component from a component in an external project document. It copies the designator,
 * the comment, the owner document id as parent source id, the physical path as a parameter, and
 * the unique id as source id. Each of the item's pins is then added unless it clashes with one
 * already added.
 */
using System;
using RT_Workspace;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Edp
{
    internal static class ComponentCreator
    {
        internal static Component CreateComponent(IComponent edpComponent, Func<int> getId = null)
        {
            // With no id supplier, every object created here gets id 0.
            if (getId == null) getId = () => 0;

            Component component = new Component(getId());
            component.Designator = edpComponent.GetDesignator();
            component.Comment = edpComponent.DM_Comment();
            component.SetParentSourceId(edpComponent.DM_OwnerDocument().DM_DocumentID(), getId);
            ParametrizedObjectHelper.AddParameter(component, "PhysicalPath", edpComponent.DM_PhysicalPath(), getId);

            string uniqueId = edpComponent.DM_UniqueId();
            // A unique id ending in the backslash and $$$ suffix is passed to
            // RemoveUnidentifiedPartMarker only when the owner document's kind is SdDoc. In other
            // documents it stays as read.
            if (uniqueId != null && uniqueId.EndsWith("\\$$$"))
            {
                var edpDocumentKind = edpComponent.DM_OwnerDocument().DM_DocumentKind();
                if ("SdDoc".Equals(edpDocumentKind))
                {
                    EdpObjectHelper.RemoveUnidentifiedPartMarker(ref uniqueId);
                }
            }
            component.SetSourceId(uniqueId, getId);

            foreach (var edpPin in edpComponent.Pins())
            {
                // Each pin receives the possibly adjusted unique id as its parent source id. A
                // clashing pin is dropped after CanAddPin shows its warning.
                var pin = PinCreator.CreatePin(edpPin, uniqueId, getId);
                if (component.CanAddPin(pin, true))
                {
                    component.AddItem(pin);
                }
            }

            return component;
        }
    }
}
