/*
 * Numbers a logical connection's designator, taking the prefix from the pattern configured for its
 * connection type instead of its kind.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Preferences;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;

namespace Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants.Generators
{
    internal class LogicalConnectionDesignatorGenerator : LogicalDesignatorGenerator<LogicalConnection>
    {
        internal LogicalConnectionDesignatorGenerator(IPropertyAccessorProvider propertyAccessorProvider, IValidationService validationService,
                                IPrimitivesDefaultsSettingsService primitivesDefaultsSettings)
                : base(c => c.Designator, propertyAccessorProvider, validationService, primitivesDefaultsSettings)
        {
        }

        protected override string GetDefaultPrefix(LogicalConnection obj)
        {
            // The pattern is placed before the index and the suffix stays null, so a pattern "X"
            // gives "X1", then "X2" if that is rejected.
            return PrimitivesDefaultsSettings.GetConnectionDesignatorPattern(obj.ConnectionType);
        }
    }
}
