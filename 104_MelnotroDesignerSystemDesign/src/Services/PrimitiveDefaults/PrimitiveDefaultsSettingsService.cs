/*
 * Looks up designator patterns in the current primitive defaults: one per logical object kind and
 * one per connection type. Both methods read primitiveDefaultsService.Defaults again on every
 * call, so they return whatever defaults the service holds at that moment. Kinds or types that are
 * not listed return an empty string rather than an error.
 */
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Preferences;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;

namespace Melnotro.Designer.SystemDesign.Services.PrimitiveDefaults
{
    [Export(typeof(IPrimitivesDefaultsSettingsService))]
    public sealed class PrimitiveDefaultsSettingsService : IPrimitivesDefaultsSettingsService
    {
        private IPrimitiveDefaultsService primitiveDefaultsService;

        [ImportingConstructor]
        public PrimitiveDefaultsSettingsService(
			[Import]IPrimitiveDefaultsService primitiveDefaultsService)
        {
            this.primitiveDefaultsService = primitiveDefaultsService;
        }

        public string GetDesignatorPattern(LogicalObjectKind logicalObjectKind)
        {
            // Defaults is read before the switch, so it is accessed even for kinds that end up
            // returning an empty string.
            var documentDefaults = primitiveDefaultsService.Defaults;
            switch (logicalObjectKind)
            {
                case LogicalObjectKind.Module:
                    return documentDefaults.Module.Designator.Pattern;
                case LogicalObjectKind.ModuleEntry:
                    return documentDefaults.ModuleEntry.Designator.Pattern;
                // Connection entries use the same designator pattern as module entries.
                case LogicalObjectKind.ConnectionEntry:
                    return documentDefaults.ModuleEntry.Designator.Pattern;
                default:
                    return string.Empty;
            }
        }

        public string GetConnectionDesignatorPattern(RT_SystemDesign.ECO.TSdConnectionType connectionType)
        {
            var documentDefaults = primitiveDefaultsService.Defaults;
            // Direct, cable, wire and harness connections each map to their own entry in the
            // defaults.
            switch (connectionType)
            {
                case RT_SystemDesign.ECO.TSdConnectionType.DIRECT:
                    return documentDefaults.DirectConnection.Designator.Pattern;
                case RT_SystemDesign.ECO.TSdConnectionType.CABLE:
                    return documentDefaults.CableConnection.Designator.Pattern;
                case RT_SystemDesign.ECO.TSdConnectionType.WIRE:
                    return documentDefaults.WireConnection.Designator.Pattern;
                case RT_SystemDesign.ECO.TSdConnectionType.HARNESS:
                    return documentDefaults.HarnessConnection.Designator.Pattern;
                default:
                    return string.Empty;
            }
        }
    }
}
