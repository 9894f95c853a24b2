/*
 * Converts a schematic component into a design component by reading its designator text, its
 * evaluated comment and its child pins. The public overload gets the schematic component from a
 * supplier. When asked, it releases that COM object in a finally block, so the release happens
 * even if conversion throws. The private overload does the reading and wraps the designator and
 * comment objects it obtains in ComObjectReleaser scopes.
 */
using System;
using Basic;
using RT_Workspace;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.External.Sch;
using Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Edp;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Rt_Schematic;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Sch
{
    internal static class ComponentCreator
    {
        private static Component CreateComponent(ISch_Component schComponent, Func<int> getId = null)
        {
            if (getId == null) getId = () => 0;

            Component component = new Component(getId());
            ISch_Designator designator = schComponent.GetState_SchDesignator();
            using (new ComObjectReleaser(designator))
            {
                component.Designator = designator.GetState_Text();
            }
            ISch_Parameter comment = schComponent.GetState_SchComment();
            using (new ComObjectReleaser(comment))
            {
                component.Comment = comment.GetState_SimpleCalculatedString();
            }

            // Pins are gathered with a mask for child pins and the iterator's first-level setting.
            // A pin that clashes by id is dropped after CanAddPin shows its warning.
            TObjectSet mask = new SetWrapper<TObjectId>(TObjectId.eCollectionChildPin);
            var iterator = new SchIterator(schComponent, mask).OnFirstLevel();
            foreach (ISch_Pin schPin in iterator.Get())
            {
                Pin pin = PinCreator.CreatePin(schPin, getId);
                if (component.CanAddPin(pin, true))
                {
                    component.AddItem(pin);
                }
            }

            return component;
        }

        internal static Component CreateComponent(Func<ISch_Component> getSchComponent, bool releaserSchComponentAfterUse, Func<int> getId = null)
        {
            var schComponent = getSchComponent();
            // A null from the supplier returns null at once, without converting or releasing
            // anything.
            if (schComponent == null) return null;

            try
            {
                return CreateComponent(schComponent, getId);
            }
            finally
            {
                if (releaserSchComponentAfterUse)
                {
                    ComObjectReleaser.ReleaseComObject(schComponent);
                }
            }
        }
    }
}
