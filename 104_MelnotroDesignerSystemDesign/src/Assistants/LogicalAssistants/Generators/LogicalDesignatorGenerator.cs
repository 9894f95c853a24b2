/*
 * Base for the designator generators of logical objects. It adds the preferences service to
 * StringPropertyGenerator and takes the numbering prefix from the designator pattern configured
 * for the object's kind. Derived generators override the prefix for connection types.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Preferences;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;
using System;
using System.Linq.Expressions;

namespace Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants.Generators
{
    internal class LogicalDesignatorGenerator<TObject> : StringPropertyGenerator<TObject> where TObject : BaseLogicalObject
    {
        internal LogicalDesignatorGenerator(Expression<Func<TObject, string>> projection, IPropertyAccessorProvider propertyAccessorProvider, 
                                            IValidationService validationService, IPrimitivesDefaultsSettingsService primitivesDefaultsSettings)
                : base(projection, propertyAccessorProvider, validationService)
        {
            PrimitivesDefaultsSettings = primitivesDefaultsSettings;
        }

        protected IPrimitivesDefaultsSettingsService PrimitivesDefaultsSettings { get; }

        protected override string GetDefaultPrefix(TObject obj)
        {
            // No suffix is given, so it stays null and values are the pattern followed by the
            // index.
            return PrimitivesDefaultsSettings.GetDesignatorPattern(obj.Kind);
        }
    }
}
