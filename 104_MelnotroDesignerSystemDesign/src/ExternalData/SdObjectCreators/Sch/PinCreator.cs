/*
 * Builds a pin from a schematic pin. Its designator becomes both PinId and Number, or the pin name
 * does when the designator is null or empty. Example: a pin named GND with designator 5 gets PinId
 * and Number 5; with an empty designator, both become GND.
 */
using System;
using RT_Workspace;
using RT_Library;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.External.LibraryInterface;
using Melnotro.Designer.SystemDesign.ExternalData.Cache.VersionControl;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Rt_Schematic;
using System.Linq.Expressions;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Sch
{
    internal static class PinCreator
    {
        internal static Pin CreatePin(ISch_Pin schPin, Func<int> getId)
        {
            Pin pin = new Pin(getId());
            pin.Name = schPin.GetState_Name();
            string number = schPin.GetState_Designator();
            if (!string.IsNullOrEmpty(number))
            {
                pin.PinId = number;
                pin.Number = number;
            }
            else
            {
                pin.PinId = pin.Name;
                pin.Number = pin.Name;
            }
            // The schematic pin's unique id becomes the source id. No parent source id or
            // parameters are set here, unlike the pins built by the project and system design
            // creators.
            pin.SetSourceId(schPin.GetState_UniqueId(), getId);
            return pin;
        }
    }
}
