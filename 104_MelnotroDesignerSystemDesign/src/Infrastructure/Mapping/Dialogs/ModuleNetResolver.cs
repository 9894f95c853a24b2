/*
 * Builds the module-net model for one side of a physical connection wrapper while it is being
 * mapped. The member name being resolved picks the side: FromModuleNet uses the from module and
 * part and the first pin, and any other member uses the to side and the last pin. The chosen pin
 * then fills pin, net and mated-pin details, with fixed placeholder texts where values are
 * missing. Initializing is true while fields are set and turned off before the model is returned.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Melnotro.Designer.SystemDesign.UI.Models.ConnectionManager;
using AutoMapper;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Dialogs
{
    internal class ModuleNetResolver
    {
        private const string NO_NETS = "No net";
        private const string NOT_CONNECT = "No Connection";
        private const string NO_MATED_PIN = "No Mated Pin";
        private const string NO_PART = "No Part";

        public ResolutionResult Resolve(ResolutionResult source)
        {
            var result = new ModuleNetModel {Initializing = true};
            var wrapper = (PhysicalConnectionWrapper) source.Value;
            // Side details are filled first; the pin they return drives the pin, net and mated
            // fields.
            GetMatedPinParameters(GetPinParameters(source, result, wrapper), result, wrapper);
            result.Initializing = false;

            return source.New(result);
        }

        private static void GetMatedPinParameters(Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Pin pin,
            ModuleNetModel result,
            PhysicalConnectionWrapper wrapper)
        {
            if (pin != null)
            {
                result.IsPinExist = true;
                result.PinId = pin.Id;
                result.PinName = DescriptionHelper.GetDescription(pin);
                // An empty external net name marks the model empty; a non-empty name whose
                // description is null shows "No net" but is not marked empty.
                if (string.IsNullOrEmpty(pin.ExternalNetName))
                {
                    result.NetName = NO_NETS;
                    result.IsEmptyModel = true;
                }
                else
                {
                    result.NetName = DescriptionHelper.GetExternalNetDescription(pin) ?? NO_NETS;
                }

                // For wires the mated part is the connection itself, and the mated pin text comes
                // from the physical connection of the wrapper's first pin, which gives "No Mated
                // Pin" when there is none.
                if (ConnectionHelper.IsWire(wrapper.LogicalConnection))
                {
                    result.MatedPartName = wrapper.LogicalConnection.Designator;
                    var matedPin = wrapper.FirstPin?.GetPhysicalConnection();
                    result.MatedPinName = matedPin == null ? NO_MATED_PIN : matedPin.Designator ?? string.Empty;
                }
                else if (ConnectionHelper.IsHarnessOrCable(wrapper.LogicalConnection))
                {
                    result.MatedPinName = pin.GetMatedPin()?.Name ?? NOT_CONNECT;
                    var entry = pin.GetEntry();
                    // Falls back to the pin's own component designator when the pin has no entry.
                    result.MatedPartName = entry != null ? entry.Designator ?? "" : pin.Component.Designator ?? "";
                }
                else
                {
                    result.MatedPinName = pin.GetMatedPin()?.Name ?? NOT_CONNECT;
                    result.MatedPartName = pin.GetMatedComponent()?.Designator ?? NO_PART;
                }
            }
            else
            {
                // With no pin, IsPinExist stays false and the pin and mated fields stay unset.
                result.NetName = NO_NETS;
                result.IsEmptyModel = true;
            }
        }

        private static Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Pin GetPinParameters(ResolutionResult source,
            ModuleNetModel result,
            PhysicalConnectionWrapper wrapper)
        {
            Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Pin pin;
            // Any member name other than FromModuleNet is treated as the to side.
            if (source.MemberName == nameof(ConnectionAddressModel.FromModuleNet))
            {
                result.ModuleName = wrapper.FromModule?.Designator ?? string.Empty;
                // For harnesses and cables the part name comes from the component mated to the end
                // pin, not from the wrapper's part.
                if (ConnectionHelper.IsHarnessOrCable(wrapper.LogicalConnection))
                {
                    result.PartName = wrapper.FirstPin?.GetMatedComponent()?.Designator ?? NO_PART;
                }
                else
                {
                    result.PartName = wrapper.FromPart?.Designator ?? NO_PART;
                }
                pin = wrapper.FirstPin;
            }
            else
            {
                result.ModuleName = wrapper.ToModule?.Designator ?? string.Empty;
                if (ConnectionHelper.IsHarnessOrCable(wrapper.LogicalConnection))
                {
                    result.PartName = wrapper.LastPin?.GetMatedComponent()?.Designator ?? NO_PART;
                }
                else
                {
                    result.PartName = wrapper.ToPart?.Designator ?? NO_PART;
                }
                pin = wrapper.LastPin;
            }
            return pin;
        }
    }
}
