/*
 * Builds string values as prefix plus number plus suffix, counting up from the start index until
 * the validator accepts one.
 */
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;
using System;
using System.Linq.Expressions;

namespace Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants.Generators
{
    internal class StringPropertyGenerator<TObject> : PropertyValueGenerator<TObject, string>
    {
        internal StringPropertyGenerator(Expression<Func<TObject, string>> projection, IPropertyAccessorProvider propertyAccessorProvider, IValidationService validationService)
            : base(projection, propertyAccessorProvider, validationService)
        {
        }

        internal override string GenerateValue(TObject obj, string prefix, string suffix)
        {
            int index = GetStartIndex(obj);
            string value = prefix + index + suffix;
            // With prefix "W" and start 1, if "W1" and "W2" are rejected the result is "W3"; the
            // loop runs until a candidate is accepted.
            while (!IsValidValue(obj, value))
            {
                value = prefix + ++index + suffix;
            }

            return value;
        }
    }
}
