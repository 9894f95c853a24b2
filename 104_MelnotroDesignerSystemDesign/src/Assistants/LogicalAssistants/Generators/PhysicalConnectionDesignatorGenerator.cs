/*
 * Numbers a physical connection's designator with a prefix fixed in code for its connection type,
 * not taken from preferences.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Preferences;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;

namespace Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants.Generators
{
    internal class PhysicalConnectionDesignatorGenerator : LogicalDesignatorGenerator<PhysicalConnection>
    {
        internal PhysicalConnectionDesignatorGenerator(IPropertyAccessorProvider propertyAccessorProvider,
                                                    IValidationService validationService, IPrimitivesDefaultsSettingsService primitivesDefaultsSettings)
                : base(c => c.Designator, propertyAccessorProvider, validationService, primitivesDefaultsSettings)
        {
        }

        protected override string GetDefaultPrefix(PhysicalConnection obj)
        {
            // Wires get "W1", "W2" and so on; every other type gets an empty prefix and so bare
            // numbers "1", "2".
            switch (obj.ConnectionType)
            {
                case PhysicalConnectionType.Wire:
                    return "W";
                default:
                    return string.Empty;
            }
        }
    }
}
