/*
 * Generates an entry's calculated designator by joining its parts' designators, and falls back to
 * numbering when that is not possible. It can also copy the result into the defined designator
 * when that is empty.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Preferences;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;

namespace Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants.Generators
{
    internal class EntryDesignatorGenerator<TEntry> : LogicalDesignatorGenerator<TEntry> where TEntry : BaseEntry
    {
        internal EntryDesignatorGenerator(IPropertyAccessorProvider propertyAccessorProvider, IValidationService validationService,
                                             IPrimitivesDefaultsSettingsService primitivesDefaultsSettings, bool setDefinedDesignatorToo = false)
                            : base(e => e.CalculatedDesignator, propertyAccessorProvider, validationService, primitivesDefaultsSettings)
        {
            SetDefinedDesignatorToo = setDefinedDesignatorToo;
        }

        private bool SetDefinedDesignatorToo { get; }

        internal override string GenerateValue(TEntry obj, string prefix, string suffix)
        {
            // Parts with a null or empty designator are dropped before joining.
            string[] designators = obj.GetParts()
                                      .Select(part => part.Designator)
                                      .Where(designator => !string.IsNullOrEmpty(designator))
                                      .ToArray();
            if (designators.IsNullOrEmpty())
            {
                // With no part designators, numbering uses the caller's prefix and suffix, which
                // by default come from the kind's pattern.
                return base.GenerateValue(obj, prefix, suffix);
            }

            // Parts "A" and "B" give "A;B"; if the validator rejects it, numbering tries "A;B
            // (1)", then "A;B (2)", and so on until one is accepted.
            string value = string.Join(";", designators);
            if (IsValidValue(obj, value))
            {
                return value;
            }

            return base.GenerateValue(obj, $"{value} (", ")");
        }

        internal override void GenerateAndSetValue(TEntry obj)
        {
            base.GenerateAndSetValue(obj);

            // The calculated designator is read back after it is kept or generated, and a defined
            // designator that is already set is not overwritten.
            if (SetDefinedDesignatorToo && string.IsNullOrEmpty(obj.DefinedDesignator))
            {
                obj.DefinedDesignator = GetPropertyValue(obj);
            }
        }
    }
}
