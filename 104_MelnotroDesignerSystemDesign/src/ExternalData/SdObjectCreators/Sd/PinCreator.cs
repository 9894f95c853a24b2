/*
 * Builds a pin from a system design pin, copying its name, pin id, number and source id, and sets
 * a parent source id only when one is given.
 */
using System;
using Rt_SystemDesign.Interfaces;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.Eco.Implementation;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Sd
{
    internal static class PinCreator
    {
        internal static Pin CreatePin(ISdPin sd_Pin, string parentSourceId, Func<int> getId)
        {
            Pin pin = new Pin(getId());
            pin.Name = sd_Pin.GetName();
            pin.PinId = sd_Pin.GetPinId();
            pin.Number = sd_Pin.GetNumber();
            pin.SetSourceId(sd_Pin.GetId(), getId);
            if (!string.IsNullOrEmpty(parentSourceId))
            {
                pin.SetParentSourceId(parentSourceId, getId);
            }
            // Only SourceId and ParentSourceId are reserved here, so a pin parameter named Id
            // keeps its name.
            ParameterCreator.ReadParameters(sd_Pin, pin, getId,
                "SourceId", "ParentSourceId");
            return pin;
        }
    }
}
