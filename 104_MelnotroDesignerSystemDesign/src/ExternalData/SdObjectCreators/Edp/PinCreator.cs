/*
 * Builds pins from net items of an external project, and produces the property commands that bring
 * an existing pin in line with such a net item. CreatePin copies id, name, number and source ids,
 * reads the item's own parameters, and for schematic owners records the connected net name.
 */
using System;
using System.Collections.Generic;
using RT_Workspace;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.ExternalData.Cache.VersionControl;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using System.Linq.Expressions;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Edp
{
    internal static class PinCreator
    {
        internal static Pin CreatePin(INetItem edpPin, string parentSourceId, Func<int> getId)
        {
            Pin pin = new Pin(getId());
            pin.PinId = edpPin.DM_Id();
            pin.Name = edpPin.DM_PinName();
            pin.Number = edpPin.DM_PinNumber();
            pin.SetSourceId(edpPin.DM_UniqueIdName(), getId);
            // An empty or null parent id leaves the pin's parent source id unset.
            if (!string.IsNullOrEmpty(parentSourceId))
            {
                pin.SetParentSourceId(parentSourceId, getId);
            }
            // An item parameter named Id, SourceId or ParentSourceId is stored with a Source_
            // prefix, for example Source_Id.
            ParameterCreator.ReadParameters(edpPin, pin, getId, 
                "Id", "SourceId", "ParentSourceId");

            var edpDocumentKind = edpPin.DM_OwnerDocument().DM_DocumentKind();
            // The net name is read only when the owner document's kind is SCH, and only a
            // non-empty name is stored as the ExternalNetName parameter.
            if (StringHelper.SameText("SCH", edpDocumentKind))
            {
                var externalNetName = edpPin.GetNetName();
                if (!string.IsNullOrEmpty(externalNetName))
                {
                    ParametrizedObjectHelper.AddParameter(pin, "ExternalNetName", externalNetName, getId);
                }
            }

            return pin;
        }

        /// <summary>
        /// Yields up to three commands, for PinId, Name and Number in that order, skipping any null
        /// command from the service. Because this is an iterator, the service is called only as the
        /// result is enumerated.
        /// </summary>
        internal static IEnumerable<ICommand> GetCommandsToPinUpdate(INetItem referencePin, Pin targetPin, 
            IPropertyCommandService propertyCommandService)
        {
            ICommand cmd;

            cmd = propertyCommandService.GetCommand(targetPin, referencePin.DM_Id(), p => p.PinId, true, null);
            if (cmd != null)
            {
                yield return cmd;
            }

            cmd = propertyCommandService.GetCommand(targetPin, referencePin.DM_PinName(), p => p.Name, true, null);
            if (cmd != null)
            {
                yield return cmd;
            }

            cmd = propertyCommandService.GetCommand(targetPin, referencePin.DM_PinNumber(), p => p.Number, true, null);
            if (cmd != null)
            {
                yield return cmd;
            }
        }
    }
}
