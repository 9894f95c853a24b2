/*
 * Holds AutoMapper member-configuration helpers that turn physical connections, components, pins
 * and module entries into values shown in dialogs. Each helper binds one destination member to a
 * lambda over the source, producing an identifier, a formatted label, a converter's description or
 * a fixed entry-type marker. Three helpers pass a physical connection through a resolver: they
 * wrap it with the destination member name and mapping context in a ResolutionResult and keep only
 * its Value. SortEntryComponents reorders the components already placed on a ModuleEntryModel.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.Services.Compare;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models.SplitEntries;
using AutoMapper;
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Dialogs
{
    public class DialogMappingConfiguration : Profile
    {
        /// <summary>
        /// Connection types for which a swap is offered. ResolveConnectionSwapSupported maps true
        /// exactly when the wrapper's logical connection type is one of them.
        /// </summary>
        private readonly TSdConnectionType[] connectionSwapSupported;

        private void ResolveConnectionSwapSupported(IMemberConfigurationExpression<PhysicalConnectionWrapper, object, object> opts)
        {
            opts.MapFrom(wrapper => connectionSwapSupported.Contains(wrapper.LogicalConnection.ConnectionType));
        }

        private static void MapLogicalConnectionId(IMemberConfigurationExpression<PhysicalConnectionWrapper, object, object> opts)
        {
            opts.MapFrom(wrapper => wrapper.LogicalConnection.Id);
        }

        private static void MapPhysicalConnectionComboBoxText(IMemberConfigurationExpression<PhysicalConnectionWrapper, object, object> opts)
        {
            // Builds "Id#Type (Designator)". For Id 12, a type named sdctSerial and designator J1
            // the text is 12#Serial (J1). Replace removes every occurrence of sdct in the name,
            // not just a prefix, and a null designator leaves empty parentheses, as in 12#Serial
            // ().
            opts.MapFrom(wrapper => $"{wrapper.LogicalConnection.Id}#{wrapper.LogicalConnection.ConnectionType.ToString().Replace("sdct", string.Empty)} ({wrapper.LogicalConnection.Designator ?? string.Empty})");
        }

        private static void ResolvePhysicalConnectionId(IMemberConfigurationExpression<PhysicalConnectionWrapper, object, object> opts)
        {
            // A wrapper without a physical connection maps to 0 instead of dereferencing null.
            opts.MapFrom(wrapper => wrapper.PhysicalConnection != null ? wrapper.PhysicalConnection.Id : default(int));
        }

        private static void MapPhysicalConnectionWrapperDesignator(IMemberConfigurationExpression<PhysicalConnectionWrapper, object, object> opts)
        {
            opts.MapFrom(wrapper => wrapper.Designator);
        }

        private static void ResolveWrapperNetName(IMemberConfigurationExpression<PhysicalConnectionWrapper, object, object> opts)
        {
            // The wrapper becomes the ResolutionResult's value, with the destination member's name
            // and the context. The member receives only the Value of the new result that the
            // resolver returns.
            opts.MapFrom((src, dst, mbr, ctx) => new WrapperNetNameResolver().Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx)).Value);
        }

        private static void ResolveModuleNet(IMemberConfigurationExpression<PhysicalConnectionWrapper, object, object> opts)
        {
            opts.MapFrom((src, dst, mbr, ctx) => new ModuleNetResolver().Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx)).Value);
        }

        private static void ResolveCanEditNet(IMemberConfigurationExpression<PhysicalConnectionWrapper, object, object> opts)
        {
            // Yields true only when neither end pin of the connection has an external net name.
            opts.MapFrom((src, dst, mbr, ctx) => new CanEditWireNetNameResolver().Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx)).Value);
        }

        private static void MapComponentDescription(IMemberConfigurationExpression<Component, object, object> opts)
        {
            opts.MapFrom(component => PartDescriptionConverter.ConvertTo(component));
        }

        private static void MapMatedComponentDescription(IMemberConfigurationExpression<Component, object, object> opts)
        {
            // Takes the mated component of the first pin, in pin order, that has one. When no pin
            // is mated, null is passed to ConvertToMated. GetMatedComponent runs twice for the
            // chosen pin.
            opts.MapFrom(component => PartDescriptionConverter.ConvertToMated((from x in component.Pins where x.GetMatedComponent() != null select x.GetMatedComponent()).FirstOrDefault()));
        }

        private static void MapComponentId(IMemberConfigurationExpression<Component, object, object> opts)
        {
            opts.MapFrom(component => component.Id);
        }

        private static void UseComponentEntryType(IMemberConfigurationExpression<Component, object, object> opts)
        {
            // Every component maps to the Part entry type, whatever it contains; UsePinEntryType
            // does the same for pins with Pin.
            opts.MapFrom(s => ModuleEntryComponentType.Part);
        }

        private static void MapPinDescription(IMemberConfigurationExpression<Pin, object, object> opts)
        {
            opts.MapFrom(pin => PinDescriptionConverter.ConvertTo(pin));
        }

        private static void MapMatedPinDescription(IMemberConfigurationExpression<Pin, object, object> opts)
        {
            // The pin's entry must be a ModuleEntry, or the cast throws InvalidCastException. Its
            // Connection is passed alongside the mated pin.
            opts.MapFrom(pin => PinDescriptionConverter.ConvertToMated(pin.GetMatedPin(), ((ModuleEntry)pin.GetEntry()).Connection));
        }

        private static void MapPinId(IMemberConfigurationExpression<Pin, object, object> opts)
        {
            opts.MapFrom(pin => pin.Id);
        }

        private static void UsePinEntryType(IMemberConfigurationExpression<Pin, object, object> opts)
        {
            opts.MapFrom(s => ModuleEntryComponentType.Pin);
        }

        private static void MapEntryDescription(IMemberConfigurationExpression<ModuleEntry, object, object> opts)
        {
            opts.MapFrom(entry => EntryNameDescriptionConverter.ConvertTo(entry));
        }

        private static void MapMatedEntryDescription(IMemberConfigurationExpression<ModuleEntry, object, object> opts)
        {
            opts.MapFrom(entry => EntryNameDescriptionConverter.ConvertToMated(entry.MatedEntry));
        }

        private static void MapEntryComponents(IMemberConfigurationExpression<ModuleEntry, object, object> opts)
        {
            // An entry with more than one part lists its parts. With one part or none it lists its
            // pins instead, so a single-part entry shows pin rows. GetParts is enumerated twice
            // when there are several parts.
            opts.MapFrom(entry => entry.GetParts().Count() > 1 ? entry.GetParts().OfType<BaseLogicalObject>() : (IEnumerable<BaseLogicalObject>)entry.GetPins());
        }

        private static void SortEntryComponents(ModuleEntry entry, ModuleEntryModel record)
        {
            // OrderBy is lazy, so the AlphanumericComparator sort on ComponentName runs again each
            // time Components is enumerated.
            record.Components = record.Components
                .OrderBy(x => x.ComponentName, new AlphanumericComparator());
        }
    }
}
